/*
 * Declares the database contract for MKeyword records, with the full command set: insert, replace,
 * delete and update by SqlWhere list or Int64 key, select, restore and GetMax. Conditions, sorts,
 * groups and columns are built by the factory members and passed as lists. MKeyword values reach a
 * command through the two SetParameter overloads, the only members that take the model.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data.Common;

using Pro.Common;

using Report.DataInterface.Basic;
using Report.Model.Common;
using Report.Model.ReportDB;
using Report.Model.SQL.Enum;
using Report.Model.SQL.Model;

#endregion

namespace Report.DataInterface.ReportDB.Basic
{
    /// <summary>
    /// Extending IBasic makes the members of IBasic part of this contract too.
    /// </summary>
    public interface IKeyword : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);
        /// <summary>
        /// Replace, like insert, takes only the connection, so its values also have to be bound
        /// afterwards.
        /// </summary>
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetDeleteCommand(DbConnection aConn, Int64 aUuid);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params String[] aColumns);
        DbCommand GetUpdateCommand(DbConnection aConn, Int64 aUuid, params String[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// Restore takes only a SqlWhere list, with no model and no column names.
        /// </summary>
        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);

        Int64 GetMax(DbConnection aConn, String aColumn);

        /// <summary>
        /// This overload takes the whole model; the params overload below also takes column names,
        /// in the same form as the column list of GetUpdateCommand.
        /// </summary>
        void SetParameter(DbCommand aComm, MKeyword aModel);
        void SetParameter(DbCommand aComm, MKeyword aModel, params String[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, String aColumnName, Object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, String aColumnName, Object aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<String> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int64> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int32> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<String> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int64> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int32> aValue);
        /// <summary>
        /// Like and NotLike take one String value, while the Contain forms above take lists.
        /// </summary>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, String aColumnName, String aValue);
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, String aColumnName, String aValue);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, String aLeft, String aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int64 aLeft, Int64 aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int32 aLeft, Int32 aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Double aLeft, Double aRight);
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, String aColumnName, String aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, String aTag);
        /// <summary>
        /// GetSort pairs a column name with an ESqlOrder, while GetGroup below takes only a column
        /// name.
        /// </summary>
        SqlSort GetSort(String aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(String aColumnName);
        /// <summary>
        /// Called with no names, the params array is empty rather than null.
        /// </summary>
        SqlColumn[] GetColumns(params String[] aColumnName);

        DbCommand GetSelectSingleCommand(DbConnection aConn, BaseReportFileFilter fileFilter, List<Int64> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}
