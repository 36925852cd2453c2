/*
 * Builds SQLite DELETE commands for the senior booking table without executing them. One overload
 * takes its WHERE clause and parameters from a list of conditions. The other deletes only the row
 * whose Uuid matches. Each command is bound to the caller's connection and left for the caller to
 * execute.
 */
namespace Editor.DalSQLite.EditorDB {
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Text;
	using Pro.Common;
	using Editor.DalInterface.EditorDB;
	using Editor.Domain.EditorDB;
	using System.Data.SQLite;
	using Editor.Domain.SQL.Model;
	public partial class DSeniorBooking : Editor.DalSQLite.Basic.DBasic, ISeniorBooking {
		private readonly string storedText;
		public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, System.Collections.Generic.List<Editor.Domain.SQL.Model.SqlWhere> aWhere) {
			StringBuilder sql = new StringBuilder();
			sql.Append(@"DELETE FROM " + Editor.Domain.EditorDB.JW_SeniorBooking.TableName + @" ");
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			// AppendWhere writes the clause text and collects its parameters in one step, so the
			// parameters are attached to the command only after this call.
			Basic.SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
			sql.Append("     ");
			DbCommand command = new SQLiteCommand();
			command.Connection = aConn;
			command.CommandText = sql.ToString();
			command.Parameters.AddRange(parameters.ToArray());
			return command;
		}
		public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, long aUuid) {
			StringBuilder sql = new StringBuilder();
			sql.Append(@"DELETE FROM " + Editor.Domain.EditorDB.JW_SeniorBooking.TableName + @" ");
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			// The Uuid is bound as a parameter rather than pasted into the text, and a Uuid that
			// matches no row deletes nothing.
			sql.Append("  WHERE Uuid=@Uuid  ");
			parameters.Add(new SQLiteParameter() {
				ParameterName = "@Uuid",
				Value = aUuid
			});
			DbCommand command = new SQLiteCommand();
			command.Connection = aConn;
			command.CommandText = sql.ToString();
			command.Parameters.AddRange(parameters.ToArray());
			return command;
		}
	}
}
