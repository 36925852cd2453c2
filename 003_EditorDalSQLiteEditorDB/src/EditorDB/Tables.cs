/*
 * Binds each table interface to a class over its row type. DBasic.Table turns the class name into
 * the table name, so DIdea works on JW_Idea. Most classes have empty bodies and take every command
 * from DTable<T>, or from DGroupTable<T> for rows under a group. DAccount and DPlan extend
 * DTable<T> and add their own copy, delete, restore and upload commands, which carry no plan or
 * group keys. DKeyword replaces the group table's null repeat check with its own. DPlan also adds
 * a command that writes a plan's server ID into the group table and into DGroup's child tables.
 */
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
    public partial class DAccount : DTable<JW_Account>, IAccount
    {
        /// <summary>
        /// Always null, so callers have to handle a missing conflict check.
        /// </summary>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// Only the source and target UUIDs are passed, with no parent keys, unlike DGroupTable's
        /// copy.
        /// </summary>
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        /// <summary>
        /// One index is wrapped in a one-item list and goes through the list overload.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID);
        /// <summary>
        /// The helper gets the column names "UUID" and "Name" with the parent UUID.
        /// </summary>
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => RepeatValidCommand(aConn, "UUID", aParentUUID, "Name");
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        /// <summary>
        /// The start and end dates are passed on as given, without the day widening that
        /// GetWhereBetweenAnd does.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        /// <summary>
        /// Only ID is passed, because an account has no plan or group keys.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID) => UploadAddCommand(aConn, aUuid, "ID", aID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
    }

    public partial class DAccountRpt : DTable<JW_AccountRpt>, IAccountRpt
    {
    }

    public partial class DAndroidRpt : DTable<JW_AndroidRpt>, IAndroidRpt
    {
    }

    public partial class DDBInfo : DTable<JW_DBInfo>, IDBInfo
    {
    }

    public partial class DGroupRpt : DTable<JW_GroupRpt>, IGroupRpt
    {
    }

    public partial class DHighlight : DGroupTable<JW_Highlight>, IHighlight
    {
    }

    public partial class DHighlightRpt : DTable<JW_HighlightRpt>, IHighlightRpt
    {
    }

    public partial class DIdea : DGroupTable<JW_Idea>, IIdea
    {
    }

    public partial class DIdeaRpt : DTable<JW_IdeaRpt>, IIdeaRpt
    {
    }

    public partial class DIosRpt : DTable<JW_IosRpt>, IIosRpt
    {
    }

    public partial class DKeyword : DGroupTable<JW_Keyword>, IKeyword
    {
        /// <summary>
        /// The group version returns null, while this one passes "GroupUUID" with the parent UUID
        /// and the "Word" column.
        /// </summary>
        public override DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => RepeatValidCommand(aConn, "GroupUUID", aParentUUID, "Word");
    }

    public partial class DKeywordRpt : DTable<JW_KeywordRpt>, IKeywordRpt
    {
    }

    public partial class DLogRpt : DTable<JW_LogRpt>, ILogRpt
    {
    }

    public partial class DNegativeWord : DTable<JW_NegativeWord>, INegativeWord
    {
    }

    public partial class DPhone : DGroupTable<JW_Phone>, IPhone
    {
    }

    public partial class DPhoneRpt : DTable<JW_PhoneRpt>, IPhoneRpt
    {
    }

    public partial class DPlan : DTable<JW_Plan>, IPlan
    {
        /// <summary>
        /// Always null, as it is for DAccount.
        /// </summary>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID);
        /// <summary> The live plans of the name @Name but the plan @UUID; both are left to the caller. </summary>
        public DbCommand GetRepeatValidCommand(DbConnection aConn) => Command(aConn, "SELECT * FROM " + JW_Plan.TableName + " WHERE LocalStatus<>@Deleted AND Name=@Name AND UUID<>@UUID", "Deleted", EditLocalStatus.Deleted);
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        /// <summary>
        /// The dates are handed on unchanged to the shared helper.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        /// <summary>
        /// Only ID is passed, because a plan is at the top and has no parent keys.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID) => UploadAddCommand(aConn, aUuid, "ID", aID);
        public DbCommand GetUploadUpdateChildIDCommand(DbConnection aConn, long aUuid, long aID) => Command(aConn, string.Concat(DGroup.Children.Concat(new[] { JW_Group.TableName }).Select(t => "UPDATE " + t + " SET PlanID=@ID WHERE PlanUUID=@UUID;")), "ID", aID, "UUID", aUuid);
        /// <summary>
        /// This updates only the plan's own row. GetUploadUpdateChildIDCommand is the command that
        /// moves the new ID down to the children.
        /// </summary>
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
    }

    public partial class DPlanRpt : DTable<JW_PlanRpt>, IPlanRpt
    {
    }

    public partial class DSeniorAndroidMultiRpt : DTable<JW_SeniorAndroidMultiRpt>, ISeniorAndroidMultiRpt
    {
    }

    public partial class DSeniorAndroidRpt : DTable<JW_SeniorAndroidRpt>, ISeniorAndroidRpt
    {
    }

    public partial class DSeniorBannerRpt : DTable<JW_SeniorBannerRpt>, ISeniorBannerRpt
    {
    }

    public partial class DSeniorBookingRpt : DTable<JW_SeniorBookingRpt>, ISeniorBookingRpt
    {
    }

    public partial class DSeniorBoothRpt : DTable<JW_SeniorBoothRpt>, ISeniorBoothRpt
    {
    }

    public partial class DSeniorCssRpt : DTable<JW_SeniorCssRpt>, ISeniorCssRpt
    {
    }

    public partial class DSeniorDetailRpt : DTable<JW_SeniorDetailRpt>, ISeniorDetailRpt
    {
    }

    public partial class DSeniorGoldenRpt : DTable<JW_SeniorGoldenRpt>, ISeniorGoldenRpt
    {
    }

    public partial class DSeniorHunter : DGroupTable<JW_SeniorHunter>, ISeniorHunter
    {
    }

    public partial class DSeniorHunterRpt : DTable<JW_SeniorHunterRpt>, ISeniorHunterRpt
    {
    }

    public partial class DSeniorImgLinkRpt : DTable<JW_SeniorImgLinkRpt>, ISeniorImgLinkRpt
    {
    }

    public partial class DSeniorIosMultiRpt : DTable<JW_SeniorIosMultiRpt>, ISeniorIosMultiRpt
    {
    }

    public partial class DSeniorIosRpt : DTable<JW_SeniorIosRpt>, ISeniorIosRpt
    {
    }

    public partial class DSublinkRpt : DTable<JW_SublinkRpt>, ISublinkRpt
    {
    }

    public partial class DIos : DGroupTable<JW_Ios>, IEditorDbCommandFactory
    {
    }
}
