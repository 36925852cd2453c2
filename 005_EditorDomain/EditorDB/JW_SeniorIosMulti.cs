/*
 * Holds one JW_SeniorIosMulti row with three numbered app-name, iOS download URL and image
 * columns, each with a Bak twin. It also carries the group, plan, status, relation, URL, tag and
 * title columns that JW_SeniorIos has, under the same names and types. The two classes share no
 * base type, so a column added or renamed in one is not carried over to the other. The SqlGet
 * methods return each column's value as object for command-building code, and nothing here
 * validates or links the values.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorIosMulti; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorIosMulti
    {
        public const string TableName = "JW_SeniorIosMulti";

        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        /// <summary>
        /// The numbered columns are independent properties: nothing requires slot 1 to be filled
        /// before slot 2 or 3, and an unset slot holds null.
        /// </summary>
        public string Appname1H1 { get; set; }
        public string Appname1H1Bak { get; set; }
        public string Appname2H1 { get; set; }
        public string Appname2H1Bak { get; set; }
        public string Appname3H1 { get; set; }
        public string Appname3H1Bak { get; set; }
        public long ConflictsStatus { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        public string IosdownloadUrl1 { get; set; }
        public string IosdownloadUrl1Bak { get; set; }
        public string IosdownloadUrl2 { get; set; }
        public string IosdownloadUrl2Bak { get; set; }
        public string IosdownloadUrl3 { get; set; }
        public string IosdownloadUrl3Bak { get; set; }
        public long IsDefault { get; set; }
        /// <summary>
        /// A new row holds DateTime.MinValue here until assigned, and this column has no Bak twin.
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        /// <summary>
        /// PauseBak is typed EPause like Pause, so the pair can be compared or copied without
        /// conversion.
        /// </summary>
        public EPause PauseBak { get; set; }
        public string PhoneLibRelations { get; set; }
        public string PhoneLibRelationsBak { get; set; }
        public string Pic1Img { get; set; }
        public string Pic1ImgBak { get; set; }
        public string Pic2Img { get; set; }
        public string Pic2ImgBak { get; set; }
        public string Pic3Img { get; set; }
        public string Pic3ImgBak { get; set; }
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
        public long senioriosmulti_state { get; set; }

        /// <summary>
        /// Each call re-reads the property. Strings come back as the same reference or null, while
        /// long, DateTime and enum columns are boxed anew, so a returned object does not follow
        /// later changes to the row.
        /// </summary>
        public object SqlGetAppLibRelations() => AppLibRelations;
        public object SqlGetAppLibRelationsBak() => AppLibRelationsBak;
        /// <summary>
        /// Each numbered slot has its own accessor, so code that walks slots 1 to 3 must call the
        /// matching method for each number.
        /// </summary>
        public object SqlGetAppname1H1() => Appname1H1;
        public object SqlGetAppname1H1Bak() => Appname1H1Bak;
        public object SqlGetAppname2H1() => Appname2H1;
        public object SqlGetAppname2H1Bak() => Appname2H1Bak;
        public object SqlGetAppname3H1() => Appname3H1;
        public object SqlGetAppname3H1Bak() => Appname3H1Bak;
        public object SqlGetConflictsStatus() => ConflictsStatus;
        public object SqlGetGroupID() => GroupID;
        public object SqlGetGroupUUID() => GroupUUID;
        public object SqlGetID() => ID;
        public object SqlGetImageLibRelations() => ImageLibRelations;
        public object SqlGetImageLibRelationsBak() => ImageLibRelationsBak;
        public object SqlGetIosdownloadUrl1() => IosdownloadUrl1;
        public object SqlGetIosdownloadUrl1Bak() => IosdownloadUrl1Bak;
        public object SqlGetIosdownloadUrl2() => IosdownloadUrl2;
        public object SqlGetIosdownloadUrl2Bak() => IosdownloadUrl2Bak;
        public object SqlGetIosdownloadUrl3() => IosdownloadUrl3;
        public object SqlGetIosdownloadUrl3Bak() => IosdownloadUrl3Bak;
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        /// <summary>
        /// The box keeps the EditLocalStatus enum type, so code needing the stored number must
        /// convert it, as Convert.ToInt64 does.
        /// </summary>
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetOnlineStatus() => OnlineStatus;
        /// <summary>
        /// Pause and PauseBak both come back as boxed EPause values. Comparing the two returned
        /// objects with == compares box references, not values, while Equals compares the values.
        /// </summary>
        public object SqlGetPause() => Pause;
        public object SqlGetPauseBak() => PauseBak;
        public object SqlGetPhoneLibRelations() => PhoneLibRelations;
        public object SqlGetPhoneLibRelationsBak() => PhoneLibRelationsBak;
        public object SqlGetPic1Img() => Pic1Img;
        public object SqlGetPic1ImgBak() => Pic1ImgBak;
        public object SqlGetPic2Img() => Pic2Img;
        public object SqlGetPic2ImgBak() => Pic2ImgBak;
        public object SqlGetPic3Img() => Pic3Img;
        public object SqlGetPic3ImgBak() => Pic3ImgBak;
        public object SqlGetPlanID() => PlanID;
        public object SqlGetPlanUUID() => PlanUUID;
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
        /// This returns a boxed long and never null; an unassigned row gives 0.
        /// </summary>
        public object SqlGetUUID() => UUID;
    }
}
