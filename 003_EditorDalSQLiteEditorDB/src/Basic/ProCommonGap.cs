using System;

namespace Pro.Common
{
    /// <summary>
    /// Stands in here for Pro.Common.MyTools (CurrentDateTime, CtrMultiples and the report column names), which Pro.Common (007) does not hold
    /// yet: the time stamped into rows. Drop this file once Pro.Common has these members.
    /// </summary>
    internal static class MyTools
    {
        /// <summary> Click rates are shown in percent. </summary>
        public const int CtrMultiples = 100;

        /// <summary> Column names the given report commands use: the date, the two station times. </summary>
        public const string CtrDate = "Date", Station_YTCF = "YTCF", Station_YTDZ = "YTDZ";

        public static DateTime CurrentDateTime()
        {
            return DateTime.Now;
        }
    }
}
