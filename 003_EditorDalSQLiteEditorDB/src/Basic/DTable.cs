/*
 * DTable<T> gives each table class its public command builders, and each one hands straight on to
 * a helper of a like name. It passes along the caller's connection, where list, sorts, groups and
 * columns. DGroupTable<T> adds the commands for rows that sit under a plan and a group. It passes
 * the plan and group keys on as column-name and value pairs, so each copy, re-add or upload writes
 * those four columns. The caller sets the values, runs the command and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.Basic
{
    /// <summary>
    /// The commands every table class written here shares, over its row type T: insert and replace
    /// over all of T's columns, select, update and delete by a where, and the parameters of a row.
    /// </summary>
    public abstract class DTable<T> : DBasic
    {
        /// <summary>
        /// Only the rows that the where list matches are the target, and it is up to the caller to
        /// pass a non-empty list.
        /// </summary>
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        /// <summary>
        /// The plain insert and the replace below differ only in the verb. In SQLite, INSERT OR
        /// REPLACE first deletes any row that clashes on a unique key, while INSERT fails on such a
        /// row.
        /// </summary>
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(T)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(T)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        /// <summary>
        /// Fills the command's parameters from one row of T. Call this after the insert or replace
        /// command is built, since it binds to the names that command holds.
        /// </summary>
        public void SetParameter(DbCommand aComm, T aModel) => SetModel(aComm, aModel);
        /// <summary>
        /// The same as above, but only for the listed columns, which suits a command made by
        /// GetUpdateCommand with those same columns.
        /// </summary>
        public void SetParameter(DbCommand aComm, T aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    /// <summary>
    /// The commands of a table whose rows stand under a group (idea, keyword, phone, highlight, iOS,
    /// senior hunter): copy, re-add and upload carry the plan's and group's UUID and ID.
    /// </summary>
    public abstract class DGroupTable<T> : DTable<T>
    {
        /// <summary>
        /// Always returns null, so a caller has to test for null before it runs or disposes the
        /// result.
        /// </summary>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// The two UUIDs go with the new parent keys as four name-value pairs, so the copied row is
        /// filed under the given plan and group.
        /// </summary>
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        /// <summary>
        /// One index is wrapped in a one-item list and shares the list overload's path.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        /// <summary>
        /// This is virtual and null here. DKeyword overrides it, so a group table with no override
        /// has no repeat check.
        /// </summary>
        public virtual DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        /// <summary>
        /// Only ID, PlanID and GroupID are passed, which are the server-side numbers, while the
        /// UUID picks the local row.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
    }
}
