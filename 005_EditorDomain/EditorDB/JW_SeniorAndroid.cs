using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorAndroid; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorAndroid
    {
        public const string TableName = "JW_SeniorAndroid";

        public string Field { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string Image { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public string Tag { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        public long seniorandroid_state { get; set; }

        public object SqlGetField() => Field;
        public object SqlGetGroupID() => GroupID;
        public object SqlGetGroupUUID() => GroupUUID;
        public object SqlGetID() => ID;
        public object SqlGetImage() => Image;
        public object SqlGetIsDefault() => IsDefault;
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetOnlineStatus() => OnlineStatus;
        public object SqlGetPlanID() => PlanID;
        public object SqlGetPlanUUID() => PlanUUID;
        public object SqlGetTag() => Tag;
        public object SqlGetTitle() => Title;
        public object SqlGetUUID() => UUID;
        public object SqlGetseniorandroid_state() => seniorandroid_state;

        // Column names the given commands name.
        public const string Field_CreateTime = "Field_CreateTime";
        public const string Field_Flag = "Field_Flag";
        public const string Field_GroupID = "Field_GroupID";
        public const string Field_GroupUUID = "Field_GroupUUID";
        public const string Field_InUse = "Field_InUse";
        public const string Field_IsLocal = "Field_IsLocal";
        public const string Field_PlanID = "Field_PlanID";
        public const string Field_PlanUUID = "Field_PlanUUID";
        public const string Field_SUUID = "Field_SUUID";
        public const string Field_UUID = "Field_UUID";
        public const string uuid = "uuid";
    }
}
