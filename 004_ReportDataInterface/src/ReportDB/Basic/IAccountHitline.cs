/*
 * Builds commands and conditions for the MAccountHitline model on top of IBasic. Insert and
 * replace commands take only a connection, so row values reach them through SetParameter with a
 * model. The filled command then runs through the inherited execute overloads that accept a
 * DbCommand. Delete and update each come in a where-list form and a single long uuid form. The
 * where, sort, group and column builders here drop the table name that the IBasic versions
 * require.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Report.DataInterface.Basic;
using Report.Model.MHitline;
using Report.Model.SQL.Model;
using Report.Model.SQL.Enum;

namespace Report.DataInterface.ReportDB.Basic
{
    public interface IAccountHitline : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// aColumns is a params array, so a call may name zero or more columns; SetParameter has a
        /// column-list overload of the same form.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        //获取某列的最大值，默认返回类型为long类型，如果需要别的类型，需要将返回值转换
        long GetMax(DbConnection aConn, string aColumn);


        void SetParameter(DbCommand aComm, MAccountHitline aModel);

        void SetParameter(DbCommand aComm, MAccountHitline aModel, params string[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// Contain and NotContain each have string, long and int list overloads, and
        /// GetWhereBetweenAnd has DateTime, string, long, int and double bounds, so the caller's
        /// value type selects the overload.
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

        /// <summary>
        /// The NotExists and Custom conditions take an aTag string next to the connection sign, the
        /// same parameter name that IBasic.GetWhere uses.
        /// </summary>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(string aColumnName);

        /// <summary>
        /// Builds several columns in one call from a params list of names.
        /// </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);

    }
}
