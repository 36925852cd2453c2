/*
 * Holds one JW_Phone row as settable properties with no SqlGet methods or checks.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Phone; SqlGet* give each column's stored value. </summary>
    public class JW_Phone
    {
        public const string TableName = "JW_Phone";

        public long ConflictsStatus { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public string LinkUrl { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        /// <summary>
        /// PhoneLibRelations is a plain string whose format this class does not parse or check.
        /// </summary>
        public string PhoneLibRelations { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public long RepeatStatus { get; set; }
        public string Tag { get; set; }
        /// <summary>
        /// TelPhone is a string, so leading zeros and separators are kept exactly as given; no
        /// number format is checked.
        /// </summary>
        public string TelPhone { get; set; }
        public long UUID { get; set; }
        public long phone_state { get; set; }
    }
}
