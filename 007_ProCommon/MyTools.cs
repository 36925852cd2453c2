using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Pro.Common
{
    public static class MyTools
    {
        /// <summary> Click rates are shown in percent. </summary>
        public const int CtrMultiples = 100;

        /// <summary> Column names the report commands use: the date, the two station times. </summary>
        public const string CtrDate = "Date", Station_YTCF = "YTCF", Station_YTDZ = "YTDZ";

        /// <summary> The time stamped into rows. </summary>
        public static DateTime CurrentDateTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// The text without the wildcard braces "{" and "}", keeping what stands between them, so
        /// "买{鲜花}" counts as "买鲜花" (the wide-word rule of SumTextLabel.WildCard).
        /// </summary>
        public static string GetStringExcludeBrackets(string aText)
        {
            return aText.Replace("{", "").Replace("}", "");
        }

        /// <summary> A new unique text (a GUID), also used as a lock object. </summary>
        public static string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary> Adds one to a counter other threads read or bump too. </summary>
        public static void CountIncrement(ref int aCount)
        {
            Interlocked.Increment(ref aCount);
        }

        public static void CountIncrement(ref long aCount)
        {
            Interlocked.Increment(ref aCount);
        }

        /// <summary> Whether the URL names its protocol (http:// or https://). </summary>
        public static bool CheckURLHttpHeader(string aUrl)
        {
            return aUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || aUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary> The units GetFileSize gives a size in. </summary>
        public enum FileSizeType
        {
            B,
            KB,
            MB,
            GB
        }

        /// <summary> A byte count in the given unit (1 KB = 1024 B). </summary>
        public static double GetFileSize(long aBytes, FileSizeType aType)
        {
            return aBytes / Math.Pow(1024, (int)aType);
        }

        /// <summary>
        /// The text encoding of a file, told by its byte order mark (UTF-8, UTF-16 LE/BE);
        /// a file without one is read in the system's default encoding.
        /// </summary>
        public static Encoding GetFileType(string aPath)
        {
            byte[] tHead = new byte[3];
            int tRead;
            using (FileStream tStream = new FileStream(aPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                tRead = tStream.Read(tHead, 0, 3);
            }
            if (tRead >= 3 && tHead[0] == 0xEF && tHead[1] == 0xBB && tHead[2] == 0xBF) return Encoding.UTF8;
            if (tRead >= 2 && tHead[0] == 0xFF && tHead[1] == 0xFE) return Encoding.Unicode;
            if (tRead >= 2 && tHead[0] == 0xFE && tHead[1] == 0xFF) return Encoding.BigEndianUnicode;
            return Encoding.Default;
        }
    }
}
