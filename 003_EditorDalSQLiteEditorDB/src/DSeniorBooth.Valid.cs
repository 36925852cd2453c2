/*
 * Copies selected fields of a JW_SeniorBooth model onto a database command as named parameters,
 * and supplies the two validation-command hooks, both of which return null. SetParameter walks the
 * caller's column list in order and matches each name to one model accessor. It then hands the
 * value, under the same name, to the three-argument SetParameter overload. Because only the listed
 * columns are bound, one model can serve commands that use different column subsets. Names that
 * have no matching case are skipped without error.
 */
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using Pro.Common;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooth : DBasic, ISeniorBooth
    {
        #region 设置通用参数值

        /// <summary>
        /// 设置通用参数值
        /// </summary>
        /// <param name="aComm">数据库命令</param>
        /// <param name="aModel">JW_SeniorBooth模型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameter(DbCommand aComm, JW_SeniorBooth aModel, params string[] aColumns)
        {
            // The parameters are bound in the order of aColumns, and a name listed twice is bound
            // twice. An empty list binds nothing and leaves aComm unchanged. If null is passed
            // explicitly instead of a params list, the foreach throws a NullReferenceException
            // before any parameter is set.
            foreach (var tempStr in aColumns)
            {
                // A C# string switch compares names exactly, with case mattering. For example,
                // "title" or "Title " matches no case and falls through to default. The column
                // name must therefore be spelled exactly as the case label, which is also the
                // parameter name used.
                switch (tempStr)
                {
                    // Each case passes the literal column name as the parameter name, so the SQL
                    // text must use these same names. The value always comes from the matching
                    // SqlGet method on aModel.
                    case "UUID":
                        SetParameter(aComm, "UUID", aModel.SqlGetUUID());
                        break;
                    case "ID":
                        SetParameter(aComm, "ID", aModel.SqlGetID());
                        break;
                    case "PlanUUID":
                        SetParameter(aComm, "PlanUUID", aModel.SqlGetPlanUUID());
                        break;
                    case "PlanID":
                        SetParameter(aComm, "PlanID", aModel.SqlGetPlanID());
                        break;
                    case "GroupUUID":
                        SetParameter(aComm, "GroupUUID", aModel.SqlGetGroupUUID());
                        break;
                    case "GroupID":
                        SetParameter(aComm, "GroupID", aModel.SqlGetGroupID());
                        break;
                    // The four status columns are bound like any other column; this method applies
                    // no rule between them.
                    case "ConflictsStatus":
                        SetParameter(aComm, "ConflictsStatus", aModel.SqlGetConflictsStatus());
                        break;
                    case "RepeatStatus":
                        SetParameter(aComm, "RepeatStatus", aModel.SqlGetRepeatStatus());
                        break;
                    case "OnlineStatus":
                        SetParameter(aComm, "OnlineStatus", aModel.SqlGetOnlineStatus());
                        break;
                    case "LocalStatus":
                        SetParameter(aComm, "LocalStatus", aModel.SqlGetLocalStatus());
                        break;
                    // From here on, most columns come in pairs of a value and a matching Bak
                    // column. Each half is a separate case, so a caller that lists only "Tag"
                    // binds Tag without TagBak.
                    case "Tag":
                        SetParameter(aComm, "Tag", aModel.SqlGetTag());
                        break;
                    case "TagBak":
                        SetParameter(aComm, "TagBak", aModel.SqlGetTagBak());
                        break;
                    case "Title":
                        SetParameter(aComm, "Title", aModel.SqlGetTitle());
                        break;
                    case "TitleBak":
                        SetParameter(aComm, "TitleBak", aModel.SqlGetTitleBak());
                        break;
                    case "ShowUrl":
                        SetParameter(aComm, "ShowUrl", aModel.SqlGetShowUrl());
                        break;
                    case "ShowUrlBak":
                        SetParameter(aComm, "ShowUrlBak", aModel.SqlGetShowUrlBak());
                        break;
                    case "TargetUrl":
                        SetParameter(aComm, "TargetUrl", aModel.SqlGetTargetUrl());
                        break;
                    case "TargetUrlBak":
                        SetParameter(aComm, "TargetUrlBak", aModel.SqlGetTargetUrlBak());
                        break;
                    // The Subpath/Pic columns repeat the same set of fields for slots 1, 2 and 3:
                    // H1n, Textn, PicnImg and SubpathUrln, each with a Bak column. A new slot
                    // needs its own eight cases added here.
                    case "SubpathH11":
                        SetParameter(aComm, "SubpathH11", aModel.SqlGetSubpathH11());
                        break;
                    case "SubpathH11Bak":
                        SetParameter(aComm, "SubpathH11Bak", aModel.SqlGetSubpathH11Bak());
                        break;
                    case "SubpathText1":
                        SetParameter(aComm, "SubpathText1", aModel.SqlGetSubpathText1());
                        break;
                    case "SubpathText1Bak":
                        SetParameter(aComm, "SubpathText1Bak", aModel.SqlGetSubpathText1Bak());
                        break;
                    case "Pic1Img":
                        SetParameter(aComm, "Pic1Img", aModel.SqlGetPic1Img());
                        break;
                    case "Pic1ImgBak":
                        SetParameter(aComm, "Pic1ImgBak", aModel.SqlGetPic1ImgBak());
                        break;
                    case "SubpathUrl1":
                        SetParameter(aComm, "SubpathUrl1", aModel.SqlGetSubpathUrl1());
                        break;
                    case "SubpathUrl1Bak":
                        SetParameter(aComm, "SubpathUrl1Bak", aModel.SqlGetSubpathUrl1Bak());
                        break;
                    // This is slot 2 of the repeated group; its cases mirror slot 1 with the digit
                    // changed.
                    case "SubpathH12":
                        SetParameter(aComm, "SubpathH12", aModel.SqlGetSubpathH12());
                        break;
                    case "SubpathH12Bak":
                        SetParameter(aComm, "SubpathH12Bak", aModel.SqlGetSubpathH12Bak());
                        break;
                    case "SubpathText2":
                        SetParameter(aComm, "SubpathText2", aModel.SqlGetSubpathText2());
                        break;
                    case "SubpathText2Bak":
                        SetParameter(aComm, "SubpathText2Bak", aModel.SqlGetSubpathText2Bak());
                        break;
                    case "Pic2Img":
                        SetParameter(aComm, "Pic2Img", aModel.SqlGetPic2Img());
                        break;
                    case "Pic2ImgBak":
                        SetParameter(aComm, "Pic2ImgBak", aModel.SqlGetPic2ImgBak());
                        break;
                    case "SubpathUrl2":
                        SetParameter(aComm, "SubpathUrl2", aModel.SqlGetSubpathUrl2());
                        break;
                    case "SubpathUrl2Bak":
                        SetParameter(aComm, "SubpathUrl2Bak", aModel.SqlGetSubpathUrl2Bak());
                        break;
                    // This is slot 3, the last slot handled; a column such as "SubpathH14" reaches
                    // default and is not bound.
                    case "SubpathH13":
                        SetParameter(aComm, "SubpathH13", aModel.SqlGetSubpathH13());
                        break;
                    case "SubpathH13Bak":
                        SetParameter(aComm, "SubpathH13Bak", aModel.SqlGetSubpathH13Bak());
                        break;
                    case "SubpathText3":
                        SetParameter(aComm, "SubpathText3", aModel.SqlGetSubpathText3());
                        break;
                    case "SubpathText3Bak":
                        SetParameter(aComm, "SubpathText3Bak", aModel.SqlGetSubpathText3Bak());
                        break;
                    case "Pic3Img":
                        SetParameter(aComm, "Pic3Img", aModel.SqlGetPic3Img());
                        break;
                    case "Pic3ImgBak":
                        SetParameter(aComm, "Pic3ImgBak", aModel.SqlGetPic3ImgBak());
                        break;
                    case "SubpathUrl3":
                        SetParameter(aComm, "SubpathUrl3", aModel.SqlGetSubpathUrl3());
                        break;
                    case "SubpathUrl3Bak":
                        SetParameter(aComm, "SubpathUrl3Bak", aModel.SqlGetSubpathUrl3Bak());
                        break;
                    // Pause and Repeat each follow the value and Bak pattern.
                    case "Pause":
                        SetParameter(aComm, "Pause", aModel.SqlGetPause());
                        break;
                    case "PauseBak":
                        SetParameter(aComm, "PauseBak", aModel.SqlGetPauseBak());
                        break;
                    case "Repeat":
                        SetParameter(aComm, "Repeat", aModel.SqlGetRepeat());
                        break;
                    case "RepeatBak":
                        SetParameter(aComm, "RepeatBak", aModel.SqlGetRepeatBak());
                        break;
                    // Reason has no Bak case here, so a "ReasonBak" entry in aColumns binds
                    // nothing.
                    case "Reason":
                        SetParameter(aComm, "Reason", aModel.SqlGetReason());
                        break;
                    // In the relation columns the Bak case comes before the main one. Case order
                    // inside the switch has no effect, because binding order follows aColumns
                    // alone.
                    case "PhoneLibRelationsBak":
                        SetParameter(aComm, "PhoneLibRelationsBak", aModel.SqlGetPhoneLibRelationsBak());
                        break;
                    case "PhoneLibRelations":
                        SetParameter(aComm, "PhoneLibRelations", aModel.SqlGetPhoneLibRelations());
                        break;
                    case "AppLibRelationsBak":
                        SetParameter(aComm, "AppLibRelationsBak", aModel.SqlGetAppLibRelationsBak());
                        break;
                    case "AppLibRelations":
                        SetParameter(aComm, "AppLibRelations", aModel.SqlGetAppLibRelations());
                        break;
                    case "ImageLibRelationsBak":
                        SetParameter(aComm, "ImageLibRelationsBak", aModel.SqlGetImageLibRelationsBak());
                        break;
                    case "ImageLibRelations":
                        SetParameter(aComm, "ImageLibRelations", aModel.SqlGetImageLibRelations());
                        break;
                    // LastUpdateTime is bound only when the caller lists it. Leaving it out leaves
                    // that parameter unset on aComm.
                    case "LastUpdateTime":
                        SetParameter(aComm, "LastUpdateTime", aModel.SqlGetLastUpdateTime());
                        break;
                    // Unrecognised names fall here and are ignored, so a misspelled column gives
                    // no error at this point.
                    default:
                        break;
                }
            }
        }

        #endregion


        #region 合法判断

        /// <summary>
        /// 合法判断
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aParentUUID">父UUID</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
        {
            // Returns null for every connection and parent UUID; neither argument is read. Any
            // caller that receives this result must handle a null command.
            return null;
        }

        #endregion

        #region 互斥判断

        /// <summary>
        ///  互斥判断
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aParentUUID">父UUID</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
        {
            // Like the repeat check above, this returns null for every input without touching
            // aConn or aParentUUID, so callers get no conflict command.
            return null;
        }
        #endregion

    }
}
