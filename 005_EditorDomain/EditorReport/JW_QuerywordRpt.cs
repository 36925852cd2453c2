using System;

namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_QuerywordRpt; SqlGet* give each column's stored value. </summary>
    public class JW_QuerywordRpt
    {
        public const string TableName = "JW_QuerywordRpt";

        public long UUID { get; set; }
        public DateTime Date { get; set; }
        public string Queryword { get; set; }
        public long Impression { get; set; }
        public long Click { get; set; }
        public double Cost { get; set; }
    }
}
