/*
 * Declares the command-building contract for MTemplate rows. Implementers produce insert, replace,
 * delete, update and select DbCommand objects for a DbConnection, and fill a command's parameters
 * from an MTemplate through SetParameter. They also create the SqlWhere, SqlSort, SqlGroup and
 * SqlColumn objects that the delete, update and select builders take. Delete and update here are
 * scoped only by SqlWhere lists, with no overload taking a single long key.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Report.DataInterface.Basic;
using Report.Model.ReportDB;
using Report.Model.SQL.Enum;
using Report.Model.SQL.Model;

namespace Report.DataInterface.ReportDB.Basic
{
    public interface ITemplate : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// With no key overload, narrowing a delete to one row means passing a SqlWhere list, for
        /// example one condition from GetWhereEqual on the key column.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// Filters, sorts and groups are passed as lists, and the selected columns as a params
        /// SqlColumn[], which GetColumns can build from names.
        /// </summary>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        long GetMax(DbConnection aConn, string aColumn);
        void SetParameter(DbCommand aComm, MTemplate aModel);
        /// <summary>
        /// The second overload adds a params string[] of column names, the same shape as the column
        /// list given to GetUpdateCommand.
        /// </summary>
        void SetParameter(DbCommand aComm, MTemplate aModel, params string[] aColumns);
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<long> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<int> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<int> aValue);
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        /// <summary>
        /// GetWhereCustom takes only a string aTag and no column name, unlike every other where
        /// factory here.
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(string aColumnName);
        SqlColumn[] GetColumns(params string[] aColumnName);
        /// <summary>
        /// This is the only select builder in this contract that takes a BaseReportFileFilter and a
        /// List&lt;long&gt; of IDs.
        /// </summary>
        DbCommand GetSelectSingleCommand(DbConnection aConn, Report.Model.Common.BaseReportFileFilter fileFilter, List<long> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}
