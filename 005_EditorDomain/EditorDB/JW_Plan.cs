using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Plan; SqlGet* give each column's stored value. </summary>
    public class JW_Plan
    {
        public const string TableName = "JW_Plan";

        public long ID { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public string Name { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public string Tag { get; set; }
        public long UUID { get; set; }
        public long plan_state { get; set; }

        public object SqlGetID() => ID;
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetName() => Name;
        public object SqlGetOnlineStatus() => OnlineStatus;
        public object SqlGetTag() => Tag;
        public object SqlGetUUID() => UUID;
        public object SqlGetplan_state() => plan_state;

        // Column names the given commands name.
        public const string Key_RefGroupUUID = "Key_RefGroupUUID";
        public const string Key_UUID = "Key_UUID";
        public const string Type = "Type";

        public static class AL
        {
            public const string Name = "Name";
            public const string UUID = "UUID";
        }

        public static class C
        {
            public const string Planthing = "Planthing";
        }
    }
}
