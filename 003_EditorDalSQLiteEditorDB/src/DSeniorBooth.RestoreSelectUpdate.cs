/*
 * Builds SQLite commands for the JW_SeniorBooth table: a SELECT, an UPDATE of chosen columns, and
 * a restore UPDATE that writes fixed values into istate, willdelete, tmd5key and cmodifytime. The
 * UPDATE and restore commands each come in two forms, filtered either by a list of SqlWhere
 * conditions or by the iuuid key. Each method builds the SQL text in a StringBuilder and collects
 * SQLiteParameters alongside it, then binds both to a new SQLiteCommand on the given connection.
 * The command is returned without being executed. For the column-update commands, the caller must
 * add a value for each @column parameter, because these methods only name those parameters in the
 * SQL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;
using Pro.Common;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.SQL.Model;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooth : DBasic, ISeniorBooth
    {
        #region 数据访问方法

        /// <summary>
        /// Builds a SELECT over JW_SeniorBooth. With no columns it selects every column, and
        /// columns that carry a table name are qualified with it. The clauses are appended as
        /// WHERE, then group, then sort, so CreateSqlGroup and CreateSqlSort write their text in
        /// that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            StringBuilder vSql = new StringBuilder();
            List<SQLiteParameter> vParams = new List<SQLiteParameter>();

            vSql.Append("SELECT ");
            //添加所有字段
            if (aColumns == null || aColumns.Length == 0)
            {
                // Selects every column of the table. The trailing space keeps the table name apart
                // from the FROM text appended below.
                vSql.Append(JW_SeniorBooth.TableName + ".* ");
            }
            else
            {
                foreach (SqlColumn vDataColumn in aColumns)
                {
                    if (string.IsNullOrEmpty(vDataColumn.TableName))
                        vSql.Append(vDataColumn.ColumnName + ",");
                    else
                        vSql.Append(vDataColumn.TableName + "." + vDataColumn.ColumnName + ",");
                }
                // Drops the last comma, which is safe because this branch runs only when at least
                // one column was appended. For example, columns A and T.B build "A,T.B," and this
                // step trims it to "A,T.B".
                vSql.Remove(vSql.Length - 1, 1);
            }

            // The leading space is needed because the column list ends directly after the last
            // column name.
            vSql.Append(" FROM " + JW_SeniorBooth.TableName + " ");
            // AppendWhere fills vParams with the condition values, so it must run before the
            // parameters are copied onto the command.
            Basic.SqlWhereHelper.AppendWhere(vSql, aWhere, vParams);
            // Grouping is appended after the condition and before the sort, which matches the
            // order SQL requires.
            Basic.SqlWhereHelper.AppendGroup(vSql, aGroups);
            Basic.SqlWhereHelper.AppendSort(vSql, aSorts);
            vSql.Append(";");

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = vSql.ToString();
            // Parameters are copied only after all clauses are written, so every value added by
            // AppendWhere is included.
            aCmd.Parameters.AddRange(vParams.ToArray());

            return aCmd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
        {
            // With no columns, the method returns a command with empty text instead of building an
            // invalid "SET" clause. The cast throws InvalidCastException if aConn is not a
            // SQLiteConnection.
            if (aColumns == null || aColumns.Length == 0)
                return new SQLiteCommand()
                {
                    Connection = (SQLiteConnection)aConn,
                    CommandText = ""
                };

            StringBuilder vSql = new StringBuilder();
            List<SQLiteParameter> vParams = new List<SQLiteParameter>();

            vSql.Append("UPDATE " + JW_SeniorBooth.TableName + " SET ");
            foreach (string vColumn in aColumns)
            {
                // Each parameter is named after its column, so column "x" becomes "x=@x". The
                // caller must add a parameter named "x" before executing the command.
                string vParamName = vColumn;
                vSql.Append(vColumn + "=@" + vParamName + ",");
            }
            // Removes the trailing comma left by the loop.
            vSql.Remove(vSql.Length - 1, 1);
            // The condition parameters are the only ones placed in vParams. The SET parameters are
            // left for the caller to add.
            Basic.SqlWhereHelper.AppendWhere(vSql, aWhere, vParams);
            vSql.Append(";");

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = vSql.ToString();
            aCmd.Parameters.AddRange(vParams.ToArray());

            return aCmd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
            if (aColumns == null || aColumns.Length == 0)
                return new SQLiteCommand()
                {
                    Connection = (SQLiteConnection)aConn,
                    CommandText = ""
                };

            StringBuilder vSql = new StringBuilder();
            List<SQLiteParameter> vParams = new List<SQLiteParameter>();

            vSql.Append("UPDATE " + JW_SeniorBooth.TableName + " SET ");
            foreach (string vColumn in aColumns)
            {
                string vParamName = vColumn;
                vSql.Append(vColumn + "=@" + vParamName + ",");
            }
            vSql.Remove(vSql.Length - 1, 1);
            // The key filter takes the place of the condition list, so iuuid is the only parameter
            // this method adds itself.
            vSql.Append(" WHERE iuuid=@iuuid;");

            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "iuuid",
                Value = aUuid
            });

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = vSql.ToString();
            aCmd.Parameters.AddRange(vParams.ToArray());

            return aCmd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder vSql = new StringBuilder();
            List<SQLiteParameter> vParams = new List<SQLiteParameter>();

            vSql.Append("UPDATE " + JW_SeniorBooth.TableName + " SET ");
            // The restore writes fixed values and takes no column list from the caller.
            vSql.Append("istate=@istate, ");
            vSql.Append("willdelete=@willdelete, ");
            vSql.Append("tmd5key=@tmd5key, ");
            vSql.Append("cmodifytime=@cmodifytime ");
            // Removes the space after "@cmodifytime", so the statement text ends right at that
            // parameter before the filter is appended.
            vSql.Remove(vSql.Length - 1, 1);
            Basic.SqlWhereHelper.AppendWhere(vSql, aWhere, vParams);
            vSql.Append(";");

            // Named parameters can be added after AppendWhere has run, because SQLite matches them
            // to the text by name, not by position.
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "istate",
                Value = 0
            });
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "willdelete",
                Value = 0
            });
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "tmd5key",
                Value = string.Empty
            });
            // The time is read when the command is built. If the command is executed later, that
            // earlier time is what gets stored.
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "cmodifytime",
                Value = MyTools.CurrentDateTime()
            });

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = vSql.ToString();
            aCmd.Parameters.AddRange(vParams.ToArray());

            return aCmd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            // Builds the same SET clause as the condition-list restore, but filters on the row key
            // instead.
            StringBuilder vSql = new StringBuilder();
            List<SQLiteParameter> vParams = new List<SQLiteParameter>();

            vSql.Append("UPDATE " + JW_SeniorBooth.TableName + " SET ");
            vSql.Append("istate=@istate, ");
            vSql.Append("willdelete=@willdelete, ");
            vSql.Append("tmd5key=@tmd5key, ");
            vSql.Append("cmodifytime=@cmodifytime ");
            vSql.Remove(vSql.Length - 1, 1);
            // The WHERE text includes its own leading space because the previous step removed the
            // trailing space.
            vSql.Append(" WHERE iuuid=@iuuid;");

            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "istate",
                Value = 0
            });
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "willdelete",
                Value = 0
            });
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "tmd5key",
                Value = string.Empty
            });
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "cmodifytime",
                Value = MyTools.CurrentDateTime()
            });
            // This is the only parameter that differs from the condition-list restore. It binds
            // the row key supplied by the caller.
            vParams.Add(new SQLiteParameter()
            {
                ParameterName = "iuuid",
                Value = aUuid
            });

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = vSql.ToString();
            aCmd.Parameters.AddRange(vParams.ToArray());

            return aCmd;
        }

        #endregion
    }
}
