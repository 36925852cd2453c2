/*
 * Builds, without running it, one SQLite command that holds two statements for bringing back or
 * creating a row keyed by aUUID in the JW_SeniorAndroidMulti table. The UPDATE moves the existing
 * row aSUUID onto the new UUID and the given plan and group keys, clears its soft-delete flag and
 * raises its revision. The INSERT OR IGNORE then tries to add a row with the same values. Both
 * statements read from one shared, named parameter list, and the caller executes the returned
 * command on aConn.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using System.Runtime.CompilerServices;
using Editor.Domain;
using Editor.DalInterface;
using Pro.Common;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorAndroidMulti : DBasic, ISeniorAndroidMulti
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteReAddCommand(DbConnection aConn,long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            StringBuilder sb = null;
            List<SQLiteParameter> aParamList = null;

            sb = new StringBuilder();
            aParamList = new List<SQLiteParameter>();
            sb.Append("UPDATE " + JW_SeniorAndroidMulti.TableName + " SET ");
            sb.Append(nameof(JW_SeniorAndroidMulti.UUID) + "=@" + nameof(JW_SeniorAndroidMulti.UUID) + " ,");
            sb.Append(JW_SeniorAndroidMulti.IsSoftDelete + "=@" + JW_SeniorAndroidMulti.IsSoftDelete + " ,");
            sb.Append(JW_SeniorAndroidMulti.M_PlanUUID + "=@" + JW_SeniorAndroidMulti.M_PlanUUID + " ,");
            sb.Append(JW_SeniorAndroidMulti.M_PlanID + "=@" + JW_SeniorAndroidMulti.M_PlanID + " ,");
            sb.Append(nameof(JW_SeniorAndroidMulti.GroupUUID) + "=@" + nameof(JW_SeniorAndroidMulti.GroupUUID) + " ,");
            sb.Append(nameof(JW_SeniorAndroidMulti.GroupID) + "=@" + nameof(JW_SeniorAndroidMulti.GroupID) + " ,");
            // Adds @REV to the stored revision rather than overwriting it, so a row at revision 4
            // moves to 5. The INSERT uses the same parameter as the starting revision, so a new
            // row gets 1.
            sb.Append(JW_SeniorAndroidMulti.REV + "=" + JW_SeniorAndroidMulti.REV + "+@" + JW_SeniorAndroidMulti.REV + " ,");
            sb.Append(JW_SeniorAndroidMulti.IsUpdated + "=@" + JW_SeniorAndroidMulti.IsUpdated + " ,");
            sb.Append(JW_SeniorAndroidMulti.UpdateTime + "=@" + JW_SeniorAndroidMulti.UpdateTime + " ");
            // aSUUID is written into the SQL text, while the subquery compares against @UUID, the
            // new UUID. If any row already holds aUUID, nothing is updated. This includes aSUUID
            // equal to aUUID, because the subquery then finds the target row itself.
            sb.Append("WHERE " + nameof(JW_SeniorAndroidMulti.UUID) + "=" + aSUUID + " AND NOT EXISTS " +
                "(SELECT " + nameof(JW_SeniorAndroidMulti.UUID) + " FROM " + JW_SeniorAndroidMulti.TableName +
                " WHERE " + nameof(JW_SeniorAndroidMulti.UUID) + "=@" + nameof(JW_SeniorAndroidMulti.UUID) +")");
          
            aParamList.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorAndroidMulti.UUID), Value = aUUID });
            // Zero puts the row back in the live state on both paths, whether it is updated or
            // inserted.
            aParamList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroidMulti.IsSoftDelete, Value = 0L });
            aParamList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroidMulti.M_PlanUUID, Value = aPlanUUID });
            aParamList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroidMulti.M_PlanID, Value = aPlanID });
            aParamList.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorAndroidMulti.GroupUUID), Value = aGroupUUID });
            aParamList.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorAndroidMulti.GroupID), Value = aGroupID });
            aParamList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroidMulti.REV, Value = 1 });
            aParamList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroidMulti.IsUpdated, Value = 1 });
            // The timestamp is taken when the command is built, not when it is executed. A command
            // that is kept and run later stores the build time.
            aParamList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroidMulti.UpdateTime, Value = MyTools.CurrentDateTime() });
            // The semicolon splits the text into two statements, which run in order within one
            // execution: UPDATE first, then INSERT.
            sb.Append(";");
            // After a successful UPDATE a row with aUUID exists. The INSERT then adds nothing if
            // UUID is under a unique constraint, and otherwise creates the row from the same
            // parameters.
            sb.Append("INSERT OR IGNORE INTO ");
            sb.Append(JW_SeniorAndroidMulti.TableName);
            sb.Append(" ( ");
            sb.Append(nameof(JW_SeniorAndroidMulti.UUID) + ",");
            sb.Append(JW_SeniorAndroidMulti.IsSoftDelete + ",");
            sb.Append(JW_SeniorAndroidMulti.M_PlanUUID + ",");
            sb.Append(JW_SeniorAndroidMulti.M_PlanID + ",");
            sb.Append(nameof(JW_SeniorAndroidMulti.GroupUUID) + ",");
            sb.Append(nameof(JW_SeniorAndroidMulti.GroupID) + ",");
            sb.Append(JW_SeniorAndroidMulti.REV + ",");
            sb.Append(JW_SeniorAndroidMulti.IsUpdated + ",");
            sb.Append(JW_SeniorAndroidMulti.UpdateTime + " ");
            sb.Append(") ");
            sb.Append(" VALUES( ");
            sb.Append("@" + nameof(JW_SeniorAndroidMulti.UUID) + ",");
            sb.Append("@" + JW_SeniorAndroidMulti.IsSoftDelete + ",");
            sb.Append("@" + JW_SeniorAndroidMulti.M_PlanUUID + ",");
            sb.Append("@" + JW_SeniorAndroidMulti.M_PlanID + ",");
            sb.Append("@" + nameof(JW_SeniorAndroidMulti.GroupUUID) + ",");
            sb.Append("@" + nameof(JW_SeniorAndroidMulti.GroupID) + ",");
            sb.Append("@" + JW_SeniorAndroidMulti.REV + ",");
            sb.Append("@" + JW_SeniorAndroidMulti.IsUpdated + ",");
            sb.Append("@" + JW_SeniorAndroidMulti.UpdateTime);
            sb.Append(" );");
            DbCommand command = new SQLiteCommand();
            command.Connection = aConn;
            command.CommandText = sb.ToString();
            // The parameters are bound by name, so each value fills every matching placeholder in
            // both statements.
            command.Parameters.AddRange(aParamList.ToArray());
            return command;
        }

    }
}
