using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.EditorReport;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorReport
{
    public partial class DAccountDailyRpt : DBasic, IAccountDailyRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_AccountDailyRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_AccountDailyRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_AccountDailyRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_AccountDailyRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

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

    public partial class DKeywordRpt : DBasic, IKeywordRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_KeywordRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_KeywordRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_KeywordRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_KeywordRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DLogRpt : DBasic, ILogRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_LogRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_LogRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_LogRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_LogRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DQuerywordRpt : DBasic, IQuerywordRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_QuerywordRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_QuerywordRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_QuerywordRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_QuerywordRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DRegionRpt : DBasic, IRegionRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_RegionRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_RegionRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_RegionRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_RegionRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }
}
