/*
 * Declares the data-access contract for JW_User records on top of IBasic, with the same command,
 * parameter and SQL-fragment builders as IDBInfo. It adds overloads that target one record by a
 * long uuid instead of a where list. It also adds restore commands and commands that take a pair
 * of long identifiers for copy, delete-and-re-add and upload work. Commands are built on a
 * caller-supplied DbConnection and filled from a JW_User model through SetParameter.
 */
using Editor.DalInterface.Basic;
using Editor.Domain.EditorUser;
using System.Collections.Generic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System.Data.Common;

namespace Editor.DalInterface.EditorUser
{
	public interface IUser : IBasic
	{
		#region SqlCommand

		DbCommand GetInsertCommand(DbConnection aConn);

		DbCommand GetReplaceCommand(DbConnection aConn);

		DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
		/// <summary>
		/// This overload takes a single long uuid in place of a SqlWhere list; the update and
		/// restore commands have the same pair.
		/// </summary>
		DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

		DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
		DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

		DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

		/// <summary>
		/// Restore mirrors delete in its arguments, taking either a where list or one uuid.
		/// </summary>
		DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
		DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);
		#endregion

        /// <summary>
        /// Copy and delete-re-add each take two long identifiers, aSUUID and aUUID, and only a
        /// connection besides.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aUUID);
        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID);
       
        /// <summary>
        /// The upload add command takes a uuid and a separate long aID, while the upload update
        /// command takes the uuid alone.
        /// </summary>
        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID);
        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);

		long GetMax(DbConnection aConn, string aColumn);

		/// <summary>
		/// The overload with aColumns takes column names as a params array, so it can be called
		/// with none.
		/// </summary>
		void SetParameter(DbCommand aComm, JW_User aModel);
		void SetParameter(DbCommand aComm, JW_User aModel, params string[] aColumns);

		SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign,string aColumnName, object aValue);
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
