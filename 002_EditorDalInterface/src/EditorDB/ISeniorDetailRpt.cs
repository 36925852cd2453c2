/*
 * Declares the data-access contract for JW_SeniorDetailRpt records, with the same member set as
 * ISeniorCssRpt except for the model type that SetParameter takes. Only the where-list forms of
 * delete and update exist here, with no restore, copy, upload or validity members, so rows are
 * targeted solely through SqlWhere conditions built by the GetWhere* factories.
 */
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Editor.DalInterface.EditorDB
{
    public interface ISeniorDetailRpt : IBasic
    {
        /// <summary>
        /// GetInsertCommand and GetReplaceCommand take only the connection and no model;
        /// SetParameter is the member here that accepts a JW_SeniorDetailRpt alongside a command.
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        Int64 GetMax(DbConnection aConn, String aColumn);

        void SetParameter(DbCommand aComm, JW_SeniorDetailRpt aModel);

        void SetParameter(DbCommand aComm, JW_SeniorDetailRpt aModel, params string[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, String aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, String aColumnName, object aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<String> aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int64> aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int32> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<String> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int64> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int32> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, String aTag);

        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, String aColumnName, String aValue);

        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, String aColumnName, String aValue);

        /// <summary>
        /// Each between overload takes two bounds of one type. Two DateTime values pick the
        /// DateTime form, while a DateTime paired with a string matches no overload and does not
        /// compile.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, DateTime aLeft, DateTime aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, String aLeft, String aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int64 aLeft, Int64 aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int32 aLeft, Int32 aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Double aLeft, Double aRight);

        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, String aColumnName, String aTag);

        /// <summary>
        /// Unlike the other condition factories, GetWhereCustom takes no column name, only the sign
        /// and a String aTag.
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, String aTag);

        SqlSort GetSort(String aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(String aColumnName);

        /// <summary>
        /// Because this takes params String[], GetColumns("a", "b") and GetColumns(new[] { "a", "b"
        /// }) pass the same array, and a call with no names passes an empty array, not null.
        /// </summary>
        SqlColumn[] GetColumns(params String[] aColumnName);
    }
}
