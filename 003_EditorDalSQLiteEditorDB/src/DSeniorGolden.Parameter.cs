/*
 * Copies selected fields of a JW_SeniorGolden model onto a DbCommand as named parameters, one for
 * each column name the caller passes. SetParameter walks the column names in the order given. It
 * maps each known name to the model's matching SqlGet accessor and hands the result to a
 * three-argument SetParameter overload under the name "@" plus the column name. Names it does not
 * recognise are skipped. The caller therefore decides which parameters a command receives, and can
 * bind just the columns an insert, update or filter needs. The method keeps no state between
 * calls; everything it adds goes onto the command passed in.
 */
using Pro.Common;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;

using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// B_JW_SeniorGolden数据访问层
    /// 继承DBasic抽象类，并实现ISeniorGolden接口。
    /// </summary>
    public partial class DSeniorGolden : DBasic, ISeniorGolden
    {
        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="aComm">参数列表</param>
        /// <param name="aModel">模型实体类</param>
        /// <param name="aColumns">字段数组</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public  void SetParameter(DbCommand aComm, JW_SeniorGolden aModel, params string[] aColumns)
        {
            // Parameters are bound in the order the names appear in aColumns, not in the order of
            // the cases below. An empty array binds nothing, and the command is left as it was. A
            // null array passed explicitly makes the foreach throw a NullReferenceException before
            // any parameter is bound. A name listed twice reaches the overload twice with the same
            // parameter name.
            foreach (var x in aColumns)
            {
                // C# string switches compare ordinally, so matching is case-sensitive. For
                // example, "title" or " Title" falls through to the default case, and @Title is
                // then not bound at all.
                switch (x)
                {
                    // Every case follows one pattern. It reads the value through the model's
                    // SqlGet accessor of the same name and passes it on under the "@"-prefixed
                    // column name. Adding a column means adding one more case of this shape, with
                    // identical spelling in the case label and the parameter name.
                    case "UUID":
                        SetParameter(aComm, "@UUID", aModel.SqlGetUUID());
                        break;
                    // ID sits beside UUID as a separate column, and each is bound only when its
                    // own name is requested. Passing "UUID" does not also bind @ID.
                    case "ID":
                        SetParameter(aComm, "@ID", aModel.SqlGetID());
                        break;
                    // The plan and group pairs follow the same split as the row's own keys. Each
                    // of PlanUUID, PlanID, GroupUUID and GroupID must be named on its own to be
                    // bound.
                    case "PlanUUID":
                        SetParameter(aComm, "@PlanUUID", aModel.SqlGetPlanUUID());
                        break;
                    case "PlanID":
                        SetParameter(aComm, "@PlanID", aModel.SqlGetPlanID());
                        break;
                    case "GroupUUID":
                        SetParameter(aComm, "@GroupUUID", aModel.SqlGetGroupUUID());
                        break;
                    case "GroupID":
                        SetParameter(aComm, "@GroupID", aModel.SqlGetGroupID());
                        break;
                    // The four status columns have no Bak counterpart in this switch. Each is
                    // bound only from its own accessor.
                    case "ConflictsStatus":
                        SetParameter(aComm, "@ConflictsStatus", aModel.SqlGetConflictsStatus());
                        break;
                    case "RepeatStatus":
                        SetParameter(aComm, "@RepeatStatus", aModel.SqlGetRepeatStatus());
                        break;
                    case "OnlineStatus":
                        SetParameter(aComm, "@OnlineStatus", aModel.SqlGetOnlineStatus());
                        break;
                    case "LocalStatus":
                        SetParameter(aComm, "@LocalStatus", aModel.SqlGetLocalStatus());
                        break;
                    // Most content columns from here on come in pairs, a plain name and the same
                    // name ending in Bak. Each half has its own case and accessor, so binding
                    // "Tag" never binds @TagBak; both names must be listed to bind both.
                    case "Tag":
                        SetParameter(aComm, "@Tag", aModel.SqlGetTag());
                        break;
                    // The Bak case reads SqlGetTagBak, not SqlGetTag. The two parameters can
                    // therefore carry different values from the same model.
                    case "TagBak":
                        SetParameter(aComm, "@TagBak", aModel.SqlGetTagBak());
                        break;
                    case "Title":
                        SetParameter(aComm, "@Title", aModel.SqlGetTitle());
                        break;
                    case "TitleBak":
                        SetParameter(aComm, "@TitleBak", aModel.SqlGetTitleBak());
                        break;
                    case "DescText":
                        SetParameter(aComm, "@DescText", aModel.SqlGetDescText());
                        break;
                    case "DescTextBak":
                        SetParameter(aComm, "@DescTextBak", aModel.SqlGetDescTextBak());
                        break;
                    case "PicImg":
                        SetParameter(aComm, "@PicImg", aModel.SqlGetPicImg());
                        break;
                    case "PicImgBak":
                        SetParameter(aComm, "@PicImgBak", aModel.SqlGetPicImgBak());
                        break;
                    case "ShowUrl":
                        SetParameter(aComm, "@ShowUrl", aModel.SqlGetShowUrl());
                        break;
                    case "ShowUrlBak":
                        SetParameter(aComm, "@ShowUrlBak", aModel.SqlGetShowUrlBak());
                        break;
                    case "TargetUrl":
                        SetParameter(aComm, "@TargetUrl", aModel.SqlGetTargetUrl());
                        break;
                    case "TargetUrlBak":
                        SetParameter(aComm, "@TargetUrlBak", aModel.SqlGetTargetUrlBak());
                        break;
                    // H11, H12 and H13 each head a block of six sub-path columns. This block is
                    // SubpathText11 to 13 and SubpathUrl11 to 13, each with its Bak twin.
                    case "H11":
                        SetParameter(aComm, "@H11", aModel.SqlGetH11());
                        break;
                    case "H11Bak":
                        SetParameter(aComm, "@H11Bak", aModel.SqlGetH11Bak());
                        break;
                    // In the sub-path names the first digit matches the H block and the second
                    // counts 1 to 3 within it. For example, "SubpathUrl12" binds @SubpathUrl12
                    // from SqlGetSubpathUrl12.
                    case "SubpathText11":
                        SetParameter(aComm, "@SubpathText11", aModel.SqlGetSubpathText11());
                        break;
                    case "SubpathText11Bak":
                        SetParameter(aComm, "@SubpathText11Bak", aModel.SqlGetSubpathText11Bak());
                        break;
                    case "SubpathUrl11":
                        SetParameter(aComm, "@SubpathUrl11", aModel.SqlGetSubpathUrl11());
                        break;
                    case "SubpathUrl11Bak":
                        SetParameter(aComm, "@SubpathUrl11Bak", aModel.SqlGetSubpathUrl11Bak());
                        break;
                    case "SubpathText12":
                        SetParameter(aComm, "@SubpathText12", aModel.SqlGetSubpathText12());
                        break;
                    case "SubpathText12Bak":
                        SetParameter(aComm, "@SubpathText12Bak", aModel.SqlGetSubpathText12Bak());
                        break;
                    case "SubpathUrl12":
                        SetParameter(aComm, "@SubpathUrl12", aModel.SqlGetSubpathUrl12());
                        break;
                    case "SubpathUrl12Bak":
                        SetParameter(aComm, "@SubpathUrl12Bak", aModel.SqlGetSubpathUrl12Bak());
                        break;
                    case "SubpathText13":
                        SetParameter(aComm, "@SubpathText13", aModel.SqlGetSubpathText13());
                        break;
                    case "SubpathText13Bak":
                        SetParameter(aComm, "@SubpathText13Bak", aModel.SqlGetSubpathText13Bak());
                        break;
                    case "SubpathUrl13":
                        SetParameter(aComm, "@SubpathUrl13", aModel.SqlGetSubpathUrl13());
                        break;
                    case "SubpathUrl13Bak":
                        SetParameter(aComm, "@SubpathUrl13Bak", aModel.SqlGetSubpathUrl13Bak());
                        break;
                    // The second block, under H12, uses sub-path numbers starting with 2 (21 to
                    // 23). The naming still has to match character for character, or the default
                    // case drops it.
                    case "H12":
                        SetParameter(aComm, "@H12", aModel.SqlGetH12());
                        break;
                    case "H12Bak":
                        SetParameter(aComm, "@H12Bak", aModel.SqlGetH12Bak());
                        break;
                    case "SubpathText21":
                        SetParameter(aComm, "@SubpathText21", aModel.SqlGetSubpathText21());
                        break;
                    case "SubpathText21Bak":
                        SetParameter(aComm, "@SubpathText21Bak", aModel.SqlGetSubpathText21Bak());
                        break;
                    case "SubpathUrl21":
                        SetParameter(aComm, "@SubpathUrl21", aModel.SqlGetSubpathUrl21());
                        break;
                    case "SubpathUrl21Bak":
                        SetParameter(aComm, "@SubpathUrl21Bak", aModel.SqlGetSubpathUrl21Bak());
                        break;
                    case "SubpathText22":
                        SetParameter(aComm, "@SubpathText22", aModel.SqlGetSubpathText22());
                        break;
                    case "SubpathText22Bak":
                        SetParameter(aComm, "@SubpathText22Bak", aModel.SqlGetSubpathText22Bak());
                        break;
                    case "SubpathUrl22":
                        SetParameter(aComm, "@SubpathUrl22", aModel.SqlGetSubpathUrl22());
                        break;
                    case "SubpathUrl22Bak":
                        SetParameter(aComm, "@SubpathUrl22Bak", aModel.SqlGetSubpathUrl22Bak());
                        break;
                    case "SubpathText23":
                        SetParameter(aComm, "@SubpathText23", aModel.SqlGetSubpathText23());
                        break;
                    case "SubpathText23Bak":
                        SetParameter(aComm, "@SubpathText23Bak", aModel.SqlGetSubpathText23Bak());
                        break;
                    case "SubpathUrl23":
                        SetParameter(aComm, "@SubpathUrl23", aModel.SqlGetSubpathUrl23());
                        break;
                    case "SubpathUrl23Bak":
                        SetParameter(aComm, "@SubpathUrl23Bak", aModel.SqlGetSubpathUrl23Bak());
                        break;
                    // The third block, under H13, uses sub-path numbers 31 to 33. In all, the
                    // three blocks give 3 H columns and 18 sub-path columns, each with a Bak twin.
                    case "H13":
                        SetParameter(aComm, "@H13", aModel.SqlGetH13());
                        break;
                    case "H13Bak":
                        SetParameter(aComm, "@H13Bak", aModel.SqlGetH13Bak());
                        break;
                    case "SubpathText31":
                        SetParameter(aComm, "@SubpathText31", aModel.SqlGetSubpathText31());
                        break;
                    case "SubpathText31Bak":
                        SetParameter(aComm, "@SubpathText31Bak", aModel.SqlGetSubpathText31Bak());
                        break;
                    case "SubpathUrl31":
                        SetParameter(aComm, "@SubpathUrl31", aModel.SqlGetSubpathUrl31());
                        break;
                    case "SubpathUrl31Bak":
                        SetParameter(aComm, "@SubpathUrl31Bak", aModel.SqlGetSubpathUrl31Bak());
                        break;
                    case "SubpathText32":
                        SetParameter(aComm, "@SubpathText32", aModel.SqlGetSubpathText32());
                        break;
                    case "SubpathText32Bak":
                        SetParameter(aComm, "@SubpathText32Bak", aModel.SqlGetSubpathText32Bak());
                        break;
                    case "SubpathUrl32":
                        SetParameter(aComm, "@SubpathUrl32", aModel.SqlGetSubpathUrl32());
                        break;
                    case "SubpathUrl32Bak":
                        SetParameter(aComm, "@SubpathUrl32Bak", aModel.SqlGetSubpathUrl32Bak());
                        break;
                    case "SubpathText33":
                        SetParameter(aComm, "@SubpathText33", aModel.SqlGetSubpathText33());
                        break;
                    case "SubpathText33Bak":
                        SetParameter(aComm, "@SubpathText33Bak", aModel.SqlGetSubpathText33Bak());
                        break;
                    case "SubpathUrl33":
                        SetParameter(aComm, "@SubpathUrl33", aModel.SqlGetSubpathUrl33());
                        break;
                    case "SubpathUrl33Bak":
                        SetParameter(aComm, "@SubpathUrl33Bak", aModel.SqlGetSubpathUrl33Bak());
                        break;
                    // Pause and Repeat go back to the plain-plus-Bak pairing used by the content
                    // columns above.
                    case "Pause":
                        SetParameter(aComm, "@Pause", aModel.SqlGetPause());
                        break;
                    case "PauseBak":
                        SetParameter(aComm, "@PauseBak", aModel.SqlGetPauseBak());
                        break;
                    case "Repeat":
                        SetParameter(aComm, "@Repeat", aModel.SqlGetRepeat());
                        break;
                    case "RepeatBak":
                        SetParameter(aComm, "@RepeatBak", aModel.SqlGetRepeatBak());
                        break;
                    // Reason has no Bak case, so "ReasonBak" would fall to the default branch and
                    // bind nothing.
                    case "Reason":
                        SetParameter(aComm, "@Reason", aModel.SqlGetReason());
                        break;
                    // In each relation pair the Bak case comes first in the switch. That does not
                    // affect binding order, which follows aColumns alone.
                    case "PhoneLibRelationsBak":
                        SetParameter(aComm, "@PhoneLibRelationsBak", aModel.SqlGetPhoneLibRelationsBak());
                        break;
                    case "PhoneLibRelations":
                        SetParameter(aComm, "@PhoneLibRelations", aModel.SqlGetPhoneLibRelations());
                        break;
                    case "AppLibRelationsBak":
                        SetParameter(aComm, "@AppLibRelationsBak", aModel.SqlGetAppLibRelationsBak());
                        break;
                    case "AppLibRelations":
                        SetParameter(aComm, "@AppLibRelations", aModel.SqlGetAppLibRelations());
                        break;
                    case "ImageLibRelationsBak":
                        SetParameter(aComm, "@ImageLibRelationsBak", aModel.SqlGetImageLibRelationsBak());
                        break;
                    case "ImageLibRelations":
                        SetParameter(aComm, "@ImageLibRelations", aModel.SqlGetImageLibRelations());
                        break;
                    // LastUpdateTime is bound from SqlGetLastUpdateTime like any other column.
                    // This method sets no timestamp itself; whatever the model holds is what gets
                    // bound.
                    case "LastUpdateTime":
                        SetParameter(aComm, "@LastUpdateTime", aModel.SqlGetLastUpdateTime());
                        break;
                    // Unknown names are ignored silently rather than raising an error. A
                    // misspelled column therefore leaves its parameter unbound on the command
                    // instead of failing here.
                    default:
                        break;
                }
            }
        }
    }
}
