/*
 * Builds commands and conditions for the MAccountRegion model on top of IBasic. Commands are built
 * from a connection plus where, sort, group and column pieces. SetParameter copies a model's
 * values into such a command before IBasic's DbCommand overloads run it. Besides the members it
 * shares with IAccountHitline, it adds GetSelectSingleCommand, which also takes a
 * BaseReportFileFilter and a list of long IDs.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Report.DataInterface.Basic;
using Report.Model.ReportDB;
using Report.Model.SQL.Model;
using Report.Model.SQL.Enum;
using Report.Model.Common;

namespace Report.DataInterface.ReportDB.Basic
{
    public interface IAccountRegion : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// A delete can target a single long uuid instead of a where list; GetUpdateCommand offers
        /// the same pair of forms.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, 
                                    List<SqlWhere> aWhere, 
                                    List<SqlSort> aSorts,
                                    List<SqlGroup> aGroups,
                                    params SqlColumn[] aColumns);


        //获取某列的最大值，默认返回类型为long类型，如果需要别的类型，需要将返回值转换
        long GetMax(DbConnection aConn, string aColumn);


        void SetParameter(DbCommand aComm, MAccountRegion aModel);

        /// <summary>
        /// The column-list overload takes names in the same params form as GetUpdateCommand's
        /// aColumns.
        /// </summary>
        void SetParameter(DbCommand aComm, MAccountRegion aModel, params string[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// Contain and NotContain accept string, long or int lists; the element type of the list
        /// passed picks the overload.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// Between-and bounds come in DateTime, string, long, int and double overloads, and both
        /// bounds of one call share a type.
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
        /// Unlike GetSelectCommand, this select takes a BaseReportFileFilter and a list of long IDs
        /// ahead of the usual where, sort and group lists and the params columns.
        /// </summary>
        DbCommand GetSelectSingleCommand(DbConnection aConn,
                       BaseReportFileFilter fileFilter,
                       List<long> IDs, 
                        List<SqlWhere> aWhere,
                       List<SqlSort> aSorts,
                       List<SqlGroup> aGroups,
                       params SqlColumn[] aColumns);

    }
}
