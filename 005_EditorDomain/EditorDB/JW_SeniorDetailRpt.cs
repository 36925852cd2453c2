using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorDetailRpt; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorDetailRpt
    {
        public const string TableName = "JW_SeniorDetailRpt";

        public long Click { get; set; }
        public double Cost { get; set; }
        public DateTime Date { get; set; }
        public long Impression { get; set; }
        public long UUID { get; set; }

        // Column names the given commands name.
        public const string vAA01 = "vAA01";
        public const string vID = "vID";
    }
}
