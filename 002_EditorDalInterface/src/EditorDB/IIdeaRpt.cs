/*
 * Declares the data-access contract for JW_IdeaRpt rows, matching IHighlightRpt's shape for a
 * different model. Only the basic builders, GetMax, SetParameter and the condition, sort, group
 * and column factories are present. Delete and update accept only SqlWhere lists. Each builder
 * returns an unexecuted DbCommand on the caller's connection.
 */
using System;
using System.Collections.Generic;
using Editor.DalInterface.Basic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System.Data.Common;


namespace Editor.DalInterface.EditorDB
{
    public interface IIdeaRpt : IBasic
    {
        #region 增删改查指令
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// There is no uuid overload, so one row is deleted by passing a single-element list of
        /// conditions.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        #endregion

        #region 上传
        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region 参数设置
        /// <summary>
        /// The insert and replace builders take no model, so row values enter their commands only
        /// here.
        /// </summary>
        void SetParameter(DbCommand aComm, Domain.EditorDB.JW_IdeaRpt aModel);

        void SetParameter(DbCommand aComm, Domain.EditorDB.JW_IdeaRpt aModel, params string[] aColumns);
        #endregion

        #region 原子语句
        #region Where
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        /// <summary>
        /// Only string, long and int lists are covered, so a list of any other element type must be
        /// converted before it is passed.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// The overload follows the bounds' static types: (1, 5) picks int, (1, 5L) picks long, and
        /// (1, 5.0) picks double.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        #endregion

        #region Sort
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        #endregion

        #region Group
        SqlGroup GetGroup(string aColumnName);
        #endregion

        #region Columns
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
        #endregion

    }
}
