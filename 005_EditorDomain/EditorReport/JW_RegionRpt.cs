using System;

namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_RegionRpt; SqlGet* give each column's stored value. </summary>
    public class JW_RegionRpt
    {
        public const string TableName = "JW_RegionRpt";

        public long UUID { get; set; }
        public DateTime Date { get; set; }
        public string Region { get; set; }
        /// <summary> The platform's area code of the region. </summary>
        public long RegionID { get; set; }
        public long Impression { get; set; }
        public long Click { get; set; }
        public double Cost { get; set; }
    }
}
