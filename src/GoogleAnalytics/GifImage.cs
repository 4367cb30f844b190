/*
 * Reports an event to Google Analytics by requesting its tracking GIF over HTTP. Fetch escapes the
 * caller's title and path, and reads the primary screen's colour depth, full size and working
 * area. It also takes the current thread's culture name and builds a cookie string through
 * getUtmcc. It joins all of these with fixed account and host constants into one query URL. The
 * request is started asynchronously, and any exception thrown while starting it is discarded, so
 * Fetch does not throw for a failed request.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Forms;
using System.Threading;

namespace EvriNia.GoogleAnalytics
{
    public class GifImage
    {
        /// <summary>
        /// One Random instance is shared by Fetch and getUtmcc for their random numbers.
        /// </summary>
        private static System.Random rnd = new Random();
        private const string __utmac = "UA-XXXXXXXX-X";
        private const string __utmhn = "pc.cloudstore.example";
        private const string __utmcs = "UTF-8";
        private const string __utmt = "event";
        private const string __utmwv = "5.4.0";
        private const string __utmr = "0";
        private const string __utms = "1";
        private string utmdt = null;
        private string utmn = null;
        private string utmp = null;
        private string utmsc = null;
        private string utmsr = null;
        private string utmul = null;
        private string utmvp = null;
        private string utmcc = null;
        public void Fetch(string _utmdt, string _utmp)
        {
            var screen = Screen.PrimaryScreen;

            this.utmdt = Uri.EscapeDataString(_utmdt);
            // This is a random whole number in the range 0 to 10^10. For example, NextDouble 0.123
            // gives 1230000000.
            this.utmn = ((long)(rnd.NextDouble() * 10000000000)).ToString();
            this.utmp = Uri.EscapeDataString(_utmp);
            this.utmsc = string.Format("{0}-bit", screen.BitsPerPixel);
            this.utmsr = string.Format("{0}x{1}", screen.Bounds.Width, screen.Bounds.Height);
            // The culture name is lowercased, so en-US becomes en-us.
            this.utmul = Thread.CurrentThread.CurrentCulture.Name.ToLower();
            this.utmvp = string.Format("{0}x{1}", screen.WorkingArea.Width, screen.WorkingArea.Height);
            this.utmcc = getUtmcc();
            var utmgifUrl = "http://www.google-analytics.com/__utm.gif?utmac=" + __utmac + "&utmcs=" + __utmcs + "&utmdt=" + utmdt + "&utmhn=" + __utmhn + "&utmn=" + utmn + "&utmp=" + utmp + "&utmr=" + __utmr + "&utmsc=" + utmsc + "&utmsr=" + utmsr + "&utmul=" + utmul + "&utmwv=" + __utmwv + "&utmcc=" + utmcc + "&utms=" + __utms + "&utmt=" + __utmt + "&utmvp=" + utmvp;
            try
            {
                using (var c = new WebClient())
                {
                    // Fetch does not wait for this request, and the returned data is never read.
                    c.DownloadDataAsync(new Uri(utmgifUrl));
                }
            }
            catch (Exception)
            {
            }
        }
        private string getUtmcc()
        {
            double curTimeStamp = WebStorage.Utility.Times.GetTimestamp(DateTime.Now);
            var utmagifCookie_bshMyid = "173272373";
            var utmagifCookie_random = ((long)(rnd.NextDouble() * 10000000000)).ToString();
            // The earlier times are 50 and 5 units before now. For example, a timestamp of 1000
            // gives 950, 995 and 1000.
            var utmagifCookie_ordTime = (curTimeStamp - 50).ToString();
            var utmagifCookie_lastTime = (curTimeStamp - 5).ToString();
            var utmagifCookie_currTime = curTimeStamp.ToString();
            // The template is already percent-encoded (%3D for =, %3B for ;, %2B for +), so Fetch
            // appends it to the URL unescaped. Arguments {0} and {4} appear in both the __utma and
            // __utmz parts.
            return string.Format("__utma%3D{0}.{1}.{2}.{3}.{4}.1%3B%2B__utmz%3D{0}.{4}.1.1.utmcsr%3Dgoogle%7Cutmccn%3D(organic)%7Cutmcmd%3Dorganic%7Cutmctr%3D(not%2520provided)%3B", utmagifCookie_bshMyid, utmagifCookie_random, utmagifCookie_ordTime, utmagifCookie_lastTime, utmagifCookie_currTime);
        }

    }
}
