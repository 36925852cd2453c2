/*
 * Builds SQLite query commands for the senior gold table and returns them unexecuted, bound to the
 * caller's connection, which must be a SQLiteConnection because of the cast. Both builders write
 * the SQL into a StringBuilder and join the plan and group tables, so each row carries plan and
 * group ids and names. SqlWhereHelper then appends the caller's filter, grouping and sorting, and
 * collects parameters into one list. The full variant also joins per-record totals from the report
 * table over a date range, so records with no report data in that range still appear, with zeros.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 业务表： 资深黄金行情
    /// </summary>
    public partial class DSeniorGolden : Basic.DBasic, ISeniorGolden
    {
        public DSeniorGolden()
        {
            gPrRdDUuS = JW_SeniorGolden.TableName;
        }

        #region 根据各种条件组合生成DbCommand
        /// <summary>
        /// 获取重复验证的DbCommand
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aParentUUID">0表示新增</param>
        /// <returns></returns>
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) { return null; }

        /// <summary>
        /// 获取冲突验证的DbCommand
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aParentUUID">0表示新增</param>
        /// <returns></returns>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) { return null; }
        #endregion

        /// <summary>
        /// The LEFT JOINs keep records whose plan or group id matches nothing; PlanName or
        /// GroupName is then NULL instead of the row being dropped.
        /// </summary>
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            var vCmd = new StringBuilder();
            var vParams = new List<SQLiteParameter>();
            vCmd.Append(" SELECT ");
            // With no columns requested, every column of the main table is selected. Each selected
            // column ends in a comma, so the fixed PlanID column that follows completes the list.
            if (aColumns == null || aColumns.Length == 0)
            {
                vCmd.Append(" " + JW_SeniorGolden.TableName + ".*,");
            }
            else
            {
                foreach (var aColumn in aColumns)
                {
                    // A column with no table name is written unqualified, and SQLite resolves it
                    // across all the joined tables.
                    if (string.IsNullOrEmpty(aColumn.TableName)) vCmd.Append(aColumn.ColumnName + ",");
                    else vCmd.Append(" " + aColumn.TableName + "." + aColumn.ColumnName + ",");
                }
            }
            vCmd.Append(" " + JW_Plan.TableName + ".F_ID AS PlanID");
            vCmd.Append(",");
            vCmd.Append(" " + JW_Plan.TableName + ".F_Name AS PlanName");
            vCmd.Append(",");
            vCmd.Append(" " + JW_Group.TableName + ".F_ID AS GroupID");
            vCmd.Append(",");
            vCmd.Append(" " + JW_Group.TableName + ".F_Name AS GroupName");
            vCmd.Append(" ");
            vCmd.Append(" FROM " + JW_SeniorGolden.TableName + " ");
            vCmd.Append(" LEFT JOIN " + JW_Plan.TableName + " ");
            vCmd.Append(" ON " + JW_SeniorGolden.TableName + ".F_PlanID = " + JW_Plan.TableName + ".F_ID ");
            vCmd.Append(" LEFT JOIN " + JW_Group.TableName + " ");
            vCmd.Append(" ON " + JW_SeniorGolden.TableName + ".F_GroupID = " + JW_Group.TableName + ".F_ID ");

            // The clauses must be appended in this order for valid SQL: WHERE, then GROUP BY, then
            // ORDER BY. Filter parameters collected in vParams are attached to the command below.
            Basic.SqlWhereHelper.AppendWhere(vCmd, aWhere, vParams);
            Basic.SqlWhereHelper.AppendGroup(vCmd, aGroups);
            Basic.SqlWhereHelper.AppendSort(vCmd, aSorts);
            vCmd.Append(";");
            var vResult = new SQLiteCommand();
            vResult.Connection = (SQLiteConnection)aConn;
            vResult.CommandText = vCmd.ToString();
            vResult.Parameters.AddRange(vParams.ToArray());
            return vResult;
        }

        /// <summary>
        /// Adds amount, volume, count, average and difference totals per record from the report
        /// table. The totals count only report rows matching the F_DateTime range condition built
        /// from aStartDate and aEndDate. aWhere filters the outer query, not the totals.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            var vParams = new List<SQLiteParameter>();
            #region 条件
            var vCmdWhere = new StringBuilder();
            vCmdWhere.Append(" SELECT  ");
            var vAmount = "SUM(" + JW_SeniorGoldenRpt.TableName + ".F_Amount)";
            var vVolume = "SUM(" + JW_SeniorGoldenRpt.TableName + ".F_Volume)";
            var vCount = "SUM(" + JW_SeniorGoldenRpt.TableName + ".F_Count)";
            vCmdWhere.Append(vAmount + " AS F_Amount");
            vCmdWhere.Append(",");
            vCmdWhere.Append(vVolume + " AS F_Volume");
            vCmdWhere.Append(",");
            vCmdWhere.Append(vCount + " AS F_Count");
            vCmdWhere.Append(",");
            // F_Avg is the summed amount times CtrMultiples divided by the summed count. For
            // example, amounts 30 and 20 with counts 2 and 3 give 50 * CtrMultiples / 5. A summed
            // count of zero makes SQLite return NULL, which the outer IFNULL turns into 0.
            vCmdWhere.Append(string.Concat(new object[] { vAmount, " * ", Pro.Common.MyTools.CtrMultiples, " / ", vCount, " AS F_Avg" }));
            vCmdWhere.Append(",");
            // F_Diff is the summed volume minus the summed amount; for example, a volume of 80
            // against an amount of 50 gives 30.
            vCmdWhere.Append(vVolume + " - " + vAmount + " AS F_Diff");
            vCmdWhere.Append(",");
            vCmdWhere.Append(" UUID");
            vCmdWhere.Append(" ");
            vCmdWhere.Append(" FROM " + JW_SeniorGoldenRpt.TableName + " ");

            var vDalRpt = new DSeniorGoldenRpt();
            var vWheres = new List<SqlWhere>();
            // The date-range condition is built through the report DAL's interface and shares
            // vParams with the outer filter. One command therefore carries the parameters for both
            // the subquery and the main query.
            vWheres.Add(((ISeniorGoldenRpt)vDalRpt).GetWhereBetweenAnd(ESqlConnectionSign.And, "F_DateTime", aStartDate, aEndDate));
            List<SqlGroup> vGroups = new List<SqlGroup>();
            // Grouping by UUID yields one totals row per record, and the selected UUID is what the
            // join on R.UUID matches.
            vGroups.Add(new SqlGroup { ColumnName = "UUID", TableName = JW_SeniorGoldenRpt.TableName });
            Basic.SqlWhereHelper.AppendWhere(vCmdWhere, vWheres, vParams);
            Basic.SqlWhereHelper.AppendGroup(vCmdWhere, vGroups);
            #endregion
            var vCmd = new StringBuilder();
            vCmd.Append(" SELECT ");
            if (aColumns == null || aColumns.Length == 0)
            {
                vCmd.Append(" " + JW_SeniorGolden.TableName + ".*,");
            }
            else
            {
                foreach (var aColumn in aColumns)
                {
                    if (string.IsNullOrEmpty(aColumn.TableName)) vCmd.Append(aColumn.ColumnName + ",");
                    else vCmd.Append(" " + aColumn.TableName + "." + aColumn.ColumnName + ",");
                }
            }
            vCmd.Append(" " + JW_Plan.TableName + ".F_ID AS PlanID");
            vCmd.Append(",");
            vCmd.Append(" " + JW_Plan.TableName + ".F_Name AS PlanName");
            vCmd.Append(",");
            vCmd.Append(" " + JW_Group.TableName + ".F_ID AS GroupID");
            vCmd.Append(",");
            vCmd.Append(" " + JW_Group.TableName + ".F_Name AS GroupName");
            vCmd.Append(",");
            // Records with no report rows in the range get NULL from the join, and IFNULL reports
            // them as 0.
            vCmd.Append(" IFNULL(R.F_Amount, 0) AS F_Amount");
            vCmd.Append(",");
            vCmd.Append(" IFNULL(R.F_Volume, 0) AS F_Volume");
            vCmd.Append(",");
            vCmd.Append(" IFNULL(R.F_Count, 0) AS F_Count");
            vCmd.Append(",");
            vCmd.Append(" IFNULL(R.F_Avg, 0) AS F_Avg");
            vCmd.Append(",");
            vCmd.Append(" IFNULL(R.F_Diff, 0) AS F_Diff");
            vCmd.Append(" ");
            vCmd.Append(" FROM " + JW_SeniorGolden.TableName + " ");
            vCmd.Append(" LEFT JOIN " + JW_Plan.TableName + " ");
            vCmd.Append(" ON " + JW_SeniorGolden.TableName + ".F_PlanID = " + JW_Plan.TableName + ".F_ID ");
            vCmd.Append(" LEFT JOIN " + JW_Group.TableName + " ");
            vCmd.Append(" ON " + JW_SeniorGolden.TableName + ".F_GroupID = " + JW_Group.TableName + ".F_ID ");
            // The subquery text has no trailing semicolon, so it can be embedded here as the
            // derived table R.
            vCmd.Append(" LEFT JOIN ( " + vCmdWhere.ToString() + " ) AS R ");
            vCmd.Append(" ON " + JW_SeniorGolden.TableName + ".UUID = R.UUID ");

            Basic.SqlWhereHelper.AppendWhere(vCmd, aWhere, vParams);
            Basic.SqlWhereHelper.AppendGroup(vCmd, aGroups);
            Basic.SqlWhereHelper.AppendSort(vCmd, aSorts);
            vCmd.Append(";");
            var vResult = new SQLiteCommand();
            vResult.Connection = (SQLiteConnection)aConn;
            vResult.CommandText = vCmd.ToString();
            vResult.Parameters.AddRange(vParams.ToArray());
            return vResult;
        }
    }
}
