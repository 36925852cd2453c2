/*
 * Builds unexecuted SQLite commands for the group table named by JW_Group.TableName: a delete
 * filtered by a list of conditions, a delete by id, and an insert. Each method assembles the text
 * in a StringBuilder, collects its parameters, and attaches both to the caller's connection, which
 * the caller then runs and disposes.
 */
namespace Editor.DalSQLite.EditorDB
{
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Data.SQLite;
	using System.Text;
	using Editor.DalInterface.EditorDB;
	using Editor.DalSQLite.Basic;
	using Editor.Domain.SQL.Model;
	
	using Editor.Domain.EditorDB;

	public partial class DGroup:DBasic, IGroup
	{
		private readonly string _name;

		/// <summary>
		/// SqlWhereHelper.AppendWhere writes the condition text and its matching parameters into
		/// the same builder and list, so the two stay in step.
		/// </summary>
		public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("" + JW_Group.TableName + "");
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
			sql.Append("");
			DbCommand command = new SQLiteCommand();
			command.Connection = aConn;
			command.CommandText = sql.ToString();
			command.Parameters.AddRange(parameters.ToArray());
			return command;
		}

		public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("" + JW_Group.TableName + "");
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sql.Append("");
			sql.Append("");
			// The id goes in as a parameter value rather than being spliced into the text.
			parameters.Add(new SQLiteParameter { ParameterName = "", Value = aUuid });
			DbCommand command = new SQLiteCommand();
			command.Connection = aConn;
			command.CommandText = sql.ToString();
			command.Parameters.AddRange(parameters.ToArray());
			return command;
		}

		/// <summary>
		/// No parameters are attached, so the caller must add any values before executing.
		/// </summary>
		public DbCommand GetInsertCommand(DbConnection aConn)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("" + JW_Group.TableName + "");
			DbCommand command = new SQLiteCommand();
			command.Connection = aConn;
			command.CommandText = sql.ToString();
			return command;
		}
	}
}
