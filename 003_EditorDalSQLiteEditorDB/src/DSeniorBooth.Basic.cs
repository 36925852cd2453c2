/*
 * Builds, but does not run, a SQLite INSERT…SELECT command that copies the booth rows of one SUUID
 * back into the same table. The copies keep their SUUID, template and judge columns and take the
 * supplied UUID, plan and group values plus a new timestamp. The caller runs and disposes the
 * returned command.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;

using System.Text;
using System.Runtime.CompilerServices;

using Pro.Common;
using Editor.Domain.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
	public partial class DSeniorBooth
	{
		#region DeleteReAdd
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetDeleteReAddCommand(DbConnection aConn, 
			long aSUUID, 
			long aPlanUUID, long aPlanID, 
			long aGroupUUID, long aGroupID,
			long aUUID)
		{
			StringBuilder sbSql = new StringBuilder();
			List<SQLiteParameter> listParams = new List<SQLiteParameter>();

			// The INSERT column list and the SELECT list must stay in the same order, because
			// SQLite pairs them by position, not by name.
			sbSql.Append("INSERT INTO " + JW_SeniorBooth.TableName + "(");
			sbSql.Append("SUUID,");
			sbSql.Append("UUID,");
			sbSql.Append("PlanUUID,");
			sbSql.Append("PlanID,");
			sbSql.Append("GroupUUID,");
			sbSql.Append("GroupID,");
			sbSql.Append("TmlUUID,");
			sbSql.Append("TmlBoothUUID,");
			sbSql.Append("JugGroupUUID,");
			sbSql.Append("JugUUID,");
			sbSql.Append("JugDuration,");
			sbSql.Append("DateTime");
			sbSql.Append(") ");
			// Source columns come from alias T, so each copy keeps its row's values; only the @
			// placeholders replace columns.
			sbSql.Append("SELECT T.");
			sbSql.Append("SUUID,");
			sbSql.Append("@UUID,");	/* 1. UUID */
			sbSql.Append("@PlanUUID,");	/* 2. PlanUUID */
			sbSql.Append("@PlanID,");	/* 3. PlanID */
			sbSql.Append("@GroupUUID,");	/* 4. GroupUUID */
			sbSql.Append("@GroupID,");	/* 5. GroupID */
			sbSql.Append("T.");
			sbSql.Append("TmlUUID,");
			sbSql.Append("T.");
			sbSql.Append("TmlBoothUUID,");
			sbSql.Append("T.");
			sbSql.Append("JugGroupUUID,");
			sbSql.Append("T.");
			sbSql.Append("JugUUID,");
			sbSql.Append("T.");
			sbSql.Append("JugDuration,");
			sbSql.Append("@DateTime ");	/* 6. DateTime */
			sbSql.Append("FROM " + JW_SeniorBooth.TableName + " T ");
			// aSUUID goes into the text as a long literal; aSUUID 42 yields WHERE T.SUUID=42.
			// Every matching row is copied, and all copies get the same @UUID.
			sbSql.Append("WHERE T.SUUID=" + aSUUID + " ");

			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@UUID", Value = aUUID });
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@AID", Value = 0L});
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@PlanUUID", Value = aPlanUUID });
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@PlanID", Value = aPlanID });
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@GroupUUID", Value = aGroupUUID });
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@GroupID", Value = aGroupID });
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@Status", Value = 1 });
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@IsDirt", Value = 1 });
			// The timestamp is taken when the command is built, not when it is executed.
			listParams.Add(new SQLiteParameter()
			{ ParameterName = "@DateTime", Value = MyTools.CurrentDateTime() });

			DbCommand aCmd = new SQLiteCommand();
			aCmd.Connection = aConn;
			aCmd.CommandText = sbSql.ToString();
			aCmd.Parameters.AddRange(listParams.ToArray());
			return aCmd;
		}
		#endregion DeleteReAdd
	}
}
