/*
 * Builds commands and conditions for the MAccountRpt model, layered on IBasic. Commands come from
 * a connection plus where, sort, group and column pieces. SetParameter fills a command from a
 * model, and IBasic's DbCommand overloads run it. Delete and update exist only in where-list form,
 * with no single uuid overloads. Two extra selects, GetSelectAllCommand and
 * GetSelectSingleCommand, take a start and end DateTime, and the single form also takes a list of
 * long IDs.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Report.DataInterface.Basic;
using Report.Model.ReportDB;
using Report.Model.SQL.Model;
using Report.Model.SQL.Enum;

namespace Report.DataInterface.ReportDB.Basic
{
    public interface IAccountRpt : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// Update names its target columns through params aColumns, which a call may leave empty.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// The date range comes first, ahead of the where, sort and group lists and the params
        /// columns that this method shares with GetSelectCommand.
        /// </summary>
        DbCommand GetSelectAllCommand(DbConnection aConn,DateTime aStartDate,DateTime aEndDate,List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// Same argument order as GetSelectAllCommand, with the ID list placed between the end date
        /// and the where list.
        /// </summary>
        DbCommand GetSelectSingleCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<long> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        //获取某列的最大值，默认返回类型为long类型，如果需要别的类型，需要将返回值转换
        long GetMax(DbConnection aConn, string aColumn);

        void SetParameter(DbCommand aComm, MAccountRpt aModel);

        void SetParameter(DbCommand aComm, MAccountRpt aModel, params string[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// Contain, NotContain and BetweenAnd are overloaded by value type; a List&lt;long&gt; or a
        /// pair of long bounds selects the long form.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(string aColumnName);

        /// <summary>
        /// Builds several columns at once from a params array of names.
        /// </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);

    }
}
