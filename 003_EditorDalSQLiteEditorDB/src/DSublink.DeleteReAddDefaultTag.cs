/*
 * Builds SQLite commands for the sublink table but does not run them; the caller executes them on
 * the connection passed in. One method copies the sublinks with a given SUUID as new rows under
 * the given plan and group, resetting the ID, order, flag and date fields. The other re-runs the
 * IsDefault marking, so that for each plan the lowest-id unmarked sublinks get successive Req
 * values. Both bind their values through SQLiteParameter objects.
 */
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;
using System.Linq;
using System.Text;
using Editor.DalSQLite.Basic;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSublink : DBasic, ISublink
    {
        /// <summary>
        /// 获取命令：删除再新增
        /// </summary>
        /// <param name="aConn"></param>
        /// <returns></returns>
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, Int64 aSUUID, Int64 aPlanUUID, Int64 aPlanID, Int64 aGroupUUID, Int64 aGroupID, Int64 aUUID)
        {
            // Builds one INSERT ... SELECT. For each row whose SUUID equals aSUUID, a new row is
            // inserted that keeps that row's probabilities, target plan and group fields, and
            // Status, while UUID, ID, the plan and group keys, SeqNo, Flag and UpdateDate come
            // from parameters. If no row matches, nothing is inserted; if several rows match, each
            // copy gets the same aUUID.
            StringBuilder sqlStr = new StringBuilder();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            DbCommand command = new SQLiteCommand();
            sqlStr.Append("INSERT INTO " + JW_Sublink.TableName + "(");
            sqlStr.Append("UUID,");
            sqlStr.Append("ID,");
            sqlStr.Append(JW_Sublink._PlanUUID + ",");
            sqlStr.Append(nameof(JW_Sublink.PlanID) + ",");
            sqlStr.Append(JW_Sublink._GroupUUID + ",");
            sqlStr.Append(nameof(JW_Sublink.GroupID) + ",");
            sqlStr.Append(JW_Sublink.SeqNo + ",");
            sqlStr.Append(JW_Sublink.YesProbability + ",");
            sqlStr.Append(JW_Sublink.NoProbability + ",");
            sqlStr.Append(JW_Sublink.ToPlanID + ",");
            sqlStr.Append(JW_Sublink.ToPlanCode + ",");
            sqlStr.Append(JW_Sublink.ToGroupID + ",");
            sqlStr.Append(JW_Sublink.ToGroupName + ",");
            sqlStr.Append(JW_Sublink.Status + ",");
            sqlStr.Append(JW_Sublink.Flag + ",");
            // The column list here and the SELECT list below must stay in the same order, since
            // INSERT ... SELECT pairs them by position.
            sqlStr.Append(JW_Sublink.UpdateDate + ") SELECT ");
            sqlStr.Append("@UUID,");
            sqlStr.Append("@ID,");
            sqlStr.Append("@PUUID,");
            sqlStr.Append("@PlanID,");
            sqlStr.Append("@GUUID,");
            sqlStr.Append("@GroupID,");
            sqlStr.Append("@SeqNo,");
            // Unquoted column names read the value from the matching source row, which is how
            // these seven fields are copied.
            sqlStr.Append(JW_Sublink.YesProbability + ",");
            sqlStr.Append(JW_Sublink.NoProbability + ",");
            sqlStr.Append(JW_Sublink.ToPlanID + ",");
            sqlStr.Append(JW_Sublink.ToPlanCode + ",");
            sqlStr.Append(JW_Sublink.ToGroupID + ",");
            sqlStr.Append(JW_Sublink.ToGroupName + ",");
            sqlStr.Append(JW_Sublink.Status + ",");
            sqlStr.Append("@Flag,");
            sqlStr.Append("@UpdateDate");
            // aSUUID is an Int64, so it is written into the SQL text as a number rather than bound
            // as a parameter.
            sqlStr.Append(" FROM " + JW_Sublink.TableName + " WHERE " + JW_Sublink.TableName + ".SUUID=" + aSUUID);
            sqlStr.Append(";");
            paramList.Add(new SQLiteParameter() { ParameterName = "UUID", Value = aUUID });
            // Every new row gets ID 0, and SeqNo and Flag are both written as 1.
            paramList.Add(new SQLiteParameter() { ParameterName = "ID", Value = 0L });
            paramList.Add(new SQLiteParameter() { ParameterName = "PUUID", Value = aPlanUUID });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = aPlanID });
            paramList.Add(new SQLiteParameter() { ParameterName = "GUUID", Value = aGroupUUID });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = aGroupID });
            paramList.Add(new SQLiteParameter() { ParameterName = "SeqNo", Value = 1 });
            paramList.Add(new SQLiteParameter() { ParameterName = "Flag", Value = 1 });
            // UpdateDate takes the time at which the command is built, not the time it runs.
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateDate", Value = MyTools.CurrentDateTime() });
            command.Connection = aConn;
            command.CommandText = sqlStr.ToString();
            command.Parameters.AddRange(paramList.ToArray());
            return command;
        }

        /// <summary>
        /// 获取命令：默认标记
        /// </summary>
        /// <param name="aConn"></param>
        /// <returns></returns>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs)
        {
            // Builds one command holding seven UPDATE statements that SQLite runs in order, so
            // each statement sees the rows changed by the ones before it. The plans listed in
            // aIndexs are left out of the per-plan marking.
            StringBuilder sqlStr = new StringBuilder();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            DbCommand command = new SQLiteCommand();
            // Every row with IsDefault 2 is set back to 0 before any new marks are given.
            sqlStr.Append("UPDATE " + JW_Sublink.TableName + " SET " + nameof(JW_Sublink.IsDefault) + "=" + 0 + " WHERE ");
            sqlStr.Append(nameof(JW_Sublink.IsDefault) + "=" + 2 + ";");
            // For each plan of type POST that is not in aIndexs, the row with the smallest id
            // among that plan's rows still at No is set to Req1. If Req1 differs from No, that row
            // drops out of the next statement's search, so Req2 to Req5 go to the next lowest ids.
            // Example: a plan whose No rows have ids 10, 11 and 12 gets Req1 on 10, Req2 on 11 and
            // Req3 on 12, and Req4 and Req5 find no row for it.
            sqlStr.Append("UPDATE " + JW_Sublink.TableName + " SET " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.Req1 + " WHERE uuid IN(SELECT uuid FROM " + JW_Sublink.TableName + " WHERE id IN(SELECT min(id) FROM " + JW_Sublink.TableName + " WHERE " + nameof(JW_Sublink.IsDefault) + " = " + DrcHelper.DrcTypes.IsDefaultSublink.No + " AND plan_id IN(SELECT * FROM (SELECT plan.id FROM jw_plan plan WHERE " + JW_Plan.Type + " = " + DrcHelper.DrcTypes.PlanType.POST + " AND  plan.id NOT IN(@AmPlanID)) a) GROUP BY plan_id) AND " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.No + ");");
            sqlStr.Append("UPDATE " + JW_Sublink.TableName + " SET " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.Req2 + " WHERE uuid IN(SELECT uuid FROM " + JW_Sublink.TableName + " WHERE id IN(SELECT min(id) FROM " + JW_Sublink.TableName + " WHERE " + nameof(JW_Sublink.IsDefault) + " = " + DrcHelper.DrcTypes.IsDefaultSublink.No + " AND plan_id IN(SELECT * FROM (SELECT plan.id FROM jw_plan plan WHERE " + JW_Plan.Type + " = " + DrcHelper.DrcTypes.PlanType.POST + " AND  plan.id NOT IN(@AmPlanID)) a) GROUP BY plan_id) AND " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.No + ");");
            sqlStr.Append("UPDATE " + JW_Sublink.TableName + " SET " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.Req3 + " WHERE uuid IN(SELECT uuid FROM " + JW_Sublink.TableName + " WHERE id IN(SELECT min(id) FROM " + JW_Sublink.TableName + " WHERE " + nameof(JW_Sublink.IsDefault) + " = " + DrcHelper.DrcTypes.IsDefaultSublink.No + " AND plan_id IN(SELECT * FROM (SELECT plan.id FROM jw_plan plan WHERE " + JW_Plan.Type + " = " + DrcHelper.DrcTypes.PlanType.POST + " AND  plan.id NOT IN(@AmPlanID)) a) GROUP BY plan_id) AND " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.No + ");");
            sqlStr.Append("UPDATE " + JW_Sublink.TableName + " SET " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.Req4 + " WHERE uuid IN(SELECT uuid FROM " + JW_Sublink.TableName + " WHERE id IN(SELECT min(id) FROM " + JW_Sublink.TableName + " WHERE " + nameof(JW_Sublink.IsDefault) + " = " + DrcHelper.DrcTypes.IsDefaultSublink.No + " AND plan_id IN(SELECT * FROM (SELECT plan.id FROM jw_plan plan WHERE " + JW_Plan.Type + " = " + DrcHelper.DrcTypes.PlanType.POST + " AND  plan.id NOT IN(@AmPlanID)) a) GROUP BY plan_id) AND " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.No + ");");
            sqlStr.Append("UPDATE " + JW_Sublink.TableName + " SET " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.Req5 + " WHERE uuid IN(SELECT uuid FROM " + JW_Sublink.TableName + " WHERE id IN(SELECT min(id) FROM " + JW_Sublink.TableName + " WHERE " + nameof(JW_Sublink.IsDefault) + " = " + DrcHelper.DrcTypes.IsDefaultSublink.No + " AND plan_id IN(SELECT * FROM (SELECT plan.id FROM jw_plan plan WHERE " + JW_Plan.Type + " = " + DrcHelper.DrcTypes.PlanType.POST + " AND  plan.id NOT IN(@AmPlanID)) a) GROUP BY plan_id) AND " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.No + ");");
            // The last statement has no plan type filter and compares the exclusion list with the
            // sublink's own id. It groups by plan_id with no aggregate, so SQLite takes the uuid
            // of one remaining No row from each plan and sets that row to Req6.
            sqlStr.Append("UPDATE " + JW_Sublink.TableName + " SET " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.Req6 + " WHERE uuid IN(SELECT uuid FROM (SELECT * FROM jw_sublink WHERE " + nameof(JW_Sublink.IsDefault) + "=" + DrcHelper.DrcTypes.IsDefaultSublink.No + " AND id NOT IN(@AmPlanID)) a GROUP BY plan_id);");
            // Each excluded id is bound as its own parameter, so [3, 7] binds @AmPlanID0 and
            // @AmPlanID1. An empty list gives an empty list.
            for (int i = 0; i < aIndexs.Count; i++)
                paramList.Add(new SQLiteParameter() { ParameterName = "@AmPlanID" + i, Value = aIndexs[i] });
            command.Connection = aConn;
            // All the statements share the one list of @AmPlanID parameters.
            command.CommandText = sqlStr.ToString().Replace("@AmPlanID", String.Join(",", aIndexs.Select((v, i) => "@AmPlanID" + i)));
            // The parameter names built in the loop match the names that the Replace call writes
            // into the command text.
            command.Parameters.AddRange(paramList.ToArray());
            return command;
        }
    }
}
