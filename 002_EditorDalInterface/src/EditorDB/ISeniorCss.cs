/*
 * Declares the data-access contract for JW_SeniorCss records. Each command getter hands back a
 * DbCommand built on a caller-supplied DbConnection, while GetMax returns an Int64 value instead.
 * Conditions, sorts, groupings and column lists are passed in as SqlWhere, SqlSort, SqlGroup and
 * SqlColumn objects. The interface builds these itself through its GetWhere*, GetSort, GetGroup
 * and GetColumns factories, so a select is assembled by creating those objects first and then
 * passing the lists to GetSelectCommand or one of its variants.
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
    public interface ISeniorCss : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// Delete, update and restore each come in two forms: one narrowed by a list of SqlWhere
        /// conditions from the GetWhere* factories, and one narrowed by a single Int64 aUuid.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);

        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// GetCopyCommand and GetDeleteReAddCommand take the same six Int64 arguments in the same
        /// order; because all share one type, the compiler cannot catch two of them passed in
        /// swapped positions.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);

        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);

        DbCommand GetDefaultTagCommand(DbConnection aConn, List<Int64> aIndexs);

        DbCommand GetDefaultTagCommand(DbConnection aConn, Int64 aIndex);

        /// <summary>
        /// All four arguments are Int64, so their position is the only thing keeping aUuid, aID,
        /// aPlanID and aGroupID apart.
        /// </summary>
        DbCommand GetUploadAddCommand(DbConnection aConn, Int64 aUuid, Int64 aID, Int64 aPlanID, Int64 aGroupID);

        DbCommand GetUploadUpdateCommand(DbConnection aConn, Int64 aUuid);

        Int64 GetMax(DbConnection aConn, String aColumn);

        void SetParameter(DbCommand aComm, JW_SeniorCss aModel);

        /// <summary>
        /// The overload with aColumns takes a column-name list of the same shape as the one
        /// GetUpdateCommand takes, so one set of names can be passed to both.
        /// </summary>
        void SetParameter(DbCommand aComm, JW_SeniorCss aModel, params string[] aColumns);

        /// <summary>
        /// Every condition factory takes an ESqlConnectionSign first, so each SqlWhere in a list
        /// carries its own sign value alongside the column name.
        /// </summary>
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
        /// Bounds are typed per overload. Two int literals pick the Int32 form exactly, while an
        /// int paired with a long picks the Int64 form, because widening to long is a better
        /// conversion than widening to Double.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, DateTime aLeft, DateTime aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, String aLeft, String aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int64 aLeft, Int64 aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int32 aLeft, Int32 aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Double aLeft, Double aRight);

        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, String aColumnName, String aTag);

        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, String aTag);

        SqlSort GetSort(String aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(String aColumnName);

        SqlColumn[] GetColumns(params String[] aColumnName);

        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);

        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);

        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// Differs from GetSelectCommand only by the extra aStartDate and aEndDate arguments,
        /// placed before the where, sort and group lists.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}
