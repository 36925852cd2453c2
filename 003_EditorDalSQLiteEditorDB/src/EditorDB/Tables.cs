using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DAccount : DBasic, IAccount
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_Account)));
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => RepeatValidCommand(aConn, "UUID", aParentUUID, "Name");
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_Account)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID) => UploadAddCommand(aConn, aUuid, "ID", aID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_Account aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_Account aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DAccountRpt : DBasic, IAccountRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_AccountRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_AccountRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_AccountRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_AccountRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DAndroidRpt : DBasic, IAndroidRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_AndroidRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_AndroidRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_AndroidRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_AndroidRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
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

    public partial class DGroupRpt : DBasic, IGroupRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_GroupRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_GroupRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_GroupRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_GroupRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DHighlight : DBasic, IHighlight
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_Highlight)));
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_Highlight)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_Highlight aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_Highlight aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DHighlightRpt : DBasic, IHighlightRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_HighlightRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_HighlightRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_HighlightRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_HighlightRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DIdea : DBasic, IIdea
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_Idea)));
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_Idea)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_Idea aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_Idea aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DIdeaRpt : DBasic, IIdeaRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_IdeaRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_IdeaRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_IdeaRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_IdeaRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DIosRpt : DBasic, IIosRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_IosRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_IosRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_IosRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_IosRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DKeyword : DBasic, IKeyword
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_Keyword)));
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => RepeatValidCommand(aConn, "GroupUUID", aParentUUID, "Name");
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_Keyword)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_Keyword aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_Keyword aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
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

    public partial class DNegativeWord : DBasic, INegativeWord
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_NegativeWord)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_NegativeWord)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_NegativeWord aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_NegativeWord aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DPhone : DBasic, IPhone
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_Phone)));
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_Phone)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_Phone aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_Phone aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DPhoneRpt : DBasic, IPhoneRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_PhoneRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_PhoneRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_PhoneRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_PhoneRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DPlan : DBasic, IPlan
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_Plan)));
        /// <summary> The live plans of the name @Name but the plan @UUID; both are left to the caller. </summary>
        public DbCommand GetRepeatValidCommand(DbConnection aConn) => Command(aConn, "SELECT * FROM " + JW_Plan.TableName + " WHERE LocalStatus<>@Deleted AND Name=@Name AND UUID<>@UUID", "Deleted", EditLocalStatus.Deleted);
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_Plan)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID) => UploadAddCommand(aConn, aUuid, "ID", aID);
        public DbCommand GetUploadUpdateChildIDCommand(DbConnection aConn, long aUuid, long aID) => Command(aConn, string.Concat(DGroup.Children.Concat(new[] { JW_Group.TableName }).Select(t => "UPDATE " + t + " SET PlanID=@ID WHERE PlanUUID=@UUID;")), "ID", aID, "UUID", aUuid);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_Plan aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_Plan aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DPlanRpt : DBasic, IPlanRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_PlanRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_PlanRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_PlanRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_PlanRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorAndroidMultiRpt : DBasic, ISeniorAndroidMultiRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorAndroidMultiRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorAndroidMultiRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorAndroidMultiRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorAndroidMultiRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorAndroidRpt : DBasic, ISeniorAndroidRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorAndroidRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorAndroidRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorAndroidRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorAndroidRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorBannerRpt : DBasic, ISeniorBannerRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorBannerRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorBannerRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorBannerRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorBannerRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorBookingRpt : DBasic, ISeniorBookingRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorBookingRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorBookingRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorBookingRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorBookingRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorBoothRpt : DBasic, ISeniorBoothRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorBoothRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorBoothRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorBoothRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorBoothRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorCssRpt : DBasic, ISeniorCssRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorCssRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorCssRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorCssRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorCssRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorDetailRpt : DBasic, ISeniorDetailRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorDetailRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorDetailRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorDetailRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorDetailRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorGoldenRpt : DBasic, ISeniorGoldenRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorGoldenRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorGoldenRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorGoldenRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorGoldenRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorHunter : DBasic, ISeniorHunter
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorHunter)));
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorHunter)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorHunter aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorHunter aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorHunterRpt : DBasic, ISeniorHunterRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorHunterRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorHunterRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorHunterRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorHunterRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorImgLinkRpt : DBasic, ISeniorImgLinkRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorImgLinkRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorImgLinkRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorImgLinkRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorImgLinkRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorIosMultiRpt : DBasic, ISeniorIosMultiRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorIosMultiRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorIosMultiRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorIosMultiRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorIosMultiRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorIosRpt : DBasic, ISeniorIosRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorIosRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SeniorIosRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SeniorIosRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorIosRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSublinkRpt : DBasic, ISublinkRpt
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SublinkRpt)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_SublinkRpt)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, JW_SublinkRpt aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SublinkRpt aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DIos : DBasic, IEditorDbCommandFactory
    {
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_Ios)));
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(JW_Ios)));
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_Ios aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_Ios aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }
}
