/*
 * Builds, without running it, an SQLite update command that re-keys SeniorBanner rows found by
 * their server-side UUID. The rows get the new local UUID and plan and group references, are
 * marked with state 1 and validity 1, and are stamped with the current time. The command is bound
 * to the given connection and returned for the caller to execute.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Text;
using Editor.Domain;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
	public partial class DSeniorBanner : DBasic, ISeniorBanner
	{
		/// <summary>
		/// 获取删除重新添加行数据事务命令，通过事务同时执行多条语句
		/// </summary>
		/// <param name="aSUUID">服务器端UUID</param>
		/// <param name="aPlanUUID">播出计划UUID</param>
		/// <param name="aPlanID">播出计划ID</param>
		/// <param name="aGroupUUID">版件UUID</param>
		/// <param name="aGroupID">版件ID</param>
		/// <param name="aUUID">UUID</param>
		/// <returns>用于通过事务执行的命令</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
		{
			StringBuilder sbSql;
			List<SQLiteParameter> parameters;
			sbSql = new StringBuilder();
			parameters = new List<SQLiteParameter>();
			// Every row whose SUUID column matches is updated, not just the first one, and all
			// values except SUUID are passed as named parameters.
			sbSql.Append("update " + JW_SeniorBanner.TableName + " set ");
			sbSql.Append(JW_SeniorBanner.Column_UUID + "= @UUID, ");
			sbSql.Append(JW_SeniorBanner.Column_SUUID + "= @SUUID, ");
			sbSql.Append(JW_SeniorBanner.Column_PlanUUID + "= @PlanUUID, ");
			sbSql.Append(JW_SeniorBanner.Column_PlanID + "= @PlanID, ");
			sbSql.Append(JW_SeniorBanner.Column_GroupUUID + "= @GroupUUID, ");
			sbSql.Append(JW_SeniorBanner.Column_GroupID + "= @GroupID, ");
			sbSql.Append(JW_SeniorBanner.Column_State + "= @State, ");
			sbSql.Append(JW_SeniorBanner.Column_DataValidity + "= @DataValidity, ");
			sbSql.Append(JW_SeniorBanner.Column_OperationFinishTime + "= @OperationFinishTime");
			sbSql.Append(" where ");
			// aSUUID is added as literal text, so aSUUID = 42 gives "where <table>.<SUUID
			// column>=42".
			sbSql.Append(JW_SeniorBanner.TableName + "." + JW_SeniorBanner.Column_SUUID + "=" + aSUUID);
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@UUID",
				Value = aUUID
			});
			// SUUID is reset to 0. Running the same command again for 42 then matches no rows,
			// while aSUUID = 0 would match every row already reset.
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@SUUID",
				Value = 0L
			});
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@PlanUUID",
				Value = aPlanUUID
			});
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@PlanID",
				Value = aPlanID
			});
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@GroupUUID",
				Value = aGroupUUID
			});
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@GroupID",
				Value = aGroupID
			});
			// State and DataValidity are both set to the fixed value 1.
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@State",
				Value = 1
			});
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@DataValidity",
				Value = 1
			});
			// The time comes from MyTools.CurrentDateTime() when the command is built, not when it
			// runs.
			parameters.Add(new SQLiteParameter
			{
				ParameterName = "@OperationFinishTime",
				Value = MyTools.CurrentDateTime()
			});
			// No transaction is assigned here, so enlisting the command in one is left to the
			// caller.
			DbCommand command = new SQLiteCommand();
			command.Connection = aConn;
			command.CommandText = sbSql.ToString();
			command.Parameters.AddRange(parameters.ToArray());
			return command;
		}
	}
}
