// Stand-in for the cloud service's client library: time stamps and file helpers.
using System;
using System.IO;

namespace WebStorage.Utility
{
    public static class Times
    {
        /// <summary>Seconds since 1970-01-01 UTC.</summary>
        public static double GetTimestamp(DateTime time)
        {
            return Math.Floor((time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
        }
    }

    public static class FileHandler
    {
        private const long ERROR_ACCESS_DENIED = 5;
        private const long ERROR_SHARING_VIOLATION = 32;
        private const long ERROR_LOCK_VIOLATION = 33;
        private const long ERROR_HANDLE_DISK_FULL = 39;
        private const long ERROR_DISK_FULL = 112;

        /// <summary>The first free path of the form "name (n).ext" beside the file.</summary>
        public static string getAutoRename(FileInfo file)
        {
            string stem = Path.GetFileNameWithoutExtension(file.Name);
            for (int n = 1; ; n++)
            {
                string path = Path.Combine(file.DirectoryName, string.Format("{0} ({1}){2}", stem, n, file.Extension));
                if (!File.Exists(path) && !Directory.Exists(path))
                {
                    return path;
                }
            }
        }

        /// <summary>The Win32 error code that an exception's HRESULT carries.</summary>
        public static long getWin32ErrorCode(Exception e)
        {
            return e.HResult & 0xFFFF;
        }

        public static bool isOutOfDiskSpace(long code) { return code == ERROR_DISK_FULL || code == ERROR_HANDLE_DISK_FULL; }

        public static bool isAccessDenied(long code) { return code == ERROR_ACCESS_DENIED; }

        public static bool isLocked(long code) { return code == ERROR_SHARING_VIOLATION || code == ERROR_LOCK_VIOLATION; }
    }
}
