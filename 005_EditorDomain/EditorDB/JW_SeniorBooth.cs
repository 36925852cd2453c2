/*
 * JW_SeniorBooth is one row of the JW_SeniorBooth table, held in auto-properties that default to
 * null, 0, DateTime.MinValue or the enum's zero value. Its editable text columns, three picture
 * columns and Pause each have a Bak twin of the same type, kept as a separate value. Each SqlGet
 * method reads one property at call time and returns it as object, boxing value types and enums. A
 * final block of string constants holds column names, each equal to its identifier.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBooth; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorBooth
    {
        /// <summary>
        /// A const is copied into callers at compile time, so changing this name requires
        /// rebuilding them.
        /// </summary>
        public const string TableName = "JW_SeniorBooth";

        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        /// <summary>
        /// Appid has no SqlGet method in this class, so it is read only through the property.
        /// </summary>
        public string Appid { get; set; }
        public long ConflictsStatus { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        /// <summary>
        /// IsDefault is a long, not a bool, and like Appid and seniorbooth_state it has no SqlGet
        /// method.
        /// </summary>
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public EPause PauseBak { get; set; }
        public string PhoneLibRelations { get; set; }
        public string PhoneLibRelationsBak { get; set; }
        /// <summary>
        /// Pic1Img through Pic3Img are three separate strings, each with its own Bak twin. Setting
        /// one leaves the other five unchanged.
        /// </summary>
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
        public string SubpathH11 { get; set; }
        public string SubpathH11Bak { get; set; }
        public string SubpathH12 { get; set; }
        public string SubpathH12Bak { get; set; }
        public string SubpathH13 { get; set; }
        public string SubpathH13Bak { get; set; }
        /// <summary>
        /// SubpathText1 to 3 follow the same numbered pattern as SubpathH1x and SubpathUrl1 to 3 in
        /// this class, each with its own Bak property.
        /// </summary>
        public string SubpathText1 { get; set; }
        public string SubpathText1Bak { get; set; }
        public string SubpathText2 { get; set; }
        public string SubpathText2Bak { get; set; }
        public string SubpathText3 { get; set; }
        public string SubpathText3Bak { get; set; }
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
        /// seniorbooth_state is the only lowercase property. It has no SqlGet method.
        /// </summary>
        public long seniorbooth_state { get; set; }

        /// <summary>
        /// Each SqlGet method takes a fresh reading every call. A boxed long, DateTime or enum
        /// returned earlier keeps the old value after the property changes, while a string comes
        /// back as the same reference, null included.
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
        /// The boxed object keeps the enum type EditLocalStatus, so unboxing straight to long
        /// fails. A caller needs the enum type or an explicit conversion.
        /// </summary>
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetOnlineStatus() => OnlineStatus;
        public object SqlGetPause() => Pause;
        public object SqlGetPauseBak() => PauseBak;
        public object SqlGetPhoneLibRelations() => PhoneLibRelations;
        public object SqlGetPhoneLibRelationsBak() => PhoneLibRelationsBak;
        /// <summary>
        /// The numbered picture accessors run in value/Bak order, one pair per picture, from 1 to
        /// 3.
        /// </summary>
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
        public object SqlGetSubpathH11() => SubpathH11;
        public object SqlGetSubpathH11Bak() => SubpathH11Bak;
        public object SqlGetSubpathH12() => SubpathH12;
        public object SqlGetSubpathH12Bak() => SubpathH12Bak;
        public object SqlGetSubpathH13() => SubpathH13;
        public object SqlGetSubpathH13Bak() => SubpathH13Bak;
        public object SqlGetSubpathText1() => SubpathText1;
        public object SqlGetSubpathText1Bak() => SubpathText1Bak;
        public object SqlGetSubpathText2() => SubpathText2;
        public object SqlGetSubpathText2Bak() => SubpathText2Bak;
        public object SqlGetSubpathText3() => SubpathText3;
        public object SqlGetSubpathText3Bak() => SubpathText3Bak;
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
        public const string IBOOTHCODE = "IBOOTHCODE";
        public const string IBOOTHNAME = "IBOOTHNAME";
        public const string IDELFLAG = "IDELFLAG";
        public const string IFLAG = "IFLAG";
        public const string IIDLEBEGIN = "IIDLEBEGIN";
        public const string IIDLEEND = "IIDLEEND";
        public const string IINTERFACEFILE = "IINTERFACEFILE";
        public const string IIPOINT = "IIPOINT";
        public const string IISUSEORG = "IISUSEORG";
        public const string ILOGIN = "ILOGIN";
        public const string ILOGINEND = "ILOGINEND";
        public const string ILOGINSTART = "ILOGINSTART";
        public const string ILOGINSTE = "ILOGINSTE";
        public const string ILOGINSTF = "ILOGINSTF";
        public const string ILOGINSTMO = "ILOGINSTMO";
        public const string ILOGINSTS = "ILOGINSTS";
        public const string ILOGINSTT = "ILOGINSTT";
        public const string ILOGINSTTh = "ILOGINSTTh";
        public const string ILOGINSTW = "ILOGINSTW";
        public const string IPASSWORD = "IPASSWORD";
        public const string IPEOPLETHR = "IPEOPLETHR";
        public const string IPORT = "IPORT";
        public const string IPORTNO = "IPORTNO";
        public const string IREGDATE = "IREGDATE";
        public const string ISHOWTYPE = "ISHOWTYPE";
        public const string ISIGTEMPLIB = "ISIGTEMPLIB";
        public const string ISORTNO = "ISORTNO";
        public const string ITFCONFIG = "ITFCONFIG";
        public const string ITUKEPHOTOTHR = "ITUKEPHOTOTHR";
        public const string IURL = "IURL";
        public const string IUSEDATE = "IUSEDATE";
        public const string IUSERID = "IUSERID";
        /// <summary>
        /// The double leading underscore is part of the value, so __UUID is "__UUID" and __SUUID is
        /// "__SUUID". These do not equal the UUID property's name.
        /// </summary>
        public const string __ANGLEX = "__ANGLEX";
        public const string __ANGLEY = "__ANGLEY";
        public const string __ANGLEZ = "__ANGLEZ";
        public const string __BOMDATA = "__BOMDATA";
        public const string __BOMIMGPATH = "__BOMIMGPATH";
        public const string __CREATETIME = "__CREATETIME";
        public const string __GUID = "__GUID";
        public const string __HEIGHT = "__HEIGHT";
        public const string __IGUID = "__IGUID";
        public const string __IPID = "__IPID";
        public const string __IPUUID = "__IPUUID";
        public const string __IUUID = "__IUUID";
        public const string __LENGTH = "__LENGTH";
        public const string __NAME = "__NAME";
        public const string __ONLINESTATUS = "__ONLINESTATUS";
        public const string __ORDERDIR = "__ORDERDIR";
        public const string __PID = "__PID";
        public const string __POSX = "__POSX";
        public const string __POSY = "__POSY";
        public const string __POSZ = "__POSZ";
        public const string __PUUID = "__PUUID";
        public const string __SBTFS = "__SBTFS";
        public const string __SBTIS = "__SBTIS";
        public const string __SBTYPE = "__SBTYPE";
        public const string __SID = "__SID";
        public const string __SUUID = "__SUUID";
        public const string __UUID = "__UUID";
        public const string __WIDTH = "__WIDTH";
    }
}
