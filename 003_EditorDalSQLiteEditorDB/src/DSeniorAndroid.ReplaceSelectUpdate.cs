/*
 * Builds SQLite commands for the JW_SeniorAndroid table without executing them: a full-row
 * REPLACE, a SELECT built from optional columns plus WHERE, GROUP BY and ORDER BY parts, and an
 * UPDATE of named columns filtered by WHERE. Each method puts the given connection on a new
 * SQLiteCommand and returns it. SELECT and UPDATE pass a shared parameter list to SqlWhereHelper,
 * which appends clause text. The parameters it collects are then added to the returned command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;


using Editor.DalSQLite.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 面向SQLite数据库操作ISeniorAndroid类
    /// </summary>
    public partial class DSeniorAndroid : DBasic, ISeniorAndroid
    {
        /// <summary>
        /// 全部列，替换操作
        /// </summary>
        /// <param name="aConn">SQL数据库连接</param>
        public DbCommand GetReplaceCommand(DbConnection aConn)
        {
            var sCmdText = new StringBuilder();
            // REPLACE INTO lets SQLite replace a row whose key conflicts with the new one instead
            // of failing. The column list here (CL00001 to CL00041, then Columns) must match the
            // VALUES list below in count and order.
            sCmdText.Append("Replace into " + JW_SeniorAndroid.TableName + "(");

            sCmdText.Append("CL00001,");
            sCmdText.Append("CL00002,");
            sCmdText.Append("CL00003,");
            sCmdText.Append("CL00004,");
            sCmdText.Append("CL00005,");
            sCmdText.Append("CL00006,");
            sCmdText.Append("CL00007,");
            sCmdText.Append("CL00008,");
            sCmdText.Append("CL00009,");
            sCmdText.Append("CL00010,");
            sCmdText.Append("CL00011,");
            sCmdText.Append("CL00012,");
            sCmdText.Append("CL00013,");
            sCmdText.Append("CL00014,");
            sCmdText.Append("CL00015,");
            sCmdText.Append("CL00016,");
            sCmdText.Append("CL00017,");
            sCmdText.Append("CL00018,");
            sCmdText.Append("CL00019,");
            sCmdText.Append("CL00020,");
            sCmdText.Append("CL00021,");
            sCmdText.Append("CL00022,");
            sCmdText.Append("CL00023,");
            sCmdText.Append("CL00024,");
            sCmdText.Append("CL00025,");
            sCmdText.Append("CL00026,");
            sCmdText.Append("CL00027,");
            sCmdText.Append("CL00028,");
            sCmdText.Append("CL00029,");
            sCmdText.Append("CL00030,");
            sCmdText.Append("CL00031,");
            sCmdText.Append("CL00032,");
            sCmdText.Append("CL00033,");
            sCmdText.Append("CL00034,");
            sCmdText.Append("CL00035,");
            sCmdText.Append("CL00036,");
            sCmdText.Append("CL00037,");
            sCmdText.Append("CL00038,");
            sCmdText.Append("CL00039,");
            sCmdText.Append("CL00040,");
            sCmdText.Append("CL00041,");

            // Columns is the last entry, so it carries the closing parenthesis instead of a comma;
            // any column added must go before it with a trailing comma.
            sCmdText.Append("Columns)");
            sCmdText.Append("VALUES(");

            // Each placeholder is its column name with an @ prefix. This method adds no
            // parameters, so the caller must add values named @CL00001 through @CL00041 and
            // @Columns before executing.
            sCmdText.Append("@CL00001,");
            sCmdText.Append("@CL00002,");
            sCmdText.Append("@CL00003,");
            sCmdText.Append("@CL00004,");
            sCmdText.Append("@CL00005,");
            sCmdText.Append("@CL00006,");
            sCmdText.Append("@CL00007,");
            sCmdText.Append("@CL00008,");
            sCmdText.Append("@CL00009,");
            sCmdText.Append("@CL00010,");
            sCmdText.Append("@CL00011,");
            sCmdText.Append("@CL00012,");
            sCmdText.Append("@CL00013,");
            sCmdText.Append("@CL00014,");
            sCmdText.Append("@CL00015,");
            sCmdText.Append("@CL00016,");
            sCmdText.Append("@CL00017,");
            sCmdText.Append("@CL00018,");
            sCmdText.Append("@CL00019,");
            sCmdText.Append("@CL00020,");
            sCmdText.Append("@CL00021,");
            sCmdText.Append("@CL00022,");
            sCmdText.Append("@CL00023,");
            sCmdText.Append("@CL00024,");
            sCmdText.Append("@CL00025,");
            sCmdText.Append("@CL00026,");
            sCmdText.Append("@CL00027,");
            sCmdText.Append("@CL00028,");
            sCmdText.Append("@CL00029,");
            sCmdText.Append("@CL00030,");
            sCmdText.Append("@CL00031,");
            sCmdText.Append("@CL00032,");
            sCmdText.Append("@CL00033,");
            sCmdText.Append("@CL00034,");
            sCmdText.Append("@CL00035,");
            sCmdText.Append("@CL00036,");
            sCmdText.Append("@CL00037,");
            sCmdText.Append("@CL00038,");
            sCmdText.Append("@CL00039,");
            sCmdText.Append("@CL00040,");
            sCmdText.Append("@CL00041,");

            sCmdText.Append("@Columns)");
            sCmdText.Append(";");

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = sCmdText.ToString();

            return aCmd;
        }

        /// <summary>
        /// 部分列，查询操作
        /// </summary>
        /// <param name="aConn">SQL数据库连接</param>
        /// <param name="aWhere">WHERE条件数组</param>
        /// <param name="aSorts">ORDER排序数组</param>
        /// <param name="aGroups">GROUP部分列数组</param>
        /// <param name="aColumns">需要查询的列，可带表名</param>
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            var aCmdText = new StringBuilder();
            var aCmdParams = new List<SQLiteParameter>();

            aCmdText.Append("select ");
            // With no columns given, the query selects every column as TableName.*.
            if (aColumns == null || aColumns.Length == 0)
            {
                aCmdText.Append(JW_SeniorAndroid.TableName + ".*");
            }
            else
            {
                // Each column is written as ColumnName or TableName.ColumnName, followed by a
                // comma. For example, column A with no table and column B on table T give "select
                // A,T.B," and the final comma is removed below.
                foreach (SqlColumn aCol in aColumns)
                {
                    if (string.IsNullOrEmpty(aCol.TableName))
                    {
                        aCmdText.Append(aCol.ColumnName + ",");
                    }
                    else
                    {
                        aCmdText.Append(aCol.TableName + "." + aCol.ColumnName + ",");
                    }
                }

                //去掉列结尾的逗号
                aCmdText.Remove(aCmdText.Length - 1, 1);
            }

            // The trailing space lets the helpers append their clauses directly after the table
            // name.
            aCmdText.Append(" from " + JW_SeniorAndroid.TableName + " ");
            // AppendWhere is the only call given aCmdParams, so any parameters the WHERE
            // conditions need are collected there.
            Basic.SqlWhereHelper.AppendWhere(aCmdText, aWhere, aCmdParams);   //Where
            // The helpers append in the order WHERE, GROUP BY, ORDER BY, and the resulting SQL
            // keeps that order.
            Basic.SqlWhereHelper.AppendGroup(aCmdText, aGroups);              //Group
            Basic.SqlWhereHelper.AppendSort(aCmdText, aSorts);                //Sort

            aCmdText.Append(";");

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = aCmdText.ToString();
            // The parameters gathered while building the WHERE clause are attached here, so their
            // names match the placeholders in the text.
            aCmd.Parameters.AddRange(aCmdParams.ToArray());

            return aCmd;
        }

        /// <summary>
        /// 指定列，更新操作
        /// </summary>
        /// <param name="aConn">SQL数据库连接</param>
        /// <param name="aWhere">WHERE条件数组</param>
        /// <param name="aColumns">需要更新的列，可带表名</param>
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
        {
            var aCmdText = new StringBuilder();
            var aCmdParams = new List<SQLiteParameter>();

            //没有任何列，直接返回
            if (aColumns == null || aColumns.Length == 0)
            {
                // With no columns there is nothing to set, so the method returns a command with
                // empty text. Here the connection is cast to SQLiteConnection, which throws
                // InvalidCastException if aConn is another DbConnection type.
                return new SQLiteCommand
                {
                    Connection = (SQLiteConnection)aConn,
                    CommandText = ""
                };
            }

            aCmdText.Append("update " + JW_SeniorAndroid.TableName + " set ");
            foreach (string aColumn in aColumns)
            {
                // Each name becomes "name=@name". For example, {"A","B"} gives "update T set
                // A=@A,B=@B,". The trailing comma is then removed. Only WHERE parameters are added
                // by this method, so the caller must add an @name parameter for each column being
                // set.
                aCmdText.Append(aColumn + "=@" + aColumn + ",");
            }

            //去掉列结尾的逗号
            aCmdText.Remove(aCmdText.Length - 1, 1);

            // The WHERE clause, and any parameters it needs, come from the same helper used by the
            // SELECT command.
            Basic.SqlWhereHelper.AppendWhere(aCmdText, aWhere, aCmdParams);       //Where
            aCmdText.Append(";");

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = aCmdText.ToString();
            // Only the parameters collected for the WHERE clause are attached; the SET values
            // still have to be added by the caller.
            aCmd.Parameters.AddRange(aCmdParams.ToArray());

            return aCmd;
        }
    }
}
