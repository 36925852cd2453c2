/*
 * Holds one JW_Group row: thirty-five settable properties, twelve of them in X and XBak pairs of
 * the same type, a SqlGet method for every property except group_state, and the nested AL class of
 * column-name strings. The SqlGet methods read their property when called and return it boxed as
 * object. The AL constants spell the same names as the properties, for code that needs a column
 * name as text; renaming a property does not rename its constant, so the two must be changed
 * together.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Group; SqlGet* give each column's stored value. </summary>
    public class JW_Group
    {
        public const string TableName = "JW_Group";

        /// <summary>
        /// Each XBak property is stored apart from its X partner; nothing here copies or compares
        /// the two, so a caller that edits X leaves XBak unchanged.
        /// </summary>
        public EAdPlatformOS AdPlatformOS { get; set; }
        public EAdPlatformOS AdPlatformOSBak { get; set; }
        /// <summary>
        /// BroadRatio, ExactRatio, PhraseRatio and Price are double, so a fractional value such as
        /// 1.5 is kept as given; no range is checked.
        /// </summary>
        public double BroadRatio { get; set; }
        public double BroadRatioBak { get; set; }
        public long ChildStatus { get; set; }
        public long ConflictsStatus { get; set; }
        public string ExactNegative { get; set; }
        public string ExactNegativeBak { get; set; }
        public double ExactRatio { get; set; }
        public double ExactRatioBak { get; set; }
        public long ID { get; set; }
        public DateTime LastUpdateTime { get; set; }
        /// <summary>
        /// LocalStatus holds EditLocalStatus.Normal, the enum's zero, until set; after setting it
        /// to Modified, SqlGetLocalStatus returns a boxed EditLocalStatus.Modified.
        /// </summary>
        public EditLocalStatus LocalStatus { get; set; }
        public string Name { get; set; }
        public string NameBak { get; set; }
        public string Negative { get; set; }
        public string NegativeBak { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public EPause PauseBak { get; set; }
        public double PhraseRatio { get; set; }
        public double PhraseRatioBak { get; set; }
        public string PinYin { get; set; }
        public string PinYinBak { get; set; }
        /// <summary>
        /// PlanID and PlanUUID are plain long values; this class does not check that a JW_Plan row
        /// with them exists.
        /// </summary>
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public double Price { get; set; }
        public double PriceBak { get; set; }
        public string Repeat { get; set; }
        public string RepeatBak { get; set; }
        public long RepeatStatus { get; set; }
        public string Tag { get; set; }
        public string TagBak { get; set; }
        public long UUID { get; set; }
        /// <summary>
        /// group_state has neither a SqlGet method nor an AL constant.
        /// </summary>
        public long group_state { get; set; }

        /// <summary>
        /// Each method boxes its property: with Price at 2.5, SqlGetPrice returns a boxed double
        /// 2.5, and the enum getters return the boxed enum, not its number.
        /// </summary>
        public object SqlGetAdPlatformOS() => AdPlatformOS;
        public object SqlGetAdPlatformOSBak() => AdPlatformOSBak;
        public object SqlGetBroadRatio() => BroadRatio;
        public object SqlGetBroadRatioBak() => BroadRatioBak;
        public object SqlGetChildStatus() => ChildStatus;
        public object SqlGetConflictsStatus() => ConflictsStatus;
        public object SqlGetExactNegative() => ExactNegative;
        public object SqlGetExactNegativeBak() => ExactNegativeBak;
        public object SqlGetExactRatio() => ExactRatio;
        public object SqlGetExactRatioBak() => ExactRatioBak;
        public object SqlGetID() => ID;
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetName() => Name;
        public object SqlGetNameBak() => NameBak;
        public object SqlGetNegative() => Negative;
        public object SqlGetNegativeBak() => NegativeBak;
        public object SqlGetOnlineStatus() => OnlineStatus;
        public object SqlGetPause() => Pause;
        public object SqlGetPauseBak() => PauseBak;
        public object SqlGetPhraseRatio() => PhraseRatio;
        public object SqlGetPhraseRatioBak() => PhraseRatioBak;
        public object SqlGetPinYin() => PinYin;
        public object SqlGetPinYinBak() => PinYinBak;
        public object SqlGetPlanID() => PlanID;
        public object SqlGetPlanUUID() => PlanUUID;
        public object SqlGetPrice() => Price;
        public object SqlGetPriceBak() => PriceBak;
        public object SqlGetRepeat() => Repeat;
        public object SqlGetRepeatBak() => RepeatBak;
        public object SqlGetRepeatStatus() => RepeatStatus;
        public object SqlGetTag() => Tag;
        public object SqlGetTagBak() => TagBak;
        public object SqlGetUUID() => UUID;

        // Column names the given commands name.
        public const string Key_UUID = "UUID";

        /// <summary>
        /// Each of the thirty-four constants in AL is the text of the property of the same name,
        /// matching the thirty-four SqlGet methods; AL.UUID holds the same text as Key_UUID.
        /// </summary>
        public static class AL
        {
            public const string AdPlatformOS = "AdPlatformOS";
            public const string AdPlatformOSBak = "AdPlatformOSBak";
            public const string BroadRatio = "BroadRatio";
            public const string BroadRatioBak = "BroadRatioBak";
            public const string ChildStatus = "ChildStatus";
            public const string ConflictsStatus = "ConflictsStatus";
            public const string ExactNegative = "ExactNegative";
            public const string ExactNegativeBak = "ExactNegativeBak";
            public const string ExactRatio = "ExactRatio";
            public const string ExactRatioBak = "ExactRatioBak";
            public const string ID = "ID";
            public const string LastUpdateTime = "LastUpdateTime";
            public const string LocalStatus = "LocalStatus";
            public const string Name = "Name";
            public const string NameBak = "NameBak";
            public const string Negative = "Negative";
            public const string NegativeBak = "NegativeBak";
            public const string OnlineStatus = "OnlineStatus";
            public const string Pause = "Pause";
            public const string PauseBak = "PauseBak";
            public const string PhraseRatio = "PhraseRatio";
            public const string PhraseRatioBak = "PhraseRatioBak";
            public const string PinYin = "PinYin";
            public const string PinYinBak = "PinYinBak";
            public const string PlanID = "PlanID";
            public const string PlanUUID = "PlanUUID";
            public const string Price = "Price";
            public const string PriceBak = "PriceBak";
            public const string Repeat = "Repeat";
            public const string RepeatBak = "RepeatBak";
            public const string RepeatStatus = "RepeatStatus";
            public const string Tag = "Tag";
            public const string TagBak = "TagBak";
            /// <summary>
            /// These strings are case-sensitive under ordinary C# comparison, so "UUID" does not
            /// equal a lowercase "uuid".
            /// </summary>
            public const string UUID = "UUID";
        }
    }
}
