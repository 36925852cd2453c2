/*
 * Declares the command-building contract for MReportDay rows, with the same member set as the
 * MDBVersion contract. It provides SQL command builders for a DbConnection, SetParameter to copy
 * an MReportDay into a command, and factories for the SqlWhere, SqlSort, SqlGroup and SqlColumn
 * arguments those builders take. The insert and replace builders get no model, so values are
 * supplied afterward through SetParameter. That call comes either without a column list or with a
 * params list of column names.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Report.DataInterface.Basic;
using Report.Model;
using Report.Model.SQL.Enum;
using Report.Model.SQL.Model;

namespace Report.DataInterface.ReportDB.Common
{
    public interface IReportDay : IBasic
    {


        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// Deletes a single row by a long key, alongside the SqlWhere-based overload above.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        long GetMax(DbConnection aConn, string aColumn);
        void SetParameter(DbCommand aComm, MReportDay aModel);
        /// <summary>
        /// The column-limited overload pairs with the update builders, which take the same params
        /// string[] of column names.
        /// </summary>
        void SetParameter(DbCommand aComm, MReportDay aModel, params string[] aColumns);
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<long> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<int> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName,List<int> aValue);
        /// <summary>
        /// Like and NotLike take one string value, unlike the list-based Contain factories.
        /// </summary>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        /// <summary>
        /// NotExists pairs a column name with a string aTag; GetWhereCustom below takes the tag
        /// alone.
        /// </summary>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(string aColumnName);
        /// <summary>
        /// Turns plain column names into the SqlColumn[] that GetSelectCommand takes as its params
        /// argument.
        /// </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);
    }
}
