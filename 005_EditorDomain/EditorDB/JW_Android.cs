/*
 * Holds one JW_Android row: thirty-nine settable properties, twelve of which come in X and XBak
 * pairs of the same type, and a SqlGet method for thirty-six of them. Each SqlGet method reads its
 * property when called and returns it as object, so callers get the current value, not one
 * captured earlier. IsDefault, LinkUrl and android_state have no SqlGet method.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Android; SqlGet* give each column's stored value. </summary>
    public class JW_Android
    {
        public const string TableName = "JW_Android";

        /// <summary>
        /// Each XBak property is set on its own; nothing in this class copies X into XBak or
        /// compares the two.
        /// </summary>
        public string AndroiddetailUrl { get; set; }
        public string AndroiddetailUrlBak { get; set; }
        public string AndroiddownloadUrl { get; set; }
        public string AndroiddownloadUrlBak { get; set; }
        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        public string AppnameH1 { get; set; }
        public string AppnameH1Bak { get; set; }
        /// <summary>
        /// ConflictsStatus, RepeatStatus, IsDefault and android_state are plain long, not enums, so
        /// any value a long can hold is accepted.
        /// </summary>
        public long ConflictsStatus { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public string LinkUrl { get; set; }
        /// <summary>
        /// LocalStatus takes the EditLocalStatus values Normal, Added, Modified or Deleted, and
        /// until set it holds the enum's zero value, Normal.
        /// </summary>
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public string PackageNameH1 { get; set; }
        public string PackageNameH1Bak { get; set; }
        public string PackageVersionH1 { get; set; }
        public string PackageVersionH1Bak { get; set; }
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
        public string Tag { get; set; }
        public string TagBak { get; set; }
        public long UUID { get; set; }
        public long android_state { get; set; }

        /// <summary>
        /// Returning object boxes the value: a long comes back as a boxed long and a null string
        /// stays null, so a caller must cast back to the property's own type.
        /// </summary>
        public object SqlGetAndroiddetailUrl() => AndroiddetailUrl;
        public object SqlGetAndroiddetailUrlBak() => AndroiddetailUrlBak;
        public object SqlGetAndroiddownloadUrl() => AndroiddownloadUrl;
        public object SqlGetAndroiddownloadUrlBak() => AndroiddownloadUrlBak;
        public object SqlGetAppLibRelations() => AppLibRelations;
        public object SqlGetAppLibRelationsBak() => AppLibRelationsBak;
        public object SqlGetAppnameH1() => AppnameH1;
        public object SqlGetAppnameH1Bak() => AppnameH1Bak;
        public object SqlGetConflictsStatus() => ConflictsStatus;
        public object SqlGetGroupID() => GroupID;
        public object SqlGetGroupUUID() => GroupUUID;
        public object SqlGetID() => ID;
        public object SqlGetImageLibRelations() => ImageLibRelations;
        public object SqlGetImageLibRelationsBak() => ImageLibRelationsBak;
        /// <summary>
        /// Yields a boxed DateTime; on a row whose LastUpdateTime was never set it gives
        /// DateTime.MinValue, the property's default.
        /// </summary>
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetOnlineStatus() => OnlineStatus;
        public object SqlGetPackageNameH1() => PackageNameH1;
        public object SqlGetPackageNameH1Bak() => PackageNameH1Bak;
        public object SqlGetPackageVersionH1() => PackageVersionH1;
        public object SqlGetPackageVersionH1Bak() => PackageVersionH1Bak;
        /// <summary>
        /// Yields a boxed EPause, not an integer, so a caller that needs the number must unbox to
        /// EPause and then cast.
        /// </summary>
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
        public object SqlGetTag() => Tag;
        public object SqlGetTagBak() => TagBak;
        public object SqlGetUUID() => UUID;
    }
}
