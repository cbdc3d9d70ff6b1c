/*
 * Offers recursive directory deletion that retries once after an IOException. It also formats a
 * signed byte count as a short string with a binary unit from B to EB.
 */
using System.IO;
using System.Threading;
#pragma warning disable 1591

namespace SRF
{
    public static class SRFileUtil
    {
        public static void DeleteDirectory(string path)
        {
            // On IOException, Thread.Sleep(0) yields the thread's time slice and deletion is tried
            // once more; a second failure propagates to the caller.
            try {
                Directory.Delete(path, true);
            } catch (IOException) {
                Thread.Sleep(0);
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        ///     Returns human readable string representing a number of bytes.
        /// </summary>
        public static string GetBytesReadable(long i)
        {
            // Get absolute value
            string n = (i < 0 ? "-" : "");
            long abs = (i < 0 ? -i : i);
            double r = abs;
            string u;
            // Thresholds are powers of 1024; each branch shifts ten bits fewer than its unit needs
            // and the final division by 1024 keeps up to three decimals. E.g. 1536 passes 0x400,
            // so r is 1536, divided by 1024 gives 1.5, and the result is "1.5 KB".
            if (abs >= 0x1000000000000000) // Exabyte
            {
                u = "EB";
                r = (double)(abs >> 50);
            } else if (abs >= 0x4000000000000) // Petabyte
              {
                u = "PB";
                r = (double)(abs >> 40);
            } else if (abs >= 0x10000000000) // Terabyte
              {
                u = "TB";
                r = (double)(abs >> 30);
            } else if (abs >= 0x40000000) // Gigabyte
              {
                u = "GB";
                r = (double)(abs >> 20);
            } else if (abs >= 0x100000) // Megabyte
              {
                u = "MB";
                r = (double)(abs >> 10);
            } else if (abs >= 0x400) // Kilobyte
              {
                u = "KB";
                r = (double)abs;
            } else {
                // Below 1024 the sign text becomes a literal in the format string, e.g. -5 gives
                // "-5 B" and 0 gives "0 B".
                return abs.ToString(n + "0 B"); // Byte
            }
            // Divide by 1024 to get fractional value
            r = (r / 1024.0);
            // Return formatted number with suffix
            return n + r.ToString("0.### ") + u;
        }
    }
}
