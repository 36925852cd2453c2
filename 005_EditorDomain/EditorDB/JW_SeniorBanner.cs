/*
 * JW_SeniorBanner is one row of the JW_SeniorBanner table, held as plain auto-properties that
 * default to null, 0, DateTime.MinValue or the enum's zero value until something assigns them.
 * Most editable text columns, and Pause, come in pairs: a value and a same-typed Bak twin. Each
 * SqlGet method reads one property at the moment it is called and returns it as object. The class
 * also holds a block of column-name string constants and a nested Key class of more constants.
 * Nothing in the class checks, converts or links these values to one another.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBanner; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorBanner
    {
        /// <summary>
        /// Being const, this string is copied into every caller at compile time, so renaming the
        /// table means rebuilding every assembly that uses it, not only this one.
        /// </summary>
        public const string TableName = "JW_SeniorBanner";

        /// <summary>
        /// Each xxx/xxxBak pair, such as AppLibRelations and AppLibRelationsBak, is two independent
        /// properties of the same type. Setting one never changes the other, so any code that wants
        /// them to agree must set both.
        /// </summary>
        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public string DescTextBak { get; set; }
        /// <summary>
        /// GroupID and GroupUUID, like PlanID and PlanUUID below, are separate longs. The class
        /// does not derive one from the other or check that they belong together.
        /// </summary>
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        /// <summary>
        /// Image has no matching SqlGet method in this class, so it is not among the values
        /// returned through SqlGet.
        /// </summary>
        public string Image { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        /// <summary>
        /// IsDefault is a long rather than a bool, so any value, not just 0 or 1, can be stored.
        /// Like Image, it has no SqlGet method here.
        /// </summary>
        public long IsDefault { get; set; }
        /// <summary>
        /// If this is never assigned, it stays DateTime.MinValue, and SqlGetLastUpdateTime hands
        /// back that value as it stands.
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
        /// <summary>
        /// The three status properties use enum types from Editor.Domain.CommEnum. Their SqlGet
        /// methods box the enum itself, so the returned object's runtime type is the enum, not its
        /// underlying integer.
        /// </summary>
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        /// <summary>
        /// Pause and PauseBak share the same EPause type, so values can be copied between them
        /// without a cast.
        /// </summary>
        public EPause Pause { get; set; }
        public EPause PauseBak { get; set; }
        public string PhoneLibRelations { get; set; }
        public string PhoneLibRelationsBak { get; set; }
        public string PicImg { get; set; }
        public string PicImgBak { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public string Reason { get; set; }
        public string Repeat { get; set; }
        public string RepeatBak { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string ShowUrlBak { get; set; }
        public string SubpathH11 { get; set; }
        public string SubpathH11Bak { get; set; }
        public string SubpathH12 { get; set; }
        public string SubpathH12Bak { get; set; }
        public string SubpathH13 { get; set; }
        public string SubpathH13Bak { get; set; }
        public string SubpathUrl1 { get; set; }
        public string SubpathUrl1Bak { get; set; }
        public string SubpathUrl2 { get; set; }
        public string SubpathUrl2Bak { get; set; }
        public string SubpathUrl3 { get; set; }
        public string SubpathUrl3Bak { get; set; }
        public string Tag { get; set; }
        public string TagBak { get; set; }
        public string TargetUrl { get; set; }
        public string TargetUrlBak { get; set; }
        public string Title { get; set; }
        public string TitleBak { get; set; }
        public long UUID { get; set; }
        /// <summary>
        /// seniorbanner_state is the only lowercase property. It has no SqlGet method, so it is
        /// reached only through the property.
        /// </summary>
        public long seniorbanner_state { get; set; }

        /// <summary>
        /// Each SqlGet method reads its property on every call. For a long, DateTime or enum, the
        /// result is a boxed copy: changing the property afterwards does not change an object
        /// already returned. For a string, the same reference comes back, including null.
        /// </summary>
        public object SqlGetAppLibRelations() => AppLibRelations;
        public object SqlGetAppLibRelationsBak() => AppLibRelationsBak;
        public object SqlGetConflictsStatus() => ConflictsStatus;
        public object SqlGetDescText() => DescText;
        public object SqlGetDescTextBak() => DescTextBak;
        public object SqlGetGroupID() => GroupID;
        public object SqlGetGroupUUID() => GroupUUID;
        public object SqlGetID() => ID;
        public object SqlGetImageLibRelations() => ImageLibRelations;
        public object SqlGetImageLibRelationsBak() => ImageLibRelationsBak;
        /// <summary>
        /// The returned object is a boxed DateTime. A row whose time was never set gives
        /// DateTime.MinValue here, not null.
        /// </summary>
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetOnlineStatus() => OnlineStatus;
        public object SqlGetPause() => Pause;
        public object SqlGetPauseBak() => PauseBak;
        public object SqlGetPhoneLibRelations() => PhoneLibRelations;
        public object SqlGetPhoneLibRelationsBak() => PhoneLibRelationsBak;
        public object SqlGetPicImg() => PicImg;
        public object SqlGetPicImgBak() => PicImgBak;
        public object SqlGetPlanID() => PlanID;
        public object SqlGetPlanUUID() => PlanUUID;
        public object SqlGetReason() => Reason;
        public object SqlGetRepeat() => Repeat;
        public object SqlGetRepeatBak() => RepeatBak;
        public object SqlGetRepeatStatus() => RepeatStatus;
        public object SqlGetShowUrl() => ShowUrl;
        public object SqlGetShowUrlBak() => ShowUrlBak;
        public object SqlGetSubpathH11() => SubpathH11;
        public object SqlGetSubpathH11Bak() => SubpathH11Bak;
        public object SqlGetSubpathH12() => SubpathH12;
        public object SqlGetSubpathH12Bak() => SubpathH12Bak;
        public object SqlGetSubpathH13() => SubpathH13;
        public object SqlGetSubpathH13Bak() => SubpathH13Bak;
        public object SqlGetSubpathUrl1() => SubpathUrl1;
        public object SqlGetSubpathUrl1Bak() => SubpathUrl1Bak;
        public object SqlGetSubpathUrl2() => SubpathUrl2;
        public object SqlGetSubpathUrl2Bak() => SubpathUrl2Bak;
        public object SqlGetSubpathUrl3() => SubpathUrl3;
        public object SqlGetSubpathUrl3Bak() => SubpathUrl3Bak;
        public object SqlGetTag() => Tag;
        public object SqlGetTagBak() => TagBak;
        public object SqlGetTargetUrl() => TargetUrl;
        public object SqlGetTargetUrlBak() => TargetUrlBak;
        public object SqlGetTitle() => Title;
        public object SqlGetTitleBak() => TitleBak;
        public object SqlGetUUID() => UUID;

        // Column names the given commands name.
        public const string Alias = "Alias";
        /// <summary>
        /// Each of these constants holds exactly its own name as text, for example AttachFileExt is
        /// "AttachFileExt". Callers can use the identifier and get the matching string.
        /// </summary>
        public const string AttachFileExt = "AttachFileExt";
        public const string AttachFileName = "AttachFileName";
        public const string AttachFilePath = "AttachFilePath";
        public const string AttachFileSize = "AttachFileSize";
        public const string AttachInitFileExt = "AttachInitFileExt";
        public const string AttachInitFileName = "AttachInitFileName";
        public const string AttachInitFilePath = "AttachInitFilePath";
        public const string AttachInitFileSize = "AttachInitFileSize";
        public const string AttachUUID = "AttachUUID";
        public const string BorderStyleKey = "BorderStyleKey";
        public const string BoundAssembly = "BoundAssembly";
        public const string CheckSum = "CheckSum";
        public const string ClassName = "ClassName";
        /// <summary>
        /// The Column_ constants drop the prefix from their value: Column_DataValidity is
        /// "DataValidity" and Column_PlanID is "PlanID". Several of these values are identical to
        /// property names on this class.
        /// </summary>
        public const string Column_DataValidity = "DataValidity";
        public const string Column_GroupID = "GroupID";
        public const string Column_GroupUUID = "GroupUUID";
        public const string Column_OperationFinishTime = "OperationFinishTime";
        public const string Column_PlanID = "PlanID";
        public const string Column_PlanUUID = "PlanUUID";
        /// <summary>
        /// Column_SUUID and the SUUID constant below both hold "SUUID". Either name gives the same
        /// string.
        /// </summary>
        public const string Column_SUUID = "SUUID";
        public const string Column_State = "State";
        /// <summary>
        /// "UUID" matches the UUID property's name, so this constant can stand for that column
        /// wherever a string name is needed.
        /// </summary>
        public const string Column_UUID = "UUID";
        public const string Created = "Created";
        public const string DataSource = "DataSource";
        public const string DefaultValue = "DefaultValue";
        public const string DictionaryEntry = "DictionaryEntry";
        public const string Dimension = "Dimension";
        public const string EndX = "EndX";
        public const string EndY = "EndY";
        public const string Expatiation = "Expatiation";
        public const string FileExt = "FileExt";
        public const string FileName = "FileName";
        public const string FilePath = "FilePath";
        public const string FileSize = "FileSize";
        public const string FileUUID = "FileUUID";
        public const string Height = "Height";
        public const string InitFileExt = "InitFileExt";
        public const string InitFileName = "InitFileName";
        public const string InitFilePath = "InitFilePath";
        public const string InitFileSize = "InitFileSize";
        public const string LinkStyleKey = "LinkStyleKey";
        public const string Mask = "Mask";
        public const string MaskBit = "MaskBit";
        public const string Method = "Method";
        public const string OpenData = "OpenData";
        public const string OpenParaType = "OpenParaType";
        public const string OpenType = "OpenType";
        public const string Para = "Para";
        public const string RefFeffect = "RefFeffect";
        public const string SUUID = "SUUID";
        public const string Scale = "Scale";
        public const string ScaleText = "ScaleText";
        public const string StartX = "StartX";
        public const string StartY = "StartY";
        public const string Status = "Status";
        public const string SubTitle = "SubTitle";
        public const string SysState = "SysState";
        public const string TextEntry = "TextEntry";
        public const string TextStyleKey = "TextStyleKey";
        public const string Type = "Type";
        public const string Width = "Width";

        /// <summary>
        /// Key is a nested static class, so these values are written as JW_SeniorBanner.Key.ID and
        /// so on. They are kept apart from the outer constants under their own names.
        /// </summary>
        public static class Key
        {
            public const string CREATE_TIME = "CREATE_TIME";
            public const string CREATE_USER = "CREATE_USER";
            public const string EPG_ABSTRACT = "EPG_ABSTRACT";
            public const string EPG_CHANNEL_ID = "EPG_CHANNEL_ID";
            public const string EPG_END_TIME = "EPG_END_TIME";
            public const string EPG_FILE_PATH = "EPG_FILE_PATH";
            public const string EPG_FREQUENCY = "EPG_FREQUENCY";
            public const string EPG_ID = "EPG_ID";
            public const string EPG_ID_TYPE = "EPG_ID_TYPE";
            public const string EPG_NAME = "EPG_NAME";
            public const string EPG_SQKG = "EPG_SQKG";
            public const string EPG_START_TIME = "EPG_START_TIME";
            public const string EPG_SUBTITLE = "EPG_SUBTITLE";
            public const string EPG_WEEKDAYS = "EPG_WEEKDAYS";
            public const string FREQUENCY = "FREQUENCY";
            /// <summary>
            /// Key.ID holds "ID", the same text as the ID property's name.
            /// </summary>
            public const string ID = "ID";
            public const string IS_MHEG = "IS_MHEG";
            public const string IS_RELOAD = "IS_RELOAD";
            public const string JNDMC = "JNDMC";
            public const string MHEG_IP = "MHEG_IP";
            public const string POSION_TYPE = "POSION_TYPE";
            public const string STATUS_FLG = "STATUS_FLG";
            public const string SX = "SX";
            public const string UPDATE_TIME = "UPDATE_TIME";
            public const string UPDATE_USER = "UPDATE_USER";
            /// <summary>
            /// Key.uuid is "uuid" in lowercase, while Column_UUID is "UUID". An ordinal C# string
            /// comparison treats the two as different values.
            /// </summary>
            public const string uuid = "uuid";
        }
    }
}
