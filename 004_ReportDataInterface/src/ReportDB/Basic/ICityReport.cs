/*
 * Builds commands and conditions for the MCityReport model, extending IBasic with the same member
 * shapes as IAccountRegion. Row values reach insert, replace and update commands through
 * SetParameter with a model, after which IBasic's DbCommand overloads execute them. Conditions,
 * sorts, groups and columns are built without a table name, unlike the IBasic builders.
 * GetSelectSingleCommand also takes a BaseReportFileFilter and a list of long IDs.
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
    public interface ICityReport : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// The uuid overload targets a delete at one long key rather than a where list.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        /// <summary>
        /// The uuid form of update takes the params column names after the key.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn,
                                    List<SqlWhere> aWhere, 
                                    List<SqlSort>  aSorts,
                                    List<SqlGroup> aGroups,
                                    params SqlColumn[] aColumns);


        //获取某列的最大值，默认返回类型为long类型，如果需要别的类型，需要将返回值转换
        long GetMax(DbConnection aConn, string aColumn);


        void SetParameter(DbCommand aComm, MCityReport aModel);

        /// <summary>
        /// The column-list overload takes names in the same params form as GetUpdateCommand's
        /// aColumns.
        /// </summary>
        void SetParameter(DbCommand aComm, MCityReport aModel, params string[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// Contain and NotContain accept string, long or int lists; the element type passed chooses
        /// the overload.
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
        /// Between-and bounds are typed DateTime, string, long, int or double, and both bounds of
        /// one call share a type.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        /// <summary>
        /// NotExists and Custom conditions carry an aTag string next to the connection sign, as
        /// IBasic.GetWhere does.
        /// </summary>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(string aColumnName);

        SqlColumn[] GetColumns(params string[] aColumnName);

        /// <summary>
        /// Unlike GetSelectCommand, this select takes a BaseReportFileFilter and a list of long IDs
        /// before the where, sort and group lists and the params columns.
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
