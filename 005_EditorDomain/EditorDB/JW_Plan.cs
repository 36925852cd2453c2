using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Plan; SqlGet* give each column's stored value. </summary>
    public class JW_Plan
    {
        public const string TableName = "JW_Plan";

        public double Budget { get; set; }
        public long ConflictsStatus { get; set; }
        public string ExactNegative { get; set; }
        public string ExcludeIps { get; set; }
        public long ID { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public string Name { get; set; }
        public string Negative { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public string Regions { get; set; }
        public long RepeatStatus { get; set; }
        public string Schedule { get; set; }
        public EShowProb ShowProb { get; set; }
        public string Tag { get; set; }
        public long UUID { get; set; }
        public long plan_state { get; set; }

        // Column names the given commands name.
        public const string Key_RefGroupUUID = "RefGroupUUID";
        public const string Key_UUID = "UUID";
        public const string Type = "Type";

        // The columns the upload and download lists read: the local UUID and name, the platform ID.
        public const string CID = "UUID";
        public const string CName = "Name";
        public const string FN_ID = "ID";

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
