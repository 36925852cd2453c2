using System;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_LogRpt; SqlGet* give each column's stored value. </summary>
    public class JW_LogRpt
    {
        public const string TableName = "JW_LogRpt";

        public DateTime Date { get; set; }
        public long Type { get; set; }
        public long Status { get; set; }
    }
}
