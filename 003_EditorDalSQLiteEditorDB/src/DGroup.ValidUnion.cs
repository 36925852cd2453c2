/*
 * Builds SQLite commands for the group table of the editor database. SetParameter copies chosen
 * model fields into named command parameters by matching each requested column name against the
 * JW_Group.AL constants. GetRepeatValidCommand produces a query for non-deleted groups in one plan
 * that share a name. It binds only the plan parameter itself, so the name and UUID parameters must
 * be bound on the returned command before it runs. GetSelectUnionCommand joins groups to their
 * plan and passes the WHERE, GROUP BY and ORDER BY text and parameters to SqlWhereHelper.
 * GetConflictValidCommand builds nothing and returns null.
 */
namespace Editor.DalSQLite.EditorDB
{
    using Editor.DalInterface.EditorDB;
    using Editor.DalSQLite.Basic;
    using Editor.Domain.EditorDB;
    using Editor.Domain.SQL.Model;
    using Pro.Common;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using System.Text;

    public partial class DGroup : DBasic, IGroup
    {
        /// <summary>
        /// 从对象模型中设置值到指定命令
        /// </summary>
        /// <param name="aComm"></param>
        /// <param name="aModel"></param>
        /// <param name="aColumns"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameter(DbCommand aComm, JW_Group aModel, params string[] aColumns)
        {
            // Columns are handled in the order given. A name that matches none of the branches is
            // skipped without error, an empty array binds nothing, and a name listed twice is
            // passed to base.SetParameter twice.
            foreach (var item in aColumns)
            {
                // Each branch uses the column constant both as the comparison key and as the
                // parameter name, and takes the value from the model's matching SqlGet accessor.
                // The parameter name therefore always equals the requested column name.
                if (item == JW_Group.AL.UUID)
                {
                    base.SetParameter(aComm, JW_Group.AL.UUID, aModel.SqlGetUUID());
                }
                else if (item == JW_Group.AL.ID)
                {
                    base.SetParameter(aComm, JW_Group.AL.ID, aModel.SqlGetID());
                }
                else if (item == JW_Group.AL.PlanUUID)
                {
                    base.SetParameter(aComm, JW_Group.AL.PlanUUID, aModel.SqlGetPlanUUID());
                }
                else if (item == JW_Group.AL.PlanID)
                {
                    base.SetParameter(aComm, JW_Group.AL.PlanID, aModel.SqlGetPlanID());
                }
                else if (item == JW_Group.AL.LocalStatus)
                {
                    base.SetParameter(aComm, JW_Group.AL.LocalStatus, aModel.SqlGetLocalStatus());
                }
                else if (item == JW_Group.AL.OnlineStatus)
                {
                    base.SetParameter(aComm, JW_Group.AL.OnlineStatus, aModel.SqlGetOnlineStatus());
                }
                else if (item == JW_Group.AL.RepeatStatus)
                {
                    base.SetParameter(aComm, JW_Group.AL.RepeatStatus, aModel.SqlGetRepeatStatus());
                }
                else if (item == JW_Group.AL.ConflictsStatus)
                {
                    base.SetParameter(aComm, JW_Group.AL.ConflictsStatus, aModel.SqlGetConflictsStatus());
                }
                else if (item == JW_Group.AL.ChildStatus)
                {
                    base.SetParameter(aComm, JW_Group.AL.ChildStatus, aModel.SqlGetChildStatus());
                }
                else if (item == JW_Group.AL.Tag)
                {
                    // Data fields come in pairs with a Bak counterpart, and each of the pair is
                    // bound only when its own name is requested. Asking for Tag does not also bind
                    // TagBak.
                    base.SetParameter(aComm, JW_Group.AL.Tag, aModel.SqlGetTag());
                }
                else if (item == JW_Group.AL.TagBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.TagBak, aModel.SqlGetTagBak());
                }
                else if (item == JW_Group.AL.Name)
                {
                    base.SetParameter(aComm, JW_Group.AL.Name, aModel.SqlGetName());
                }
                else if (item == JW_Group.AL.NameBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.NameBak, aModel.SqlGetNameBak());
                }
                else if (item == JW_Group.AL.PinYin)
                {
                    base.SetParameter(aComm, JW_Group.AL.PinYin, aModel.SqlGetPinYin());
                }
                else if (item == JW_Group.AL.PinYinBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.PinYinBak, aModel.SqlGetPinYinBak());
                }
                else if (item == JW_Group.AL.Repeat)
                {
                    base.SetParameter(aComm, JW_Group.AL.Repeat, aModel.SqlGetRepeat());
                }
                else if (item == JW_Group.AL.RepeatBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.RepeatBak, aModel.SqlGetRepeatBak());
                }
                else if (item == JW_Group.AL.Price)
                {
                    base.SetParameter(aComm, JW_Group.AL.Price, aModel.SqlGetPrice());
                }
                else if (item == JW_Group.AL.PriceBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.PriceBak, aModel.SqlGetPriceBak());
                }
                else if (item == JW_Group.AL.ExactRatio)
                {
                    base.SetParameter(aComm, JW_Group.AL.ExactRatio, aModel.SqlGetExactRatio());
                }
                else if (item == JW_Group.AL.ExactRatioBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.ExactRatioBak, aModel.SqlGetExactRatioBak());
                }
                else if (item == JW_Group.AL.PhraseRatio)
                {
                    base.SetParameter(aComm, JW_Group.AL.PhraseRatio, aModel.SqlGetPhraseRatio());
                }
                else if (item == JW_Group.AL.PhraseRatioBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.PhraseRatioBak, aModel.SqlGetPhraseRatioBak());
                }
                else if (item == JW_Group.AL.BroadRatio)
                {
                    base.SetParameter(aComm, JW_Group.AL.BroadRatio, aModel.SqlGetBroadRatio());
                }
                else if (item == JW_Group.AL.BroadRatioBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.BroadRatioBak, aModel.SqlGetBroadRatioBak());
                }
                else if (item == JW_Group.AL.Negative)
                {
                    base.SetParameter(aComm, JW_Group.AL.Negative, aModel.SqlGetNegative());
                }
                else if (item == JW_Group.AL.NegativeBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.NegativeBak, aModel.SqlGetNegativeBak());
                }
                else if (item == JW_Group.AL.ExactNegative)
                {
                    base.SetParameter(aComm, JW_Group.AL.ExactNegative, aModel.SqlGetExactNegative());
                }
                else if (item == JW_Group.AL.ExactNegativeBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.ExactNegativeBak, aModel.SqlGetExactNegativeBak());
                }
                else if (item == JW_Group.AL.Pause)
                {
                    base.SetParameter(aComm, JW_Group.AL.Pause, aModel.SqlGetPause());
                }
                else if (item == JW_Group.AL.PauseBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.PauseBak, aModel.SqlGetPauseBak());
                }
                else if (item == JW_Group.AL.AdPlatformOS)
                {
                    base.SetParameter(aComm, JW_Group.AL.AdPlatformOS, aModel.SqlGetAdPlatformOS());
                }
                else if (item == JW_Group.AL.AdPlatformOSBak)
                {
                    base.SetParameter(aComm, JW_Group.AL.AdPlatformOSBak, aModel.SqlGetAdPlatformOSBak());
                }
                else if (item == JW_Group.AL.LastUpdateTime)
                {
                    // LastUpdateTime is the last branch. Any JW_Group.AL constant not listed in
                    // this chain is silently left unbound, so binding a further column needs its
                    // own branch here.
                    base.SetParameter(aComm, JW_Group.AL.LastUpdateTime, aModel.SqlGetLastUpdateTime());
                }
            }
        }

        /// <summary>
        /// 获取重复检查的命令
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aParentUUID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
        {
            // The SQL is two SELECTs joined by UNION ALL. Both are limited to the plan given by
            // @PlanUUID, to rows whose LocalStatus is not Deleted, and to rows whose name equals
            // @Name.
            var xSQL = new StringBuilder();
            // Deleted is written into the text as its numeric value instead of a parameter, so the
            // only placeholders are @PlanUUID, @Name and @UUID.
            xSQL.AppendLine("SELECT * FROM "
                + JW_Group.TableName
                + " WHERE "
                + JW_Group.AL.PlanUUID
                + " = @"
                + JW_Group.AL.PlanUUID
                + " AND "
                + JW_Group.AL.LocalStatus
                + " <> "
                + (long)EditLocalStatus.Deleted
                + " AND "
                + JW_Group.AL.Name
                + " = @Name ");

            // UNION ALL concatenates both result sets without removing duplicates. The second
            // SELECT only adds the condition UUID <> @UUID, so every row it returns also appears
            // in the first half.
            xSQL.AppendLine("UNION ALL");
            // This half differs only by leaving out the row whose UUID equals @UUID, so the group
            // being checked does not match itself here.
            xSQL.AppendLine("SELECT * FROM "
                + JW_Group.TableName
                + " WHERE "
                + JW_Group.AL.PlanUUID
                + " = @"
                + JW_Group.AL.PlanUUID
                + " AND "
                + JW_Group.AL.LocalStatus
                + " <> "
                + (long)EditLocalStatus.Deleted
                + " AND "
                + JW_Group.AL.Name
                + " = @Name "
                + " AND "
                + JW_Group.AL.UUID
                + " <> @"
                + JW_Group.AL.UUID);

            // Only the plan parameter is created here, with aParentUUID as its value. @Name and
            // @UUID appear in the text but are not bound, so the caller must add them to the
            // returned command before executing it.
            var xParameterList = new List<DbParameter>();
            var xParameter = new SQLiteParameter();
            xParameter.ParameterName = "@" + JW_Group.AL.PlanUUID;
            xParameter.Value = aParentUUID;
            xParameterList.Add(xParameter);
            // The base class GetCustomCommand takes the connection, the finished SQL text and the
            // one-element parameter list.
            return this.GetCustomCommand(aConn, xSQL.ToString(), xParameterList);
        }

        /// <summary>
        /// 获取冲突检查的命令
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aParentUUID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
        {
            //组名存在，即完成冲突检查
            return null;
        }

        /// <summary>
        /// 根据条件查询所有与该表相关的数据
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">SQL查询的约束</param>
        /// <param name="aGroups">Sql分组</param>
        /// <param name="aSorts">Sql排序</param>
        /// <param name="aColumns">SQL查询的字段</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere
            , List<SqlSort> aSorts
            , List<SqlGroup> aGroups
            , params SqlColumn[] aColumns)
        {
            var sql = new StringBuilder();
            var xParameterList = new List<SQLiteParameter>();

            // The select list is built first, and every entry ends in a comma, because the plan
            // name column is always appended as the final entry.
            sql.Append("SELECT " + Environment.NewLine);
            if (aColumns == null || aColumns.Length == 0)
            {
                // Example: with aColumns null or empty, the list becomes JW_Group.TableName +
                // ".*," followed by the plan name line. That returns every group column plus
                // Planthing.
                sql.Append(JW_Group.TableName + ".*," + Environment.NewLine);
            }
            else
            {
                // A column is prefixed with its table only when TableName is non-empty. Otherwise
                // the bare ColumnName is used, which can be ambiguous if both joined tables have
                // it. A null entry in aColumns throws when item.TableName is read.
                foreach (var item in aColumns)
                {
                    if (string.IsNullOrEmpty(item.TableName))
                    {
                        sql.Append(item.ColumnName + "," + Environment.NewLine);
                    }
                    else
                    {
                        sql.Append(item.TableName + "." + item.ColumnName + "," + Environment.NewLine);
                    }
                }
            }

            // The owning plan's name is always returned under the alias JW_Plan.C.Planthing. This
            // entry has no trailing comma, so it closes the select list.
            sql.Append(JW_Plan.TableName + "." + JW_Plan.AL.Name + " AS " + JW_Plan.C.Planthing + Environment.NewLine);
            sql.Append(" FROM " + JW_Group.TableName + Environment.NewLine);
            // LEFT JOIN keeps groups whose PlanUUID matches no plan row, and for those groups
            // Planthing comes back NULL.
            sql.Append(" LEFT JOIN " + JW_Plan.TableName + Environment.NewLine);
            sql.Append(" ON " + JW_Group.TableName + "." + JW_Group.AL.PlanUUID + " = " + JW_Plan.TableName + "." + JW_Plan.AL.UUID + Environment.NewLine);

            // The helpers append clauses in the order SQL requires: WHERE, then GROUP BY, then
            // ORDER BY. xParameterList is handed to AppendWhere and later attached to the command,
            // so any placeholder written into the WHERE text gets its value from that list.
            Basic.SqlWhereHelper.AppendWhere(sql, aWhere, xParameterList);
            Basic.SqlWhereHelper.AppendGroup(sql, aGroups);
            Basic.SqlWhereHelper.AppendSort(sql, aSorts);

            // The statement ends with a semicolon after any ORDER BY, so nothing further can be
            // appended to this text.
            sql.Append(";");

            // This command is built directly as a SQLiteCommand on aConn rather than through
            // GetCustomCommand. The connection is not opened here.
            DbCommand xCommand = new SQLiteCommand();
            xCommand.Connection = aConn;
            xCommand.CommandText = sql.ToString();
            xCommand.Parameters.AddRange(xParameterList.ToArray());
            return xCommand;
        }
    }
}
