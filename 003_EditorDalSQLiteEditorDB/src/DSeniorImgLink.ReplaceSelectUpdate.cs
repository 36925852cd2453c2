/*
 * Builds unexecuted SQLite commands against the JW_SeniorImgLink table: a REPLACE over all
 * nineteen columns, a SELECT assembled from optional columns, filters, grouping and sorting, and
 * an UPDATE of named columns. Each command carries the given connection. The SELECT and UPDATE
 * builders pass a parameter list to SqlWhereHelper.AppendWhere and attach it to the command.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
	public partial class DSeniorImgLink : DBasic, ISeniorImgLink
	{
		#region 创建替换命令
		/// <summary>
		/// 创建替换命令
		/// </summary>
		/// <param name="aConn"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetReplaceCommand(DbConnection aConn)
		{
			StringBuilder sql = new StringBuilder();
			// In SQLite, REPLACE deletes any row that conflicts on a unique constraint and then
			// inserts, so an existing row with the same key is overwritten. The column list and
			// the @ placeholders must stay in the same order and count.
			sql.Append("REPLACE INTO " + JW_SeniorImgLink.TableName + " (");
			sql.Append(" ProductName,ConductorID,ConductorVersion,ConductorName,SubVersion,SubName,Img,SubHtml,");
			sql.Append(" UITitle,NodeIndex,NodeName,Member1,Member2,Member3,Member4,Member5,Member6,Member7,Member8) ");
			sql.Append("VALUES(");
			sql.Append(" @ProductName,@ConductorID,@ConductorVersion,@ConductorName,@SubVersion,@SubName,@Img,@SubHtml,");
			sql.Append(" @UITitle,@NodeIndex,@NodeName,@Member1,@Member2,@Member3,@Member4,@Member5,@Member6,@Member7,@Member8)");
			// No parameters are added here, so the caller must supply a value for every @
			// placeholder before executing.
			DbCommand cmd = new SQLiteCommand();
			cmd.Connection = aConn;
			cmd.CommandText = sql.ToString();
			return cmd;
		}
		#endregion 创建替换命令

		#region 创建查询命令
		/// <summary>
		/// 创建查询命令
		/// </summary>
		/// <param name="aWhere"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
		{
			StringBuilder sql = new StringBuilder();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sql.Append("SELECT ");
			// With no columns requested, every column of the table is selected.
			if (aColumns == null || aColumns.Length == 0)
			{
                sql.Append(JW_SeniorImgLink.TableName + ".* ");
            }
			else
			{
				foreach (SqlColumn column in aColumns)
				{
					// Unqualified columns are appended bare. Qualified ones are aliased back to
					// their own name, so table "A" and column "Img" give "A.Img as Img," and the
					// result keeps the plain name.
					if (string.IsNullOrEmpty(column.TableName))
					{
						sql.Append(column.ColumnName + ",");
						continue;
					}
					sql.Append(column.TableName + "." + column.ColumnName + " as " + column.ColumnName + ",");
				}
				// Drops the trailing comma left by the loop. The loop always ran here because the
				// array is non-empty.
				sql.Remove(sql.Length - 1, 1);
			}
			sql.Append(" FROM " + JW_SeniorImgLink.TableName + " ");
			Basic.SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
			// The grouping is appended before the sort, so any GROUP BY text lands before ORDER BY.
            Basic.SqlWhereHelper.AppendGroup(sql, aGroups);
			Basic.SqlWhereHelper.AppendSort(sql, aSorts);
			sql.Append(";");
			DbCommand cmd = new SQLiteCommand();
			cmd.Connection = aConn;
			cmd.CommandText = sql.ToString();
			cmd.Parameters.AddRange(parameters.ToArray());
			return cmd;
		}
		#endregion 创建查询命令

		#region 创建更新命令
		/// <summary>
		/// 创建更新命令
		/// </summary>
		/// <param name="aWhere">更新条件</param>
		/// <param name="aColumns">更新列表</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
		{
			if (aColumns == null || aColumns.Length == 0)
			{
				// No columns means empty command text. The cast throws InvalidCastException for
				// any connection that is not a SQLiteConnection.
				return new SQLiteCommand() { Connection = (SQLiteConnection)aConn, CommandText = "" };
			}
			
			StringBuilder sql = new StringBuilder();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sql.Append("UPDATE " + JW_SeniorImgLink.TableName + " SET ");
			foreach (string column in aColumns)
			{
				// For columns Img and SubHtml this yields "Img=@Img,SubHtml=@SubHtml". The caller
				// must add those SET values.
				sql.Append(column + "=@" + column + ",");
			}
			sql.Remove(sql.Length - 1, 1);
			Basic.SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
			sql.Append(";");
			DbCommand cmd = new SQLiteCommand();
			cmd.Connection = aConn;
			cmd.CommandText = sql.ToString();
			cmd.Parameters.AddRange(parameters.ToArray());
			return cmd;
		}
		#endregion 创建更新命令

		
	}
}
