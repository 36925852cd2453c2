/*
 * Holds one JW_Sublink row: four numbered sub-path text and URL pairs, application and image
 * relation columns, and the shared group, plan and status columns. Most editable text columns are
 * mirrored by a Bak twin. The SqlGet methods return column values as object for command-building
 * code, and the string constants give further column names that commands use as plain text. The
 * class only stores values; it neither checks URLs nor ties a text to its URL.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Sublink; SqlGet* give each column's stored value. </summary>
    public class JW_Sublink
    {
        public const string TableName = "JW_Sublink";

        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        /// <summary>
        /// AppMid, like SublinkLarge, SublinkMedium and SublinkSmall below, has neither a Bak twin
        /// nor a SqlGet accessor, so only the property exposes it.
        /// </summary>
        public string AppMid { get; set; }
        public long ConflictsStatus { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        public long IsDefault { get; set; }
        /// <summary>
        /// A new row holds DateTime.MinValue here until assigned.
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public EPause PauseBak { get; set; }
        public string PhoneLibRelations { get; set; }
        public string PhoneLibRelationsBak { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public string Reason { get; set; }
        public string Repeat { get; set; }
        public string RepeatBak { get; set; }
        public long RepeatStatus { get; set; }
        public string SublinkLarge { get; set; }
        public string SublinkMedium { get; set; }
        public string SublinkSmall { get; set; }
        /// <summary>
        /// Text n and Url n are separate properties, and nothing here requires both of a slot to be
        /// set, so one can be null while the other holds a value.
        /// </summary>
        public string SubpathText1 { get; set; }
        public string SubpathText1Bak { get; set; }
        public string SubpathText2 { get; set; }
        public string SubpathText2Bak { get; set; }
        public string SubpathText3 { get; set; }
        public string SubpathText3Bak { get; set; }
        public string SubpathText4 { get; set; }
        public string SubpathText4Bak { get; set; }
        public string SubpathUrl1 { get; set; }
        public string SubpathUrl1Bak { get; set; }
        public string SubpathUrl2 { get; set; }
        public string SubpathUrl2Bak { get; set; }
        public string SubpathUrl3 { get; set; }
        public string SubpathUrl3Bak { get; set; }
        public string SubpathUrl4 { get; set; }
        public string SubpathUrl4Bak { get; set; }
        public string Tag { get; set; }
        public string TagBak { get; set; }
        public long UUID { get; set; }
        public long sublink_state { get; set; }

        /// <summary>
        /// Strings come back as the same reference or null. Long, DateTime and enum columns come
        /// back boxed at call time, so the object does not follow later changes to the row.
        /// </summary>
        public object SqlGetAppLibRelations() => AppLibRelations;
        public object SqlGetAppLibRelationsBak() => AppLibRelationsBak;
        public object SqlGetConflictsStatus() => ConflictsStatus;
        public object SqlGetGroupID() => GroupID;
        public object SqlGetGroupUUID() => GroupUUID;
        public object SqlGetID() => ID;
        public object SqlGetImageLibRelations() => ImageLibRelations;
        public object SqlGetImageLibRelationsBak() => ImageLibRelationsBak;
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        /// <summary>
        /// The box keeps the EditLocalStatus type, so code needing the stored number must convert
        /// it, for example with Convert.ToInt64.
        /// </summary>
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetOnlineStatus() => OnlineStatus;
        public object SqlGetPause() => Pause;
        public object SqlGetPauseBak() => PauseBak;
        public object SqlGetPhoneLibRelations() => PhoneLibRelations;
        public object SqlGetPhoneLibRelationsBak() => PhoneLibRelationsBak;
        public object SqlGetPlanID() => PlanID;
        public object SqlGetPlanUUID() => PlanUUID;
        public object SqlGetReason() => Reason;
        public object SqlGetRepeat() => Repeat;
        public object SqlGetRepeatBak() => RepeatBak;
        public object SqlGetRepeatStatus() => RepeatStatus;
        /// <summary>
        /// Each numbered slot has its own pair of accessors, value and Bak, so code that walks
        /// slots 1 to 4 calls a different method for each number.
        /// </summary>
        public object SqlGetSubpathText1() => SubpathText1;
        public object SqlGetSubpathText1Bak() => SubpathText1Bak;
        public object SqlGetSubpathText2() => SubpathText2;
        public object SqlGetSubpathText2Bak() => SubpathText2Bak;
        public object SqlGetSubpathText3() => SubpathText3;
        public object SqlGetSubpathText3Bak() => SubpathText3Bak;
        public object SqlGetSubpathText4() => SubpathText4;
        public object SqlGetSubpathText4Bak() => SubpathText4Bak;
        public object SqlGetSubpathUrl1() => SubpathUrl1;
        public object SqlGetSubpathUrl1Bak() => SubpathUrl1Bak;
        public object SqlGetSubpathUrl2() => SubpathUrl2;
        public object SqlGetSubpathUrl2Bak() => SubpathUrl2Bak;
        public object SqlGetSubpathUrl3() => SubpathUrl3;
        public object SqlGetSubpathUrl3Bak() => SubpathUrl3Bak;
        public object SqlGetSubpathUrl4() => SubpathUrl4;
        public object SqlGetSubpathUrl4Bak() => SubpathUrl4Bak;
        public object SqlGetTag() => Tag;
        public object SqlGetTagBak() => TagBak;
        public object SqlGetUUID() => UUID;

        // Column names the given commands name.
        public const string C_DLock = "DLock";
        public const string C_DRemove = "DRemove";
        public const string C_DSynch = "DSynch";
        /// <summary>
        /// Its value matches the LastUpdateTime property's name, unlike most constants here, which
        /// name no property of this class.
        /// </summary>
        public const string C_LastUpdateTime = "LastUpdateTime";
        /// <summary>
        /// UuID differs from the UUID property's name only in letter case, so any case-sensitive
        /// comparison between the two fails.
        /// </summary>
        public const string C_UuID = "UuID";
        public const string Flag = "Flag";
        public const string NoProbability = "NoProbability";
        public const string SeqNo = "SeqNo";
        public const string Status = "Status";
        public const string ToGroupID = "ToGroupID";
        public const string ToGroupName = "ToGroupName";
        public const string ToPlanCode = "ToPlanCode";
        public const string ToPlanID = "ToPlanID";
        public const string UpdateDate = "UpdateDate";
        public const string YesProbability = "YesProbability";
        /// <summary>
        /// The leading underscore sets this apart from the GroupUUID property's name, and _PlanUUID
        /// is set apart from PlanUUID in the same way.
        /// </summary>
        public const string _GroupUUID = "_GroupUUID";
        public const string _PlanUUID = "_PlanUUID";
    }
}
