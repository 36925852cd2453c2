/*
 * Holds one JW_Idea row as settable properties with no methods or checks; Title, Desc1,
 * Description, ShowUrl and VisitUrl are plain strings with no length limit here.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Idea; SqlGet* give each column's stored value. </summary>
    public class JW_Idea
    {
        public const string TableName = "JW_Idea";

        public string Desc1 { get; set; }
        public string Description { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        /// <summary>
        /// LocalStatus starts at EditLocalStatus.Normal, the enum's zero, and OnlineStatus and
        /// Pause likewise start at their enums' zero values until set.
        /// </summary>
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public string ShowUrl { get; set; }
        public string Tag { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        public string VisitUrl { get; set; }
        public long idea_state { get; set; }
    }
}
