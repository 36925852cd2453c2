using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Keyword; SqlGet* give each column's stored value. </summary>
    public class JW_Keyword
    {
        public const string TableName = "JW_Keyword";

        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public string Name { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public string Tag { get; set; }
        public long UUID { get; set; }
        public long keyw_state { get; set; }
    }
}
