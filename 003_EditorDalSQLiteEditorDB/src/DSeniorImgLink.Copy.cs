/*
 * Builds, without running, a SQLite command that copies one SeniorImgLink row into a new row under
 * a target plan and group. It is a single INSERT ... SELECT on the same table: it reads the first
 * row whose iPlanUUID equals the source plan UUID and writes it back with a new UUID, the new plan
 * and group ids, and reset user, server, online and deleted fields.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data.SQLite;
using Pro.Common;
using Editor.DalSQLite.Basic;
using System.Data.Common;
using Editor.DalInterface.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorImgLink : DBasic, ISeniorImgLink
    {

        #region "COPY"

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Data.Common.DbCommand GetCopyCommand(System.Data.Common.DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // The column list and the SELECT list are matched by position, so any added column
            // needs a matching expression at the same place below.
            sb.Append("INSERT INTO " + JW_SeniorImgLink.TableName + " (");
            sb.Append("UUID");
            sb.Append(",iStatus");
            sb.Append(",iPlanUUID");
            sb.Append(",iPlanID");
            sb.Append(",iGroupUUID");
            sb.Append(",iGroupID");
            sb.Append(",iUserState");
            sb.Append(",iServer");
            sb.Append(",iOnlineStatus");
            sb.Append(",iDeletedType");
            sb.Append(",iDate");
            sb.Append(") SELECT ");
            // The new UUID is placed into the SQL text as a number, while iStatus is copied from
            // the source row.
            sb.Append("" + aUUID + " ,iStatus" );
            sb.Append(",@iPlanUUID ,@iPlanID ,@iGroupUUID ,@iGroupID");
            // iUserState and iServer are set to zero rather than copied.
            sb.Append(",0 as iUserState");
            sb.Append(",0 as iServer");
            sb.Append(",@iOnlineStatus");
            sb.Append(",@iDeletedType");
            // iDate keeps the source row's value, not the current time.
            sb.Append(",iDate");
            // For example, aSUUID 7 selects a row whose iPlanUUID is 7.
            sb.Append(" FROM " + JW_SeniorImgLink.TableName + " WHERE  " + JW_SeniorImgLink.TableName + ".iPlanUUID=" + aSUUID);
            // At most one row is inserted, and none if no source row matches.
            sb.Append(" LIMIT 1 ");

            parameters.Add(new SQLiteParameter() { ParameterName = "UUID", Value = aUUID }); 
            parameters.Add(new SQLiteParameter() { ParameterName = "iServerUUID", Value = 0L });
            // These four values bind @iPlanUUID, @iPlanID, @iGroupUUID and @iGroupID, which place
            // the copy under the target plan and group.
            parameters.Add(new SQLiteParameter() { ParameterName = "iPlanUUID", Value = aPlanUUID });
            parameters.Add(new SQLiteParameter() { ParameterName = "iPlanID", Value = aPlanID });
            parameters.Add(new SQLiteParameter() { ParameterName = "iGroupUUID", Value = aGroupUUID });
            parameters.Add(new SQLiteParameter() { ParameterName = "iGroupID", Value = aGroupID });  
            parameters.Add(new SQLiteParameter() { ParameterName = "iStatus", Value = 0 });
            parameters.Add(new SQLiteParameter() { ParameterName = "iUserState", Value = 0 });
            // The copy is marked with the OnlineAdd online status and a deleted type of 1.
            parameters.Add(new SQLiteParameter() { ParameterName = "iOnlineStatus", Value = EOnlineStatus.OnlineAdd });
            parameters.Add(new SQLiteParameter() { ParameterName = "iDeletedType", Value = 1 });
            parameters.Add(new SQLiteParameter() { ParameterName = "iIsCopy", Value = 1 });
            parameters.Add(new SQLiteParameter() { ParameterName = "iDate", Value = MyTools.CurrentDateTime() });

            // The command is bound to aConn and returned unexecuted, so the caller runs it.
            System.Data.Common.DbCommand cmd = new System.Data.SQLite.SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = sb.ToString();
            cmd.Parameters.AddRange(parameters.ToArray<SQLiteParameter>());
            return cmd;


        }
        #endregion




    }
}
