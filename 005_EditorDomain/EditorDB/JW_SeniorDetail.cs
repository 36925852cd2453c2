/*
 * JW_SeniorDetail is one row of the JW_SeniorDetail table, held in auto-properties that keep their
 * defaults until assigned. Editable text columns and Pause come paired with Bak twins of the same
 * type that never update each other. Each SqlGet method reads one property at call time and
 * returns it as object. A short block of string constants, each equal to its own identifier,
 * closes the class.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorDetail; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorDetail
    {
        /// <summary>
        /// A const is inlined into callers, so renaming the table needs a rebuild of every user of
        /// it.
        /// </summary>
        public const string TableName = "JW_SeniorDetail";

        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        /// <summary>
        /// Appid has no SqlGet method here, so it is reached only through the property. The same
        /// holds for IsDefault, Name and seniordetail_state.
        /// </summary>
        public string Appid { get; set; }
        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public string DescTextBak { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        /// <summary>
        /// Name has no Bak twin, unlike Title and DescText. It also has no SqlGet method.
        /// </summary>
        public string Name { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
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
        /// <summary>
        /// SubpathH1Des1 to 3 pair with SubpathH11 to 13 by number only. The class keeps them as
        /// unrelated strings, each with its own Bak property.
        /// </summary>
        public string SubpathH1Des1 { get; set; }
        public string SubpathH1Des1Bak { get; set; }
        public string SubpathH1Des2 { get; set; }
        public string SubpathH1Des2Bak { get; set; }
        public string SubpathH1Des3 { get; set; }
        public string SubpathH1Des3Bak { get; set; }
        /// <summary>
        /// This class has one unnumbered SubpathUrl with its Bak twin, not a numbered set.
        /// </summary>
        public string SubpathUrl { get; set; }
        public string SubpathUrlBak { get; set; }
        public string Tag { get; set; }
        public string TagBak { get; set; }
        public string TargetUrl { get; set; }
        public string TargetUrlBak { get; set; }
        public string Title { get; set; }
        public string TitleBak { get; set; }
        public long UUID { get; set; }
        public long seniordetail_state { get; set; }

        /// <summary>
        /// Each SqlGet method reads its property afresh on every call. A long, DateTime or enum is
        /// returned as a new boxed copy, and a string as the same reference, null included.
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
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        /// <summary>
        /// The result is a boxed EditLocalStatus, not a boxed long, so callers that unbox must use
        /// the enum type.
        /// </summary>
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
        public object SqlGetSubpathH1Des1() => SubpathH1Des1;
        public object SqlGetSubpathH1Des1Bak() => SubpathH1Des1Bak;
        public object SqlGetSubpathH1Des2() => SubpathH1Des2;
        public object SqlGetSubpathH1Des2Bak() => SubpathH1Des2Bak;
        public object SqlGetSubpathH1Des3() => SubpathH1Des3;
        public object SqlGetSubpathH1Des3Bak() => SubpathH1Des3Bak;
        public object SqlGetSubpathUrl() => SubpathUrl;
        public object SqlGetSubpathUrlBak() => SubpathUrlBak;
        public object SqlGetTag() => Tag;
        public object SqlGetTagBak() => TagBak;
        public object SqlGetTargetUrl() => TargetUrl;
        public object SqlGetTargetUrlBak() => TargetUrlBak;
        public object SqlGetTitle() => Title;
        public object SqlGetTitleBak() => TitleBak;
        public object SqlGetUUID() => UUID;

        // Column names the given commands name.
        public const string ClosingClothingUUID = "ClosingClothingUUID";
        public const string ClosingUnitID = "ClosingUnitID";
        public const string ConfirmCount = "ConfirmCount";
        public const string FirstBatch = "FirstBatch";
        public const string ShoeState = "ShoeState";
        public const string TypeID = "TypeID";
        public const string UpdateTimeFlag = "UpdateTimeFlag";
    }
}
