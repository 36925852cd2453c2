/*
 * Builds unexecuted SQLite commands that delete or insert rows in the JW_Sublink table. Both
 * delete overloads collect the SQL text and its parameters side by side, then attach both to a new
 * command on the caller's connection. The insert command carries only its text, so the caller
 * binds its values before running it. The caller owns executing and disposing every returned
 * command.
 */
#region

using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Text;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;

#endregion

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSublink : Basic.DBasic, ISublink
    {
        private readonly string _name;

        #region SQL generation & caller functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            var sb = new StringBuilder();

            sb.Append("DELETE FROM " + JW_Sublink.TableName + " ");
            var parms = new List<SQLiteParameter>();

            // The helper writes the WHERE text into sb and adds the matching parameters to parms
            // in the same call, so every placeholder it emits has a value bound below.
            Basic.SqlWhereHelper.AppendWhere(sb, aWhere, parms);

            // Return command text and parameters
            sb.Append(";");

            // The connection is only attached, not opened, so the caller must open it before
            // executing.
            DbCommand comm = new SQLiteCommand();
            comm.Connection = aConn;
            comm.CommandText = sb.ToString();
            comm.Parameters.AddRange(parms.ToArray());

            return comm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
        {
            var sb = new StringBuilder();

            sb.Append("DELETE FROM " + JW_Sublink.TableName + " ");
            var parms = new List<SQLiteParameter>();

            // The Uuid is bound through the @p_Uuid parameter rather than joined into the text.
            // The statement deletes every row whose Uuid equals aUuid, or none if no row matches.
            sb.Append("WHERE ");
            sb.Append("Uuid = @p_Uuid");
            parms.Add(new SQLiteParameter
            {
                ParameterName = "@p_Uuid",
                Value = aUuid
            });

            // Return command text and parameters
            DbCommand comm = new SQLiteCommand();
            comm.Connection = aConn;
            comm.CommandText = sb.ToString();
            comm.Parameters.AddRange(parms.ToArray());

            return comm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
            var sb = new StringBuilder();

            // The 26 columns listed here pair by position with the 26 placeholders in VALUES.
            // Adding or removing a column means changing both lists at the same position, or
            // values land in the wrong columns.
            sb.Append("INSERT INTO " + JW_Sublink.TableName + "(");
            sb.Append("MasterBlockType,");
            sb.Append("SubBlockType,");
            sb.Append("MasterBlockMasterUuid,");
            sb.Append("MasterBlockVer,");
            sb.Append("MasterBlockEdtVer,");
            sb.Append("MasterBlockOwnerUuid,");
            sb.Append("MasterBlockKeyUuid,");
            sb.Append("MasterBlockPeakUuid,");
            sb.Append("MasterBlockUuid,");
            sb.Append("MasterBlockAgreeType,");
            sb.Append("MasterBlockDisChkTime,");
            sb.Append("SubBlockMasterUuid,");
            sb.Append("SubBlockVer,");
            sb.Append("SubBlockEdtVer,");
            sb.Append("SubBlockOwnerUuid,");
            sb.Append("SubBlockKeyUuid,");
            sb.Append("SubBlockPeakUuid,");
            sb.Append("SubBlockUuid,");
            sb.Append("SubBlockAgreeType,");
            sb.Append("SubBlockDisChkTime,");
            sb.Append("Uuid,");
            sb.Append("Ver,");
            sb.Append("EdtVer,");
            sb.Append("OwnerUuid,");
            sb.Append("KeyUuid,");
            sb.Append("PeakUuid )");
            sb.Append("VALUES (");
            sb.Append("@p_MasterBlockType,");
            sb.Append("@p_SubBlockType,");
            sb.Append("@p_MasterBlockMasterUuid,");
            sb.Append("@p_MasterBlockVer,");
            sb.Append("@p_MasterBlockEdtVer,");
            sb.Append("@p_MasterBlockOwnerUuid,");
            sb.Append("@p_MasterBlockKeyUuid,");
            sb.Append("@p_MasterBlockPeakUuid,");
            sb.Append("@p_MasterBlockUuid,");
            sb.Append("@p_MasterBlockAgreeType,");
            sb.Append("@p_MasterBlockDisChkTime,");
            sb.Append("@p_SubBlockMasterUuid,");
            sb.Append("@p_SubBlockVer,");
            sb.Append("@p_SubBlockEdtVer,");
            sb.Append("@p_SubBlockOwnerUuid,");
            sb.Append("@p_SubBlockKeyUuid,");
            sb.Append("@p_SubBlockPeakUuid,");
            sb.Append("@p_SubBlockUuid,");
            sb.Append("@p_SubBlockAgreeType,");
            sb.Append("@p_SubBlockDisChkTime,");
            sb.Append("@p_Uuid,");
            sb.Append("@p_Ver,");
            sb.Append("@p_EdtVer,");
            sb.Append("@p_OwnerUuid,");
            sb.Append("@p_KeyUuid,");
            sb.Append("@p_PeakUuid);");
            // Only the command text is set. The caller must add a value for each of the 26 @p_
            // names before executing.
            var aComm1 = new SQLiteCommand();

            // The cast throws InvalidCastException if aConn is any DbConnection other than a
            // SQLiteConnection.
            aComm1.Connection = (SQLiteConnection)aConn;
            aComm1.CommandText = sb.ToString();

            return aComm1;
        }

        #endregion
    }
}
