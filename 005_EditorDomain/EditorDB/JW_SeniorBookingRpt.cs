using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBookingRpt; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorBookingRpt
    {
        public const string TableName = "JW_SeniorBookingRpt";

        public long Click { get; set; }
        public double Cost { get; set; }
        public DateTime Date { get; set; }
        public long Impression { get; set; }
        public long UUID { get; set; }
    }
}
