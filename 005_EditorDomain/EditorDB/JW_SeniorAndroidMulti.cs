/*
 * Holds one JW_SeniorAndroidMulti row as settable properties, with three numbered slots each for
 * app name, download link and picture, two image strings, and column-name constants. None of those
 * constants (IsSoftDelete, IsUpdated, Key_RefPlanUUID, M_PlanID, M_PlanUUID, REV, UpdateTime)
 * spells a property of this class.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorAndroidMulti; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorAndroidMulti
    {
        public const string TableName = "JW_SeniorAndroidMulti";

        /// <summary>
        /// The numbered slots are independent strings; AndroiddownloadUrl2 may be set while slots 1
        /// and 3 stay null, and nothing here keeps the three sets of slots in step.
        /// </summary>
        public string AndroiddownloadUrl1 { get; set; }
        public string AndroiddownloadUrl2 { get; set; }
        public string AndroiddownloadUrl3 { get; set; }
        public string AppLibRelations { get; set; }
        public string Appname1H1 { get; set; }
        public string Appname2H1 { get; set; }
        public string Appname3H1 { get; set; }
        public long ConflictsStatus { get; set; }
        public string FieldHorizontal { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string Image { get; set; }
        public string Image2 { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public string Pic1Img { get; set; }
        public string Pic2Img { get; set; }
        public string Pic3Img { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string Tag { get; set; }
        public string TargetUrl { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        public long seniorandroidmulti_state { get; set; }

        // Column names the given commands name.
        public const string IsSoftDelete = "IsSoftDelete";
        public const string IsUpdated = "IsUpdated";
        public const string Key_RefPlanUUID = "RefPlanUUID";
        /// <summary>
        /// M_PlanID and M_PlanUUID hold "M_PlanID" and "M_PlanUUID", not the PlanID and PlanUUID
        /// property names.
        /// </summary>
        public const string M_PlanID = "M_PlanID";
        public const string M_PlanUUID = "M_PlanUUID";
        public const string REV = "REV";
        /// <summary>
        /// "UpdateTime" differs from the LastUpdateTime property's name.
        /// </summary>
        public const string UpdateTime = "UpdateTime";
    }
}
