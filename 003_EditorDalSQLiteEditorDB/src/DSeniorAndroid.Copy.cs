/*
 * Builds a command that copies a JW_SeniorAndroid row back into the same table under a new plan
 * and group. It uses a single INSERT ... SELECT statement, so the copy happens inside SQLite
 * without reading the row into .NET first. The command is returned unexecuted on the caller's
 * connection.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Editor.DalInterface.EditorDB;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorAndroid : Basic.DBasic, ISeniorAndroid
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // The twelve insert columns match the select list by position, not by name, so adding
            // or reordering a column means editing both lists in the same order.
            sbSql.Append("insert into " + Domain.EditorDB.JW_SeniorAndroid.TableName);
            sbSql.Append("(Uuid,State,SUuid,PlanUuid,PlanID,");
            sbSql.Append("GroupUuid,GroupID,ID,Level,OnlineStatus,SuitCode,LastUpdateTimestamp) ");
            // Uuid and State are carried over from the source row, while SUuid takes aSUUID, which
            // is written straight into the SQL text.
            sbSql.Append("select " + Domain.EditorDB.JW_SeniorAndroid.TableName + ".Uuid," + Domain.EditorDB.JW_SeniorAndroid.TableName + ".State," + aSUUID);
            sbSql.Append(",@aPlanUUID,@aPlanID,@aGroupUUID,@aGroupID,");
            sbSql.Append(Domain.EditorDB.JW_SeniorAndroid.TableName + ".ID," + Domain.EditorDB.JW_SeniorAndroid.TableName + ".Level,@aOnlineStatus,@aSuitCode,@aLastUpdateTimestamp from " + Domain.EditorDB.JW_SeniorAndroid.TableName + "");
            // If no row has this Uuid, the insert adds nothing; if several rows share it, each one
            // is copied.
            sbSql.Append(" where Uuid=@aUUID");
            parms.Add(new SQLiteParameter() { ParameterName = "@aUUID", Value = aUUID });
            parms.Add(new SQLiteParameter() { ParameterName = "@aSUUID", Value = 0L });
            parms.Add(new SQLiteParameter() { ParameterName = "@aPlanUUID", Value = aPlanUUID });
            parms.Add(new SQLiteParameter() { ParameterName = "@aPlanID", Value = aPlanID });
            parms.Add(new SQLiteParameter() { ParameterName = "@aGroupUUID", Value = aGroupUUID });
            parms.Add(new SQLiteParameter() { ParameterName = "@aGroupID", Value = aGroupID });
            parms.Add(new SQLiteParameter() { ParameterName = "@aSuitCode", Value = 0 });
            parms.Add(new SQLiteParameter() { ParameterName = "@aBDeleted", Value = 0 });
            // Every copy starts with OnlineStatus set to OnlineAdd and SuitCode set to 0, whatever
            // the source row held.
            parms.Add(new SQLiteParameter() { ParameterName = "@aOnlineStatus", Value = Domain.CommEnum.EOnlineStatus.OnlineAdd });
            parms.Add(new SQLiteParameter() { ParameterName = "@aBEnabled", Value = 1 });
            parms.Add(new SQLiteParameter() { ParameterName = "@aBAdded", Value = 1 });
            // The timestamp is fixed when the command is built, not when it runs, so a command
            // executed later still carries its build time.
            parms.Add(new SQLiteParameter() { ParameterName = "@aLastUpdateTimestamp", Value = Pro.Common.MyTools.CurrentDateTime() });
            // The connection is only assigned here; the caller must open it and execute the
            // command.
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = sbSql.ToString();
            cmd.Parameters.AddRange(parms.ToArray());
            return cmd;
        }
    }
}
