/*
 * Declares the command-building contract for JW_SeniorGoldenRpt rows. It is a reduced form of
 * ISeniorGolden. It keeps insert, replace, delete, update, select, GetMax, SetParameter and the
 * condition, sort, group and column factories. It has no UUID-keyed overloads and no restore,
 * copy, tag, upload, validation, union or date-range select commands. Callers build SqlWhere lists
 * with the factories, get a DbCommand on their own connection, and bind JW_SeniorGoldenRpt values
 * with SetParameter before running it.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

#endregion

namespace Editor.DalInterface.EditorDB
{
    public interface ISeniorGoldenRpt : IBasic
    {
        /// <summary>
        /// Bind row values with SetParameter after creating this command, as with the replace
        /// command below.
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// Only the where-list form exists here, so deleting one row means building an equality
        /// condition with GetWhereEqual.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// Match aColumns with the column-limited SetParameter overload so parameters fit the
        /// columns written.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups,
            params SqlColumn[] aColumns);

        /// <summary>
        /// Returns its value directly instead of a command, taking the column by name.
        /// </summary>
        long GetMax(DbConnection aConn, string aColumn);

        void SetParameter(DbCommand aComm, JW_SeniorGoldenRpt aModel);
        void SetParameter(DbCommand aComm, JW_SeniorGoldenRpt aModel, params string[] aColumns);

        /// <summary>
        /// These condition, sort, group and column factories have the same signatures as in
        /// ISeniorGolden, so the same filter-building code serves both.
        /// </summary>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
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

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft,
            DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft,
            string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// Builds a condition from aTag alone, without a column name.
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(string aColumnName);
        SqlColumn[] GetColumns(params string[] aColumnName);
    }
}
