/*
 * Builds SQLite DELETE commands for the table named by JW_SeniorAndroidMulti.TableName, either
 * from a list of SqlWhere conditions or for one row by its Uuid. Each method binds the command to
 * the given connection and returns it without running it, so the caller executes and disposes it.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL;
using Editor.Domain.SQL.Model;
using Pro.Common;
namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorAndroidMulti : DBasic, ISeniorAndroidMulti
    {
        readonly string protectedText;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"DELETE FROM `{JW_SeniorAndroidMulti.TableName}` WHERE ");
            var list = new List<SQLiteParameter>();
            // The same builder and parameter list are passed in, so any conditions and parameters
            // the helper adds end up in this command.
            Basic.SqlWhereHelper.AppendWhere(sb, aWhere, list);
            sb.Append(";");
            DbCommand comm = new SQLiteCommand(); ;
            comm.Connection = aConn;
            comm.CommandText = sb.ToString();
            // Parameters are attached after the text is complete, matching the placeholders
            // written by the helper.
            comm.Parameters.AddRange(list.ToArray());
            return comm;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"DELETE FROM `{JW_SeniorAndroidMulti.TableName}` WHERE ");
            var list = new List<SQLiteParameter>();
            sb.Append("`Uuid` = ");
            sb.Append("@uuid");
            // The uuid travels as a bound parameter, so its value never enters the SQL text.
            list.Add(new SQLiteParameter() { ParameterName = "@uuid", Value = aUuid });
            DbCommand comm = new SQLiteCommand(); ;
            comm.Connection = aConn;
            comm.CommandText = sb.ToString();
            comm.Parameters.AddRange(list.ToArray());
            return comm;
        }
    }
}
