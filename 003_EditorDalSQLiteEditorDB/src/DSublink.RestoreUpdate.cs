/*
 * Builds SQLite UPDATE commands for the sublink table without executing them, binding each to the
 * connection passed in. One method writes a chosen list of columns for a single UUID. Two restore
 * overloads clear the removal, sync and lock columns and stamp the update time, one filtered by
 * UUID and one by a list of conditions. All three assemble the SQL in a StringBuilder and trim its
 * trailing comma before adding the filter.
 */
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using System.Data.Common;
using System.Data.SQLite;
using Editor.DalSQLite.Basic;
using Editor.Domain.SQL.Model;
using System.Runtime.CompilerServices;
using System.Text;
using System.Collections.Generic;
using Pro.Common;
using System.Linq;


namespace Editor.DalSQLite.EditorDB
{
    public partial class DSublink : DBasic, ISublink
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
            // A null or empty column list yields a command with empty text, still bound to the
            // connection, instead of an UPDATE with no SET clause.
            if (aColumns == null || aColumns.Length == 0)
                return new SQLiteCommand { Connection = (SQLiteConnection)aConn, CommandText = "" };

            StringBuilder sql = new StringBuilder();
            List<SQLiteParameter> cmdPara = new List<SQLiteParameter>();


            sql.Append("UPDATE " + JW_Sublink.TableName + " SET ");
            // Each column name is used both as the column and as its placeholder name, so
            // {"A","B"} becomes "UPDATE <table> SET A = @A,B = @B where UUID = @UUID;".
            foreach (var column in aColumns)
            {
                sql.Append(column + " = @" + column + ",");
            }
            // Drops the comma left after the last assignment so the where clause follows a valid
            // SET list.
            sql.Remove(sql.Length - 1, 1);
            sql.Append(" where UUID = @UUID");
            sql.Append(";");

            // Only UUID is bound here, and no values are added for the per-column placeholders.
            cmdPara.Add(new SQLiteParameter { ParameterName = "UUID", Value = aUuid });

            DbCommand ret = new SQLiteCommand();
            ret.Connection = aConn;
            ret.CommandText = sql.ToString();
            ret.Parameters.AddRange(cmdPara.ToArray());

            return ret;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder sql = new StringBuilder();
            List<SQLiteParameter> cmdPara = new List<SQLiteParameter>();

            sql.Append("UPDATE " + JW_Sublink.TableName + " SET ");
            sql.Append(JW_Sublink.C_DRemove + " = @" + JW_Sublink.C_DRemove + ",");
            sql.Append(JW_Sublink.C_DSynch + " = @" + JW_Sublink.C_DSynch + ",");
            sql.Append(JW_Sublink.C_DLock + " = @" + JW_Sublink.C_DLock + ",");
            sql.Append(JW_Sublink.C_LastUpdateTime + " = @" + JW_Sublink.C_LastUpdateTime + ",");
            sql.Remove(sql.Length - 1, 1);

            // SqlWhereHelper.AppendWhere writes the filter into the same builder and parameter
            // list, so it must run after the SET list is trimmed and before the closing semicolon.
            Basic.SqlWhereHelper.AppendWhere(sql, aWhere, cmdPara);

            sql.Append(";");
            // Restoring resets both flags to 0, empties the lock value and records the current
            // time from MyTools.CurrentDateTime.
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_DRemove, Value = 0 });
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_DSynch, Value = 0 });
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_DLock, Value = string.Empty });
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_LastUpdateTime, Value = MyTools.CurrentDateTime() });

            DbCommand ret = new SQLiteCommand();
            ret.Connection = aConn;
            ret.CommandText = sql.ToString();
            ret.Parameters.AddRange(cmdPara.ToArray());


            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder sql = new StringBuilder();
            List<SQLiteParameter> cmdPara = new List<SQLiteParameter>();

            // Same SET list as the condition-based overload, but limited to a single row by its
            // UUID.
            sql.Append("UPDATE " + JW_Sublink.TableName + " SET ");
            sql.Append(JW_Sublink.C_DRemove + " = @" + JW_Sublink.C_DRemove + ",");
            sql.Append(JW_Sublink.C_DSynch + " = @" + JW_Sublink.C_DSynch + ",");
            sql.Append(JW_Sublink.C_DLock + " = @" + JW_Sublink.C_DLock + ",");
            sql.Append(JW_Sublink.C_LastUpdateTime + " = @" + JW_Sublink.C_LastUpdateTime + ",");
            sql.Remove(sql.Length - 1, 1);
            sql.Append(" where UUID = @UUID");
            sql.Append(";");

            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_DRemove, Value = 0 });
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_DSynch, Value = 0 });
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_DLock, Value = string.Empty });
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_LastUpdateTime, Value = MyTools.CurrentDateTime() });
            cmdPara.Add(new SQLiteParameter { ParameterName = JW_Sublink.C_UuID, Value = aUuid });

            DbCommand ret = new SQLiteCommand();
            ret.Connection = aConn;
            ret.CommandText = sql.ToString();
            ret.Parameters.AddRange(cmdPara.ToArray());

            return ret;
        }
    }

}
