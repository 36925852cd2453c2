/*
 * Builds an unexecuted SQLite command that copies the SeniorIos rows matching a source SUUID into
 * a new plan and group. The copies get a new UUID and fresh status values, and keep each source
 * row's RowID and PrjID. The caller supplies an open connection and runs the command.
 */
using Editor.DalSQLite.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using Pro.Common;
using System.Data.SQLite;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIos : DBasic, ISeniorIos
    {

        /// <summary>
        /// Any number of rows can match aSUUID, and each copy gets the same aUUID; when nothing
        /// matches, the command inserts zero rows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DbCommand GetCopyCommand(DbConnection aConn,
            long aSUUID,
            long aPlanUUID,
            long aPlanID,
            long aGroupUUID,
            long aGroupID,
            long aUUID
            )
        {


            #region 
            StringBuilder _sb = null;
            List<SQLiteParameter> _op = null;
            _sb = new StringBuilder();
            _op = new List<SQLiteParameter>();

            _sb.Append(@"INSERT INTO ["+JW_SeniorIos.TableName+@"] (");
            _sb.Append(@"UUID");
            _sb.Append(@",ID");
            _sb.Append(@",PlanUUID");
            _sb.Append(@",PlanID");
            _sb.Append(@",GroupUUID");
            _sb.Append(@",GroupID");
            _sb.Append(@",RowID");
            _sb.Append(@",PrjID");
            _sb.Append(@",IsDeleted");
            _sb.Append(@",Version");
            _sb.Append(@",OnlineStatus");
            _sb.Append(@",OperateState");
            _sb.Append(@",LateUpdateTime)");
            _sb.Append(@" SELECT");
            // These "?" placeholders are positional, so SQLite binds them in the order the
            // parameters are added below, not by ParameterName. Reordering columns or parameters
            // shifts values into the wrong fields.
            _sb.Append(@"?");
            _sb.Append(@",?");
            _sb.Append(@",?");
            _sb.Append(@",?");
            _sb.Append(@",?");
            _sb.Append(@",?");
            // RowID and PrjID come from the source row itself rather than from a parameter.
            _sb.Append(@",[RowID]");
            _sb.Append(@",[PrjID]");
            _sb.Append(@",?");
            _sb.Append(@",?");
            _sb.Append(@",?");
            _sb.Append(@",?");
            _sb.Append(@",?");
            // aSUUID is a long, so it is written into the SQL text as a number. For example, 42
            // gives "SUUID=42".
            _sb.Append(@" FROM [" + JW_SeniorIos.TableName + @"] WHERE [" + JW_SeniorIos.TableName + @"].SUUID=" + aSUUID);
            _sb.Append(@" AND 1=1");

            _op.Add(new SQLiteParameter() { ParameterName = "UUID", Value = aUUID });
            // ID 0 and the zeroed IsDeleted and Version mark the copy as a new, live, unversioned
            // row.
            _op.Add(new SQLiteParameter() { ParameterName = "ID", Value = 0L });
            _op.Add(new SQLiteParameter() { ParameterName = "PlanUUID", Value = aPlanUUID });
            _op.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = aPlanID });
            _op.Add(new SQLiteParameter() { ParameterName = "GroupUUID", Value = aGroupUUID });
            _op.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = aGroupID });
            _op.Add(new SQLiteParameter() { ParameterName = "IsDeleted", Value = 0 });
            _op.Add(new SQLiteParameter() { ParameterName = "Version", Value = 0 });
            _op.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = EOnlineStatus.OnlineAdd });
            _op.Add(new SQLiteParameter() { ParameterName = "OperateState", Value = 1 });
            // Both timestamp parameters read the clock separately, so they can differ slightly.
            _op.Add(new SQLiteParameter() { ParameterName = "LateUpdateTime", Value = MyTools.CurrentDateTime() });
            _op.Add(new SQLiteParameter() { ParameterName = "LateUpdateUTCTime", Value = MyTools.CurrentDateTime() });
            #endregion

            #region 

            var _comm = new SQLiteCommand();
            // The cast throws InvalidCastException if aConn is not a SQLiteConnection.
            _comm.Connection = (SQLiteConnection)aConn;
            _comm.CommandText = _sb.ToString();
            _comm.Parameters.AddRange(_op.ToArray());
             #endregion
             return _comm;
        }
        
    }
}
