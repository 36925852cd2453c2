/*
 * Builds SQLite select commands, without running them, over the senior detail table left joined
 * with its plan and group tables. GetSelectFullCommand first builds a report-table subquery
 * limited to a date range and grouped by ID, then builds the same detail select as
 * GetSelectUnionCommand and appends the subquery after the joins. In both methods the SQL text and
 * its parameters are collected side by side, and the caller's where, group and sort rules are
 * added in that order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.Domain;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

using Pro.Common;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorDetail : DBasic, ISeniorDetail
    {
        /// <summary>
        /// Builds a select over the detail table, left joined with its plan and group. Caller rules
        /// are appended as where, then group, then sort, in that order, and their values are
        /// collected as parameters.
        /// </summary>
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            StringBuilder sb;
            List<SQLiteParameter> pars;

            // The builder and the parameter list go together to SqlWhereHelper.AppendWhere, which
            // writes into the SQL text and fills the list, so both must belong to the same
            // command.
            sb = new StringBuilder();
            pars = new List<SQLiteParameter>();

            sb.Append("Select RowNumber,ID,");
            // With no columns given, every detail column is selected through table.*; otherwise
            // each column is written one by one.
            if (aColumns == null || aColumns.Length == 0)
            {
                sb.Append("* from (select row_number() over(order by 'id') as RowNumber," + JW_SeniorDetail.TableName + ".*   ");
            }
            else
            {
                foreach (var ac in aColumns)
                {
                    if (string.IsNullOrEmpty(ac.TableName))
                    {
                        // A column with a null or empty TableName is written bare, e.g. Name gives
                        // "Name,", while table T gives " T.Name,"; the trailing comma lets the
                        // plan columns follow.
                        sb.Append(ac.ColumnName + ",");
                    }
                    else
                    {
                        sb.Append(" " + ac.TableName + "." + ac.ColumnName + ",");
                    }
                }
            }
            // The plan columns come back to the reader under the aliases RingPlanProject and
            // RingPlanBaseYear.
            sb.Append(" " + JW_Plan.TableName + ".Project as RingPlanProject,");
            sb.Append("");
            sb.Append(" " + JW_Plan.TableName + ".BaseYear as RingPlanBaseYear ");
            sb.Append("");
            sb.Append("" + JW_Group.TableName + "");
            sb.Append("");
            sb.Append("" + JW_Group.TableName + "");
            sb.Append("");
            sb.Append(" from " + JW_SeniorDetail.TableName + "  ");

            // Left joins keep detail rows whose PlanID or GroupID matches no row, with the joined
            // columns returned as null.
            sb.Append(" left join " + JW_Plan.TableName + "  ");
            sb.Append(" on " + JW_SeniorDetail.TableName + ".PlanID= " + JW_Plan.TableName + ".ID  ");

            sb.Append(" left join " + JW_Group.TableName + "  ");
            sb.Append(" on " + JW_SeniorDetail.TableName + ".GroupID=" + JW_Group.TableName + ".ID  ");

            //添加查询条件
            Basic.SqlWhereHelper.AppendWhere(sb, aWhere, pars);

            //添加分组规则
            Basic.SqlWhereHelper.AppendGroup(sb, aGroups);

            //添加排序规则
            Basic.SqlWhereHelper.AppendSort(sb, aSorts);
            // Trailing space so any text appended later stays apart from the last clause.
            sb.Append(" ");

            //添加参数

            DbCommand cmd = new SQLiteCommand();
            // The connection is only assigned here; opening it and disposing the command are left
            // to the caller.
            cmd.Connection = aConn;
            cmd.CommandText = sb.ToString();
            // Parameters are added once the text is complete, so every value gathered by
            // AppendWhere travels with the command.
            cmd.Parameters.AddRange(pars.ToArray());
            return cmd;
        }
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            List<SQLiteParameter> pars;
            pars = new List<SQLiteParameter>();
            StringBuilder sb = new StringBuilder();
            // The report columns are renamed with an Rpt suffix in the select.
            sb.Append("Select RowNumber,ID,SeniorID,");
            string cAcreageHa = " " + JW_SeniorDetailRpt.TableName + ".AcreageHa";
            string cAcreageMu = " " + JW_SeniorDetailRpt.TableName + ".AcreageMu";
            string cAcreageMuWater = " " + JW_SeniorDetailRpt.TableName + ".AcreageMuWater";
            sb.Append(cAcreageHa + " as AcreageHaRpt,");
            sb.Append("");
            sb.Append(cAcreageMu + " as AcreageMuRpt,");
            sb.Append("");
            sb.Append(cAcreageMuWater + " as AcreageMuWaterRpt,");
            sb.Append("");
            // The hectare area is multiplied by MyTools.CtrMultiples in the select.
            sb.Append(cAcreageHa + " * " + MyTools.CtrMultiples + "" + cAcreageMuWater + "");
            sb.Append("");
            sb.Append(cAcreageMu + "" + cAcreageHa + "");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            // The inner select numbers report rows with row_number and reads every report column.
            sb.Append(" from (select row_number() over(order by 'id') as RowNumber,* from " + JW_SeniorDetailRpt.TableName + "  ");

            //添加查询条件
            List<SqlWhere> whereFill = new List<SqlWhere>();
            // The date rule comes from a new DSeniorDetailRpt through ISeniorDetailRpt, a
            // between-and on vAA01 from aStartDate to aEndDate, joined with And; its values land
            // in the same pars list as the caller's later rules.
            SqlWhere whereFillDate = ((ISeniorDetailRpt)new DSeniorDetailRpt()).GetWhereBetweenAnd(ESqlConnectionSign.And, JW_SeniorDetailRpt.vAA01, aStartDate, aEndDate);
            whereFill.Add(whereFillDate);
            //添加分组规则
            List<SqlGroup> groupFill = new List<SqlGroup>();
            SqlGroup groupFills = new SqlGroup();
            // Report rows are grouped by the report table's ID column.
            groupFills.ColumnName = JW_SeniorDetailRpt.vID;
            groupFills.TableName = JW_SeniorDetailRpt.TableName;
            groupFill.Add(groupFills);
            // Where is appended before group so the clauses appear in that order in the subquery.
            Basic.SqlWhereHelper.AppendWhere(sb, whereFill, pars);

            Basic.SqlWhereHelper.AppendGroup(sb, groupFill);

            // The subquery text is kept as a string so the builder can be replaced for the outer
            // query.
            string sSeniorDetail = sb.ToString();

            // Only the builder is reset; pars keeps the date parameters for the final command.
            sb = new StringBuilder();
            sb.Append("Select RowNumber,ID,");
            // Same column selection as GetSelectUnionCommand.
            if (aColumns == null || aColumns.Length == 0)
            {
                sb.Append("* from (select row_number() over(order by 'id') as RowNumber," + JW_SeniorDetail.TableName + ".*   ");
            }
            else
            {
                foreach (var ac in aColumns)
                {
                    if (string.IsNullOrEmpty(ac.TableName))
                    {
                        sb.Append(ac.ColumnName + ",");
                    }
                    else
                    {
                        sb.Append(" " + ac.TableName + "." + ac.ColumnName + ",");
                    }
                }
            }
            sb.Append(" " + JW_Plan.TableName + ".Project as RingPlanProject,");
            sb.Append("");
            sb.Append(" " + JW_Plan.TableName + ".BaseYear as RingPlanBaseYear ");
            sb.Append("");
            sb.Append("" + JW_Group.TableName + "");
            sb.Append("");
            sb.Append("" + JW_Group.TableName + "");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append("");
            sb.Append(" from " + JW_SeniorDetail.TableName + "  ");

            sb.Append(" left join " + JW_Plan.TableName + "  ");
            sb.Append(" on " + JW_SeniorDetail.TableName + ".PlanID= " + JW_Plan.TableName + ".ID  ");

            sb.Append(" left join " + JW_Group.TableName + "  ");
            sb.Append(" on " + JW_SeniorDetail.TableName + ".GroupID=" + JW_Group.TableName + ".ID  ");

            // The subquery is joined with a comma, with no ON condition, so any link between
            // report rows and detail rows has to come from the caller's aWhere rules. It is named
            // after the report table, as the detail table's own name is taken above.
            sb.Append(" ,(" + sSeniorDetail + ") ");
            // The subquery is named after the report table.
            sb.Append("" + JW_SeniorDetailRpt.TableName + " ");
            //添加查询条件
            Basic.SqlWhereHelper.AppendWhere(sb, aWhere, pars);

            //添加分组规则
            Basic.SqlWhereHelper.AppendGroup(sb, aGroups);

            //添加排序规则
            Basic.SqlWhereHelper.AppendSort(sb, aSorts);
            sb.Append(" ");

            //添加参数

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            // The text holds the detail select, joins, report subquery and the caller's rules, in
            // that order.
            cmd.CommandText = sb.ToString();
            // Both the date values and the caller's where values are attached here.
            cmd.Parameters.AddRange(pars.ToArray());


            return cmd;
        }

    }
}
