/*
 * Builds SQLite command text and parameters for the senior banner table as part of the partial
 * class DSeniorBanner. SetParameter copies the values of caller-chosen columns from a
 * JW_SeniorBanner model onto an existing command through the base class's SetParameter.
 * GetSelectUnionCommand composes a SELECT that left-joins the banner table to the plan and group
 * tables. It hands the WHERE, GROUP and ORDER parts to SqlWhereHelper and returns a command bound
 * to the caller's connection, without opening or running it. Neither method keeps state between
 * calls; each result comes only from its arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;
using Editor.DalSQLite.Basic;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBanner : DBasic, ISeniorBanner
    {
        #region SetParameter 设置参数

        /// <summary>
        /// 为命令参数赋值，参与赋值的字符与DBColumn对应
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameter(DbCommand aComm, JW_SeniorBanner aModel, params string[] aColumns)
        {
            // Columns are handled in the order the caller lists them, and each name adds at most
            // one parameter. An empty array leaves the command untouched. A name that matches no
            // case is skipped silently, because the switch has no default branch.
            for (int i = 0; i < aColumns.Length; i++)
            {
                // The switch compares strings ordinally and case-sensitively against the DBColumn
                // constants, so a caller must pass exactly those constant values (for example
                // DBColumn.Title, not a lower-case spelling).
                switch (aColumns[i])
                {
                    case DBColumn.UUID:
                        // Every case passes the same DBColumn name as the parameter key, together
                        // with the model's matching SqlGet value. The placeholder names in the SQL
                        // text must therefore line up with the DBColumn names as base.SetParameter
                        // maps them.
                        base.SetParameter(aComm, DBColumn.UUID, aModel.SqlGetUUID());
                        break;
                    case DBColumn.ID:
                        base.SetParameter(aComm, DBColumn.ID, aModel.SqlGetID());
                        break;
                    case DBColumn.PlanUUID:
                        base.SetParameter(aComm, DBColumn.PlanUUID, aModel.SqlGetPlanUUID());
                        break;
                    case DBColumn.PlanID:
                        base.SetParameter(aComm, DBColumn.PlanID, aModel.SqlGetPlanID());
                        break;
                    case DBColumn.GroupUUID:
                        base.SetParameter(aComm, DBColumn.GroupUUID, aModel.SqlGetGroupUUID());
                        break;
                    case DBColumn.GroupID:
                        base.SetParameter(aComm, DBColumn.GroupID, aModel.SqlGetGroupID());
                        break;
                    case DBColumn.ConflictsStatus:
                        base.SetParameter(aComm, DBColumn.ConflictsStatus, aModel.SqlGetConflictsStatus());
                        break;
                    case DBColumn.RepeatStatus:
                        base.SetParameter(aComm, DBColumn.RepeatStatus, aModel.SqlGetRepeatStatus());
                        break;
                    case DBColumn.OnlineStatus:
                        base.SetParameter(aComm, DBColumn.OnlineStatus, aModel.SqlGetOnlineStatus());
                        break;
                    case DBColumn.LocalStatus:
                        base.SetParameter(aComm, DBColumn.LocalStatus, aModel.SqlGetLocalStatus());
                        break;
                    case DBColumn.Tag:
                        base.SetParameter(aComm, DBColumn.Tag, aModel.SqlGetTag());
                        break;
                    case DBColumn.TagBak:
                        base.SetParameter(aComm, DBColumn.TagBak, aModel.SqlGetTagBak());
                        break;
                    case DBColumn.Title:
                        base.SetParameter(aComm, DBColumn.Title, aModel.SqlGetTitle());
                        break;
                    case DBColumn.TitleBak:
                        base.SetParameter(aComm, DBColumn.TitleBak, aModel.SqlGetTitleBak());
                        break;
                    case DBColumn.ShowUrl:
                        base.SetParameter(aComm, DBColumn.ShowUrl, aModel.SqlGetShowUrl());
                        break;
                    case DBColumn.ShowUrlBak:
                        base.SetParameter(aComm, DBColumn.ShowUrlBak, aModel.SqlGetShowUrlBak());
                        break;
                    case DBColumn.TargetUrl:
                        base.SetParameter(aComm, DBColumn.TargetUrl, aModel.SqlGetTargetUrl());
                        break;
                    case DBColumn.TargetUrlBak:
                        base.SetParameter(aComm, DBColumn.TargetUrlBak, aModel.SqlGetTargetUrlBak());
                        break;
                    case DBColumn.PicImg:
                        base.SetParameter(aComm, DBColumn.PicImg, aModel.SqlGetPicImg());
                        break;
                    case DBColumn.PicImgBak:
                        base.SetParameter(aComm, DBColumn.PicImgBak, aModel.SqlGetPicImgBak());
                        break;
                    case DBColumn.DescText:
                        base.SetParameter(aComm, DBColumn.DescText, aModel.SqlGetDescText());
                        break;
                    case DBColumn.DescTextBak:
                        base.SetParameter(aComm, DBColumn.DescTextBak, aModel.SqlGetDescTextBak());
                        break;
                    case DBColumn.SubpathH11:
                        base.SetParameter(aComm, DBColumn.SubpathH11, aModel.SqlGetSubpathH11());
                        break;
                    case DBColumn.SubpathH11Bak:
                        base.SetParameter(aComm, DBColumn.SubpathH11Bak, aModel.SqlGetSubpathH11Bak());
                        break;
                    case DBColumn.SubpathUrl1:
                        base.SetParameter(aComm, DBColumn.SubpathUrl1, aModel.SqlGetSubpathUrl1());
                        break;
                    case DBColumn.SubpathUrl1Bak:
                        base.SetParameter(aComm, DBColumn.SubpathUrl1Bak, aModel.SqlGetSubpathUrl1Bak());
                        break;
                    case DBColumn.SubpathH12:
                        base.SetParameter(aComm, DBColumn.SubpathH12, aModel.SqlGetSubpathH12());
                        break;
                    case DBColumn.SubpathH12Bak:
                        base.SetParameter(aComm, DBColumn.SubpathH12Bak, aModel.SqlGetSubpathH12Bak());
                        break;
                    case DBColumn.SubpathUrl2:
                        base.SetParameter(aComm, DBColumn.SubpathUrl2, aModel.SqlGetSubpathUrl2());
                        break;
                    case DBColumn.SubpathUrl2Bak:
                        base.SetParameter(aComm, DBColumn.SubpathUrl2Bak, aModel.SqlGetSubpathUrl2Bak());
                        break;
                    case DBColumn.SubpathH13:
                        base.SetParameter(aComm, DBColumn.SubpathH13, aModel.SqlGetSubpathH13());
                        break;
                    case DBColumn.SubpathH13Bak:
                        base.SetParameter(aComm, DBColumn.SubpathH13Bak, aModel.SqlGetSubpathH13Bak());
                        break;
                    case DBColumn.SubpathUrl3:
                        base.SetParameter(aComm, DBColumn.SubpathUrl3, aModel.SqlGetSubpathUrl3());
                        break;
                    case DBColumn.SubpathUrl3Bak:
                        base.SetParameter(aComm, DBColumn.SubpathUrl3Bak, aModel.SqlGetSubpathUrl3Bak());
                        break;
                    case DBColumn.Pause:
                        base.SetParameter(aComm, DBColumn.Pause, aModel.SqlGetPause());
                        break;
                    case DBColumn.PauseBak:
                        base.SetParameter(aComm, DBColumn.PauseBak, aModel.SqlGetPauseBak());
                        break;
                    case DBColumn.Repeat:
                        base.SetParameter(aComm, DBColumn.Repeat, aModel.SqlGetRepeat());
                        break;
                    case DBColumn.RepeatBak:
                        base.SetParameter(aComm, DBColumn.RepeatBak, aModel.SqlGetRepeatBak());
                        break;
                    case DBColumn.Reason:
                        base.SetParameter(aComm, DBColumn.Reason, aModel.SqlGetReason());
                        break;
                    // The order of the cases has no effect: a switch picks a case by value, and
                    // parameters are still added in the order of aColumns.
                    case DBColumn.PhoneLibRelationsBak:
                        base.SetParameter(aComm, DBColumn.PhoneLibRelationsBak, aModel.SqlGetPhoneLibRelationsBak());
                        break;
                    case DBColumn.PhoneLibRelations:
                        base.SetParameter(aComm, DBColumn.PhoneLibRelations, aModel.SqlGetPhoneLibRelations());
                        break;
                    case DBColumn.AppLibRelationsBak:
                        base.SetParameter(aComm, DBColumn.AppLibRelationsBak, aModel.SqlGetAppLibRelationsBak());
                        break;
                    case DBColumn.AppLibRelations:
                        base.SetParameter(aComm, DBColumn.AppLibRelations, aModel.SqlGetAppLibRelations());
                        break;
                    case DBColumn.ImageLibRelationsBak:
                        base.SetParameter(aComm, DBColumn.ImageLibRelationsBak, aModel.SqlGetImageLibRelationsBak());
                        break;
                    case DBColumn.ImageLibRelations:
                        base.SetParameter(aComm, DBColumn.ImageLibRelations, aModel.SqlGetImageLibRelations());
                        break;
                    // LastUpdateTime is set only when the caller lists it, like every other column
                    // here; nothing is added automatically.
                    case DBColumn.LastUpdateTime:
                        base.SetParameter(aComm, DBColumn.LastUpdateTime, aModel.SqlGetLastUpdateTime());
                        break;
                }
            }
        }

        #endregion SetParameter

        #region Export 导出

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
        {
            return null;
        }

        #endregion Export

        #region SelectUnion

        /// <summary>
        /// 联合查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetSelectUnionCommand(DbConnection aConn,
            List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            // Despite its name, this builder holds the whole statement: the select list, the
            // joins, and then whatever the helpers append.
            StringBuilder lWhereStr = new StringBuilder();

            // The list starts empty and is filled only by AppendWhere, which adds a parameter for
            // each placeholder it writes. It is attached to the command at the end.
            List<SQLiteParameter> lWheres = new List<SQLiteParameter>();
            lWhereStr.Append(@" SELECT ");
            // A null or empty column list selects every column of the banner table. The trailing
            // comma is needed because the fixed plan and group columns always follow.
            if (aColumns == null || aColumns.Length == 0)
            {
                lWhereStr.Append(@" " + JW_SeniorBanner.TableName + @".*,");
            }
            else
            {
                foreach (var item in aColumns)
                {
                    // A column without a table name is written bare. If that name also exists in
                    // the plan or group table, such as Title or OnlineStatus, SQLite rejects it as
                    // ambiguous when the statement is prepared.
                    if (string.IsNullOrEmpty(item.TableName))
                    {
                        lWhereStr.Append(item.ColumnName + @",");
                    }
                    else
                    {
                        // A qualified column is written as a space, table, dot, column and comma.
                        // For example, table T and column C give " T.C,".
                        lWhereStr.Append(@" " + item.TableName + @"." + item.ColumnName + @",");
                    }
                }
            }
            // These four plan and group columns are always added under aliases, so they do not
            // collide with the banner's own Title and OnlineStatus in the result. The last one has
            // no comma, which closes the select list.
            lWhereStr.Append(@" " + JW_Plan.TableName + @"." + DBColumn.Title + @" AS PlanTitle");
            lWhereStr.Append(@",");
            lWhereStr.Append(@" " + JW_Plan.TableName + @"." + DBColumn.OnlineStatus + @" AS PlanOnlineStatus");
            lWhereStr.Append(@",");
            lWhereStr.Append(@" " + JW_Group.TableName + @"." + DBColumn.Title + @" AS GroupTitle");
            lWhereStr.Append(@",");
            lWhereStr.Append(@" " + JW_Group.TableName + @"." + DBColumn.OnlineStatus + @" AS GroupOnlineStatus");
            lWhereStr.Append(@" ");
            // LEFT JOIN keeps banners whose PlanUUID or GroupUUID has no matching UUID row. For
            // such a banner, PlanTitle, PlanOnlineStatus, GroupTitle and GroupOnlineStatus come
            // back as NULL.
            lWhereStr.Append(@" FROM " + JW_SeniorBanner.TableName + @" ");
            lWhereStr.Append(@" LEFT JOIN " + JW_Plan.TableName + @" ");
            // The join links the banner's PlanUUID to the plan's UUID. Each clause is padded with
            // spaces so the concatenated pieces never run together.
            lWhereStr.Append(@" ON " + JW_SeniorBanner.TableName + @"." + DBColumn.PlanUUID + @"=" +
                JW_Plan.TableName + @"." + DBColumn.UUID + @" ");
            lWhereStr.Append(@" LEFT JOIN " + JW_Group.TableName + @" ");
            lWhereStr.Append(@" ON " + JW_SeniorBanner.TableName + @"." + DBColumn.GroupUUID + @"=" +
                JW_Group.TableName + @"." + DBColumn.UUID + @" ");

            // The WHERE part must be written after FROM and the joins and before grouping and
            // sorting, because that is the clause order SQL requires. AppendWhere also fills
            // lWheres with the parameter objects its placeholders refer to.
            Basic.SqlWhereHelper.AppendWhere(lWhereStr, aWhere, lWheres);

            // The group and sort clauses are appended in this order. The resulting clause order
            // comes entirely from these two calls.
            Basic.SqlWhereHelper.AppendGroup(lWhereStr, aGroups);
            Basic.SqlWhereHelper.AppendSort(lWhereStr, aSorts);

            // The trailing space leaves the text safe to extend if a caller appends more SQL to
            // CommandText.
            lWhereStr.Append(@" ");

            // A new SQLiteCommand is created on every call and is neither opened nor executed
            // here. The caller runs it on its own connection and decides when it is disposed.
            DbCommand lComm = new SQLiteCommand();

            lComm.Connection = aConn;
            // The finished text is copied into the command once, so later changes to the builder
            // do not affect it.
            lComm.CommandText = lWhereStr.ToString();
            // Only the WHERE parameters are attached. Column values from SetParameter are not
            // involved in this query, so a select with no conditions ends up with an empty
            // parameter collection.
            lComm.Parameters.AddRange(lWheres.ToArray());
            return lComm;
        }
        #endregion SelectUnion联合查询
    }
}
