/*
 * Declares the data-access contract for JW_Sublink rows, extending IBasic. Beyond the shared
 * insert, replace, delete, update, select and parameter members, it adds key-based overloads that
 * take a long aUuid in place of a where list. It also adds restore, copy, delete-and-re-add,
 * default-tag and upload command builders. A last group returns validation and union or
 * date-bounded select commands. As in the sibling interfaces, builder members produce the
 * SqlWhere, SqlSort, SqlGroup and SqlColumn values that the command members take.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
namespace Editor.DalInterface.EditorDB
{
    public interface ISublink : IBasic
    {
        #region 处理Command的方法
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// Overload that picks the row by one long aUuid instead of a SqlWhere list.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// Key-based counterpart of the where-list update: the same params column names, with the
        /// row given by aUuid.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// Restore, like delete, comes in a where-list form and a single-aUuid form.
        /// </summary>
        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// Takes the same six long arguments, in the same order, as GetDeleteReAddCommand below, so
        /// a caller can pass one identical set of values to either.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        /// <summary>
        /// The two overloads take either a List&lt;long&gt; of indexes or one long index.
        /// </summary>
        DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);
        DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);
        /// <summary>
        /// Takes aUuid plus three long ids, whereas GetUploadUpdateCommand takes only aUuid.
        /// </summary>
        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID);
        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);
        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region 处理Command的参数的方法
        void SetParameter(DbCommand aComm, JW_Sublink aModel);
        void SetParameter(DbCommand aComm, JW_Sublink aModel, params string[] aColumns);
        #endregion

        #region 处理where语法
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
        #endregion
        #region 额外方法
        /// <summary>
        /// Both validation commands are keyed by aParentUUID alone and take no where list.
        /// </summary>
        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);
        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);
        /// <summary>
        /// Same argument shape as GetSelectCommand, so the same where, sort, group and column
        /// builders feed it.
        /// </summary>
        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// Adds aStartDate and aEndDate ahead of the usual select arguments; the where list and
        /// these dates are separate inputs.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        #endregion
    }
}
