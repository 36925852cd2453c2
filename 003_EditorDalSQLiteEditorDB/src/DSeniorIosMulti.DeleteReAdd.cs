/*
 * Builds an unexecuted SQLite command that copies rows of the JW_SeniorIosMulti table back into
 * that same table. The copies get State -1, LocalUpdateYN 1, RunYN 1 and the current time. The
 * source rows are the union of rows with GroupUUID 0 and GroupID 1, and rows linked through
 * JW_SeniorIosMultiGroup to the given plan, narrowed to the given SUUID. The caller gets the
 * command bound to its connection and must execute it itself.
 */
using System;
using System.Collections.Generic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using System.Data.SQLite;
using Pro.Common;
using Editor.DalSQLite.Basic;
using System.Text;
using System.Data.Common;
using System.Runtime.CompilerServices;


namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIosMulti : DBasic, ISeniorIosMulti
    {

        #region (Function) GetDeleteReAddCommand 重新添加 按组
        // 2018年4月24日 重新添加，按照组
        [MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetDeleteReAddCommand(DbConnection aConn, Int64 aSUUID, Int64 aPlanUUID, Int64 aPlanID, Int64 aGroupUUID, Int64 aGroupID, Int64 aUUID)
        {
            StringBuilder lSBSQL = new StringBuilder();
            List<SQLiteParameter> lParams = new List<SQLiteParameter>();

            //insert into JW_SeniorIosMulti(UUID, State,PlanUUID,PlanID,GroupUUID,GroupID,LocalUpdateYN,RunYN,LocalUpdateDT)
            //select A.UUID,-1 as State,A.PlanUUID,A.PlanID,A.GroupUUID,A.GroupID,1 as LocalUpdateYN,1 as RunYN,@pLocalUpdateDT
            //   from (
            //      select * from JW_SeniorIosMulti where (GroupUUID = 0 and GroupID = 1) union
            //				select B.* from JW_SeniorIosMultiGroup as A Left outer join JW_SeniorIosMulti as B on A.UUID = B.GroupUUID where A.PlanUUID = 1666 and A.PlanID = 80
            //         ) as A
            //where A.SUUID = 23
            lSBSQL.Append(@"insert into " + JW_SeniorIosMulti.TableName + "(UUID, State,PlanUUID,PlanID,GroupUUID,GroupID,LocalUpdateYN,RunYN,LocalUpdateDT) ");
            // State, LocalUpdateYN and RunYN are written as literals here, so only @pLocalUpdateDT
            // comes from a bound value.
            lSBSQL.Append(" select A.UUID,-1 as State,A.PlanUUID,A.PlanID,A.GroupUUID,A.GroupID,1 as LocalUpdateYN,1 as RunYN,@pLocalUpdateDT ");
            lSBSQL.Append("     from (");
            // The union drops duplicates, so a row found by both branches is inserted once.
            lSBSQL.Append("             select * from " + JW_SeniorIosMulti.TableName + " where (GroupUUID = 0 and GroupID = 1) union ");
            // The left outer join yields an all-null B row for a plan group with no members. Its
            // SUUID is null, so the outer filter drops it.
            lSBSQL.Append("				select B.* from " + JW_SeniorIosMultiGroup.TableName + " as A Left outer join " + JW_SeniorIosMulti.TableName + " as B on A.UUID = B.GroupUUID where A.PlanUUID = @pPlanUUID and A.PlanID = @pPlanID ");
            lSBSQL.Append("        ) as A ");
            // The filter applies to the combined set. aSUUID is appended as its decimal text
            // rather than bound.
            lSBSQL.Append("where A.SUUID = " + aSUUID);
            lSBSQL.Append(";");

            lParams.Add(new SQLiteParameter { ParameterName = "pUUID", Value = aUUID });
            lParams.Add(new SQLiteParameter { ParameterName = "pState", Value = 0L });
            // pPlanUUID and pPlanID pick which plan's groups the join branch reads.
            lParams.Add(new SQLiteParameter { ParameterName = "pPlanUUID", Value = aPlanUUID });
            lParams.Add(new SQLiteParameter { ParameterName = "pPlanID", Value = aPlanID });
            lParams.Add(new SQLiteParameter { ParameterName = "pGroupUUID", Value = aGroupUUID });
            lParams.Add(new SQLiteParameter { ParameterName = "pGroupID", Value = aGroupID });
            lParams.Add(new SQLiteParameter { ParameterName = "pLocalUpdateYN", Value = 1 });
            lParams.Add(new SQLiteParameter { ParameterName = "pRunYN", Value = 1 });
            // The timestamp is taken when the command is built, not when it runs.
            lParams.Add(new SQLiteParameter { ParameterName = "pLocalUpdateDT", Value = MyTools.CurrentDateTime() });

            // The command only borrows aConn. It is neither opened nor executed here.
            DbCommand lCommand = new SQLiteCommand();
            lCommand.Connection = aConn;
            lCommand.CommandText = lSBSQL.ToString();
            lCommand.Parameters.AddRange(lParams.ToArray());
            return lCommand;
            
        }

        #endregion




    }
}
