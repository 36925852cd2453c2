/*
 * Builds SQLite commands for the Sublink table: a full-row REPLACE, a SELECT with optional
 * columns, filters, grouping and sorting, and an UPDATE of chosen columns. Each method assembles
 * SQL text in a StringBuilder and returns a new SQLiteCommand bound to the given connection.
 * Filter parameters produced by SqlWhereHelper.AppendWhere are attached to the SELECT and UPDATE
 * commands. Values for the REPLACE placeholders and the UPDATE SET placeholders are not added
 * here, so the caller must supply a parameter for each before executing.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.DalSQLite.Basic;
using System.Runtime.CompilerServices;
using Editor.Domain;

namespace Editor.DalSQLite.EditorDB
{
	public partial class DSublink : DBasic, ISublink
	{
		/// <summary>
		/// Returns a REPLACE command naming 40 columns, each with a matching @-placeholder in the
		/// same position. In SQLite, REPLACE deletes any existing row that conflicts on a UNIQUE or
		/// PRIMARY KEY constraint and then inserts the new row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetReplaceCommand(DbConnection aConn)
		{
StringBuilder builder=new StringBuilder();
// The column list and the placeholder list that follows are built separately. Adding, removing or
// reordering a column means changing both lists identically, or the values will land in the wrong
// columns.
builder.Append("REPLACE INTO "+JW_Sublink.TableName+"(");
builder.Append("SublinkID");
builder.Append(",");
builder.Append("Code");
builder.Append(",");
builder.Append("Name");
builder.Append(",");
builder.Append("ProcessOrder");
builder.Append(",");
builder.Append("Type");
builder.Append(",");
builder.Append("Receptacle");
builder.Append(",");
builder.Append("ReceptacleTaskID");
builder.Append(",");
builder.Append("ReceptacleLevel");
builder.Append(",");
builder.Append("NoLamp");
builder.Append(",");
builder.Append("NoLampRunMaxTime");
builder.Append(",");
builder.Append("FreqRunMaxTime");
builder.Append(",");
builder.Append("LampRunMaxTime");
builder.Append(",");
builder.Append("ValuedealMaxRunTime");
builder.Append(",");
builder.Append("StayRunMaxTime");
builder.Append(",");
builder.Append("FitFaultMaxRunTime");
builder.Append(",");
builder.Append("CleaningCellShadeMaxTime");
builder.Append(",");
builder.Append("VaccumWaitMinTime");
builder.Append(",");
builder.Append("PumpOnTime");
builder.Append(",");
builder.Append("VacuumMinTime");
builder.Append(",");
builder.Append("QPrePressureVacuumTimeOut");
builder.Append(",");
builder.Append("QPumpMaintainPressureDelayTime");
builder.Append(",");
builder.Append("QPrePressureVacuumTime");
builder.Append(",");
builder.Append("QMaintainPressureTimeOut");
builder.Append(",");
builder.Append("QMaintainPressureTime");
builder.Append(",");
builder.Append("QPrePressureVacuumPressureOut");
builder.Append(",");
builder.Append("QEvacuationTime");
builder.Append(",");
builder.Append("QPressureEvacuationDelayTime");
builder.Append(",");
builder.Append("QEvacuationTimeOut");
builder.Append(",");
builder.Append("QEvacuationPressure");
builder.Append(",");
builder.Append("QStayAppearTimeOut");
builder.Append(",");
builder.Append("QStayTime");
builder.Append(",");
builder.Append("StdEvacuationPressure");
builder.Append(",");
builder.Append("StdPrePressureVacuumTimeOut");
builder.Append(",");
builder.Append("StdPrePressureVacuumTime");
builder.Append(",");
builder.Append("StdPrePressureVacuumPressureOut");
builder.Append(",");
builder.Append("StdValvInVacuumSealTimeOut");
builder.Append(",");
builder.Append("StdMaintainPressureTime");
builder.Append(",");
builder.Append("StdEvacuationTimeOut");
builder.Append(",");
builder.Append("StdRePumpMaintainPressureDelayTime");
builder.Append(",");
builder.Append("StdPressureEvacuationDelayTime");
// Each placeholder is the column name prefixed with "@", so the caller's parameter names must
// match the column names exactly.
builder.Append(") VALUES (");
builder.Append("@SublinkID");
builder.Append(",");
builder.Append("@Code");
builder.Append(",");
builder.Append("@Name");
builder.Append(",");
builder.Append("@ProcessOrder");
builder.Append(",");
builder.Append("@Type");
builder.Append(",");
builder.Append("@Receptacle");
builder.Append(",");
builder.Append("@ReceptacleTaskID");
builder.Append(",");
builder.Append("@ReceptacleLevel");
builder.Append(",");
builder.Append("@NoLamp");
builder.Append(",");
builder.Append("@NoLampRunMaxTime");
builder.Append(",");
builder.Append("@FreqRunMaxTime");
builder.Append(",");
builder.Append("@LampRunMaxTime");
builder.Append(",");
builder.Append("@ValuedealMaxRunTime");
builder.Append(",");
builder.Append("@StayRunMaxTime");
builder.Append(",");
builder.Append("@FitFaultMaxRunTime");
builder.Append(",");
builder.Append("@CleaningCellShadeMaxTime");
builder.Append(",");
builder.Append("@VaccumWaitMinTime");
builder.Append(",");
builder.Append("@PumpOnTime");
builder.Append(",");
builder.Append("@VacuumMinTime");
builder.Append(",");
builder.Append("@QPrePressureVacuumTimeOut");
builder.Append(",");
builder.Append("@QPumpMaintainPressureDelayTime");
builder.Append(",");
builder.Append("@QPrePressureVacuumTime");
builder.Append(",");
builder.Append("@QMaintainPressureTimeOut");
builder.Append(",");
builder.Append("@QMaintainPressureTime");
builder.Append(",");
builder.Append("@QPrePressureVacuumPressureOut");
builder.Append(",");
builder.Append("@QEvacuationTime");
builder.Append(",");
builder.Append("@QPressureEvacuationDelayTime");
builder.Append(",");
builder.Append("@QEvacuationTimeOut");
builder.Append(",");
builder.Append("@QEvacuationPressure");
builder.Append(",");
builder.Append("@QStayAppearTimeOut");
builder.Append(",");
builder.Append("@QStayTime");
builder.Append(",");
builder.Append("@StdEvacuationPressure");
builder.Append(",");
builder.Append("@StdPrePressureVacuumTimeOut");
builder.Append(",");
builder.Append("@StdPrePressureVacuumTime");
builder.Append(",");
builder.Append("@StdPrePressureVacuumPressureOut");
builder.Append(",");
builder.Append("@StdValvInVacuumSealTimeOut");
builder.Append(",");
builder.Append("@StdMaintainPressureTime");
builder.Append(",");
builder.Append("@StdEvacuationTimeOut");
builder.Append(",");
builder.Append("@StdRePumpMaintainPressureDelayTime");
builder.Append(",");
builder.Append("@StdPressureEvacuationDelayTime");
builder.Append(")");
builder.Append(";");
// No parameters are attached here; the command is not executable until the caller adds all 40
// placeholder values.
DbCommand command=new SQLiteCommand();
command.Connection=aConn;
command.CommandText=builder.ToString();
return command;
		}

		/// <summary>
		/// 获取查询语句
		/// </summary>
		/// <param name="aWhere">自定义条件</param>
		/// <param name="aColumns">SELECT语句后面的字段列表，不能使用“*”，为空表示自动添加所有字段</param>
		/// <returns>返回语句</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
public DbCommand GetSelectCommand(DbConnection aConn,List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
{
StringBuilder builder=new StringBuilder();
var param=new List<SQLiteParameter>();
builder.Append("SELECT ");
// When the column array is null or empty, the query selects every column as TableName.*, so no
// column list is built.
if (aColumns == null || aColumns.Length == 0)
{
builder.Append(JW_Sublink.TableName+".* ");
}
else
{
foreach (var c in aColumns)
{
	// A column with no table name is written bare; otherwise it is qualified. For example, table
	// "T" and column "Code" give "T.Code,".
	if (string.IsNullOrEmpty(c.TableName))
	{
		builder.Append(c.ColumnName+",");
	}
	else
	{builder.Append(c.TableName+"."+c.ColumnName+",");
	}
}
// Drops the trailing comma left by the loop, so "SELECT Code,Name," becomes "SELECT Code,Name".
builder.Remove(builder.Length-1,1);
}
builder.Append(" FROM "+JW_Sublink.TableName+" ");
// Appends the filter text and collects its parameters into param, which are attached to the
// command at the end.
Basic.SqlWhereHelper.AppendWhere(builder, aWhere, param);
// The GROUP BY text is appended before the ORDER BY text, so combining sorts with groups yields
// clauses in that order.
Basic.SqlWhereHelper.AppendGroup(builder, aGroups);
// Sorting is appended last, after filtering and grouping, to keep the clause order SQLite expects.
Basic.SqlWhereHelper.AppendSort(builder, aSorts);
builder.Append(";");
DbCommand command=new SQLiteCommand();
command.Connection=aConn;
command.CommandText=builder.ToString();
// Only the filter parameters gathered above are added; the selected columns need none.
command.Parameters.AddRange(param.ToArray());
return command;
}
		/// <summary>
		/// 获取修改命令
		/// </summary>
		/// <param name="aConn">数据库连接</param>
		/// <param name="aWhere">自定义条件</param>
		/// <param name="aColumns">需要修改的字段名</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
{
// With no columns to set, an UPDATE cannot be formed. The method returns a command with empty text
// and no parameters, and it ignores aWhere.
if (aColumns == null || aColumns.Length == 0)
{
return new SQLiteCommand()
{
Connection = (SQLiteConnection)aConn,
CommandText = "",
};
}
StringBuilder builder = new StringBuilder();
var param = new List<SQLiteParameter>();
builder.Append("UPDATE " + JW_Sublink.TableName + " SET ");
foreach (var column in aColumns)
{
// Each column becomes "name=@name,". For example, columns "Code" and "Name" give "SET
// Code=@Code,Name=@Name," before the trailing comma is removed.
string name = column;builder.Append(name + "=@" + name + ",");
}
builder.Remove(builder.Length-1,1);
// Filter text is appended after the SET list, and its parameters go into param.
Basic.SqlWhereHelper.AppendWhere(builder, aWhere, param);
builder.Append(";");
DbCommand command = new SQLiteCommand();
command.Connection = aConn;
command.CommandText = builder.ToString();
// Only the filter parameters are attached; the caller must add one parameter for each SET
// placeholder, named after its column.
command.Parameters.AddRange(param.ToArray());
return command;
}
	}
}
