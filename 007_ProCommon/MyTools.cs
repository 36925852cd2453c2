using System;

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
    }
}
