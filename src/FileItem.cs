/*
 * Holds one remote file's id, URL, local FileInfo, byte size and timestamp, and parses the size
 * and time from strings.
 */
using System;
using System.Globalization;

namespace EvriNia
{
    class FileItem
    {
        public string id;
        public bool canceled;
        public string url;
        public System.IO.FileInfo fileInfo;
        public long size;
        public DateTime time = DateTime.Now;

        public FileItem(string id, System.IO.FileInfo fi, string url,string size, string time){
            this.id = id;
            this.url = url;
            this.fileInfo = fi;
            try
            {
                // If the size text is null or not a number, the error is swallowed and size stays
                // 0.
                this.size = long.Parse(size);
            }
            catch { }
            try
            {
                var format = new CultureInfo("zh-TW", true);
                // The time is parsed with zh-TW date conventions. On failure the message is
                // printed and time keeps its DateTime.Now default.
                this.time = DateTime.Parse(time, format);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
