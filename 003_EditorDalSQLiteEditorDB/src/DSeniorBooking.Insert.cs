/*
 * Builds an SQLite INSERT statement for the JW_SeniorBooking table, covering ID, Invalid,
 * CreateTime, Name and twenty PageContent columns. The statement is returned as an unexecuted
 * command tied to the caller's connection. No parameter objects are attached here, so the command
 * holds only the 24 placeholder names.
 */
using System.Data.Common;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;
using System.Data.SQLite;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
	/// <summary>
	///     语句帮助类：JW_SeniorBooking
	/// </summary>
	public partial class DSeniorBooking : DBasic, ISeniorBooking
	{
		#region BaseMethod
		/// <summary>
		///     执行Insert操作生成SqlCommand对象
		/// </summary>
		/// <returns></returns>
		public DbCommand GetInsertCommand(DbConnection aConn)
		{
			StringBuilder tSql = new StringBuilder();
			tSql.Append("INSERT INTO " + JW_SeniorBooking.TableName + "");
			tSql.Append("(");
			// Column order must match the placeholder order in the VALUES list, because SQL pairs
			// columns with values by position.
			tSql.Append("ID, ");
			tSql.Append("Invalid, ");
			tSql.Append("CreateTime, ");
			tSql.Append("Name, ");
			tSql.Append("PageContent_1, ");
			tSql.Append("PageContent_2, ");
			tSql.Append("PageContent_3, ");
			tSql.Append("PageContent_4, ");
			tSql.Append("PageContent_5, ");
			tSql.Append("PageContent_6, ");
			tSql.Append("PageContent_7, ");
			tSql.Append("PageContent_8, ");
			tSql.Append("PageContent_9, ");
			tSql.Append("PageContent_10, ");
			tSql.Append("PageContent_11, ");
			tSql.Append("PageContent_12, ");
			tSql.Append("PageContent_13, ");
			tSql.Append("PageContent_14, ");
			tSql.Append("PageContent_15, ");
			tSql.Append("PageContent_16, ");
			tSql.Append("PageContent_17, ");
			tSql.Append("PageContent_18, ");
			tSql.Append("PageContent_19, ");
			// The last column has no trailing comma, so the list ends directly at the closing
			// parenthesis.
			tSql.Append("PageContent_20");
			tSql.Append(") VALUES (");
			// Each placeholder repeats its column name after @, so values can be bound by name;
			// for example, @PageContent_3 fills PageContent_3.
			tSql.Append("@ID, ");
			tSql.Append("@Invalid, ");
			tSql.Append("@CreateTime, ");
			tSql.Append("@Name, ");
			tSql.Append("@PageContent_1, ");
			tSql.Append("@PageContent_2, ");
			tSql.Append("@PageContent_3, ");
			tSql.Append("@PageContent_4, ");
			tSql.Append("@PageContent_5, ");
			tSql.Append("@PageContent_6, ");
			tSql.Append("@PageContent_7, ");
			tSql.Append("@PageContent_8, ");
			tSql.Append("@PageContent_9, ");
			tSql.Append("@PageContent_10, ");
			tSql.Append("@PageContent_11, ");
			tSql.Append("@PageContent_12, ");
			tSql.Append("@PageContent_13, ");
			tSql.Append("@PageContent_14, ");
			tSql.Append("@PageContent_15, ");
			tSql.Append("@PageContent_16, ");
			tSql.Append("@PageContent_17, ");
			tSql.Append("@PageContent_18, ");
			tSql.Append("@PageContent_19, ");
			tSql.Append("@PageContent_20");
			tSql.Append(") ");
			DbCommand tCmd = new SQLiteCommand();
			// The connection is only assigned here, not opened.
			tCmd.Connection = aConn;
			tCmd.CommandText = tSql.ToString();
			// Nothing here executes or disposes the returned command.
			return tCmd;
		}
		#endregion
	}
}
