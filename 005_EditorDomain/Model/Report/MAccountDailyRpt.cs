using System;

namespace Editor.Domain.EditorReport
{
    /// <summary> 账户日报: one day of an account's report, as the report windows read it. </summary>
    public class MAccountDailyRpt : JW_AccountDailyRpt
    {
        public DateTime ReportDate
        {
            get { return Date; }
            set { Date = value; }
        }

        /// <summary> The columns the report is filtered by. </summary>
        public static class Field
        {
            public const string Date = "Date";
        }
    }
}
