using System;

namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_AccountDailyRpt; SqlGet* give each column's stored value. </summary>
    public class JW_AccountDailyRpt
    {
        public const string TableName = "JW_AccountDailyRpt";

        public long UUID { get; set; }
        public DateTime Date { get; set; }
        public long Impression { get; set; }
        public long Click { get; set; }
        public double Cost { get; set; }
    }
}
