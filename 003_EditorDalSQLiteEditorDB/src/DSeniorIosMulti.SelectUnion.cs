/*
 * Builds SQLite select commands over the SeniorIosMulti table, left-joined to the plan and group
 * tables, and always ends the column list with the plan's PlPrintType. Callers pass filters,
 * groupings and sorts as lists. The shared SqlWhereHelper turns them into SQL text, and turns
 * filters into SQLiteParameter objects that are collected next to the text. GetSelectFullCommand
 * also nests an aggregate query over the report table, limited to an UpdateDate range and grouped
 * by ID, inside an EXISTS test. Each method returns a command bound to the given connection
 * without running it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 表名（SeniorIosMulti）
    /// </summary>
    public partial class DSeniorIosMulti : DBasic, ISeniorIosMulti
    {
        #region Identity

        public DSeniorIosMulti()
        {
            // Stores the SeniorIosMulti table name in the inherited member TMBoMws8k.
            TMBoMws8k = JW_SeniorIosMulti.TableName;
        }

        /// <summary>
        /// 获取连接对象
        /// </summary>
        /// <param name="aConn">连接对象</param>
        /// <param name="aWhere">条件</param>
        /// <param name="aSorts">排序语句</param>
        /// <param name="aGroups">分组语句</param>
        /// <param name="aColumns">需要选择的列（为空或无内容时，选择所有列）</param>
        /// <returns>连接</returns>
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, 
            List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            StringBuilder lSqb = new StringBuilder();
            // Collects the parameters that AppendWhere creates, so that they can be attached to
            // the command once the text is complete.
            List<SQLiteParameter> lParams = new List<SQLiteParameter>();

            lSqb.Append("SELECT ");
            // Every column written here ends with a comma, because PlPrintType is always appended
            // last and closes the list. For example, columns (A, X) and (no table, Y) give "SELECT
            // A.X,Y,<plan table>.PlPrintType".
            if (aColumns == null || aColumns.Length == 0)
            {
                lSqb.Append(JW_SeniorIosMulti.TableName + ".*, ");
            }
            else
            {
                foreach (SqlColumn lCol in aColumns)
                {
                    // A column without a table name is written bare, which leaves it to SQLite to
                    // resolve it across the joined tables.
                    if (string.IsNullOrEmpty(lCol.TableName))
                    {
                        lSqb.Append(lCol.ColumnName + ",");
                    }
                    else
                    {
                        lSqb.Append(lCol.TableName + "." + lCol.ColumnName + ",");
                    }
                }
            }
            lSqb.Append(JW_Plan.TableName + ".PlPrintType ");
            lSqb.Append("FROM " + JW_SeniorIosMulti.TableName + " ");
            lSqb.Append("LEFT JOIN " + JW_Plan.TableName + " ON 1用ZX44用半1===1X3班BX3 ");
            lSqb.Append("LEFT JOIN " + JW_Group.TableName + " ON 1用YX45用半1===1X4班BY1 ");

            // The helpers must run in this order because SQL needs WHERE before GROUP BY and GROUP
            // BY before ORDER BY.
            Basic.SqlWhereHelper.AppendWhere(lSqb, aWhere, lParams);
            Basic.SqlWhereHelper.AppendGroup(lSqb, aGroups);
            Basic.SqlWhereHelper.AppendSort(lSqb, aSorts);
            lSqb.Append(";");

            DbCommand lCmd = new SQLiteCommand();
            lCmd.Connection = aConn;
            lCmd.CommandText = lSqb.ToString();
            // The parameters are added after the text is set, and the names used in the text must
            // match them.
            lCmd.Parameters.AddRange(lParams.ToArray());

            return lCmd;
        }

        /// <summary>
        /// 获取连接对象
        /// </summary>
        /// <param name="aConn">连接对象</param>
        /// <param name="aStartDate">开始日期</param>
        /// <param name="aEndDate">结束日期</param>
        /// <param name="aWhere">条件</param>
        /// <param name="aSorts">排序语句</param>
        /// <param name="aGroups">分组语句</param>
        /// <param name="aColumns">需要选择的列（为空或无内容时，选择所有列）</param>
        /// <returns>连接</returns>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate,
            List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            // A single parameter list is shared by the inner and the outer query. The inner date
            // parameters are added first, then the outer filter parameters.
            List<SQLiteParameter> lParams = new List<SQLiteParameter>();
            StringBuilder lSqbIn;
            StringBuilder lSqb;

            lSqbIn = new StringBuilder();
            lSqbIn.Append("SELECT ");
            // These MAX expressions are reused in the derived columns below, so each aggregate is
            // written the same way each time.
            string str1 = "MAX(" + JW_SeniorIosMultiRpt.TableName + ".R)";
            string str2 = "MAX(" + JW_SeniorIosMultiRpt.TableName + ".ID)";
            string str3 = "MAX(" + JW_SeniorIosMultiRpt.TableName + ".R_R)";
            lSqbIn.Append(str1 + " AS R");
            lSqbIn.Append(",");
            lSqbIn.Append(str2 + " AS ID");
            lSqbIn.Append(",");
            lSqbIn.Append(str3 + " AS R_R");
            lSqbIn.Append(",");
            // Lvl combines the two aggregates as MAX(R) times the MyTools.CtrMultiples multiplier,
            // plus MAX(R_R). For example, R = 2 and R_R = 5 give 2 * multiplier + 5.
            lSqbIn.Append(str1 + " * " + MyTools.CtrMultiples + " + " + str3 + " AS Lvl");
            lSqbIn.Append(",");
            // Within a group by ID, MAX(ID) is the group's own ID. For example, ID 10 with a
            // largest R of 3 gives a Diff of 7.
            lSqbIn.Append(str2 + " - " + str1 + " AS Diff");
            lSqbIn.Append(" ");
            lSqbIn.Append("FROM " + JW_SeniorIosMultiRpt.TableName + " ");

            ISeniorIosMultiRpt lRpt = new DSeniorIosMultiRpt();
            List<SqlWhere> lWhereIn = new List<SqlWhere>();
            // The range condition on UpdateDate comes from the report DAL, and its parameters end
            // up in lParams through the AppendWhere call below.
            SqlWhere lWhereEqualsInDate = lRpt.GetWhereBetweenAnd(ESqlConnectionSign.And, "UpdateDate", aStartDate, aEndDate);
            lWhereIn.Add(lWhereEqualsInDate);
            List<SqlGroup> lGroupIn = new List<SqlGroup>();
            // Grouping by the report ID gives one aggregate row per ID that falls inside the date
            // range.
            SqlGroup lGroupPlIDIn = new SqlGroup();
            lGroupPlIDIn.ColumnName = "ID";
            lGroupPlIDIn.TableName = JW_SeniorIosMultiRpt.TableName;
            lGroupIn.Add(lGroupPlIDIn);

            // The inner query gets WHERE and GROUP BY but no sort and no semicolon, because its
            // text is embedded inside EXISTS.
            Basic.SqlWhereHelper.AppendWhere(lSqbIn, lWhereIn, lParams);
            Basic.SqlWhereHelper.AppendGroup(lSqbIn, lGroupIn);

            lSqb = new StringBuilder();
            lSqb.Append("SELECT ");
            if (aColumns == null || aColumns.Length == 0)
            {
                lSqb.Append(JW_SeniorIosMulti.TableName + ".*, ");
            }
            else
            {
                foreach (SqlColumn lCol in aColumns)
                {
                    if (string.IsNullOrEmpty(lCol.TableName))
                    {
                        lSqb.Append(lCol.ColumnName + ",");
                    }
                    else
                    {
                        lSqb.Append(lCol.TableName + "." + lCol.ColumnName + ",");
                    }
                }
            }
            lSqb.Append(JW_Plan.TableName + ".PlPrintType ");
            lSqb.Append("FROM " + JW_SeniorIosMulti.TableName + " ");
            lSqb.Append("LEFT JOIN " + JW_Plan.TableName + " ON 1用ZX48用半1===1X53班BX3 ");
            lSqb.Append("LEFT JOIN " + JW_Group.TableName + " ON 1用YX49用半1===1X54班BY1 ");
            //可用版本是否存在
            lSqb.Append("WHERE EXISTS (");
            // The nested text is placed inside the parentheses as is, and its parameters already
            // sit in lParams.
            lSqb.Append(lSqbIn.ToString());
            lSqb.Append(")");

            // The caller's filters are appended after the EXISTS clause, using the same parameter
            // list.
            Basic.SqlWhereHelper.AppendWhere(lSqb, aWhere, lParams);
            Basic.SqlWhereHelper.AppendGroup(lSqb, aGroups);
            Basic.SqlWhereHelper.AppendSort(lSqb, aSorts);
            lSqb.Append(";");

            DbCommand lCmd = new SQLiteCommand();
            lCmd.Connection = aConn;
            lCmd.CommandText = lSqb.ToString();
            lCmd.Parameters.AddRange(lParams.ToArray());

            return lCmd;
        }

        #endregion
    }
}
