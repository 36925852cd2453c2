/*
 * Holds one JW_SeniorIos row in which most text columns come in pairs: a value and a Bak twin of
 * the same type. The two are independent properties, so setting one never changes the other. The
 * SqlGet methods hand each column's value back as object for code that builds commands. The
 * constants give the column names, grid hotkey names and sort columns that other code uses as
 * plain strings. No method here checks or changes a value.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorIos; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorIos
    {
        public const string TableName = "JW_SeniorIos";

        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        public string AppdescText { get; set; }
        public string AppdescTextBak { get; set; }
        public string AppnameH1 { get; set; }
        public string AppnameH1Bak { get; set; }
        public long ConflictsStatus { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        public string IosdownloadUrl { get; set; }
        public string IosdownloadUrlBak { get; set; }
        public long IsDefault { get; set; }
        /// <summary>
        /// This column has no Bak twin, and a new row holds DateTime.MinValue here until it is
        /// assigned.
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        /// <summary>
        /// PauseBak is typed EPause like Pause, so a value copied between the two needs no
        /// conversion.
        /// </summary>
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
        public string Tag { get; set; }
        public string TagBak { get; set; }
        public string TargetUrl { get; set; }
        public string TargetUrlBak { get; set; }
        public string Title { get; set; }
        public string TitleBak { get; set; }
        public long UUID { get; set; }
        public long seniorios_state { get; set; }

        /// <summary>
        /// Strings come back as the same reference, null included. Long, DateTime and enum columns
        /// come back boxed, so each call makes a new box holding the value at call time, and later
        /// changes to the property do not reach an earlier box.
        /// </summary>
        public object SqlGetAppLibRelations() => AppLibRelations;
        public object SqlGetAppLibRelationsBak() => AppLibRelationsBak;
        public object SqlGetAppdescText() => AppdescText;
        public object SqlGetAppdescTextBak() => AppdescTextBak;
        public object SqlGetAppnameH1() => AppnameH1;
        public object SqlGetAppnameH1Bak() => AppnameH1Bak;
        public object SqlGetConflictsStatus() => ConflictsStatus;
        public object SqlGetGroupID() => GroupID;
        public object SqlGetGroupUUID() => GroupUUID;
        public object SqlGetID() => ID;
        public object SqlGetImageLibRelations() => ImageLibRelations;
        public object SqlGetImageLibRelationsBak() => ImageLibRelationsBak;
        public object SqlGetIosdownloadUrl() => IosdownloadUrl;
        public object SqlGetIosdownloadUrlBak() => IosdownloadUrlBak;
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        /// <summary>
        /// The boxed value keeps its EditLocalStatus type rather than an integer type, so code that
        /// needs the number must convert it, for example with Convert.ToInt64.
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
        /// <summary>
        /// Reason has no Bak twin, unlike the text columns around it.
        /// </summary>
        public object SqlGetReason() => Reason;
        public object SqlGetRepeat() => Repeat;
        public object SqlGetRepeatBak() => RepeatBak;
        public object SqlGetRepeatStatus() => RepeatStatus;
        public object SqlGetShowUrl() => ShowUrl;
        public object SqlGetShowUrlBak() => ShowUrlBak;
        public object SqlGetTag() => Tag;
        public object SqlGetTagBak() => TagBak;
        public object SqlGetTargetUrl() => TargetUrl;
        public object SqlGetTargetUrlBak() => TargetUrlBak;
        public object SqlGetTitle() => Title;
        public object SqlGetTitleBak() => TitleBak;
        /// <summary>
        /// UUID is a long, so this returns a boxed long and never null; an unassigned row gives a
        /// boxed 0.
        /// </summary>
        public object SqlGetUUID() => UUID;

        // Column names the given commands name.
        public const string Uuid = "Uuid";
        /// <summary>
        /// Each of these constants holds its own name as its value, so renaming the constant in
        /// code leaves the column string unchanged.
        /// </summary>
        public const string FieldIsdelete = "FieldIsdelete";
        public const string FieldModifyTime = "FieldModifyTime";
        public const string FieldUUid = "FieldUUid";

        // The grid's hotkey names (HotkeyManager keys by the command's name).
        public const string ctl_全选 = "全选", ctl_删除 = "删除", ctl_剪切 = "剪切", ctl_复制 = "复制", ctl_彻底删除 = "彻底删除", ctl_撤销 = "撤销", ctl_粘贴 = "粘贴";

        // Sorting by the image column sorts by the image, then by the creative's title.
        public const string KeyCol14 = "PicImg", ImageUrllCol15 = "PicImg", CreativeTitlelCol8 = "Title";

        /// <summary>
        /// With a single member, default(CheckTypes) and any uninitialised CheckTypes field equal
        /// Nornal, whose value is 0.
        /// </summary>
        public enum CheckTypes
        {
            Nornal
        }
    }
}
