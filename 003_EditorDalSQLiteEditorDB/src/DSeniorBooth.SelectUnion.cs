/*
 * Builds SQLite SELECT commands for the senior booth table. Each booth row is joined with its plan
 * row on SequenceID and with its group row on exhibitorNo to groupno, which adds position, area,
 * colour and short name. GetSelectUnionCommand produces only this joined query.
 * GetSelectFullCommand also left-joins a subquery over the booth report table that totals money,
 * product counts and visits per plan within a date range. Both methods build the SQL text in a
 * StringBuilder, let SqlWhereHelper append WHERE, GROUP BY and ORDER BY while collecting
 * SQLiteParameter objects, and return a command bound to the caller's connection without running
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Data.SQLite;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 特别处理下，当前层只是操作最基本的单表，复杂的数据查询部分是在业务层实现
    /// </summary>
    public partial class DSeniorBooth: DBasic, ISeniorBooth
    {
        #region 创建部分

        /// <summary>
        /// 组织 联合Plan查询 的Command
        /// </summary>
        /// <param name="aConn">DbConnection</param>
        /// <param name="aWhere">SqlWhere[]</param>
        /// <param name="aSorts">SqlSort[]</param>
        /// <param name="aGroups">SqlGroup[]</param>
        /// <param name="aColumns">SqlColumn[]</param>
        /// <returns>返回一个存储了数据查询的DbCommand对象</returns>
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere,
            List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            StringBuilder vSb = new StringBuilder();
            List<SQLiteParameter> vSqlParamList = new List<SQLiteParameter>();

            vSb.Append("SELECT ");
            // With no columns given, every booth column is selected. Each entry ends with a comma
            // because the joined columns always follow, e.g. SELECT
            // [booth].*,[plan].exhibPosition,...
            if (aColumns == null || aColumns.Length == 0)
            {
                vSb.Append("[" + JW_SeniorBooth.TableName + "].*,");
            }
            else
            {
                foreach (var vCol in aColumns)
                {
                    // A column without a table name is written exactly as given; otherwise it is
                    // qualified as [Table].Column.
                    if (string.IsNullOrEmpty(vCol.TableName))
                    {
                        vSb.Append(vCol.ColumnName + ",");
                    }
                    else
                    {
                        vSb.Append("[" + vCol.TableName + "]." + vCol.ColumnName + ",");
                    }
                }
            }
            // The joined columns come last and have no trailing comma, so they close the select
            // list.
            vSb.Append("[" + JW_Plan.TableName + "].exhibPosition");
            vSb.Append(",");
            vSb.Append("[" + JW_Plan.TableName + "].area");
            vSb.Append(",");
            vSb.Append("[" + JW_Group.TableName + "].colour");
            vSb.Append(",");
            vSb.Append("[" + JW_Group.TableName + "].shortName");
            vSb.Append(" ");
            vSb.Append("FROM [" + JW_SeniorBooth.TableName + "] ");
            // LEFT JOIN keeps booths that have no matching plan or group; the joined columns are
            // then NULL.
            vSb.Append("LEFT JOIN [" + JW_Plan.TableName + "]");
            vSb.Append(" ON [" + JW_SeniorBooth.TableName + "].SequenceID=[" + JW_Plan.TableName + "].SequenceID ");
            vSb.Append("LEFT JOIN [" + JW_Group.TableName + "]");
            vSb.Append(" ON [" + JW_SeniorBooth.TableName + "].exhibitorNo=[" + JW_Group.TableName + "].groupno ");

            // WHERE must come before GROUP BY and ORDER BY. Any parameters it creates go into
            // vSqlParamList and are attached to the command below.
            Basic.SqlWhereHelper.AppendWhere(vSb, aWhere, vSqlParamList);

            //添加分组条件
            Basic.SqlWhereHelper.AppendGroup(vSb, aGroups);
            //添加排序条件
            Basic.SqlWhereHelper.AppendSort(vSb, aSorts);
            //添加截止符
            vSb.Append(";");

            // The command is only built here; the caller runs it on aConn.
            DbCommand vCommand = new SQLiteCommand();
            vCommand.Connection = aConn;
            vCommand.CommandText = vSb.ToString();
            vCommand.Parameters.AddRange(vSqlParamList.ToArray());
            return vCommand;
        }
        #endregion



        #region 查询方法
        /// <summary>
        /// 组织 联合Plan及统计数据查询 的Command
        /// </summary>
        /// <param name="aConn">DbConnection</param>
        /// <param name="aStartDate">统计开始日期</param>
        /// <param name="aEndDate">统计结束日期</param>
        /// <param name="aWhere">SqlWhere[]</param>
        /// <param name="aSorts">SqlSort[]</param>
        /// <param name="aGroups">SqlGroup[]</param>
        /// <param name="aColumns">SqlColumn[]</param>
        /// <returns>返回一个存储了数据查询的DbCommand对象</returns>
        public DbCommand GetSelectFullCommand(DbConnection aConn,DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere,
            List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            // One parameter list serves both the date-range subquery and the caller's filter, so
            // the final command carries all of them.
            List<SQLiteParameter> vSqlParamList = new List<SQLiteParameter>();
            StringBuilder vSb = new StringBuilder();
            vSb.Append("SELECT ");
            // The aggregate expressions are kept as strings so the derived columns below can reuse
            // them.
            string t = "SUM([" + JW_SeniorBoothRpt.TableName + "].Money)";
            string count = "SUM([" + JW_SeniorBoothRpt.TableName + "].Count)";
            string date = "COUNT([" + JW_SeniorBoothRpt.TableName + "].Date)";
            vSb.Append(t + " AS 总金额");
            vSb.Append(",");
            vSb.Append(count + " AS 产品数");
            vSb.Append(",");
            vSb.Append(date + " AS 次数");
            vSb.Append(",");
            // Average per visit is total money times MyTools.CtrMultiples divided by the visit
            // count; e.g. a money sum of 500 over 4 rows gives 500 * CtrMultiples / 4.
            vSb.Append(t + " * " + MyTools.CtrMultiples + " / " + date + " AS 均次金额");
            vSb.Append(",");
            // Product ratio divides the product count by total money; e.g. 20 products and 500
            // money give 20 / 500.
            vSb.Append(count + " / " + t + " AS 产品比");
            vSb.Append(",");
            // PlanSeqId is the grouping key and the column the outer query joins on.
            vSb.Append("PlanSeqId");
            vSb.Append(" ");
            vSb.Append("FROM [" + JW_SeniorBoothRpt.TableName + "] ");
            DSeniorBoothRpt rpt = new DSeniorBoothRpt();
            List<SqlWhere> sqlWhereList2 = new List<SqlWhere>();
            // Limits report rows to a Date between aStartDate and aEndDate, using the helper
            // reached through the ISeniorBoothRpt interface.
            SqlWhere where = ((ISeniorBoothRpt)rpt).GetWhereBetweenAnd(ESqlConnectionSign.And, "Date", aStartDate, aEndDate);
            sqlWhereList2.Add(where);
            List<SqlGroup> sqlGroupList = new List<SqlGroup>();
            // Grouping by PlanSeqId gives one aggregate row per plan.
            SqlGroup sqlGroup = new SqlGroup();
            sqlGroup.ColumnName = "PlanSeqId";
            sqlGroup.TableName = JW_SeniorBoothRpt.TableName;
            sqlGroupList.Add(sqlGroup);
            Basic.SqlWhereHelper.AppendWhere(vSb, sqlWhereList2, vSqlParamList);
            Basic.SqlWhereHelper.AppendGroup(vSb, sqlGroupList);
            StringBuilder vB = new StringBuilder();
            vB.Append("SELECT ");
            // The outer query repeats GetSelectUnionCommand's select list and joins, then adds the
            // five aggregate columns read from the subquery alias A.
            if (aColumns == null || aColumns.Length == 0)
            {
                vB.Append("[" + JW_SeniorBooth.TableName + "].*,");
            }
            else
            {
                foreach (var vCol in aColumns)
                {
                    if (string.IsNullOrEmpty(vCol.TableName))
                    {
                        vB.Append(vCol.ColumnName + ",");
                    }
                    else
                    {
                        vB.Append("[" + vCol.TableName + "]." + vCol.ColumnName + ",");
                    }
                }
            }
            vB.Append("[" + JW_Plan.TableName + "].exhibPosition");
            vB.Append(",");
            vB.Append("[" + JW_Plan.TableName + "].area");
            vB.Append(",");
            vB.Append("[" + JW_Group.TableName + "].colour");
            vB.Append(",");
            vB.Append("[" + JW_Group.TableName + "].shortName");
            vB.Append(",");
            vB.Append("A.总金额");
            vB.Append(",");
            vB.Append("A.产品数");
            vB.Append(",");
            vB.Append("A.次数");
            vB.Append(",");
            vB.Append("A.均次金额");
            vB.Append(",");
            vB.Append("A.产品比");
            vB.Append(" ");
            vB.Append("FROM [" + JW_SeniorBooth.TableName + "] ");
            vB.Append("LEFT JOIN [" + JW_Plan.TableName + "]");
            vB.Append(" ON [" + JW_SeniorBooth.TableName + "].SequenceID=[" + JW_Plan.TableName + "].SequenceID ");
            vB.Append("LEFT JOIN [" + JW_Group.TableName + "]");
            vB.Append(" ON [" + JW_SeniorBooth.TableName + "].exhibitorNo=[" + JW_Group.TableName + "].groupno ");

            // Append returns the same builder, so vSqls and vB are one object. The subquery text
            // is embedded here after its WHERE and GROUP BY were already written into vSb.
            var vSqls = vB.Append("LEFT JOIN (" + vSb.ToString() + ") AS A ON ");
            // Because this is a LEFT JOIN, booths with no report rows in the date range still
            // appear, with NULL aggregates.
            vSqls.Append("[" + JW_SeniorBooth.TableName + "].SequenceID=A.PlanSeqId ");

            // The caller's filter applies to the outer query, so its parameters are added after
            // the date-range parameters, matching their order in the text.
            Basic.SqlWhereHelper.AppendWhere(vSqls, aWhere, vSqlParamList);

            //添加分组条件
            Basic.SqlWhereHelper.AppendGroup(vSqls, aGroups);
            //添加排序条件
            Basic.SqlWhereHelper.AppendSort(vSqls, aSorts);
            //添加截止符
            vSqls.Append(";");

            DbCommand vCommand = new SQLiteCommand();
            vCommand.Connection = aConn;
            vCommand.CommandText = vSqls.ToString();
            vCommand.Parameters.AddRange(vSqlParamList.ToArray());
            return vCommand;
        }
        #endregion



        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DSeniorBooth()
        {
            this.Ctqm6Zxji = JW_SeniorBooth.TableName;
        }
        #endregion
    }
}
