/*
 * Builds unexecuted SQLite commands for the banner table, each bound to the connection it is
 * given. The replace command lists 13 columns with 13 positional placeholders and gets no
 * parameters here, so the caller must add values in that column order. The select command is built
 * from optional columns, then the where, group and sort clauses from SqlWhereHelper, and any
 * parameters gathered while building the where clause are attached to it.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.Data.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
	/// <summary>
	/// 高级Banner 数据访问
	/// </summary>
	public partial class DSeniorBanner : DBasic, ISeniorBanner
	{
		/// <summary>
		/// 获取替换命令
		/// </summary>
		/// <param name="aConn">数据库连接</param>
		/// <returns></returns>
		public DbCommand GetReplaceCommand(DbConnection aConn)
		{
			StringBuilder sCommandText = new StringBuilder();
			// #region 拼接命令
			sCommandText.Append("replace into " + JW_SeniorBanner.TableName + ""
				);
			sCommandText.Append("(");
			sCommandText.Append("`ID`");
			sCommandText.Append(",");
			sCommandText.Append("`ZD1`");
			sCommandText.Append(",");
			sCommandText.Append("`ZD2`");
			sCommandText.Append(",");
			sCommandText.Append("`X`");
			sCommandText.Append(",");
			sCommandText.Append("`Y`");
			sCommandText.Append(",");
			sCommandText.Append("`Z`");
			sCommandText.Append(",");
			sCommandText.Append("`UpdateTime`");
			sCommandText.Append(",");
			sCommandText.Append("`Path`");
			sCommandText.Append(",");
			sCommandText.Append("`FirstTime`");
			sCommandText.Append(",");
			sCommandText.Append("`LastTime`");
			sCommandText.Append(",");
			sCommandText.Append("`Num`");
			sCommandText.Append(",");
			sCommandText.Append("`Size`");
			sCommandText.Append(",");
			sCommandText.Append("`Md5`");
			sCommandText.Append(")");
			sCommandText.Append(" values(");
			// There are 13 placeholders, one for each listed column from ID to Md5; their order
			// fixes the order in which parameter values must be added.
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(",");
			sCommandText.Append("?");
			sCommandText.Append(")");
			// #endregion
			DbCommand rCommand = new SQLiteCommand();
			rCommand.Connection = aConn;
			// No parameters are added here, so the caller supplies them before executing.
			rCommand.CommandText = sCommandText.ToString();
			return rCommand;
		}
		/// <summary>
		/// 获取查询命令
		/// </summary>
		/// <param name="aConn">数据库连接</param>
		/// <param name="aWhere">查询条件列表</param>
		/// <param name="aSorts">排序列表</param>		
		/// <param name="aGroups">分组列表</param>
		/// <param name="aColumns">查询列</param>
		/// <returns></returns>
		public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
		{
			StringBuilder sCommandText = new StringBuilder();
			List<SQLiteParameter> sParams = new List<SQLiteParameter>();
			// #region 拼接命令
			sCommandText.Append("select ");
			// A null or empty column array selects every column of the table.
			if (aColumns == null || aColumns.Length == 0)
			{
				sCommandText.Append(JW_SeniorBanner.TableName + ".* ");
			}
			else
			{
				foreach (var sColumn in aColumns)
				{
					if (string.IsNullOrEmpty(sColumn.TableName))
					{
						// A column with no table name is written bare; otherwise it is qualified
						// as table.column.
						sCommandText.Append(sColumn.ColumnName + ",");
					}
					else
					{
						sCommandText.Append(sColumn.TableName + "."
							 + sColumn.ColumnName + ",");
					}
				}
				// Drops the trailing comma left by the loop, so "select ID,Md5," becomes "select
				// ID,Md5".
				sCommandText.Remove(sCommandText.Length - 1, 1);
			}
			sCommandText.Append(" from " + JW_SeniorBanner.TableName + " ");
			// The where helper fills sParams while writing the clause, and that list is attached
			// to the command below.
			Basic.SqlWhereHelper.AppendWhere(sCommandText, aWhere, sParams);
			// Grouping is appended before sorting, so passing both sorts and groups yields GROUP
			// BY ahead of ORDER BY.
			Basic.SqlWhereHelper.AppendGroup(sCommandText, aGroups);
			Basic.SqlWhereHelper.AppendSort(sCommandText, aSorts);
			sCommandText.Append(";");
			// #endregion
			DbCommand rCommand = new SQLiteCommand();
			rCommand.Connection = aConn;
			rCommand.CommandText = sCommandText.ToString();
			// Parameters are added only after the text is complete, so they match whatever the
			// where clause wrote.
			rCommand.Parameters.AddRange(sParams.ToArray());
			return rCommand;
		}
	}
}
