using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.EditorUser;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorUser;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorUser
{
    public partial class DDBInfo : DBasic, IDBInfo
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_DBInfo)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_DBInfo)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_DBInfo aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_DBInfo aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DUser : DBasic, IUser
    {
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID);
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_User)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_User)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID) => UploadAddCommand(aConn, aUuid, "ID", aID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_User aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_User aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }
}
