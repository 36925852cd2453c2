/*
 * Declares how JW_SeniorGolden records are read and written. Implementations return ADO.NET
 * DbCommand objects built on a DbConnection that the caller passes in. The caller first builds
 * SqlWhere, SqlSort, SqlGroup and SqlColumn values with the factory methods. It passes them as
 * lists to the command builders. For write commands, it copies model values into parameters with
 * SetParameter, then executes. Every builder takes the connection as an argument rather than
 * keeping one, and the interface also inherits IBasic.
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
    public interface ISeniorGolden : IBasic
    {
        #region 上传下载

        /// <summary>
        /// Takes only the connection, so row values must be bound afterwards with SetParameter
        /// before the command runs. GetReplaceCommand follows the same pattern.
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// Each SqlWhere in the list comes from one of the GetWhere* factories below, carrying the
        /// ESqlConnectionSign it was built with.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// Delete：UUID条件版,可自行组装Sql之前之后再操作
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// aColumns names the columns to write. Bind them with the SetParameter overload given the
        /// same names so the parameters line up with the columns being updated.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// Update：UUID条件版,可自行组装Sql之前之后再操作
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        /// <summary>
        /// Conditions come from GetWhere*, ordering from GetSort, grouping from GetGroup, and the
        /// projected columns from GetColumns.
        /// </summary>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups,
            params SqlColumn[] aColumns);

        #endregion

        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// Restore：UUID条件版,可自行组装Sql之前之后再操作
        /// </summary>
        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// Takes the same six identifiers, in the same order, as GetDeleteReAddCommand, so one set
        /// of values can feed either command.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID,
            long aGroupID, long aUUID);
        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID,
            long aGroupID, long aUUID);
        /// <summary>
        /// List form of the single-index overload below, for tagging several indexes in one
        /// command.
        /// </summary>
        DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);
        DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);

        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID);
        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// Returns a long rather than a DbCommand, so it runs its query on the supplied connection
        /// itself instead of handing a command back.
        /// </summary>
        long GetMax(DbConnection aConn, string aColumn);

        void SetParameter(DbCommand aComm, JW_SeniorGolden aModel);
        /// <summary>
        /// Column-limited form. Pass the same names given to GetUpdateCommand.
        /// </summary>
        void SetParameter(DbCommand aComm, JW_SeniorGolden aModel, params string[] aColumns);

        /// <summary>
        /// Each condition factory takes an ESqlConnectionSign alongside the column and value. The
        /// resulting SqlWhere goes into the where lists of the command builders.
        /// </summary>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        /// <summary>
        /// Takes a single string aTag instead of a value list, unlike the three list overloads
        /// above.
        /// </summary>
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
        /// Takes no column name, only aTag, unlike the other condition factories.
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(string aColumnName);
        SqlColumn[] GetColumns(params string[] aColumnName);


        /// <summary>
        /// Both validation commands are keyed only by a parent UUID.
        /// </summary>
        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);
        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);

        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts,
          List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// Same inputs as GetSelectCommand plus a start and end date that come before the where
        /// list.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn,DateTime aStartDate,DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts,
                  List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}
