/*
 * Builds SQLite query commands over plan, group, senior-booking and senior-booking report tables.
 * Each method writes SQL text into a StringBuilder and lets Basic.SqlWhereHelper append the
 * caller's where, group and sort clauses, which also collects SQLiteParameter objects. It then
 * wraps the text and parameters in a new SQLiteCommand bound to the given connection. Neither
 * method opens the connection or executes the command; the caller does both. Table names come from
 * the JW_* types and are spliced into the text as identifiers and as quoted string values.
 */
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooking : DBasic, ISeniorBooking, IBasic
    {
        #region == 构造函数 ==

        /// <summary>
        /// Runs the base constructor first, then stores the senior-booking table name in the
        /// inherited poSs2sT9A field.
        /// </summary>
        public DSeniorBooking()
            : base()
        {
            poSs2sT9A = JW_SeniorBooking.TableName;
        }

        #endregion

        #region//获取Union查询列表命令 	
        /// <summary>
        /// 获取Union查询列表命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">参数</param>
        /// <param name="aSorts">参数</param>
        /// <param name="aGroups">参数</param>
        /// <param name="aColumns">附加查询列</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetSelectUnionCommand(
            DbConnection aConn,
            List<SqlWhere> aWhere,
            List<SqlSort> aSorts,
            List<SqlGroup> aGroups,
            params SqlColumn[] aColumns)
        {
            StringBuilder sql;
            List<SQLiteParameter> parameters;

            sql = new StringBuilder();
            parameters = new List<SQLiteParameter>();

            sql.Append("select ");
            // With no columns the list becomes "*, ", otherwise each column plus a comma. A column
            // with a non-empty TableName gets a table prefix. For example, columns (TableName "t",
            // ColumnName "a") and (ColumnName "b") give "t.a,b,". The trailing comma is always
            // followed by the constant column appended next.
            if (aColumns == null || aColumns.Length == 0)
            {
                sql.Append(" *, ");
            }
            else
            {
                foreach (SqlColumn column in aColumns)
                {
                    if (string.IsNullOrEmpty(column.TableName))
                    {
                        sql.Append(column.ColumnName + ",");
                    }
                    else
                    {
                        sql.Append(" " + column.TableName + "." + column.ColumnName + ",");
                    }
                }
            }
            // Every result row carries the plan table name as a literal string in the 树名 column.
            sql.Append("'" + JW_Plan.TableName + "' as 树名 From "); //多1项
            sql.Append("(");

            // The inner query keeps plan rows whose fAutoKey matches a group row with fPNodeType 1
            // whose parent guid is itself a type-1 group. It drops fAutoKeys of senior-booking
            // rows parented to the plan table name whose fGuid is a parent in senior-booking or in
            // groups.
            sql.Append("Select 表1.* From " + JW_Plan.TableName + " as 表1 ");
            sql.Append("Where 表1.fAutoKey in (	Select 表1.fAutoKey ");
            sql.Append("			   From " + JW_Group.TableName + " as 表1 ");
            sql.Append("			   Where 表1.fPNodeType = 1 ");
            sql.Append("				 And 表1.fPNodeGuid in (Select fGuid From " + JW_Group.TableName + " ");
            sql.Append("										  Where fPNodeType = 1)) ");
            sql.Append("And 表1.fAutoKey not in (Select 表1.fAutoKey From " + JW_SeniorBooking.TableName + " as 表1 ");
            sql.Append("				   Where 表1.fPNodeGuid = '" + JW_Plan.TableName + "' ");
            sql.Append("					 And 表1.fGuid in (	Select fPNodeGuid From " + JW_SeniorBooking.TableName + " Where fPNodeGuid = '" + JW_Plan.TableName + "' ");
            sql.Append("									 UNION Select fPNodeGuid From " + JW_Group.TableName + " ");
            sql.Append("									   Where fGuid in (Select fGuid From " + JW_SeniorBooking.TableName + ") And fPNodeGuid = '" + JW_Group.TableName + "')) ");

            // The caller's clauses are added after the fixed conditions and before the closing
            // parenthesis. They therefore act on the inner plan query, not on the outer select.
            Basic.SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
            Basic.SqlWhereHelper.AppendGroup(sql, aGroups);
            Basic.SqlWhereHelper.AppendSort(sql, aSorts);
            // Closes the derived table, which is left without an alias; the outer select reads it
            // directly.
            sql.Append(")");

            DbCommand aCommand = new SQLiteCommand();
            aCommand.Connection = aConn;
            aCommand.CommandText = sql.ToString();
            aCommand.Parameters.AddRange(parameters.ToArray());

            return aCommand;
        }
        #endregion

        #region //获取完整查询

        /// <summary>
        /// 获取完整查询
        /// </summary>
        /// <param name="aConn">数据库</param>
        /// <param name="aStartDate">起始日期</param>
        /// <param name="aEndDate">结束日期</param>
        /// <param name="aWhere">参数</param>
        /// <param name="aSorts">参数</param>
        /// <param name="aGroups">参数</param>
        /// <param name="aColumns">附加查询列</param>
        /// <returns></returns>
        public DbCommand GetSelectFullCommand(
            DbConnection aConn,
            DateTime aStartDate,
            DateTime aEndDate,
            List<SqlWhere> aWhere,
            List<SqlSort> aSorts,
            List<SqlGroup> aGroups,
            params SqlColumn[] aColumns)
        {
            // One parameter list is shared by both statements. Date-range parameters from the
            // report query go in first, then the caller's aWhere parameters. All of them end up on
            // the single returned command.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            StringBuilder sql = new StringBuilder();
            sql.Append("Select ");
            // s, f and r are reused inside the derived columns. Per group, fAmount = s ×
            // CtrMultiples × r and fBalance = f − s. For example, rows with fSumCount 3 and 4 and
            // fRate 0.5 and 0.8 give fSumCount 7, fCount 2, fRate 0.8 and fBalance −5.
            string s = "sum(" + JW_SeniorBookingRpt.TableName + ".fSumCount)";
            string f = "count(" + JW_SeniorBookingRpt.TableName + ".fAutoKey)";
            string r = "max(" + JW_SeniorBookingRpt.TableName + ".fRate)";
            sql.Append(s + " as fSumCount");
            sql.Append(",");
            sql.Append(f + " as fCount");
            sql.Append(",");
            sql.Append(r + " as fRate");
            sql.Append(",");
            sql.Append(s + " * " + MyTools.CtrMultiples + " * " + r + " as fAmount");
            sql.Append(",");
            sql.Append(f + " - " + s + " as fBalance");
            sql.Append(",");
            sql.Append(" fAutoKey");
            sql.Append(" ");
            sql.Append(" From " + JW_SeniorBookingRpt.TableName + " ");

            // The date condition comes from the report data class: fStartDate between aStartDate
            // and aEndDate, joined with And.
            ISeniorBookingRpt rpt = new DSeniorBookingRpt();
            List<SqlWhere> where = new List<SqlWhere>();
            SqlWhere resultWhere = rpt.GetWhereBetweenAnd(
                ESqlConnectionSign.And,
                "fStartDate",
                aStartDate,
                aEndDate);
            where.Add(resultWhere);

            // Groups the aggregates by the report table's fAutoKey, which is also selected. The
            // aggregate query gets no sort.
            List<SqlGroup> groups = new List<SqlGroup>();
            SqlGroup group = new SqlGroup();
            group.ColumnName = "fAutoKey";
            group.TableName = JW_SeniorBookingRpt.TableName;
            groups.Add(group);

            Basic.SqlWhereHelper.AppendWhere(sql, where, parameters);
            Basic.SqlWhereHelper.AppendGroup(sql, groups);

            StringBuilder sql2 = new StringBuilder();
            sql2.Append("Select ");
            // Uses the same column-list rules as the union command, ending with the constant 树名
            // column.
            if (aColumns == null || aColumns.Length == 0)
            {
                sql2.Append(" *, ");
            }
            else
            {
                foreach (SqlColumn column in aColumns)
                {
                    if (string.IsNullOrEmpty(column.TableName))
                    {
                        sql2.Append(column.ColumnName + ",");
                    }
                    else
                    {
                        sql2.Append(" " + column.TableName + "." + column.ColumnName + ",");
                    }
                }
            }
            sql2.Append(@"'" + JW_Plan.TableName + @"' as 树名 ");
            sql2.Append(" ");
            // Joins each plan row to the group whose fGuid equals the plan's fSalesManGuid.
            sql2.Append(" From " + JW_Plan.TableName + " as 表1 ");
            sql2.Append(" Inner Join ");
            sql2.Append(" " + JW_Group.TableName + " as 表2 ");
            sql2.Append(" On 表1.fSalesManGuid = 表2.fGuid ");
            sql2.Append(@" Where 表1.fSalesManGuid in ( Select s.fGuid from " + JW_Group.TableName + " as s where ");
            sql2.Append(" 1 = 1 ");
            sql2.Append(" ) ");
            sql2.Append(" And ");
            sql2.Append(" 表1.fAutoKey not in ( ");
            sql2.Append(" Select ");
            sql2.Append(" 表1.fAutoKey ");
            sql2.Append(" From ");
            sql2.Append(" ( ");
            sql2.Append(" Select ");
            sql2.Append(" 表1.* ");
            sql2.Append(" From ");
            sql2.Append(" " + JW_SeniorBooking.TableName + " as 表1 ");
            sql2.Append(" Where 表1.fPNodeGuid = '" + JW_Plan.TableName + "' ");
            sql2.Append(" And 表1.fGuid in (Select fPNodeGuid From " + JW_SeniorBooking.TableName + " Where fPNodeGuid = '" + JW_Plan.TableName + "' ");
            sql2.Append(" UNION Select fPNodeGuid From " + JW_Group.TableName + " ");
            sql2.Append(" Where fGuid in (Select fGuid From " + JW_SeniorBooking.TableName + ") And fPNodeGuid = '" + JW_Group.TableName + "')) ");
            // The aggregate query is embedded in EXISTS. It refers only to the report table, so
            // EXISTS is true exactly when some report row falls in the date range.
            sql2.Append(" as 表1 Where EXISTS(" + sql.ToString() + ")) ");
            // Keeps only plan rows whose fGuid appears as an fCustomerGuid in the senior-booking
            // table.
            sql2.Append(" And 表1.fGuid in (Select fCustomerGuid From " + JW_SeniorBooking.TableName + ") ");

            // The caller's clauses attach to the outer query here. Unlike the union command, the
            // query is not wrapped in a derived table.
            Basic.SqlWhereHelper.AppendWhere(sql2, aWhere, parameters);
            Basic.SqlWhereHelper.AppendGroup(sql2,aGroups);
            Basic.SqlWhereHelper.AppendSort(sql2,aSorts);
            sql2.Append("  ");

            // The command is returned unexecuted; the connection's open state is left to the
            // caller.
            DbCommand aCommand = new SQLiteCommand();
            aCommand.Connection = aConn;
            aCommand.CommandText = sql2.ToString();
            aCommand.Parameters.AddRange(parameters.ToArray());

            return aCommand;
        }

        #endregion

    }
}
