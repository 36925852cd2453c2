/*
 * Builds SQLite select, update and restore commands for the JW_SeniorBooking table without running
 * them. Each method assembles SQL text in a StringBuilder and collects SQLiteParameter objects in
 * a list, and SqlWhereHelper appends its WHERE, GROUP BY and ORDER BY text and parameters to that
 * same builder and list. The finished command is bound to the caller's connection, and the caller
 * opens and executes it. The update commands write one placeholder per column but add no value for
 * it, so the caller must add a parameter for each named column. The restore commands supply all
 * their own SET values.
 */
using Editor.DalInterface.EditorDB;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Editor.Domain.SQL.Model;
using System.Text;
using Pro.Common;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    ///  推演表 SQlite访问数据库公共类
    /// </summary>
    public partial class DSeniorBooking : DBasic, ISeniorBooking
    {
        /// <summary>
        /// 得到一个用于查询的command
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            StringBuilder SqlSb = null; List<SQLiteParameter> ParamList = null;
            SqlSb = new StringBuilder();
            ParamList = new List<SQLiteParameter>();
            SqlSb.Append("SELECT ");
            //字段拼接
            if (aColumns == null || aColumns.Length == 0) {
                // With no columns requested, every column of the table is selected, qualified by
                // the table name.
                SqlSb.Append(JW_SeniorBooking.TableName + ".* ");
            }
            else {
                // Each column is written with a trailing comma, with its table prefix when one is
                // given. For example, columns A (no table) and T.B give "A,T.B,".
                foreach (SqlColumn sCol in aColumns) {
                    if (string.IsNullOrEmpty(sCol.TableName)) {
                        SqlSb.Append(sCol.ColumnName + ",");
                    }
                    else {
                        SqlSb.Append(sCol.TableName + "." + sCol.ColumnName + ",");
                    }
                }
                // Drops the comma after the last column, so "A,T.B," becomes "A,T.B".
                SqlSb.Remove(SqlSb.Length - 1, 1);
            }
            // WHERE 1=1 matches every row, so when aWhere adds nothing the query returns the whole
            // table.
            SqlSb.Append(" FROM " + JW_SeniorBooking.TableName + " WHERE 1=1 ");

            //条件拼接
            Basic.SqlWhereHelper.AppendWhere(SqlSb, aWhere, ParamList);

            //分组拼接
            Basic.SqlWhereHelper.AppendGroup(SqlSb, aGroups);

            //排序拼接
            Basic.SqlWhereHelper.AppendSort(SqlSb, aSorts);

            //最后 增加一个空格
            SqlSb.Append("");

            // The helpers run in WHERE, GROUP BY, ORDER BY order, which SQL requires. The command
            // gets every parameter they added to ParamList.
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = SqlSb.ToString();
            cmd.Parameters.AddRange(ParamList.ToArray());
            return cmd;
        }

        /// <summary>
        /// 得到一个用于更新的command
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
        {
            StringBuilder SqlSb = null; List<SQLiteParameter> ParamList = null;
            // A null or empty column list returns a command with empty text and no parameters
            // rather than null. The cast throws InvalidCastException if aConn is not a
            // SQLiteConnection.
            if (aColumns == null || aColumns.Length == 0)
            {
                return new SQLiteCommand() { Connection = (SQLiteConnection)aConn, CommandText = "" };
            }
            SqlSb = new StringBuilder();
            ParamList = new List<SQLiteParameter>();
            SqlSb.Append("UPDATE " + JW_SeniorBooking.TableName + " SET ");

            //列拼接
            foreach (string sCol in aColumns) {
                // Each column becomes a named assignment. For example, "Name" gives "Name=@Name",
                // which binds only if the caller adds a parameter called @Name.
                SqlSb.Append(sCol + "=@" + sCol + ",");
            }
            // Removes the comma after the last assignment so the SET list ends cleanly before the
            // conditions.
            SqlSb.Remove(SqlSb.Length - 1, 1);


            //条件拼接
            Basic.SqlWhereHelper.AppendWhere(SqlSb, aWhere, ParamList);

            //最后 增加一个空格
            SqlSb.Append("");

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = SqlSb.ToString();
            cmd.Parameters.AddRange(ParamList.ToArray());
            return cmd;
        }

        /// <summary>
        /// 得到一个用于更新的command
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
            StringBuilder SqlSb = null; List<SQLiteParameter> ParamList = null;
            if (aColumns == null || aColumns.Length == 0)
            {
                // Same empty-column rule and cast as the condition-based overload.
                return new SQLiteCommand() { Connection = (SQLiteConnection)aConn, CommandText = "" };
            }
            SqlSb = new StringBuilder();
            ParamList = new List<SQLiteParameter>();
            SqlSb.Append("UPDATE " + JW_SeniorBooking.TableName + " SET ");

            //列拼接
            foreach (string sCol in aColumns) {
                // Placeholders are named after the columns. If a caller passes a column called
                // Uuid, its placeholder would share the name @Uuid with the row key added below.
                SqlSb.Append(sCol + "=@" + sCol + ",");
            }
            SqlSb.Remove(SqlSb.Length - 1, 1);


            //条件拼接
            SqlSb.Append(" WHERE Uuid = @Uuid ");

            //最后 增加一个空格
            SqlSb.Append("");

            // This overload binds only the key parameter, so the SET values still have to be added
            // by the caller.
            ParamList.Add(new SQLiteParameter() { ParameterName = "@Uuid", Value = aUuid });

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = SqlSb.ToString();
            cmd.Parameters.AddRange(ParamList.ToArray());
            return cmd;
        }

        /// <summary>
        /// 得到一个用于伪删除有效性的command
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder SqlSb = null; List<SQLiteParameter> ParamList = null;

            SqlSb = new StringBuilder();
            ParamList = new List<SQLiteParameter>();
            // Restore resets the authority and range columns to 0, clears the creator, stamps
            // CT_Date and bumps the version on every row the conditions match.
            SqlSb.Append("UPDATE " + JW_SeniorBooking.TableName + " SET ");

            //增加系统字段
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.AuthorityColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.AuthorityColumn + ",");
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.RangeColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.RangeColumn + ",");
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.CreatorColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.CreatorColumn + ",");
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.CT_DateColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.CT_DateColumn + ",");
            // The version is increased in SQL from the stored value, so a row at version 4 becomes
            // 5 each time the command runs.
            SqlSb.Append(JW_SeniorBooking.VersionColumn + "=" + JW_SeniorBooking.VersionColumn + "+1,");
            // Removes the comma after the version assignment, the last item in the SET list.
            SqlSb.Remove(SqlSb.Length - 1, 1);

            //条件拼接
            Basic.SqlWhereHelper.AppendWhere(SqlSb, aWhere, ParamList);

            SqlSb.Append(" ");

            // Values are added after the text is built. Named placeholders bind by name, so the
            // order of parameters in the list does not matter.
            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.AuthorityColumn, Value = 0 });
            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.RangeColumn, Value = 0 });
            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.CreatorColumn, Value = string.Empty });
            // The CT_Date value is read when the command is built, so a command run later stores
            // the build time.
            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.CT_DateColumn, Value = MyTools.CurrentDateTime() });

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = SqlSb.ToString();
            cmd.Parameters.AddRange(ParamList.ToArray());
            return cmd;
        }

        /// <summary>
        /// 得到一个用于伪删除有效性的command
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder SqlSb = null; List<SQLiteParameter> ParamList = null;
            SqlSb = new StringBuilder();
            ParamList = new List<SQLiteParameter>();
            SqlSb.Append("UPDATE " + JW_SeniorBooking.TableName + " SET ");

            //增加系统字段
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.AuthorityColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.AuthorityColumn + ",");
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.RangeColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.RangeColumn + ",");
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.CreatorColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.CreatorColumn + ",");
            SqlSb.Append(Editor.Domain.EditorDB.JW_SeniorBooking.CT_DateColumn + "=@" + Editor.Domain.EditorDB.JW_SeniorBooking.CT_DateColumn + ",");
            SqlSb.Append(JW_SeniorBooking.VersionColumn + "=" + JW_SeniorBooking.VersionColumn + "+1,");
            SqlSb.Remove(SqlSb.Length - 1, 1);


            //条件拼接
            SqlSb.Append(" WHERE Uuid = @Uuid ");

            //最后 增加一个空格
            SqlSb.Append("");

            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.AuthorityColumn, Value = 0 });
            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.RangeColumn, Value = 0 });
            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.CreatorColumn, Value = string.Empty });
            ParamList.Add(new SQLiteParameter() { ParameterName = "@" + Editor.Domain.EditorDB.JW_SeniorBooking.CT_DateColumn, Value = MyTools.CurrentDateTime() });
            // The key is added with the four restore values, so this command needs nothing more
            // from the caller before it runs.
            ParamList.Add(new SQLiteParameter() { ParameterName = "@Uuid", Value = aUuid });

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = SqlSb.ToString();
            cmd.Parameters.AddRange(ParamList.ToArray());
            return cmd;
        }

    }
}
