/*
 * Builds SQLite select commands, without running them, over the senior Android multi table joined
 * to its plan and to that plan's group. GetSelectUnionCommand writes the column list and the
 * joins, then appends the caller's where, group and sort clauses through SqlWhereHelper. It
 * collects every parameter in one list, which becomes the command's parameters.
 * GetSelectFullCommand builds the same outer query, but first builds a grouped, date-bounded
 * subquery over the report table that computes elapsed minutes, and left joins that subquery as
 * "a". The constructor records the table name in sHs3cyxM3.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;

using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 2.4 SQL 查询 高级-手机列表表
    /// </summary>
    public partial class DSeniorAndroidMulti : Editor.DalSQLite.Basic.DBasic, ISeniorAndroidMulti
    {
        /// <summary>  获取可执行命令，重复 返回 高级-手机列表表 对象集合  </summary>
        /// <param name="aConn">数据库连接对象</param>
        /// <param name="aParentUUID">父映射唯一标识</param>
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
        {
            return null;
        }
        /// <summary>  获取可执行命令，打架 返回 高级-手机列表表 对象集合  </summary>
        /// <param name="aConn">数据库连接对象</param>
        /// <param name="aParentUUID">父映射唯一标识</param>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
        {
            return null;
        }
        /// <summary>  获取可执行命令，根据条件查询数据表  </summary>
        /// <param name="aConn">数据库连接对象</param>
        /// <param name="aWhere">查询条件</param>
        /// <param name="aSorts">排序对象集合</param>
        /// <param name="aGroups">分组对象集合</param>
        /// <param name="aColumns">要查询的字段对象集合，如果为空则返回全部字段</param>
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            StringBuilder strSQL = null;
            List<SQLiteParameter> ls = null;

            strSQL = new StringBuilder();
            ls = new List<SQLiteParameter>();
            strSQL.Append("select ");
            #region 选择要返回数据的字段
            // With no columns, only the multi table's own columns are selected, none from the
            // joined plan or group tables.
            if (aColumns == null || aColumns.Length == 0)
            {
                strSQL.Append(" " + JW_SeniorAndroidMulti.TableName + ".* ");
            }
            else
            {
                // A column without a table name is appended as given, without brackets, and a
                // column with a table is bracketed. Example: X with no table and Y on table T give
                // "select X,  T.[Y], " before the trailing comma is removed.
                foreach (SqlColumn col in aColumns)
                {
                    if (string.IsNullOrEmpty(col.TableName))
                    {
                        strSQL.Append(col.ColumnName + ", ");
                    }
                    else
                    {
                        strSQL.Append(" " + col.TableName + ".[" + col.ColumnName + "], ");
                    }
                }
                // No column follows the list, so the last column's comma is taken off.
                strSQL.Remove(strSQL.Length - 2, 2);
            }
            #endregion
            // The inner join drops multi rows that have no matching plan. The left join keeps
            // plans that have no group, and their group columns come back null.
            strSQL.Append(" from " + JW_SeniorAndroidMulti.TableName + " inner join " + JW_Plan.TableName + " on " + JW_SeniorAndroidMulti.Key_RefPlanUUID + " = " + JW_Plan.TableName + "." + JW_Plan.Key_UUID
                + " left join " + JW_Group.TableName + " on " + JW_Plan.TableName + "." + JW_Plan.Key_RefGroupUUID + " = " + JW_Group.TableName + "." + JW_Group.Key_UUID + " ");

            // The where clause is written before group by and order by. The helpers append in this
            // call order, so moving these calls changes the SQL text.
            Basic.SqlWhereHelper.AppendWhere(strSQL, aWhere, ls);
            Basic.SqlWhereHelper.AppendGroup(strSQL, aGroups);
            Basic.SqlWhereHelper.AppendSort(strSQL, aSorts);

            strSQL.Append(";");

            // The command is only built here: the caller executes it. The parameter list matches
            // the placeholders that AppendWhere wrote into the text.
            DbCommand dbCmd = new SQLiteCommand();
            dbCmd.Connection = aConn;
            dbCmd.CommandText = strSQL.ToString();
            dbCmd.Parameters.AddRange(ls.ToArray());

            return dbCmd;
        }

        /// <summary>  获取完整的查询命令  </summary>
        /// <param name="aConn">数据库连接对象</param>
        /// <param name="aStartDate">开始日期</param>
        /// <param name="aEndDate">结束日期</param>
        /// <param name="aWhere">查询条件</param>
        /// <param name="aSorts">排序对象集合</param>
        /// <param name="aGroups">分组对象集合</param>
        /// <param name="aColumns">要查询的字段对象集合，如果为空则返回全部字段</param>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            List<SQLiteParameter> ls = null;
            StringBuilder strTempWhereFront = null;
            StringBuilder strTempWhereBack = null;

            ls = new List<SQLiteParameter>();
            strTempWhereFront = new StringBuilder();
            strTempWhereFront.Append(" select ");
            // These three strings are qualified names for the report table's date column and its
            // two station time columns. Each is written as the table name, then [遇号], then the
            // bracketed column name.
            string txrqTableName = JW_SeniorAndroidMultiRpt.TableName + ".[遇号].[" + MyTools.CtrDate + "]";
            string chufTableName = JW_SeniorAndroidMultiRpt.TableName + ".[遇号]" + ".[" + MyTools.Station_YTCF + "]";
            string daozTableName = JW_SeniorAndroidMultiRpt.TableName + ".[遇号]" + ".[" + MyTools.Station_YTDZ + "]";
            // Joining the date and a time with a space gives a datetime string for julianday. The
            // difference in days times 1440 is minutes, truncated by the cast. Example: a
            // departure time half an hour after the arrival time gives 0.0208333 days, and times
            // 1440 that is 30.
            strTempWhereFront.Append(" cast((julianday(" + txrqTableName + " || ' ' || " + chufTableName + ") - julianday(" + txrqTableName + " || ' ' || " + daozTableName + ")) * 1440 as int) as [耗时],  ");
            // The same minutes are divided by MyTools.CtrMultiples before truncation. With 30
            // minutes and a value of 2 this gives 15.
            strTempWhereFront.Append(" cast((julianday(" + txrqTableName + " || ' ' || " + chufTableName + ") - julianday(" + txrqTableName + " || ' ' || " + daozTableName + ")) * 1440 / " + MyTools.CtrMultiples + " as int) as [实际耗时]  ");
            strTempWhereFront.Append(" from " + JW_SeniorAndroidMultiRpt.TableName);

            // The report DAL instance is created only to build the between condition on the date
            // column, and it is called through ISeniorAndroidMultiRpt.
            DSeniorAndroidMultiRpt rptDal = new DSeniorAndroidMultiRpt();
            List<SqlWhere> ls_extraWhere = new List<SqlWhere>();
            SqlWhere sWhere = ((ISeniorAndroidMultiRpt)rptDal).GetWhereBetweenAnd(Editor.Domain.SQL.Enum.ESqlConnectionSign.And, MyTools.CtrDate, aStartDate, aEndDate);
            ls_extraWhere.Add(sWhere);
            List<SqlGroup> ls_extraGroupBy = new List<SqlGroup>();
            SqlGroup sGroup = new SqlGroup();
            sGroup.ColumnName = MyTools.CtrDate;
            sGroup.TableName = JW_SeniorAndroidMultiRpt.TableName;
            ls_extraGroupBy.Add(sGroup);
            // The subquery's where parameters go into ls before the outer query's. This matches
            // their order in the final text, because the subquery sits inside the outer text ahead
            // of the outer where clause.
            Basic.SqlWhereHelper.AppendWhere(strTempWhereFront, ls_extraWhere, ls);
            Basic.SqlWhereHelper.AppendGroup(strTempWhereFront, ls_extraGroupBy);

            strTempWhereBack = new StringBuilder();
            strTempWhereBack.Append(" select ");
            // This works as in GetSelectUnionCommand. The subquery's computed columns come back
            // only if aColumns names them, because the default selects the multi table's columns
            // alone.
            if (aColumns == null || aColumns.Length == 0)
            {
                strTempWhereBack.Append(" " + JW_SeniorAndroidMulti.TableName + ".* ");
            }
            else
            {
                foreach (SqlColumn col in aColumns)
                {
                    if (string.IsNullOrEmpty(col.TableName))
                    {
                        strTempWhereBack.Append(col.ColumnName + ", ");
                    }
                    else
                    {
                        strTempWhereBack.Append(" " + col.TableName + ".[" + col.ColumnName + "], ");
                    }
                }
                strTempWhereBack.Remove(strTempWhereBack.Length - 2, 2);
            }

            strTempWhereBack.Append(" from " + JW_SeniorAndroidMulti.TableName + " inner join " + JW_Plan.TableName + " on " + JW_SeniorAndroidMulti.Key_RefPlanUUID + " = " + JW_Plan.TableName + "." + JW_Plan.Key_UUID
                + " left join " + JW_Group.TableName + " on " + JW_Plan.TableName + "." + JW_Plan.Key_RefGroupUUID + " = " + JW_Group.TableName + "." + JW_Group.Key_UUID + " ");
            // The left join keeps every multi row. Rows with no match in a on date and departure
            // station get null for a's columns.
            strTempWhereBack.Append(" left join ( " + strTempWhereFront.ToString() + " ) a ");
            strTempWhereBack.Append(" on " + JW_SeniorAndroidMulti.TableName + ".[遇号].[" + MyTools.CtrDate + "] = a.[" + MyTools.CtrDate + "] "
                + " and " + JW_SeniorAndroidMulti.TableName + ".[遇号].[" + MyTools.Station_YTCF + "] = a.[" + MyTools.Station_YTCF + "] ");

            Basic.SqlWhereHelper.AppendWhere(strTempWhereBack, aWhere, ls);
            Basic.SqlWhereHelper.AppendGroup(strTempWhereBack, aGroups);
            Basic.SqlWhereHelper.AppendSort(strTempWhereBack, aSorts);

            strTempWhereBack.Append(";");

            DbCommand dbCmd = new SQLiteCommand();
            dbCmd.Connection = aConn;
            dbCmd.CommandText = strTempWhereBack.ToString();
            dbCmd.Parameters.AddRange(ls.ToArray());
            return dbCmd;
        }


        /// <summary>
        /// The table name is stored in the field sHs3cyxM3 when the object is created.
        /// </summary>
        public DSeniorAndroidMulti()
        {
            
            sHs3cyxM3 = JW_SeniorAndroidMulti.TableName;
        }
    }
}
