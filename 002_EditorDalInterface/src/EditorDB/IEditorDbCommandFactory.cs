/*
 * Declares a factory contract that builds DbCommand objects over a DbConnection for JW_Ios rows,
 * and also builds the filter, sort, group and column descriptors those commands take. A caller
 * usually creates SqlWhere, SqlSort, SqlGroup and SqlColumn values with the builder methods,
 * passes them to a command getter, then fills the command's values through SetParameter before
 * running it. Many getters have an overload that takes a single long aUuid in place of a
 * where-list.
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
    public interface IEditorDbCommandFactory : IBasic
    {
        #region 操作数据库

        /// <summary>
        /// Insert and replace take no model, so their values must be bound afterwards through
        /// SetParameter before the command is run.
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// The params column list narrows the update; pass the same names to the column-taking
        /// SetParameter overload so the bound values match.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// Plan and group are each passed both as a UUID and as an ID, so callers must supply both
        /// forms of each key.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);

        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        /// <summary>
        /// Two overloads: one takes a list of indexes, the other a single index.
        /// </summary>
        DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);

        DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);
        #endregion

        #region 备份专用
        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID);
        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);
        #endregion

        /// <summary>
        /// Unlike the getters, this returns a value directly from aConn rather than a command to
        /// run later.
        /// </summary>
        long GetMax(DbConnection aConn, string aColumn);

        void SetParameter(DbCommand aComm, JW_Ios aModel);
        void SetParameter(DbCommand aComm, JW_Ios aModel, params string[] aColumns);

        #region 构建Sql参数
        /// <summary>
        /// Every builder takes an ESqlConnectionSign first, so each condition in a where-list
        /// carries its own sign.
        /// </summary>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, Object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, Object aValue);

        /// <summary>
        /// The list overloads differ only in element type (string, long, int). GetWhereNotContain
        /// also has an overload that takes a string aTag instead of a list.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// Both bounds share one type; the overloads cover DateTime, string, long, int and double.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);


        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// Takes no column name, only the aTag string.
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(string aColumnName);


        /// <summary>
        /// Turns plain names into the SqlColumn array that the select getters accept as params.
        /// </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);
        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);


        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// Takes the same filter, sort, group and column arguments as GetSelectCommand, plus a
        /// start and end date.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}
