/*
 * Holds one row of the JW_SeniorGolden table as a mutable object made of public auto-properties,
 * one-line SqlGet* readers and string constants. Each SqlGet* method reads one property at call
 * time and returns it typed as object, so long, DateTime and enum values are boxed while strings
 * pass through as the same reference, null included. No property validates its input or depends on
 * another, so callers may set them in any order before reading them back. The constants at the end
 * are plain column-name strings that need no instance and are independent of the property values.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorGolden; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorGolden
    {
        /// <summary>
        /// Compile-time constant: C# copies its value into every assembly that references it, so
        /// changing the table name here also means rebuilding those assemblies, or they keep the
        /// old string.
        /// </summary>
        public const string TableName = "JW_SeniorGolden";

        /// <summary>
        /// Most text properties come in pairs with a matching ...Bak twin of the same type; each
        /// twin is its own auto-property with its own backing field, so writing one never changes
        /// the other.
        /// </summary>
        public string AppLibRelations { get; set; }
        public string AppLibRelationsBak { get; set; }
        /// <summary>
        /// ConflictsStatus, IsDefault, RepeatStatus and seniorgolden_state are plain long values
        /// with no range check; one that is never assigned reads as 0.
        /// </summary>
        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public string DescTextBak { get; set; }
        /// <summary>
        /// Nothing in this class ties GroupID to GroupUUID, or PlanID to PlanUUID; setting one
        /// member of a pair leaves the other exactly as it was.
        /// </summary>
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        /// <summary>
        /// H11, H12 and H13 each have a Bak twin and a getter; the digits belong to the names only,
        /// and there is no indexed or looped access to them.
        /// </summary>
        public string H11 { get; set; }
        public string H11Bak { get; set; }
        public string H12 { get; set; }
        public string H12Bak { get; set; }
        public string H13 { get; set; }
        public string H13Bak { get; set; }
        /// <summary>
        /// ID and UUID are also independent longs; SqlGetID and SqlGetUUID box whatever values they
        /// hold at the moment of the call.
        /// </summary>
        public long ID { get; set; }
        public string ImageLibRelations { get; set; }
        public string ImageLibRelationsBak { get; set; }
        /// <summary>
        /// Typed long rather than bool, so any value, not only 0 and 1, can be assigned and is
        /// returned unchanged.
        /// </summary>
        public long IsDefault { get; set; }
        public string LargeTitle { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned, with DateTimeKind.Unspecified;
        /// SqlGetLastUpdateTime boxes that value as it is, so an unset row reports MinValue rather
        /// than null.
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
        /// <summary>
        /// LocalStatus, OnlineStatus, Pause and PauseBak are enum-typed; an unset one holds the
        /// enum's zero value, and C# also accepts casts of numbers that match no named member, so
        /// these can hold values outside the declared list.
        /// </summary>
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        /// <summary>
        /// Pause and PauseBak share the EPause type and, like the string pairs, are stored
        /// separately.
        /// </summary>
        public EPause Pause { get; set; }
        public EPause PauseBak { get; set; }
        public string PhoneLibRelations { get; set; }
        public string PhoneLibRelationsBak { get; set; }
        public string PicImg { get; set; }
        public string PicImgBak { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        /// <summary>
        /// Reason, LargeTitle and SmallTitle are the only string properties without a Bak twin.
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// Repeat is a string and RepeatStatus a long; they are separate properties, and assigning
        /// either leaves the other untouched.
        /// </summary>
        public string Repeat { get; set; }
        public string RepeatBak { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string ShowUrlBak { get; set; }
        public string SmallTitle { get; set; }
        /// <summary>
        /// SubpathText and SubpathUrl run over two-digit suffixes whose first and second digits
        /// each go from 1 to 3, giving nine text and nine URL properties, each with a Bak twin: 36
        /// string properties in all, for example SubpathText21 and SubpathText21Bak.
        /// </summary>
        public string SubpathText11 { get; set; }
        public string SubpathText11Bak { get; set; }
        public string SubpathText12 { get; set; }
        public string SubpathText12Bak { get; set; }
        public string SubpathText13 { get; set; }
        public string SubpathText13Bak { get; set; }
        public string SubpathText21 { get; set; }
        public string SubpathText21Bak { get; set; }
        public string SubpathText22 { get; set; }
        public string SubpathText22Bak { get; set; }
        public string SubpathText23 { get; set; }
        public string SubpathText23Bak { get; set; }
        public string SubpathText31 { get; set; }
        public string SubpathText31Bak { get; set; }
        public string SubpathText32 { get; set; }
        public string SubpathText32Bak { get; set; }
        public string SubpathText33 { get; set; }
        public string SubpathText33Bak { get; set; }
        /// <summary>
        /// URL strings are stored exactly as assigned; nothing here checks their format, length or
        /// whether they are empty.
        /// </summary>
        public string SubpathUrl11 { get; set; }
        public string SubpathUrl11Bak { get; set; }
        public string SubpathUrl12 { get; set; }
        public string SubpathUrl12Bak { get; set; }
        public string SubpathUrl13 { get; set; }
        public string SubpathUrl13Bak { get; set; }
        public string SubpathUrl21 { get; set; }
        public string SubpathUrl21Bak { get; set; }
        public string SubpathUrl22 { get; set; }
        public string SubpathUrl22Bak { get; set; }
        public string SubpathUrl23 { get; set; }
        public string SubpathUrl23Bak { get; set; }
        public string SubpathUrl31 { get; set; }
        public string SubpathUrl31Bak { get; set; }
        public string SubpathUrl32 { get; set; }
        public string SubpathUrl32Bak { get; set; }
        public string SubpathUrl33 { get; set; }
        public string SubpathUrl33Bak { get; set; }
        /// <summary>
        /// Tag and TagBak follow the same pairing as the other text fields, one getter each.
        /// </summary>
        public string Tag { get; set; }
        public string TagBak { get; set; }
        public string TargetUrl { get; set; }
        public string TargetUrlBak { get; set; }
        public string Title { get; set; }
        public string TitleBak { get; set; }
        public long UUID { get; set; }
        /// <summary>
        /// Properties are listed in ordinal order, where lowercase letters sort after uppercase
        /// ones, which is why seniorgolden_state comes after UUID; the getters below follow the
        /// same order, which makes each name easy to match with its reader.
        /// </summary>
        public long seniorgolden_state { get; set; }

        /// <summary>
        /// Each getter returns its property typed as object. A string comes back as the same
        /// reference, so a null property yields null, not DBNull.Value, and an empty string stays
        /// empty; any conversion for storage is left to the caller.
        /// </summary>
        public object SqlGetAppLibRelations() => AppLibRelations;
        public object SqlGetAppLibRelationsBak() => AppLibRelationsBak;
        /// <summary>
        /// The long is boxed as a long: for a value of 5, (int)SqlGetConflictsStatus() throws
        /// InvalidCastException, while (long) unboxing or Convert.ToInt32 works.
        /// </summary>
        public object SqlGetConflictsStatus() => ConflictsStatus;
        public object SqlGetDescText() => DescText;
        public object SqlGetDescTextBak() => DescTextBak;
        public object SqlGetGroupID() => GroupID;
        public object SqlGetGroupUUID() => GroupUUID;
        public object SqlGetH11() => H11;
        public object SqlGetH11Bak() => H11Bak;
        public object SqlGetH12() => H12;
        public object SqlGetH12Bak() => H12Bak;
        public object SqlGetH13() => H13;
        public object SqlGetH13Bak() => H13Bak;
        /// <summary>
        /// Every call boxes again and allocates a new object, so two calls give equal values but
        /// not the same reference; compare them with Equals, not ==, on the object type.
        /// </summary>
        public object SqlGetID() => ID;
        public object SqlGetImageLibRelations() => ImageLibRelations;
        public object SqlGetImageLibRelationsBak() => ImageLibRelationsBak;
        /// <summary>
        /// The boxed DateTime keeps its Kind and full precision; nothing here converts time zones
        /// or rounds to the second.
        /// </summary>
        public object SqlGetLastUpdateTime() => LastUpdateTime;
        /// <summary>
        /// The boxed enum keeps its enum type, so GetType() reports EditLocalStatus rather than an
        /// integer type; Convert.ToInt64 on the result gives its number.
        /// </summary>
        public object SqlGetLocalStatus() => LocalStatus;
        public object SqlGetOnlineStatus() => OnlineStatus;
        /// <summary>
        /// SqlGetPause and SqlGetPauseBak read separate properties, so they can return different
        /// EPause values for the same row.
        /// </summary>
        public object SqlGetPause() => Pause;
        public object SqlGetPauseBak() => PauseBak;
        public object SqlGetPhoneLibRelations() => PhoneLibRelations;
        public object SqlGetPhoneLibRelationsBak() => PhoneLibRelationsBak;
        public object SqlGetPicImg() => PicImg;
        public object SqlGetPicImgBak() => PicImgBak;
        /// <summary>
        /// PlanID and PlanUUID are read independently; calling one getter does not read or change
        /// the other.
        /// </summary>
        public object SqlGetPlanID() => PlanID;
        public object SqlGetPlanUUID() => PlanUUID;
        public object SqlGetReason() => Reason;
        public object SqlGetRepeat() => Repeat;
        public object SqlGetRepeatBak() => RepeatBak;
        public object SqlGetRepeatStatus() => RepeatStatus;
        public object SqlGetShowUrl() => ShowUrl;
        public object SqlGetShowUrlBak() => ShowUrlBak;
        /// <summary>
        /// The Subpath getters mirror the property grid exactly: one reader per suffix, and one
        /// more for each Bak twin.
        /// </summary>
        public object SqlGetSubpathText11() => SubpathText11;
        public object SqlGetSubpathText11Bak() => SubpathText11Bak;
        public object SqlGetSubpathText12() => SubpathText12;
        public object SqlGetSubpathText12Bak() => SubpathText12Bak;
        public object SqlGetSubpathText13() => SubpathText13;
        public object SqlGetSubpathText13Bak() => SubpathText13Bak;
        public object SqlGetSubpathText21() => SubpathText21;
        public object SqlGetSubpathText21Bak() => SubpathText21Bak;
        public object SqlGetSubpathText22() => SubpathText22;
        public object SqlGetSubpathText22Bak() => SubpathText22Bak;
        public object SqlGetSubpathText23() => SubpathText23;
        public object SqlGetSubpathText23Bak() => SubpathText23Bak;
        public object SqlGetSubpathText31() => SubpathText31;
        public object SqlGetSubpathText31Bak() => SubpathText31Bak;
        public object SqlGetSubpathText32() => SubpathText32;
        public object SqlGetSubpathText32Bak() => SubpathText32Bak;
        public object SqlGetSubpathText33() => SubpathText33;
        public object SqlGetSubpathText33Bak() => SubpathText33Bak;
        /// <summary>
        /// URL getters return the stored strings unchanged, null included.
        /// </summary>
        public object SqlGetSubpathUrl11() => SubpathUrl11;
        public object SqlGetSubpathUrl11Bak() => SubpathUrl11Bak;
        public object SqlGetSubpathUrl12() => SubpathUrl12;
        public object SqlGetSubpathUrl12Bak() => SubpathUrl12Bak;
        public object SqlGetSubpathUrl13() => SubpathUrl13;
        public object SqlGetSubpathUrl13Bak() => SubpathUrl13Bak;
        public object SqlGetSubpathUrl21() => SubpathUrl21;
        public object SqlGetSubpathUrl21Bak() => SubpathUrl21Bak;
        public object SqlGetSubpathUrl22() => SubpathUrl22;
        public object SqlGetSubpathUrl22Bak() => SubpathUrl22Bak;
        public object SqlGetSubpathUrl23() => SubpathUrl23;
        public object SqlGetSubpathUrl23Bak() => SubpathUrl23Bak;
        public object SqlGetSubpathUrl31() => SubpathUrl31;
        public object SqlGetSubpathUrl31Bak() => SubpathUrl31Bak;
        public object SqlGetSubpathUrl32() => SubpathUrl32;
        public object SqlGetSubpathUrl32Bak() => SubpathUrl32Bak;
        public object SqlGetSubpathUrl33() => SubpathUrl33;
        public object SqlGetSubpathUrl33Bak() => SubpathUrl33Bak;
        /// <summary>
        /// Tag, TargetUrl and Title each have two readers, one for the value and one for its Bak
        /// twin.
        /// </summary>
        public object SqlGetTag() => Tag;
        public object SqlGetTagBak() => TagBak;
        public object SqlGetTargetUrl() => TargetUrl;
        public object SqlGetTargetUrlBak() => TargetUrlBak;
        public object SqlGetTitle() => Title;
        public object SqlGetTitleBak() => TitleBak;
        /// <summary>
        /// Every getter is a plain read with no side effects, so calling them repeatedly or in any
        /// order gives the same results as long as no property is set in between.
        /// </summary>
        public object SqlGetUUID() => UUID;

        // Column names the given commands name.
        public const string A_Photo = "A_Photo";
        /// <summary>
        /// Most column constants come in pairs in which the second name is the first with 32
        /// appended, and each constant's value equals its own identifier, so A_Photo32 holds
        /// "A_Photo32".
        /// </summary>
        public const string A_Photo32 = "A_Photo32";
        /// <summary>
        /// The B_ constants follow the same pairing, each base name directly followed by its 32
        /// twin.
        /// </summary>
        public const string B_CheckStop = "B_CheckStop";
        public const string B_CheckStop32 = "B_CheckStop32";
        public const string B_Del = "B_Del";
        public const string B_Del32 = "B_Del32";
        public const string B_GuardianIdentity = "B_GuardianIdentity";
        public const string B_GuardianIdentity32 = "B_GuardianIdentity32";
        public const string B_IsBrokenLaw = "B_IsBrokenLaw";
        public const string B_IsBrokenLaw32 = "B_IsBrokenLaw32";
        public const string B_IsDriverLicense = "B_IsDriverLicense";
        public const string B_IsDriverLicense32 = "B_IsDriverLicense32";
        public const string B_IsLastSolo = "B_IsLastSolo";
        public const string B_IsLastSolo32 = "B_IsLastSolo32";
        public const string B_IsReward = "B_IsReward";
        public const string B_IsReward32 = "B_IsReward32";
        public const string B_OldRegWhy = "B_OldRegWhy";
        public const string B_OldRegWhy32 = "B_OldRegWhy32";
        public const string B_TempOrgIsOut = "B_TempOrgIsOut";
        public const string B_TempOrgIsOut32 = "B_TempOrgIsOut32";
        /// <summary>
        /// The D_ group keeps the pairing too; these are only names, and nothing in this class
        /// holds or converts the values stored under them.
        /// </summary>
        public const string D_AreaRecTime = "D_AreaRecTime";
        public const string D_AreaRecTime32 = "D_AreaRecTime32";
        public const string D_CopBeginDate = "D_CopBeginDate";
        public const string D_CopBeginDate32 = "D_CopBeginDate32";
        public const string D_CopEndDate = "D_CopEndDate";
        public const string D_CopEndDate32 = "D_CopEndDate32";
        public const string D_CreateTime = "D_CreateTime";
        public const string D_CreateTime32 = "D_CreateTime32";
        public const string D_InserviceDate = "D_InserviceDate";
        public const string D_InserviceDate32 = "D_InserviceDate32";
        public const string D_MojRecTime = "D_MojRecTime";
        public const string D_MojRecTime32 = "D_MojRecTime32";
        public const string D_OldBeginDate = "D_OldBeginDate";
        public const string D_OldBeginDate32 = "D_OldBeginDate32";
        public const string D_OldEndDate = "D_OldEndDate";
        /// <summary>
        /// Here the suffix stacks: the 32 twin of D_OldEndDate2 is D_OldEndDate232, which is 2
        /// followed by 32, not a number 232, and ordinal sorting puts it between D_OldEndDate2 and
        /// D_OldEndDate32.
        /// </summary>
        public const string D_OldEndDate2 = "D_OldEndDate2";
        public const string D_OldEndDate232 = "D_OldEndDate232";
        public const string D_OldEndDate32 = "D_OldEndDate32";
        public const string D_RecTime = "D_RecTime";
        public const string D_RecTime32 = "D_RecTime32";
        public const string D_UpdateTime = "D_UpdateTime";
        public const string D_UpdateTime32 = "D_UpdateTime32";
        /// <summary>
        /// In the FN_T_ group the value drops the prefix: FN_T_ChildIndex holds "ChildIndex", so
        /// searching the code for the literal finds the bare word, not the constant's name. This
        /// group has no 32 twins.
        /// </summary>
        public const string FN_T_ChildIndex = "ChildIndex";
        public const string FN_T_CreateTime = "CreateTime";
        /// <summary>
        /// Several FN_T_ names come in runs of three ending in D, E and T: D4 to D9, DD2 to DD9 and
        /// DG; DE has only D and T, DD stands alone, and D2P and the D3P names form their own run.
        /// </summary>
        public const string FN_T_D2P = "D2P";
        public const string FN_T_D3P1DCY = "D3P1DCY";
        public const string FN_T_D3P7Y = "D3P7Y";
        public const string FN_T_D3P9N = "D3P9N";
        public const string FN_T_D3PAD = "D3PAD";
        public const string FN_T_D3PBD = "D3PBD";
        public const string FN_T_D3PGZT = "D3PGZT";
        public const string FN_T_D3PLDCZDS = "D3PLDCZDS";
        public const string FN_T_D3PMQ = "D3PMQ";
        public const string FN_T_D3PTD = "D3PTD";
        public const string FN_T_D3PZDZL = "D3PZDZL";
        public const string FN_T_D4D = "D4D";
        public const string FN_T_D4E = "D4E";
        public const string FN_T_D4T = "D4T";
        public const string FN_T_D5D = "D5D";
        public const string FN_T_D5E = "D5E";
        public const string FN_T_D5T = "D5T";
        public const string FN_T_D6D = "D6D";
        public const string FN_T_D6E = "D6E";
        public const string FN_T_D6T = "D6T";
        public const string FN_T_D7D = "D7D";
        public const string FN_T_D7E = "D7E";
        public const string FN_T_D7T = "D7T";
        public const string FN_T_D8D = "D8D";
        public const string FN_T_D8E = "D8E";
        public const string FN_T_D8T = "D8T";
        public const string FN_T_D9D = "D9D";
        public const string FN_T_D9E = "D9E";
        public const string FN_T_D9T = "D9T";
        public const string FN_T_DD = "DD";
        public const string FN_T_DD2D = "DD2D";
        public const string FN_T_DD2E = "DD2E";
        public const string FN_T_DD2T = "DD2T";
        public const string FN_T_DD3D = "DD3D";
        public const string FN_T_DD3E = "DD3E";
        public const string FN_T_DD3T = "DD3T";
        public const string FN_T_DD4D = "DD4D";
        public const string FN_T_DD4E = "DD4E";
        public const string FN_T_DD4T = "DD4T";
        public const string FN_T_DD5D = "DD5D";
        public const string FN_T_DD5E = "DD5E";
        public const string FN_T_DD5T = "DD5T";
        public const string FN_T_DD6D = "DD6D";
        public const string FN_T_DD6E = "DD6E";
        public const string FN_T_DD6T = "DD6T";
        public const string FN_T_DD7D = "DD7D";
        public const string FN_T_DD7E = "DD7E";
        public const string FN_T_DD7T = "DD7T";
        public const string FN_T_DD8D = "DD8D";
        public const string FN_T_DD8E = "DD8E";
        public const string FN_T_DD8T = "DD8T";
        public const string FN_T_DD9D = "DD9D";
        public const string FN_T_DD9E = "DD9E";
        public const string FN_T_DD9T = "DD9T";
        public const string FN_T_DED = "DED";
        public const string FN_T_DET = "DET";
        public const string FN_T_DGD = "DGD";
        public const string FN_T_DGE = "DGE";
        public const string FN_T_DGT = "DGT";
        /// <summary>
        /// FN_T_GroupID, FN_T_GroupUUID, FN_T_PlanID, FN_T_PlanUUID and FN_T_UUID are the only
        /// constants whose values equal names of properties in this class; the other FN_T_ values
        /// such as CreateTime, IsAdd or SubCount match no property here.
        /// </summary>
        public const string FN_T_GroupID = "GroupID";
        public const string FN_T_GroupUUID = "GroupUUID";
        public const string FN_T_IsAdd = "IsAdd";
        public const string FN_T_LastModifyUUID = "LastModifyUUID";
        public const string FN_T_PlanID = "PlanID";
        public const string FN_T_PlanUUID = "PlanUUID";
        /// <summary>
        /// SUUID is a separate name from UUID; the class has a UUID property but no SUUID property.
        /// </summary>
        public const string FN_T_SUUID = "SUUID";
        public const string FN_T_SubCount = "SubCount";
        public const string FN_T_UUID = "UUID";
        /// <summary>
        /// None of the A_, B_, D_, N_ or S_ constants matches a property of this class, so a row
        /// object carries no value for any of them.
        /// </summary>
        public const string N_ArchivesApplyCode = "N_ArchivesApplyCode";
        public const string N_ArchivesApplyCode32 = "N_ArchivesApplyCode32";
        public const string N_ArchivesCode = "N_ArchivesCode";
        public const string N_ArchivesCode32 = "N_ArchivesCode32";
        public const string N_GuardianAge = "N_GuardianAge";
        public const string N_GuardianAge32 = "N_GuardianAge32";
        public const string N_InputOrganCode = "N_InputOrganCode";
        public const string N_InputOrganCode32 = "N_InputOrganCode32";
        public const string N_Organ = "N_Organ";
        public const string N_Organ32 = "N_Organ32";
        public const string N_SeniorCode = "N_SeniorCode";
        public const string N_SeniorCode32 = "N_SeniorCode32";
        public const string N_StateKeep = "N_StateKeep";
        public const string N_StateKeep32 = "N_StateKeep32";
        /// <summary>
        /// The S_ group is the largest and keeps the same rule: base name, then its 32 twin, with
        /// values equal to the identifiers.
        /// </summary>
        public const string S_AccLevelCode = "S_AccLevelCode";
        public const string S_AccLevelCode32 = "S_AccLevelCode32";
        public const string S_AppContactmMethod = "S_AppContactmMethod";
        public const string S_AppContactmMethod32 = "S_AppContactmMethod32";
        public const string S_AppHandleObl = "S_AppHandleObl";
        public const string S_AppHandleObl32 = "S_AppHandleObl32";
        public const string S_AreaOrgName = "S_AreaOrgName";
        public const string S_AreaOrgName32 = "S_AreaOrgName32";
        public const string S_AreaProcRemarks = "S_AreaProcRemarks";
        public const string S_AreaProcRemarks32 = "S_AreaProcRemarks32";
        public const string S_AreaProcState = "S_AreaProcState";
        public const string S_AreaProcState32 = "S_AreaProcState32";
        public const string S_AreaRecName = "S_AreaRecName";
        public const string S_AreaRecName32 = "S_AreaRecName32";
        public const string S_AssistPerCode = "S_AssistPerCode";
        public const string S_AssistPerCode32 = "S_AssistPerCode32";
        public const string S_BackReason = "S_BackReason";
        public const string S_BackReason32 = "S_BackReason32";
        public const string S_BirDate = "S_BirDate";
        public const string S_BirDate32 = "S_BirDate32";
        public const string S_BreakReason = "S_BreakReason";
        public const string S_BreakReason32 = "S_BreakReason32";
        public const string S_BreakRecNum = "S_BreakRecNum";
        public const string S_BreakRecNum32 = "S_BreakRecNum32";
        public const string S_BreakTime = "S_BreakTime";
        public const string S_BreakTime32 = "S_BreakTime32";
        public const string S_BriMen = "S_BriMen";
        public const string S_BriMen32 = "S_BriMen32";
        public const string S_CarLicenceA = "S_CarLicenceA";
        public const string S_CarLicenceA32 = "S_CarLicenceA32";
        public const string S_CarLicenceB = "S_CarLicenceB";
        public const string S_CarLicenceB32 = "S_CarLicenceB32";
        public const string S_CarLicenceC = "S_CarLicenceC";
        public const string S_CarLicenceC32 = "S_CarLicenceC32";
        public const string S_CarLicenceD = "S_CarLicenceD";
        public const string S_CarLicenceD32 = "S_CarLicenceD32";
        public const string S_CarLicenceE = "S_CarLicenceE";
        public const string S_CarLicenceE32 = "S_CarLicenceE32";
        public const string S_CarLicenceF = "S_CarLicenceF";
        public const string S_CarLicenceF32 = "S_CarLicenceF32";
        public const string S_CarLicenceG = "S_CarLicenceG";
        public const string S_CarLicenceG32 = "S_CarLicenceG32";
        /// <summary>
        /// Each pair is two distinct strings, so code that picks one of the pair gets only that
        /// column name, never both.
        /// </summary>
        public const string S_CertNum = "S_CertNum";
        public const string S_CertNum32 = "S_CertNum32";
        public const string S_CertTypeCode = "S_CertTypeCode";
        public const string S_CertTypeCode32 = "S_CertTypeCode32";
        public const string S_CheckReason = "S_CheckReason";
        public const string S_CheckReason32 = "S_CheckReason32";
        public const string S_CheckState = "S_CheckState";
        public const string S_CheckState32 = "S_CheckState32";
        public const string S_Comments = "S_Comments";
        public const string S_Comments32 = "S_Comments32";
        public const string S_CopAddr = "S_CopAddr";
        public const string S_CopAddr32 = "S_CopAddr32";
        public const string S_CopCertNum = "S_CopCertNum";
        public const string S_CopCertNum32 = "S_CopCertNum32";
        public const string S_CopCertType = "S_CopCertType";
        public const string S_CopCertType32 = "S_CopCertType32";
        public const string S_CopCountry = "S_CopCountry";
        public const string S_CopCountry32 = "S_CopCountry32";
        public const string S_CopLinkTel = "S_CopLinkTel";
        public const string S_CopLinkTel32 = "S_CopLinkTel32";
        public const string S_CopName = "S_CopName";
        public const string S_CopName32 = "S_CopName32";
        public const string S_CopOrgan = "S_CopOrgan";
        public const string S_CopOrgan32 = "S_CopOrgan32";
        public const string S_Creater = "S_Creater";
        public const string S_Creater32 = "S_Creater32";
        public const string S_DDesc = "S_DDesc";
        public const string S_DDesc32 = "S_DDesc32";
        public const string S_DeedDesc = "S_DeedDesc";
        public const string S_DeedDesc32 = "S_DeedDesc32";
        public const string S_DomicileCode = "S_DomicileCode";
        public const string S_DomicileCode32 = "S_DomicileCode32";
        public const string S_GoldenType = "S_GoldenType";
        public const string S_GoldenType32 = "S_GoldenType32";
        public const string S_GuardianAddr = "S_GuardianAddr";
        public const string S_GuardianAddr32 = "S_GuardianAddr32";
        public const string S_GuardianCertNum = "S_GuardianCertNum";
        public const string S_GuardianCertNum32 = "S_GuardianCertNum32";
        public const string S_GuardianCertType = "S_GuardianCertType";
        public const string S_GuardianCertType32 = "S_GuardianCertType32";
        public const string S_GuardianLinkTel = "S_GuardianLinkTel";
        public const string S_GuardianLinkTel32 = "S_GuardianLinkTel32";
        public const string S_GuardianName = "S_GuardianName";
        public const string S_GuardianName32 = "S_GuardianName32";
        public const string S_GuardianNation = "S_GuardianNation";
        public const string S_GuardianNation32 = "S_GuardianNation32";
        public const string S_HandOrgCode = "S_HandOrgCode";
        public const string S_HandOrgCode32 = "S_HandOrgCode32";
        public const string S_HandleDepartment = "S_HandleDepartment";
        public const string S_HandleDepartment32 = "S_HandleDepartment32";
        public const string S_HandoverPerson = "S_HandoverPerson";
        public const string S_HandoverPerson32 = "S_HandoverPerson32";
        public const string S_HandoverTel = "S_HandoverTel";
        /// <summary>
        /// S_HandoverTel2 stacks suffixes like D_OldEndDate2: its 32 twin is S_HandoverTel232,
        /// sorted before S_HandoverTel32.
        /// </summary>
        public const string S_HandoverTel2 = "S_HandoverTel2";
        public const string S_HandoverTel232 = "S_HandoverTel232";
        public const string S_HandoverTel32 = "S_HandoverTel32";
        public const string S_HandoverUnit = "S_HandoverUnit";
        public const string S_HandoverUnit32 = "S_HandoverUnit32";
        public const string S_Id_No = "S_Id_No";
        public const string S_Id_No32 = "S_Id_No32";
        public const string S_IllegalBehavior = "S_IllegalBehavior";
        public const string S_IllegalBehavior32 = "S_IllegalBehavior32";
        public const string S_IllegalLawItem = "S_IllegalLawItem";
        public const string S_IllegalLawItem32 = "S_IllegalLawItem32";
        public const string S_IllegalType = "S_IllegalType";
        public const string S_IllegalType32 = "S_IllegalType32";
        public const string S_InfoType = "S_InfoType";
        public const string S_InfoType32 = "S_InfoType32";
        public const string S_InputPerson = "S_InputPerson";
        public const string S_InputPerson32 = "S_InputPerson32";
        public const string S_IsCommonUsage = "S_IsCommonUsage";
        public const string S_IsCommonUsage32 = "S_IsCommonUsage32";
        public const string S_IsForceBreak = "S_IsForceBreak";
        public const string S_IsForceBreak32 = "S_IsForceBreak32";
        public const string S_IsGv = "S_IsGv";
        public const string S_IsGv32 = "S_IsGv32";
        public const string S_IsNPO = "S_IsNPO";
        public const string S_IsNPO32 = "S_IsNPO32";
        public const string S_IsOnlyLPR = "S_IsOnlyLPR";
        public const string S_IsOnlyLPR32 = "S_IsOnlyLPR32";
        public const string S_IsOutCharge = "S_IsOutCharge";
        public const string S_IsOutCharge32 = "S_IsOutCharge32";
        public const string S_IsProcess = "S_IsProcess";
        public const string S_IsProcess32 = "S_IsProcess32";
        public const string S_IsSolo = "S_IsSolo";
        public const string S_IsSolo32 = "S_IsSolo32";
        public const string S_IsTeam = "S_IsTeam";
        public const string S_IsTeam32 = "S_IsTeam32";
        public const string S_IsVideoDiscernment = "S_IsVideoDiscernment";
        public const string S_IsVideoDiscernment32 = "S_IsVideoDiscernment32";
        public const string S_ListenAuth = "S_ListenAuth";
        public const string S_ListenAuth32 = "S_ListenAuth32";
        public const string S_MojOrgName = "S_MojOrgName";
        public const string S_MojOrgName32 = "S_MojOrgName32";
        public const string S_MojProcRemarks = "S_MojProcRemarks";
        public const string S_MojProcRemarks32 = "S_MojProcRemarks32";
        public const string S_MojProcState = "S_MojProcState";
        public const string S_MojProcState32 = "S_MojProcState32";
        public const string S_MojRecName = "S_MojRecName";
        public const string S_MojRecName32 = "S_MojRecName32";
        public const string S_Name = "S_Name";
        public const string S_Name32 = "S_Name32";
        public const string S_Nation = "S_Nation";
        public const string S_Nation32 = "S_Nation32";
        public const string S_OldNationName = "S_OldNationName";
        public const string S_OldNationName32 = "S_OldNationName32";
        public const string S_OldOrgan = "S_OldOrgan";
        public const string S_OldOrgan32 = "S_OldOrgan32";
        public const string S_OracleCode = "S_OracleCode";
        public const string S_OracleCode32 = "S_OracleCode32";
        public const string S_OrgMobilephone = "S_OrgMobilephone";
        public const string S_OrgMobilephone32 = "S_OrgMobilephone32";
        public const string S_OrgName = "S_OrgName";
        public const string S_OrgName32 = "S_OrgName32";
        public const string S_ProcRemarks = "S_ProcRemarks";
        public const string S_ProcRemarks32 = "S_ProcRemarks32";
        public const string S_ProcState = "S_ProcState";
        public const string S_ProcState32 = "S_ProcState32";
        public const string S_RecName = "S_RecName";
        public const string S_RecName32 = "S_RecName32";
        public const string S_RecomOrgName = "S_RecomOrgName";
        public const string S_RecomOrgName32 = "S_RecomOrgName32";
        public const string S_RecomPersonName = "S_RecomPersonName";
        public const string S_RecomPersonName32 = "S_RecomPersonName32";
        public const string S_RecomPersonRel = "S_RecomPersonRel";
        public const string S_RecomPersonRel32 = "S_RecomPersonRel32";
        public const string S_RecomPersonTel = "S_RecomPersonTel";
        public const string S_RecomPersonTel32 = "S_RecomPersonTel32";
        public const string S_Remark = "S_Remark";
        public const string S_Remark32 = "S_Remark32";
        public const string S_RespContactmMethod = "S_RespContactmMethod";
        public const string S_RespContactmMethod32 = "S_RespContactmMethod32";
        public const string S_RespHandleObl = "S_RespHandleObl";
        public const string S_RespHandleObl32 = "S_RespHandleObl32";
        public const string S_RewNature = "S_RewNature";
        public const string S_RewNature32 = "S_RewNature32";
        public const string S_SafetyCheckCode = "S_SafetyCheckCode";
        public const string S_SafetyCheckCode32 = "S_SafetyCheckCode32";
        public const string S_SeeReason = "S_SeeReason";
        public const string S_SeeReason32 = "S_SeeReason32";
        /// <summary>
        /// S_SeniorGoldenID is a column name only; the row's own identifiers are the ID and UUID
        /// properties above.
        /// </summary>
        public const string S_SeniorGoldenID = "S_SeniorGoldenID";
        public const string S_SeniorGoldenID32 = "S_SeniorGoldenID32";
        public const string S_SeniorNum = "S_SeniorNum";
        public const string S_SeniorNum32 = "S_SeniorNum32";
        public const string S_SeniorTypeCode = "S_SeniorTypeCode";
        public const string S_SeniorTypeCode32 = "S_SeniorTypeCode32";
        public const string S_Sex = "S_Sex";
        public const string S_Sex32 = "S_Sex32";
        public const string S_TelCode = "S_TelCode";
        public const string S_TelCode32 = "S_TelCode32";
        public const string S_TempOrgAreaCode = "S_TempOrgAreaCode";
        public const string S_TempOrgAreaCode32 = "S_TempOrgAreaCode32";
        public const string S_TempOrgAreaName = "S_TempOrgAreaName";
        public const string S_TempOrgAreaName32 = "S_TempOrgAreaName32";
        public const string S_TempOrgBusiness = "S_TempOrgBusiness";
        public const string S_TempOrgBusiness32 = "S_TempOrgBusiness32";
        public const string S_TempOrgCount = "S_TempOrgCount";
        public const string S_TempOrgCount32 = "S_TempOrgCount32";
        public const string S_TempOrgName = "S_TempOrgName";
        public const string S_TempOrgName32 = "S_TempOrgName32";
        public const string S_TempOrgPersonName = "S_TempOrgPersonName";
        public const string S_TempOrgPersonName32 = "S_TempOrgPersonName32";
        public const string S_TempOrgTel = "S_TempOrgTel";
        public const string S_TempOrgTel32 = "S_TempOrgTel32";
        public const string S_TempOrgUnitName = "S_TempOrgUnitName";
        public const string S_TempOrgUnitName32 = "S_TempOrgUnitName32";
        public const string S_UpdateUser = "S_UpdateUser";
        public const string S_UpdateUser32 = "S_UpdateUser32";
        /// <summary>
        /// S_Xzlb and S_Xzlb32 close the list; following the same ordinal order and 32 pairing for
        /// new constants keeps each name next to its twin.
        /// </summary>
        public const string S_Xzlb = "S_Xzlb";
        public const string S_Xzlb32 = "S_Xzlb32";
    }
}
