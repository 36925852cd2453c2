/*
 * Gives the editor database's table classes their public Get builders and SetParameter methods,
 * each a one-line forward to a protected helper; DGroup's child-id update is the only SQL written
 * here. Child-table builders pass their parent columns as name/value pairs in a fixed order:
 * PlanUUID, PlanID, GroupUUID, GroupID for copies and re-adds, and ID, PlanID, GroupID for upload
 * adds. A single-index default-tag call is wrapped in a one-item list so one helper serves both
 * overloads. Several validation builders return null instead of a command.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
    // The members of the given D* classes that no given file holds, over the commands DBasic shares.
    public partial class DAndroid
    {
        /// <summary>
        /// The public signature puts aUUID last, but the helper receives it second, right after
        /// aSUUID, and then the parent columns as alternating name/value arguments. For plan 5/501
        /// and group 9/901, the call passes "PlanUUID",5,"PlanID",501,"GroupUUID",9,"GroupID",901.
        /// The names must match the table's columns exactly.
        /// </summary>
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        /// <summary>
        /// Wraps the one index in a single-item list so the list-taking helper builds the command;
        /// classes that also expose the list overload forward that list as is.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        /// <summary>
        /// The date range is passed separately from the where, sort and group lists, which keep
        /// that order; aColumns is a params array and may be empty.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// Takes the same list arguments as the full select, but with no date range.
        /// </summary>
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// The online ids go as name/value pairs alongside aUuid: ID for the row itself, then
        /// PlanID and GroupID for its parents.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        /// <summary>
        /// Takes only the uuid; no column values are passed, unlike the upload add.
        /// </summary>
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
    }

    public partial class DGroup
    {
        /// <summary>
        /// Group rows get the same date-ranged full select as their child tables.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// A group's upload add carries ID and PlanID only; no GroupID pair is passed for a group.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        /// <summary>
        /// Hands the command and the JW_Group model to SetModel; groups have no column-limited
        /// overload.
        /// </summary>
        public void SetParameter(DbCommand aComm, JW_Group aModel) => SetModel(aComm, aModel);
        /// <summary> After the group's upload: its rows of every kind take the group's online id. </summary>
        public DbCommand GetUploadUpdateChildIDCommand(DbConnection aConn, long aUuid, long aID) => Command(aConn, string.Concat(Children.Select(t => "UPDATE " + t + " SET GroupID=@ID WHERE GroupUUID=@UUID;")), "ID", aID, "UUID", aUuid);

        internal static readonly string[] Children = { JW_Keyword.TableName, JW_Idea.TableName, JW_Android.TableName, JW_Ios.TableName, JW_Phone.TableName, JW_Highlight.TableName, JW_Sublink.TableName, JW_SeniorAndroid.TableName, JW_SeniorAndroidMulti.TableName, JW_SeniorBanner.TableName, JW_SeniorBooking.TableName, JW_SeniorBooth.TableName, JW_SeniorCss.TableName, JW_SeniorDetail.TableName, JW_SeniorGolden.TableName, JW_SeniorHunter.TableName, JW_SeniorImgLink.TableName, JW_SeniorIos.TableName, JW_SeniorIosMulti.TableName };
    }

    public partial class DSeniorAndroid
    {
        /// <summary>
        /// Returns null instead of a command, so a caller must test the result before executing it.
        /// The same holds for the repeat check below, for both checks of DSeniorBooking and
        /// DSeniorCss, and for DSeniorImgLink's repeat check.
        /// </summary>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// Every index in aIndexs goes into one default-tag command.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// Passes the date range first, then the where, sort and group lists and the columns, as on
        /// the other tables.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// Same ID, PlanID, GroupID pair order as every child table's upload add.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        /// <summary>
        /// The second overload also passes aColumns on to SetModel. A call with no column names
        /// binds to this first overload, because C# prefers the normal form over the params
        /// expanded form.
        /// </summary>
        public void SetParameter(DbCommand aComm, JW_SeniorAndroid aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorAndroid aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorAndroidMulti
    {
        /// <summary>
        /// Maps its arguments as DAndroid's copy does: aUUID moves ahead of the four parent pairs.
        /// </summary>
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        /// <summary>
        /// Offers both default-tag overloads; the single index becomes a one-item list.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        /// <summary>
        /// Unlike the other builders here, the insert passes the verb "INSERT" and the column list
        /// that ColumnsOf returns for the JW_SeniorAndroidMulti type, so the insert's columns
        /// follow whatever that call yields.
        /// </summary>
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(JW_SeniorAndroidMulti)));
        /// <summary>
        /// Restores rows either by a SqlWhere list or by one uuid.
        /// </summary>
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        /// <summary>
        /// A plain select with no date range; the where, sort and group lists pass straight
        /// through.
        /// </summary>
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// The two update overloads are told apart by their second argument, a SqlWhere list or a
        /// uuid, and both take the column names to write.
        /// </summary>
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        /// <summary>
        /// Same upload-add pairs as the other senior tables.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        /// <summary>
        /// Binds the whole model or, in the second overload, the model with aColumns.
        /// </summary>
        public void SetParameter(DbCommand aComm, JW_SeniorAndroidMulti aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorAndroidMulti aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorBanner
    {
        /// <summary>
        /// Both default-tag overloads lead to the same list helper.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// The upload add passes ID, PlanID and GroupID as name/value pairs.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorBanner aModel) => SetModel(aComm, aModel);
    }

    public partial class DSeniorBooking
    {
        /// <summary>
        /// Returns null, as DSeniorAndroid's checks do.
        /// </summary>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// The parent ids follow the row's own ID in the pair list.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        /// <summary>
        /// Binds the model with and without a column list, as in DSeniorAndroid.
        /// </summary>
        public void SetParameter(DbCommand aComm, JW_SeniorBooking aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorBooking aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorBooth
    {
        /// <summary>
        /// The list overload forwards aIndexs as given; the next one wraps a single index.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        /// <summary>
        /// Passes the usual three id pairs after aUuid.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorBooth aModel) => SetModel(aComm, aModel);
    }

    public partial class DSeniorCss
    {
        /// <summary>
        /// Returns null like the other validation builders, so callers must check before running
        /// it.
        /// </summary>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// Copies with the four parent pairs in PlanUUID, PlanID, GroupUUID, GroupID order, aUUID
        /// going second to the helper.
        /// </summary>
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// Exposes both the date-ranged full select and the union select for this table.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// The ID pair comes first, then the parent ids.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorCss aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorCss aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorDetail
    {
        /// <summary>
        /// Like DSeniorAndroidMulti and DSeniorGolden, this class also gets restore, select and
        /// update builders.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// Updates the named columns on the rows picked by the where list; the uuid overload below
        /// picks by uuid instead.
        /// </summary>
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        /// <summary>
        /// Passes the same pair order as the other senior upload adds.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorDetail aModel) => SetModel(aComm, aModel);
    }

    public partial class DSeniorGolden
    {
        /// <summary>
        /// The default-tag overloads take a list or a single index.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        /// <summary>
        /// The upload add carries ID, PlanID and GroupID.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorGolden aModel) => SetModel(aComm, aModel);
    }

    public partial class DSeniorImgLink
    {
        /// <summary>
        /// The re-add takes the same argument order as the copy builders: aSUUID, the parent ids,
        /// then aUUID, which the helper receives right after aSUUID and before the parent pairs.
        /// </summary>
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        /// <summary>
        /// Returns null instead of a command, like the other validation builders.
        /// </summary>
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID) => null;
        /// <summary>
        /// Passes ID, then PlanID and GroupID, each name followed by its value.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorImgLink aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, JW_SeniorImgLink aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }

    public partial class DSeniorIos
    {
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        /// <summary>
        /// Full and union selects, built from the same list arguments as on the other senior
        /// tables.
        /// </summary>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// The upload add follows the standard three-pair order.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
    }

    public partial class DSeniorIosMulti
    {
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs) => DefaultTagCommand(aConn, aIndexs);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        /// <summary>
        /// Same ID, PlanID, GroupID pairs as the other senior tables.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
        public void SetParameter(DbCommand aComm, JW_SeniorIosMulti aModel) => SetModel(aComm, aModel);
    }

    public partial class DSublink
    {
        /// <summary>
        /// Same argument mapping as DAndroid's copy: aUUID moves to second place, before the parent
        /// pairs.
        /// </summary>
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID, "PlanUUID", aPlanUUID, "PlanID", aPlanID, "GroupUUID", aGroupUUID, "GroupID", aGroupID);
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex) => DefaultTagCommand(aConn, new List<long> { aIndex });
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => FullCommand(aConn, aStartDate, aEndDate, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => UnionCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        /// <summary>
        /// Passes ID, then PlanID and GroupID, each as name then value.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID) => UploadAddCommand(aConn, aUuid, "ID", aID, "PlanID", aPlanID, "GroupID", aGroupID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
    }
}
