/*
 * Declares how MSumQueryword rows are turned into database commands. An implementer builds insert,
 * replace, delete, update and select DbCommand objects for a given DbConnection, and copies an
 * MSumQueryword's values into a command's parameters. It also supplies the SqlWhere, SqlSort,
 * SqlGroup and SqlColumn objects that the delete, update and select builders accept. The insert
 * and replace builders receive only the connection, so row values can reach those commands only
 * through a later SetParameter call. Unlike the other table contracts, its main select builder
 * also takes a List<long> of IDs, and three members take a BaseReportFileFilter.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Report.DataInterface.Basic;
using Report.Model.ReportDB;
using Report.Model.SQL.Enum;
using Report.Model.SQL.Model;
using Report.Model.Common;

namespace Report.DataInterface.ReportDB.Basic
{
    public interface ISumQueryword : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// Deletes can be scoped by a list of SqlWhere conditions, made with the GetWhere*
        /// factories below, or by the single long key in the next overload.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetDeleteCommand(DbConnection aConn, long ID);
        /// <summary>
        /// Both update overloads list the columns as a params string[], the same shape taken by the
        /// column-limited SetParameter overload.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<long> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// This is the only member that returns a plain long instead of a DbCommand, a
        /// query-building object or nothing.
        /// </summary>
        long GetMax(DbConnection aConn, string aColumn);
        void SetParameter(DbCommand aComm, MSumQueryword aModel);
        void SetParameter(DbCommand aComm, MSumQueryword aModel, params string[] aColumns);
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
        /// <summary>
        /// Range conditions are overloaded for DateTime, string, long, int and double bounds, with
        /// aLeft and aRight as the two ends.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(string aColumnName);
        SqlColumn[] GetColumns(params string[] aColumnName);
        /// <summary>
        /// These three members add a BaseReportFileFilter to the arguments; CreateView takes
        /// nothing besides it and the connection.
        /// </summary>
        DbCommand GetSelectSingleCommand(DbConnection aConn, BaseReportFileFilter fileFilter, List<long> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        DbCommand CreateView(DbConnection aConn, BaseReportFileFilter fileFilter);
        DbCommand OldGetSelectCommand(DbConnection aConn, BaseReportFileFilter fileFilter, List<long> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

    }
}
