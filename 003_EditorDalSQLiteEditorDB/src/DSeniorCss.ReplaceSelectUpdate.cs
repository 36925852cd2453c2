/*
 * Builds, without running them, System.Data.SQLite commands against the JW_SeniorCss table: a
 * whole-row replace, a select whose columns, filter, grouping and sort come from the caller, and
 * two update forms. One update form is filtered by SqlWhere conditions and the other by csl_UUID.
 * Each method creates a new SQLiteCommand on the connection it is given and returns it to the
 * caller, who executes it. Where-clause text and its parameters come from Basic.SqlWhereHelper.
 * Values for the column placeholders are not attached anywhere in this class, so the caller must
 * bind them before executing.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Text;

using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB {
	public partial class DSeniorCss : DBasic, ISeniorCss {
		#region ISeniorCss 成员

		/// <summary>
		/// Builds a REPLACE INTO over 36 columns with 36 positional placeholders. In SQLite a
		/// replace deletes any row that conflicts on a unique or primary key and then inserts the
		/// new row. The column list and the "?" list must keep the same order and count, so adding
		/// a column means adding it to both lists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetReplaceCommand(System.Data.Common.DbConnection aConn) {
			StringBuilder lSB = new StringBuilder();
			lSB.Append("replace into " + JW_SeniorCss.TableName + "(");
			lSB.Append("csl_addIfnotMatch_Async,");//?,
			lSB.Append("csl_addtail_Async,");//?,
			lSB.Append("csl_autoWrap_Async,");//?,
			lSB.Append("csl_contents,");//?,
			lSB.Append("csl_cssTypeName_Async,");//?,
			lSB.Append("csl_currItem,");//?,
			lSB.Append("csl_itemCss1,");//?,
			lSB.Append("csl_itemCss2,");//?,
			lSB.Append("csl_itemCss3,");//?,
			lSB.Append("csl_itemCssKind_Async,");//?,
			lSB.Append("csl_itemData,");//?,
			lSB.Append("csl_itemSpace,");//?,
			lSB.Append("csl_itemTextJustify,");//?,
			lSB.Append("csl_itemTitle,");//?,
			lSB.Append("csl_kind,");//?,
			lSB.Append("csl_lineHeight,");//?,
			lSB.Append("csl_lineHeightUnit,");//?,
			lSB.Append("csl_lineWidth,");//?,
			lSB.Append("csl_lineWidthUnit,");//?,
			lSB.Append("csl_links,");//?,
			lSB.Append("csl_orderByMode,");//?,
			lSB.Append("csl_parentId_Async,");//?,
			lSB.Append("csl_place_Async,");//?,
			lSB.Append("csl_sequenceNo,");//?,
			lSB.Append("csl_state,");//?,
			lSB.Append("csl_textAlign,");//?,
			lSB.Append("csl_textAlignLast,");//?,
			lSB.Append("csl_textColor,");//?,
			lSB.Append("csl_textFamily,");//?,
			lSB.Append("csl_textFamilyBuild,");//?,
			lSB.Append("csl_textLinethrough,");//?,
			lSB.Append("csl_textShadow,");//?,
			lSB.Append("csl_textStroke,");//?,
			lSB.Append("csl_textStrokeColor,");//?,
			lSB.Append("csl_textStyle,");//?,
			// The last column and the last placeholder have no trailing comma, so each list closes
			// directly with ")".
			lSB.Append("csl_verticalAlign");//?,
			lSB.Append(")");
			lSB.Append("values(");
			lSB.Append("?,");//csl_addIfnotMatch_Async
			lSB.Append("?,");//csl_addtail_Async
			lSB.Append("?,");//csl_autoWrap_Async
			lSB.Append("?,");//csl_contents
			lSB.Append("?,");//csl_cssTypeName_Async
			lSB.Append("?,");//csl_currItem
			lSB.Append("?,");//csl_itemCss1
			lSB.Append("?,");//csl_itemCss2
			lSB.Append("?,");//csl_itemCss3
			lSB.Append("?,");//csl_itemCssKind_Async
			lSB.Append("?,");//csl_itemData
			lSB.Append("?,");//csl_itemSpace
			lSB.Append("?,");//csl_itemTextJustify
			lSB.Append("?,");//csl_itemTitle
			lSB.Append("?,");//csl_kind
			lSB.Append("?,");//csl_lineHeight
			lSB.Append("?,");//csl_lineHeightUnit
			lSB.Append("?,");//csl_lineWidth
			lSB.Append("?,");//csl_lineWidthUnit
			lSB.Append("?,");//csl_links
			lSB.Append("?,");//csl_orderByMode
			lSB.Append("?,");//csl_parentId_Async
			lSB.Append("?,");//csl_place_Async
			lSB.Append("?,");//csl_sequenceNo
			lSB.Append("?,");//csl_state
			lSB.Append("?,");//csl_textAlign
			lSB.Append("?,");//csl_textAlignLast
			lSB.Append("?,");//csl_textColor
			lSB.Append("?,");//csl_textFamily
			lSB.Append("?,");//csl_textFamilyBuild
			lSB.Append("?,");//csl_textLinethrough
			lSB.Append("?,");//csl_textShadow
			lSB.Append("?,");//csl_textStroke
			lSB.Append("?,");//csl_textStrokeColor
			lSB.Append("?,");//csl_textStyle
			lSB.Append("?");//csl_verticalAlign
			lSB.Append(")");
			lSB.Append(";");
			// No parameters are attached, so the caller must add the 36 values in the column order
			// above. The cast throws InvalidCastException if aConn is not an SQLiteConnection.
			return new SQLiteCommand() {
				Connection = (SQLiteConnection)aConn,
				CommandText = lSB.ToString()
			};
		}

		/// <summary>
		/// A null or empty aColumns selects every column of the table. Otherwise each column is
		/// written bare, or qualified when it has a TableName. For example, column "a" with no
		/// table and column "b" with table "t" give "select a,t.b from ...".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetSelectCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) {
			StringBuilder lSB = new StringBuilder();
			List<SQLiteParameter> lParams = new List<SQLiteParameter>();

			lSB.Append("select ");
			if (aColumns == null || aColumns.Length == 0) {
				lSB.Append(JW_SeniorCss.TableName + ".* ");
			} else {
				foreach (SqlColumn lColumn in aColumns) {
					if (string.IsNullOrEmpty(lColumn.TableName))
						lSB.Append(lColumn.ColumnName + ",");
					else
						lSB.Append(lColumn.TableName + "." + lColumn.ColumnName + ",");
				}
				// The loop always appends at least one "name," here, because aColumns is
				// non-empty, so dropping the last character removes exactly that trailing comma.
				lSB.Remove(lSB.Length - 1, 1);//去掉最后",";
			}
			lSB.Append(" from " + JW_SeniorCss.TableName + " ");
			//构建SQL语句
			Basic.SqlWhereHelper.AppendWhere(lSB, aWhere, lParams);
			Basic.SqlWhereHelper.AppendGroup(lSB, aGroups);
			Basic.SqlWhereHelper.AppendSort(lSB, aSorts);
			lSB.Append(";");

			DbCommand lResult = new SQLiteCommand() {
				Connection = (SQLiteConnection)aConn,
				CommandText = lSB.ToString()
			};
			// Only the parameters produced by the where helper are attached. The selected columns
			// themselves need no values.
			lResult.Parameters.AddRange(lParams.ToArray());
			return lResult;
		}

		/// <summary>
		/// <see cref="GetUpdateCommand(System.Data.Common.DbConnection, long, string[])"/> 批量更新实体时需要的Command
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetUpdateCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) {

			// With no column list, the command updates all 36 columns through positional
			// placeholders, and aWhere is not used. Its "where 1=2" condition is false for every
			// row, so as built it matches nothing.
			if (aColumns == null || aColumns.Length == 0) {
				return new SQLiteCommand() {
					Connection = (SQLiteConnection)aConn,
					CommandText = @"
					update JW_SeniorCss set 
					csl_addIfnotMatch_Async=?,
					csl_addtail_Async=?,
					csl_autoWrap_Async=?,
					csl_contents=?,
					csl_cssTypeName_Async=?,
					csl_currItem=?,
					csl_itemCss1=?,
					csl_itemCss2=?,
					csl_itemCss3=?,
					csl_itemCssKind_Async=?,
					csl_itemData=?,
					csl_itemSpace=?,
					csl_itemTextJustify=?,
					csl_itemTitle=?,
					csl_kind=?,
					csl_lineHeight=?,
					csl_lineHeightUnit=?,
					csl_lineWidth=?,
					csl_lineWidthUnit=?,
					csl_links=?,
					csl_orderByMode=?,
					csl_parentId_Async=?,
					csl_place_Async=?,
					csl_sequenceNo=?,
					csl_state=?,
					csl_textAlign=?,
					csl_textAlignLast=?,
					csl_textColor=?,
					csl_textFamily=?,
					csl_textFamilyBuild=?,
					csl_textLinethrough=?,
					csl_textShadow=?,
					csl_textStroke=?,
					csl_textStrokeColor=?,
					csl_textStyle=?,
					csl_verticalAlign=? where 1=2;"
				};
			}

			// With a column list, each name becomes a named placeholder. For example,
			// {"csl_state","csl_kind"} gives "update <table> set
			// csl_state=@csl_state,csl_kind=@csl_kind" before the where text is added.
			StringBuilder lSB = new StringBuilder();
			List<SQLiteParameter> lParams = new List<SQLiteParameter>();

			lSB.Append("update " + JW_SeniorCss.TableName + " set ");
			foreach (string lColumn in aColumns) {
				lSB.Append(lColumn + "=@" + lColumn + ",");
			}
			lSB.Remove(lSB.Length - 1, 1);//去掉最后","
			// Only the where helper's parameters are added, so values for the @column placeholders
			// must be supplied by the caller.
			Basic.SqlWhereHelper.AppendWhere(lSB, aWhere, lParams);
			lSB.Append(";");
			DbCommand lResult = new SQLiteCommand();
			lResult.Connection = aConn;
			lResult.CommandText = lSB.ToString();
			lResult.Parameters.AddRange(lParams.ToArray());
			return lResult;
		}

		/// <summary>
		/// <see cref="Editor.DalSQLite.EditorDB.DSeniorCss.UpdateOne(Editor.Domain.EditorDB.JW_SeniorCss, string[])"/>方法时需要的Command
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetUpdateCommand(System.Data.Common.DbConnection aConn, long aUuid, params string[] aColumns) {

			// With no column list, all 36 columns are updated, followed by "where csl_UUID=?",
			// which makes 37 positional placeholders. Nothing is bound here, and aUuid is not used
			// in this branch.
			if (aColumns == null || aColumns.Length == 0) {
				return new SQLiteCommand() {
					Connection = (SQLiteConnection)aConn,
					CommandText = @"
					update JW_SeniorCss set 
					csl_addIfnotMatch_Async=?,
					csl_addtail_Async=?,
					csl_autoWrap_Async=?,
					csl_contents=?,
					csl_cssTypeName_Async=?,
					csl_currItem=?,
					csl_itemCss1=?,
					csl_itemCss2=?,
					csl_itemCss3=?,
					csl_itemCssKind_Async=?,
					csl_itemData=?,
					csl_itemSpace=?,
					csl_itemTextJustify=?,
					csl_itemTitle=?,
					csl_kind=?,
					csl_lineHeight=?,
					csl_lineHeightUnit=?,
					csl_lineWidth=?,
					csl_lineWidthUnit=?,
					csl_links=?,
					csl_orderByMode=?,
					csl_parentId_Async=?,
					csl_place_Async=?,
					csl_sequenceNo=?,
					csl_state=?,
					csl_textAlign=?,
					csl_textAlignLast=?,
					csl_textColor=?,
					csl_textFamily=?,
					csl_textFamilyBuild=?,
					csl_textLinethrough=?,
					csl_textShadow=?,
					csl_textStroke=?,
					csl_textStrokeColor=?,
					csl_textStyle=?,
					csl_verticalAlign=? where csl_UUID=?;"
				};
			}

			StringBuilder lSB = new StringBuilder();
			List<SQLiteParameter> lParams = new List<SQLiteParameter>();

			// Column names are concatenated into the SQL text unchanged, so each entry must be an
			// exact column name of the table.
			lSB.Append("update " + JW_SeniorCss.TableName + " set ");
			foreach (string lColumn in aColumns) {
				lSB.Append(lColumn + "=@" + lColumn + ",");
			}
			lSB.Remove(lSB.Length - 1, 1);//去掉最后","
			// The row is selected by csl_UUID through a positional placeholder that follows the
			// named column placeholders.
			lSB.Append(" where csl_UUID=?");
			lSB.Append(";");
			// The UUID is the only parameter this method creates. For example, a call with aUuid
			// 42 and {"csl_state"} yields "update <table> set csl_state=@csl_state where
			// csl_UUID=?;" with only csl_UUID=42 attached.
			lParams.Add(new SQLiteParameter() { ParameterName = "csl_UUID", Value = aUuid });
			SQLiteCommand lResult = new SQLiteCommand();
			lResult.Connection = (SQLiteConnection)aConn;
			lResult.CommandText = lSB.ToString();
			lResult.Parameters.AddRange(lParams.ToArray());
			return lResult;
		}
		#endregion
	}

}
