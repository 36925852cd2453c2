/*
 * Declares the data-access contract for JW_DBInfo records on top of IBasic. Callers get a
 * DbCommand built on a DbConnection they supply and fill its parameters from a JW_DBInfo model
 * through SetParameter. The where, sort, group and column values that commands take come from
 * builder methods in the same interface.
 */
using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorUser;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.DalInterface.EditorUser
{
	public interface IDBInfo : IBasic
	{
		/// <summary>
		/// Insert and replace take only the connection, so any values must be bound afterwards with
		/// one of the SetParameter overloads.
		/// </summary>
		DbCommand GetInsertCommand(DbConnection aConn);

		DbCommand GetReplaceCommand(DbConnection aConn);

		DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

		/// <summary>
		/// Because aColumns is a params array, callers may list any number of column names,
		/// including none.
		/// </summary>
		DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

		/// <summary>
		/// The SqlColumn arguments can come from GetColumns, and the where, sort and group lists
		/// from the builder methods below.
		/// </summary>
		DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups,
			params SqlColumn[] aColumns);

		long GetMax(DbConnection aConn, string aColumn);

		void SetParameter(DbCommand aComm, JW_DBInfo aModel);
		void SetParameter(DbCommand aComm, JW_DBInfo aModel, params string[] aColumns);

		/// <summary>
		/// Every where builder takes an ESqlConnectionSign first, so each SqlWhere is built with
		/// its own sign next to the column and value.
		/// </summary>
		SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
		SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
		SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
		SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
		SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
		SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
		SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
		SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
		SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
		SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
		SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
		/// <summary>
		/// BetweenAnd is overloaded for DateTime, string, long, int and double bounds, each pair
		/// given as aLeft then aRight.
		/// </summary>
		SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, System.DateTime aLeft, System.DateTime aRight);
		SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
		SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
		SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
		SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
		SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
		SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

		SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

		SqlGroup GetGroup(string aColumnName);

		SqlColumn[] GetColumns(params string[] aColumnName);
	}
}
