/*
 * Holds one JW_SeniorAndroid row as settable properties and a set of column-name strings. Some
 * constants, such as Field_GroupID and Field_PlanUUID, spell existing property names, while others
 * name columns that have no property here.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorAndroid; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorAndroid
    {
        public const string TableName = "JW_SeniorAndroid";

        public string AndroiddownloadUrl { get; set; }
        public string AppLibRelations { get; set; }
        public string AppdescText { get; set; }
        public string AppnameH1 { get; set; }
        public long ConflictsStatus { get; set; }
        public string Field { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        /// <summary>
        /// ID and UUID are distinct long properties; Field_UUID names the UUID one.
        /// </summary>
        public long ID { get; set; }
        public string Image { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public string PicImg { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string Tag { get; set; }
        public string TargetUrl { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        public long seniorandroid_state { get; set; }

        // Column names the given commands name.
        public const string Field_CreateTime = "CreateTime";
        /// <summary>
        /// Field_CreateTime and Field_Flag name columns that this class has no property for.
        /// </summary>
        public const string Field_Flag = "Flag";
        public const string Field_GroupID = "GroupID";
        public const string Field_GroupUUID = "GroupUUID";
        /// <summary>
        /// Field_InUse, Field_IsLocal and Field_SUUID likewise have no matching property.
        /// </summary>
        public const string Field_InUse = "InUse";
        public const string Field_IsLocal = "IsLocal";
        public const string Field_PlanID = "PlanID";
        public const string Field_PlanUUID = "PlanUUID";
        public const string Field_SUUID = "SUUID";
        public const string Field_UUID = "UUID";
        /// <summary>
        /// uuid and Field_UUID differ only in case, "uuid" against "UUID"; ordinary C# string
        /// comparison treats them as different strings.
        /// </summary>
        public const string uuid = "uuid";
    }
}
