/*
 * Turns a grid selection into a background delete or re-add task for one of many record kinds,
 * with one launcher and one worker per kind and mode. A launcher records a tracking click, asks
 * CommandManager for a TaskCommand bound to its worker and, if one comes back, opens a
 * TaskProgressBar with an object array of arguments. The worker checks for cancellation, unpacks
 * that array by position, calls the matching business class, refreshes the center view and tree
 * through MainManager, and reports through task.Complate. One keyword launcher deletes by filter
 * conditions instead of uuids and refreshes the keyword view with conditions the business call
 * returns.
 */
using CsvHelper.Configuration;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.Setting;
using Editor.Domain.SQL.Model;
using Privonex;
using Privonex.Tracking.model;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Editor.Application.Command
{
    /// <summary>
    /// Every member is static and the class has no fields, so it keeps no state between calls;
    /// launchers and workers communicate only through the argument array handed to the progress
    /// bar. Each record kind has a delete launcher, a re-add launcher and one worker for each, and
    /// all of them follow the same four steps.
    /// </summary>
    public class DeleteCommand
    {
        /// <summary>
        /// Records a delete click for the given data type under the multi-mode module. Every delete
        /// launcher calls it first, before any task exists, so the click is counted even when
        /// CommandManager returns no task.
        /// </summary>
        public static void TrackingDelete(EDataType eDataType)
        {
            // The label joins the enum's integer value and its attached binder data with a colon;
            // for a type whose value is 3 and whose binder data is X, the label reads "3:X".
            Privonex.Tracking.TrackingManager.Click(EModuleCode._New_MultiMode,
                (long)EMultiExecCadF.multiMode_Delete,
                $"{(int)eDataType}:{eDataType.GetAttachBinderData()}");
        }

        /// <summary>
        /// Same shape as TrackingDelete but records the re-add event code, so the two modes of one
        /// data type are logged as separate click events carrying the same label.
        /// </summary>
        public static void TrackingDeleteReAdd(EDataType eDataType)
        {
            // Only the event code differs from TrackingDelete; the module and the label format are
            // identical, so the label alone does not tell delete and re-add apart.
            Privonex.Tracking.TrackingManager.Click(EModuleCode._New_MultiMode,
                (long)EMultiExecCadF.multiMode_Delete_ReAdd,
                $"{(int)eDataType}:{eDataType.GetAttachBinderData()}");
        }
        #region 删除

        /// <summary>
        /// Entry point for deleting the selected ad rows. It returns nothing, so a caller learns
        /// the outcome only through the task's completion report; the uuid list is passed on
        /// without any check for null or empty.
        /// </summary>
        internal static void DeleteAd(DBKey DbKey, List<long> aSelectUuids)
        {
            // The tracked type is EDataType.Plan while the worker calls BPlan, so the tracking
            // argument and the business class must be changed together if this launcher is pointed
            // at another kind.
            TrackingDelete(EDataType.Plan);
            // CreateCommand receives the key, the task title, the worker delegate, the GridData
            // task type and a flag; the worker is bound by delegate, so its signature must stay
            // (TaskCommand, object[]).
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除ad", DeleteAdAction, ETaskType.GridData, true);

            // A null task means CommandManager declined to create one; the launcher then ends
            // silently with no dialog and no worker run, although the tracking click is already
            // recorded.
            if (task != null)
            {
                // The progress bar is bound to this task; its three flags are the same in every
                // launcher of this class.
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // The array order, key first and uuid list second, is the contract with
                // DeleteAdAction, which reads Parame[0] and Parame[1]; swapping the two would make
                // both as-casts in the worker yield null.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for DeleteAd: runs the plan delete for the unpacked key and uuids, refreshes the
        /// views, then completes the task with true, false or null as its first argument.
        /// </summary>
        static void DeleteAdAction(TaskCommand task, object[] Parame)
        {
            // The unpacking casts, the business call and the view refresh all sit inside the try,
            // so any exception ends in a logged completion instead of escaping the worker.
            try
            {
                // Cancellation is checked once, before any data is touched; once BPlan.Delete has
                // started, this method does not look at IsCancel again.
                if (task.IsCancel)
                {
                    // A cancelled task completes with null as its result and returns at once, so
                    // neither the delete nor the view refresh runs.
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                // The as-casts return null instead of throwing when a slot holds another type; a
                // null key or list goes straight on to BPlan.Delete, since nothing here checks for
                // it.
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BPlan.Delete receives the task itself along with the key and the selected uuids,
                // and the bool it returns is the only thing that decides which completion is sent.
                bool isFlagDeleteAd = BPlan.Delete(task, DbKey, aSelectUuids);
                // The center view and the tree are refreshed whether the delete returned true or
                // false, and before the task is completed; they are skipped only on cancellation
                // or when an exception is thrown first.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteAd)
                {
                    task.Complate(true, null, "删除ad完成", 0);
                }
                else
                {
                    task.Complate(false, null, "", 0);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged first; the task then completes with null, the same first
                // argument as cancellation, but with the failure message rather than the cancel
                // message.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "删除ad失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the re-add of selected ad rows; it matches DeleteAd step for step except
        /// for the tracking event, the task title and the worker it binds.
        /// </summary>
        internal static void DeleteReAddAd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the re-add event for EDataType.Plan, so this action is counted separately
            // from an ordinary ad delete.
            TrackingDeleteReAdd(EDataType.Plan);
            // The worker bound here is DeleteReAddAdAction; the title and the worker must belong
            // to the same mode, or a plain delete would run under a re-add label.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量ad", DeleteReAddAdAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot array shape as the delete launchers, so the re-add worker unpacks
                // it with the same indices.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the ad re-add; it differs from DeleteAdAction only in calling
        /// BPlan.DeleteReAdd and in the messages it passes to Complate.
        /// </summary>
        static void DeleteReAddAdAction(TaskCommand task, object[] Parame)
        {
            try
            {
                // Same early cancellation check as every worker here: once passed, the re-add runs
                // to completion or to an exception.
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                // A wrong element type in the array turns into a null here rather than an
                // exception, so the cast itself never lands in the catch.
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BPlan.DeleteReAdd gets the same task, key and uuid list a delete would; its bool
                // is the only result this worker reads.
                bool isFlagDeleteAd = BPlan.DeleteReAdd(task, DbKey, aSelectUuids);
                // Refreshing after the business call but before completion means the views are
                // reloaded regardless of whether the re-add reported success.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteAd)
                {
                    task.Complate(true, null, "补量ad完成", 0);
                }
                else
                {
                    // Unlike the ad delete worker, a false result here is completed with a failure
                    // message rather than an empty one.
                    task.Complate(false, null, "补量ad失败", 0);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the casts, from BPlan.DeleteReAdd or from the refresh all arrive
                // here and complete the task with null.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "补量ad失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected groups. For example, selecting groups with uuids 5 and
        /// 9 produces the array { DbKey, [5, 9] }, which DeleteGroupAction later hands unchanged to
        /// BGroup.Delete.
        /// </summary>
        internal static void DeleteGroup(DBKey DbKey, List<long> aSelectUuids)
        {
            // Tracking happens before task creation, so a click is recorded even if no group task
            // is ever created.
            TrackingDelete(EDataType.Group);
            // Binds DeleteGroupAction under the GridData task type; the same task type is used for
            // every kind in this class.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除组", DeleteGroupAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // The two array slots must stay in this order, because DeleteGroupAction reads the
                // key from index 0 and the uuids from index 1.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for group deletion: the same cancel check, unpack, business call, refresh and
        /// completion sequence as the ad worker, with BGroup as the business class.
        /// </summary>
        static void DeleteGroupAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                // Reading Parame[1] assumes the array has at least two slots; a shorter array
                // throws IndexOutOfRangeException, which the catch turns into a failed completion.
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BGroup.Delete decides the outcome; this method neither filters nor counts the
                // uuids before passing them on.
                bool isFlagDeleteGroup = BGroup.Delete(task, DbKey, aSelectUuids);
                // The view refresh depends only on the key, not on which rows were removed, so the
                // same two refresh calls serve every uuid-based worker.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteGroup)
                {
                    task.Complate(true, null, "删除组完成", 0);
                }
                else
                {
                    // A false return from BGroup.Delete completes with false, which keeps it apart
                    // from the null used for cancellation and exceptions.
                    task.Complate(false, null, "删除组失败", 0);
                }
            }
            catch (Exception ex)
            {
                // Logging comes before completion, so the error is recorded even if Complate
                // itself were to throw.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "删除组失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the group re-add; only the tracking event, the title and the bound
        /// worker differ from DeleteGroup.
        /// </summary>
        internal static void DeleteGroupReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.Group, so group deletes and group re-adds are counted
            // as separate events.
            TrackingDeleteReAdd(EDataType.Group);
            // DeleteGroupReAddAction is the worker that will receive the argument array below.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量组", DeleteGroupReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same key-then-uuids layout as every uuid-based launcher in this class.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the group re-add; it calls BGroup.DeleteReAdd and otherwise mirrors
        /// DeleteGroupAction.
        /// </summary>
        static void DeleteGroupReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The whole re-add is delegated to BGroup.DeleteReAdd with the task, key and
                // uuids; this method only interprets the bool it returns.
                bool isFlagDeleteGroup = BGroup.DeleteReAdd(task, DbKey, aSelectUuids);
                // Refresh runs for both true and false results, before Complate.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteGroup)
                {
                    task.Complate(true, null, "补量组完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量组失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // A thrown exception and a cancellation both complete with null; only the message
                // passed here tells them apart.
                task.Complate(null, null, "补量组失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected ideas by uuid; DeleteIdeaAction receives the key and
        /// uuid list through the dialog's argument array.
        /// </summary>
        internal static void DeleteIdea(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.Idea before the task is created.
            TrackingDelete(EDataType.Idea);
            // Binds DeleteIdeaAction; if CreateCommand yields null, nothing further happens.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除创意", DeleteIdeaAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // The array is built inline at this call, so nothing else holds a reference to the
                // argument slots.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for idea deletion, calling BIdea.Delete between the cancel check and the view
        /// refresh.
        /// </summary>
        static void DeleteIdeaAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BIdea.Delete's bool drives the completion; any exception from it skips the
                // refresh and goes to the catch.
                bool isFlagDeleteIdea = BIdea.Delete(task, DbKey, aSelectUuids);
                // Refresh precedes completion, so when a true result is reported the views have
                // already been reloaded.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteIdea)
                {
                    task.Complate(true, null, "删除创意完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除创意失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null and the failure message.
                task.Complate(null, null, "删除创意失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the idea re-add; it follows the same null-task rule as every launcher
        /// here.
        /// </summary>
        internal static void DeleteIdeaReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.Idea.
            TrackingDeleteReAdd(EDataType.Idea);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量创意", DeleteIdeaReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Uses the same array layout as DeleteIdea, so both workers read the same indices.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the idea re-add via BIdea.DeleteReAdd.
        /// </summary>
        static void DeleteIdeaReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the bool result from BIdea.DeleteReAdd is read; the task object is passed
                // in as well.
                bool isFlagDeleteIdea = BIdea.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteIdea)
                {
                    task.Complate(true, null, "补量创意完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量创意失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exceptions end here with a null completion, matching the result passed on
                // cancellation.
                task.Complate(null, null, "补量创意失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected keywords by uuid; the filter-based keyword delete
        /// further below is a separate launcher with a different argument array.
        /// </summary>
        internal static void DeleteKeyword(DBKey DbKey, List<long> aSelectUuids)
        {
            // The same tracking call as FilterDeleteKeyword, so the tracked event does not show
            // whether keywords were deleted by selection or by filter.
            TrackingDelete(EDataType.Keyword);
            // Binds DeleteKeywordAction, which expects the two-slot uuid array, not the five-slot
            // filter array.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除关键词", DeleteKeywordAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Two slots only: the key and the uuid list.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for uuid-based keyword deletion; it refreshes the general center view, unlike the
        /// filter worker, which refreshes the keyword view with conditions.
        /// </summary>
        static void DeleteKeywordAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BKeyword.Delete receives the task, key and uuids and reports success as a bool.
                bool isFlagDeleteKeyword = BKeyword.Delete(task, DbKey, aSelectUuids);
                // ToDisplayCenter is called with the key alone here; the filter path instead
                // passes the conditions returned by its business call.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteKeyword)
                {
                    task.Complate(true, null, "删除关键词完成", 0);
                }
                else
                {
                    // False completes with false and the failure message; the refresh above has
                    // already run by then.
                    task.Complate(false, null, "删除关键词失败", 0);
                }
            }
            catch (Exception ex)
            {
                // The catch logs the exception and completes with null.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "删除关键词失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting keywords chosen by the current grid filter and selection
        /// conditions rather than by uuid. It packs five arguments, including the repeat-keyword
        /// mode and its settings, for FilterDeleteKeywordAction.
        /// </summary>
        internal static void FilterDeleteKeyword(DBKey DbKey, GridReportFilter filter, List<SqlWhere> aSelectWhere, EDelRepeatKeywordType eDelRepeatKeywordType, DelRepeatKeywordSetting delRepeatKeywordSetting)
        {
            // Tracked as an ordinary keyword delete, identical to DeleteKeyword's tracking call.
            TrackingDelete(EDataType.Keyword);
            // Binds FilterDeleteKeywordAction with the same task type and flag as the uuid-based
            // launchers.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除当前", FilterDeleteKeywordAction, ETaskType.GridData, true);

            // No task means no dialog and no worker, as in every launcher here.
            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Slot order is key, grid filter, selection conditions, repeat-keyword type,
                // settings; the enum is boxed into the array, and the worker unboxes it from index
                // 3.
                cedit.ShowDialog(new object[] { DbKey, filter, aSelectWhere, eDelRepeatKeywordType, delRepeatKeywordSetting });
            }
        }

        /// <summary>
        /// Worker for filter-based keyword deletion. It passes all five unpacked arguments to
        /// BKeyword.DelKeywordByFilter, takes back a result object plus the conditions for the rows
        /// touched, refreshes the keyword view with those conditions, and runs a result check after
        /// a successful completion.
        /// </summary>
        static void FilterDeleteKeywordAction(TaskCommand task, object[] Parame)
        {
            try
            {
                // Same single cancellation check, before any argument is read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                // Positions must match the array built in FilterDeleteKeyword; a mismatch turns
                // into nulls from the as-casts.
                DBKey DbKey = Parame[0] as DBKey;
                // A null filter is passed on as is; nothing here checks it.
                GridReportFilter filter = Parame[1] as GridReportFilter;
                // The selection conditions are passed to the business call unchanged.
                List<SqlWhere> aSelectWhere = Parame[2] as List<SqlWhere>;
                // Casting with as to a nullable enum gives the boxed value when slot 3 holds the
                // enum, and null otherwise.
                EDelRepeatKeywordType? eDelRepeatKeywordType = Parame[3] as EDelRepeatKeywordType?;
                // A null settings object is passed through unchecked, like the other reference
                // arguments.
                DelRepeatKeywordSetting delRepeatKeywordSetting = Parame[4] as DelRepeatKeywordSetting;

                // Starts as an empty list so the ref argument is non-null going in;
                // DelKeywordByFilter may replace it, and the null check below relies on that.
                List<SqlWhere> KeywordWhere = new List<SqlWhere>();
                // The .Value read throws InvalidOperationException when the enum slot was null,
                // and the catch turns that into a failed completion. The ref list comes back
                // holding the conditions later used to refresh the keyword view.
                AdvEditResult KeywordResult = BKeyword.DelKeywordByFilter(task, DbKey, filter, aSelectWhere, eDelRepeatKeywordType.Value, delRepeatKeywordSetting, ref KeywordWhere);

                // A null list after the call is taken as a stop: the task completes with false and
                // returns before any view refresh or result check.
                if (KeywordWhere == null)
                {
                    // This early stop passes an empty message, unlike the false branch further
                    // down.
                    task.Complate(false, null, "", 0);
                    return;
                }
                // Refreshes the keyword view with the returned conditions instead of calling
                // ToDisplayCenter with only the key.
                MainManager.ToDisplayKeywordCenter(DbKey, KeywordWhere);
                // The tree is refreshed by key, as in every other worker.
                MainManager.ToDisplayTree(DbKey);

                // Reading Result assumes a non-null result object; a null one throws here and ends
                // in the catch, after the views have already been refreshed.
                if (KeywordResult.Result)
                {
                    // Completion is reported before the result check runs.
                    task.Complate(true, null, "删除当前完成", 0);
                    // CheckManager.AdvEditResultCheck runs only on success and only after
                    // Complate, so it sees the same result object the business call returned.
                    CheckManager.AdvEditResultCheck(KeywordResult);
                }
                else
                {
                    // On a false result the check above is skipped entirely.
                    task.Complate(false, null, "删除当前失败", 0);
                }
            }
            catch (Exception ex)
            {
                // Casting, unboxing and null-result errors all arrive here and complete with null.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "删除当前失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the keyword re-add by uuid; there is no filter-based re-add in this
        /// class.
        /// </summary>
        internal static void DeleteKeywordReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.Keyword.
            TrackingDeleteReAdd(EDataType.Keyword);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量关键词", DeleteKeywordReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Two-slot array, as read by DeleteKeywordReAddAction.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the keyword re-add via BKeyword.DeleteReAdd.
        /// </summary>
        static void DeleteKeywordReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The task is passed into BKeyword.DeleteReAdd along with the key and uuids; only
                // the bool comes back.
                bool isFlagDeleteKeyword = BKeyword.DeleteReAdd(task, DbKey, aSelectUuids);
                // This re-add worker refreshes with ToDisplayCenter, not the keyword-specific
                // refresh used by the filter path.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteKeyword)
                {
                    task.Complate(true, null, "补量关键词完成", 0);
                }
                else
                {
                    // False completes with false and the re-add failure message.
                    task.Complate(false, null, "补量关键词失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "补量关键词失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected Android rows by uuid.
        /// </summary>
        internal static void DeleteAndroid(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.Android.
            TrackingDelete(EDataType.Android);
            // Binds DeleteAndroidAction; the delegate and the title must stay paired.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除安卓", DeleteAndroidAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids, as DeleteAndroidAction expects.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for Android deletion via BAndroid.Delete, following the shared cancel, unpack,
        /// call, refresh and complete order.
        /// </summary>
        static void DeleteAndroidAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // An empty uuid list is forwarded as is; whether that counts as success is decided
                // by BAndroid.Delete.
                bool isFlagDeleteAndroid = BAndroid.Delete(task, DbKey, aSelectUuids);
                // Refreshed whatever the result, ahead of completion.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteAndroid)
                {
                    task.Complate(true, null, "删除安卓完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除安卓失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then a null completion with the failure message.
                task.Complate(null, null, "删除安卓失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the Android re-add.
        /// </summary>
        internal static void DeleteAndroidReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.Android.
            TrackingDeleteReAdd(EDataType.Android);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量安卓", DeleteAndroidReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot layout as DeleteAndroid.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the Android re-add via BAndroid.DeleteReAdd.
        /// </summary>
        static void DeleteAndroidReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BAndroid.DeleteReAdd picks between the true and false completions.
                bool isFlagDeleteAndroid = BAndroid.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteAndroid)
                {
                    task.Complate(true, null, "补量安卓完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量安卓失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exceptions end in a null completion after logging.
                task.Complate(null, null, "补量安卓失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected iOS rows; the tracked enum member is spelled IOS while
        /// the business class is BIos.
        /// </summary>
        internal static void DeleteIos(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.IOS.
            TrackingDelete(EDataType.IOS);
            // Binds DeleteIosAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除ios", DeleteIosAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key and uuids in the order DeleteIosAction reads them.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for iOS deletion via BIos.Delete.
        /// </summary>
        static void DeleteIosAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BIos.Delete receives the task, key and uuids; the result is a bool.
                bool isFlagDeleteIos = BIos.Delete(task, DbKey, aSelectUuids);
                // The refresh is not conditioned on the result.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteIos)
                {
                    task.Complate(true, null, "删除ios完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除ios失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Null completion with the failure message after logging.
                task.Complate(null, null, "删除ios失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the iOS re-add.
        /// </summary>
        internal static void DeleteIosReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.IOS.
            TrackingDeleteReAdd(EDataType.IOS);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量ios", DeleteIosReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same argument layout as the delete launcher.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the iOS re-add via BIos.DeleteReAdd.
        /// </summary>
        static void DeleteIosReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the returned bool is used to choose the completion.
                bool isFlagDeleteIos = BIos.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteIos)
                {
                    task.Complate(true, null, "补量ios完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量ios失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path: log, then complete with null.
                task.Complate(null, null, "补量ios失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected phone rows by uuid.
        /// </summary>
        internal static void DeletePhone(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.Phone.
            TrackingDelete(EDataType.Phone);
            // Binds DeletePhoneAction under the GridData task type.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除电话", DeletePhoneAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Two slots: key, then uuid list.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for phone deletion via BPhone.Delete.
        /// </summary>
        static void DeletePhoneAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The task, key and uuids go to BPhone.Delete; this method adds no checks of its
                // own.
                bool isFlagDeletePhone = BPhone.Delete(task, DbKey, aSelectUuids);
                // Views reload after the call whatever its result.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeletePhone)
                {
                    task.Complate(true, null, "删除电话完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除电话失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除电话失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the phone re-add.
        /// </summary>
        internal static void DeletePhoneReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.Phone.
            TrackingDeleteReAdd(EDataType.Phone);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量电话", DeletePhoneReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same layout as DeletePhone.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the phone re-add via BPhone.DeleteReAdd.
        /// </summary>
        static void DeletePhoneReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BPhone.DeleteReAdd decides the completion.
                bool isFlagDeletePhone = BPhone.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeletePhone)
                {
                    task.Complate(true, null, "补量电话完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量电话失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // A null completion marks the exception path.
                task.Complate(null, null, "补量电话失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected sublink rows by uuid.
        /// </summary>
        internal static void DeleteSublink(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.Sublink.
            TrackingDelete(EDataType.Sublink);
            // Binds DeleteSublinkAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除子链", DeleteSublinkAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for sublink deletion via BSublink.Delete.
        /// </summary>
        static void DeleteSublinkAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the bool return value of BSublink.Delete is consulted.
                bool isFlagDeleteSublink = BSublink.Delete(task, DbKey, aSelectUuids);
                // The refresh precedes completion on both the true and false paths.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSublink)
                {
                    task.Complate(true, null, "删除子链完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除子链失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then a null completion.
                task.Complate(null, null, "删除子链失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the sublink re-add.
        /// </summary>
        internal static void DeleteSublinkReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.Sublink.
            TrackingDeleteReAdd(EDataType.Sublink);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量子链", DeleteSublinkReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot array.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the sublink re-add via BSublink.DeleteReAdd.
        /// </summary>
        static void DeleteSublinkReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BSublink.DeleteReAdd chooses the completion.
                bool isFlagDeleteSublink = BSublink.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSublink)
                {
                    task.Complate(true, null, "补量子链完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量子链失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量子链失败", 0);
            }

        }

        /// <summary>
        /// Launches a delete of the selected HighLight rows by uuid. The tracked type is
        /// EDataType.Highlight, while the worker calls BHighlight.
        /// </summary>
        internal static void DeleteHighlight(DBKey DbKey, List<long> aSelectUuids)
        {
            // Tracking runs before the task exists, so it is recorded even when no task is
            // created.
            TrackingDelete(EDataType.Highlight);
            // Binds DeleteHighlightAction; the title passed here is the task label for this
            // operation.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除闪投词", DeleteHighlightAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key and uuid list, in the order the worker reads them.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for deletion via BHighlight.Delete, following the shared pattern.
        /// </summary>
        static void DeleteHighlightAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BHighlight.Delete returns the bool that selects the completion.
                bool isFlagDeleteHighlight = BHighlight.Delete(task, DbKey, aSelectUuids);
                // Reload happens for both results.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteHighlight)
                {
                    task.Complate(true, null, "删除闪投词完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除闪投词失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除闪投词失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the re-add of the same kind as DeleteHighlight.
        /// </summary>
        internal static void DeleteHighlightReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.Highlight.
            TrackingDeleteReAdd(EDataType.Highlight);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量闪投词", DeleteHighlightReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same argument layout as DeleteHighlight.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the re-add via BHighlight.DeleteReAdd.
        /// </summary>
        static void DeleteHighlightReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the bool from BHighlight.DeleteReAdd is used.
                bool isFlagDeleteHighlight = BHighlight.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteHighlight)
                {
                    task.Complate(true, null, "补量闪投词完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量闪投词失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量闪投词失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorCss rows; this and the Senior launchers after it
        /// follow exactly the same pattern as the earlier kinds.
        /// </summary>
        internal static void DeleteSeniorCss(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorCss.
            TrackingDelete(EDataType.SeniorCss);
            // Binds DeleteSeniorCssAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义图", DeleteSeniorCssAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorCss deletion via BSeniorCss.Delete.
        /// </summary>
        static void DeleteSeniorCssAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BSeniorCss.Delete receives the task, key and uuid list.
                bool isFlagDeleteSeniorCss = BSeniorCss.Delete(task, DbKey, aSelectUuids);
                // Refreshed regardless of the result, before completion.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorCss)
                {
                    task.Complate(true, null, "删除自定义图完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义图失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义图失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorCss re-add.
        /// </summary>
        internal static void DeleteSeniorCssReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorCss.
            TrackingDeleteReAdd(EDataType.SeniorCss);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义图", DeleteSeniorCssReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot layout.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorCss re-add via BSeniorCss.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorCssReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The returned bool decides between the true and false completions.
                bool isFlagDeleteSeniorCss = BSeniorCss.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorCss)
                {
                    task.Complate(true, null, "补量自定义图完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义图失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义图失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorAndroid rows; its multi variant further below
        /// uses a separate business class, BSeniorAndroidMulti.
        /// </summary>
        internal static void DeleteSeniorAndroid(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorAndroid.
            TrackingDelete(EDataType.SeniorAndroid);
            // Binds DeleteSeniorAndroidAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义安卓", DeleteSeniorAndroidAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorAndroid deletion via BSeniorAndroid.Delete.
        /// </summary>
        static void DeleteSeniorAndroidAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only BSeniorAndroid.Delete's bool is read.
                bool isFlagDeleteSeniorAndroid = BSeniorAndroid.Delete(task, DbKey, aSelectUuids);
                // The views reload before the task completes.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorAndroid)
                {
                    task.Complate(true, null, "删除自定义安卓完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义安卓失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义安卓失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorAndroid re-add.
        /// </summary>
        internal static void DeleteSeniorAndroidReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorAndroid.
            TrackingDeleteReAdd(EDataType.SeniorAndroid);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义安卓", DeleteSeniorAndroidReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot layout.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorAndroid re-add via BSeniorAndroid.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorAndroidReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool chooses the completion; the task object goes into the call as well.
                bool isFlagDeleteSeniorAndroid = BSeniorAndroid.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorAndroid)
                {
                    task.Complate(true, null, "补量自定义安卓完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义安卓失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义安卓失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorImgLink rows.
        /// </summary>
        internal static void DeleteSeniorImgLink(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorImgLink.
            TrackingDelete(EDataType.SeniorImgLink);
            // Binds DeleteSeniorImgLinkAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义图片链", DeleteSeniorImgLinkAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorImgLink deletion via BSeniorImgLink.Delete.
        /// </summary>
        static void DeleteSeniorImgLinkAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BSeniorImgLink.Delete's bool selects the completion.
                bool isFlagDeleteSeniorImgLink = BSeniorImgLink.Delete(task, DbKey, aSelectUuids);
                // Reload runs for both results.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorImgLink)
                {
                    task.Complate(true, null, "删除自定义图片链完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义图片链失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义图片链失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorImgLink re-add.
        /// </summary>
        internal static void DeleteSeniorImgLinkReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorImgLink.
            TrackingDeleteReAdd(EDataType.SeniorImgLink);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义图片链", DeleteSeniorImgLinkReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same array layout.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorImgLink re-add via BSeniorImgLink.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorImgLinkReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the returned bool is consulted.
                bool isFlagDeleteSeniorImgLink = BSeniorImgLink.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorImgLink)
                {
                    task.Complate(true, null, "补量自定义图片链完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义图片链失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义图片链失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorGolden rows.
        /// </summary>
        internal static void DeleteSeniorGolden(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorGolden.
            TrackingDelete(EDataType.SeniorGolden);
            // Binds DeleteSeniorGoldenAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义金色展现id", DeleteSeniorGoldenAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorGolden deletion via BSeniorGolden.Delete.
        /// </summary>
        static void DeleteSeniorGoldenAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BSeniorGolden.Delete decides the completion.
                bool isFlagDeleteSeniorGolden = BSeniorGolden.Delete(task, DbKey, aSelectUuids);
                // Refresh first, completion after.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorGolden)
                {
                    task.Complate(true, null, "删除自定义金色展现id完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义金色展现id失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义金色展现id失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorGolden re-add.
        /// </summary>
        internal static void DeleteSeniorGoldenReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorGolden.
            TrackingDeleteReAdd(EDataType.SeniorGolden);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义金色展现id", DeleteSeniorGoldenReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot array.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorGolden re-add via BSeniorGolden.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorGoldenReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the returned bool is used.
                bool isFlagDeleteSeniorGolden = BSeniorGolden.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorGolden)
                {
                    task.Complate(true, null, "补量自定义金色展现id完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义金色展现id失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义金色展现id失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorAndroidMulti rows, which have their own business
        /// class, BSeniorAndroidMulti, distinct from BSeniorAndroid.
        /// </summary>
        internal static void DeleteSeniorAndroidMulti(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorAndroidMulti.
            TrackingDelete(EDataType.SeniorAndroidMulti);
            // Binds DeleteSeniorAndroidMultiAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义安卓复合", DeleteSeniorAndroidMultiAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorAndroidMulti deletion via BSeniorAndroidMulti.Delete.
        /// </summary>
        static void DeleteSeniorAndroidMultiAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BSeniorAndroidMulti.Delete's bool picks the completion.
                bool isFlagDeleteSeniorAndroidMulti = BSeniorAndroidMulti.Delete(task, DbKey, aSelectUuids);
                // Reload runs regardless of the outcome.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorAndroidMulti)
                {
                    task.Complate(true, null, "删除自定义安卓复合完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义安卓复合失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义安卓复合失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorAndroidMulti re-add.
        /// </summary>
        internal static void DeleteSeniorAndroidMultiReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorAndroidMulti.
            TrackingDeleteReAdd(EDataType.SeniorAndroidMulti);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义安卓复合", DeleteSeniorAndroidMultiReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same array layout.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorAndroidMulti re-add via BSeniorAndroidMulti.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorAndroidMultiReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the bool result is read.
                bool isFlagDeleteSeniorAndroidMulti = BSeniorAndroidMulti.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorAndroidMulti)
                {
                    task.Complate(true, null, "补量自定义安卓复合完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义安卓复合失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义安卓复合失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorBooth rows.
        /// </summary>
        internal static void DeleteSeniorBooth(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorBooth.
            TrackingDelete(EDataType.SeniorBooth);
            // Binds DeleteSeniorBoothAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义摊位", DeleteSeniorBoothAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorBooth deletion via BSeniorBooth.Delete.
        /// </summary>
        static void DeleteSeniorBoothAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BSeniorBooth.Delete selects the completion.
                bool isFlagDeleteSeniorBooth = BSeniorBooth.Delete(task, DbKey, aSelectUuids);
                // Refresh precedes completion.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorBooth)
                {
                    task.Complate(true, null, "删除自定义摊位完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义摊位失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义摊位失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorBooth re-add.
        /// </summary>
        internal static void DeleteSeniorBoothReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorBooth.
            TrackingDeleteReAdd(EDataType.SeniorBooth);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义摊位", DeleteSeniorBoothReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot array.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorBooth re-add via BSeniorBooth.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorBoothReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the returned bool is used.
                bool isFlagDeleteSeniorBooth = BSeniorBooth.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorBooth)
                {
                    task.Complate(true, null, "补量自定义摊位完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义摊位失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义摊位失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorBanner rows.
        /// </summary>
        internal static void DeleteSeniorBanner(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorBanner.
            TrackingDelete(EDataType.SeniorBanner);
            // Binds DeleteSeniorBannerAction; the title and its messages are the ones used for
            // this kind throughout its worker.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义长尾词", DeleteSeniorBannerAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorBanner deletion via BSeniorBanner.Delete.
        /// </summary>
        static void DeleteSeniorBannerAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BSeniorBanner.Delete's bool chooses the completion.
                bool isFlagDeleteSeniorBanner = BSeniorBanner.Delete(task, DbKey, aSelectUuids);
                // Reload happens for both results.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorBanner)
                {
                    task.Complate(true, null, "删除自定义长尾词完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义长尾词失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义长尾词失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorBanner re-add.
        /// </summary>
        internal static void DeleteSeniorBannerReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorBanner.
            TrackingDeleteReAdd(EDataType.SeniorBanner);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义长尾词", DeleteSeniorBannerReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same array layout.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorBanner re-add via BSeniorBanner.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorBannerReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the bool result is consulted.
                bool isFlagDeleteSeniorBanner = BSeniorBanner.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorBanner)
                {
                    task.Complate(true, null, "补量自定义长尾词完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义长尾词失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义长尾词失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorBooking rows.
        /// </summary>
        internal static void DeleteSeniorBooking(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorBooking.
            TrackingDelete(EDataType.SeniorBooking);
            // Binds DeleteSeniorBookingAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义预约", DeleteSeniorBookingAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorBooking deletion via BSeniorBooking.Delete.
        /// </summary>
        static void DeleteSeniorBookingAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BSeniorBooking.Delete decides the completion.
                bool isFlagDeleteSeniorBooking = BSeniorBooking.Delete(task, DbKey, aSelectUuids);
                // Refreshed regardless of the result.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorBooking)
                {
                    task.Complate(true, null, "删除自定义预约完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义预约失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义预约失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorBooking re-add.
        /// </summary>
        internal static void DeleteSeniorBookingReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorBooking.
            TrackingDeleteReAdd(EDataType.SeniorBooking);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义预约", DeleteSeniorBookingReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot array.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorBooking re-add via BSeniorBooking.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorBookingReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the returned bool is used.
                bool isFlagDeleteSeniorBooking = BSeniorBooking.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorBooking)
                {
                    task.Complate(true, null, "补量自定义预约完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义预约失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义预约失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorDetail rows.
        /// </summary>
        internal static void DeleteSeniorDetail(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorDetail.
            TrackingDelete(EDataType.SeniorDetail);
            // Binds DeleteSeniorDetailAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义聊天详情", DeleteSeniorDetailAction, ETaskType.GridData, true);
            // No task, no dialog, as everywhere else in this class.
            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorDetail deletion via BSeniorDetail.Delete.
        /// </summary>
        static void DeleteSeniorDetailAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BSeniorDetail.Delete's bool picks the completion.
                bool isFlagDeleteSeniorDetail = BSeniorDetail.Delete(task, DbKey, aSelectUuids);
                // Reload runs before completion for both results.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorDetail)
                {
                    task.Complate(true, null, "删除自定义聊天详情完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义聊天详情失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义聊天详情失败", 0);
            }
        }

        /// <summary>
        /// Entry point for the SeniorDetail re-add.
        /// </summary>
        internal static void DeleteSeniorDetailReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorDetail.
            TrackingDeleteReAdd(EDataType.SeniorDetail);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义聊天详情", DeleteSeniorDetailReAddAction, ETaskType.GridData, true);
            // A null task ends the launcher with nothing shown.
            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same array layout.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorDetail re-add via BSeniorDetail.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorDetailReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the bool result is read.
                bool isFlagDeleteSeniorDetail = BSeniorDetail.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorDetail)
                {
                    task.Complate(true, null, "补量自定义聊天详情完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义聊天详情失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义聊天详情失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorIos rows; the SeniorIosMulti launchers below use
        /// the separate class BSeniorIosMulti.
        /// </summary>
        internal static void DeleteSeniorIos(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorIos.
            TrackingDelete(EDataType.SeniorIos);
            // Binds DeleteSeniorIosAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义ios", DeleteSeniorIosAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorIos deletion via BSeniorIos.Delete.
        /// </summary>
        static void DeleteSeniorIosAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BSeniorIos.Delete decides the completion.
                bool isFlagDeleteSeniorIos = BSeniorIos.Delete(task, DbKey, aSelectUuids);
                // Refresh precedes completion.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorIos)
                {
                    task.Complate(true, null, "删除自定义ios完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义ios失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义ios失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorIos re-add.
        /// </summary>
        internal static void DeleteSeniorIosReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorIos.
            TrackingDeleteReAdd(EDataType.SeniorIos);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义ios", DeleteSeniorIosReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot array.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorIos re-add via BSeniorIos.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorIosReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the returned bool is used.
                bool isFlagDeleteSeniorIos = BSeniorIos.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorIos)
                {
                    task.Complate(true, null, "补量自定义ios完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义ios失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义ios失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorIosMulti rows.
        /// </summary>
        internal static void DeleteSeniorIosMulti(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorIosMulti.
            TrackingDelete(EDataType.SeniorIosMulti);
            // Binds DeleteSeniorIosMultiAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义ios复合", DeleteSeniorIosMultiAction, ETaskType.GridData, true);
            // The null-task check guards both the dialog construction and the worker run.
            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorIosMulti deletion via BSeniorIosMulti.Delete.
        /// </summary>
        static void DeleteSeniorIosMultiAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // BSeniorIosMulti.Delete's bool chooses the completion.
                bool isFlagDeleteSeniorIosMulti = BSeniorIosMulti.Delete(task, DbKey, aSelectUuids);
                // Reload runs regardless of the outcome.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorIosMulti)
                {
                    task.Complate(true, null, "删除自定义ios复合完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义ios复合失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义ios复合失败", 0);
            }
        }

        /// <summary>
        /// Entry point for the SeniorIosMulti re-add.
        /// </summary>
        internal static void DeleteSeniorIosMultiReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorIosMulti.
            TrackingDeleteReAdd(EDataType.SeniorIosMulti);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义ios复合", DeleteSeniorIosMultiReAddAction, ETaskType.GridData, true);
            // A null task skips the dialog entirely.
            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same array layout.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorIosMulti re-add via BSeniorIosMulti.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorIosMultiReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the bool result is consulted.
                bool isFlagDeleteSeniorIosMulti = BSeniorIosMulti.DeleteReAdd(task, DbKey, aSelectUuids);
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorIosMulti)
                {
                    task.Complate(true, null, "补量自定义ios复合完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义ios复合失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path completes with null.
                task.Complate(null, null, "补量自定义ios复合失败", 0);
            }

        }

        /// <summary>
        /// Entry point for deleting selected SeniorHunter rows, the last kind handled in this
        /// class.
        /// </summary>
        internal static void DeleteSeniorHunter(DBKey DbKey, List<long> aSelectUuids)
        {
            // Records the delete click for EDataType.SeniorHunter.
            TrackingDelete(EDataType.SeniorHunter);
            // Binds DeleteSeniorHunterAction.
            TaskCommand task = CommandManager.CreateCommand(DbKey, "删除自定义猎手", DeleteSeniorHunterAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Key then uuids.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for SeniorHunter deletion via BSeniorHunter.Delete.
        /// </summary>
        static void DeleteSeniorHunterAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // The bool from BSeniorHunter.Delete decides the completion.
                bool isFlagDeleteSeniorHunter = BSeniorHunter.Delete(task, DbKey, aSelectUuids);

                // Refresh runs for both results, ahead of Complate.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorHunter)
                {
                    task.Complate(true, null, "删除自定义猎手完成", 0);
                }
                else
                {
                    task.Complate(false, null, "删除自定义猎手失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Logged, then completed with null.
                task.Complate(null, null, "删除自定义猎手失败", 0);
            }

        }

        /// <summary>
        /// Entry point for the SeniorHunter re-add.
        /// </summary>
        internal static void DeleteSeniorHunterReAdd(DBKey DbKey, List<long> aSelectUuids)
        {
            // Re-add tracking for EDataType.SeniorHunter.
            TrackingDeleteReAdd(EDataType.SeniorHunter);
            TaskCommand task = CommandManager.CreateCommand(DbKey, "补量自定义猎手", DeleteSeniorHunterReAddAction, ETaskType.GridData, true);

            if (task != null)
            {
                TaskProgressBar cedit = new TaskProgressBar(task, true, false, false);
                // Same two-slot array.
                cedit.ShowDialog(new object[] { DbKey, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for the SeniorHunter re-add via BSeniorHunter.DeleteReAdd.
        /// </summary>
        static void DeleteSeniorHunterReAddAction(TaskCommand task, object[] Parame)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "操作取消", 0);
                    return;
                }
                DBKey DbKey = Parame[0] as DBKey;
                List<long> aSelectUuids = Parame[1] as List<long>;

                // Only the returned bool is used to choose the completion.
                bool isFlagDeleteSeniorHunter = BSeniorHunter.DeleteReAdd(task, DbKey, aSelectUuids);

                // The views reload before the task completes, whether the re-add succeeded or not.
                MainManager.ToDisplayCenter(DbKey);
                MainManager.ToDisplayTree(DbKey);

                if (isFlagDeleteSeniorHunter)
                {
                    task.Complate(true, null, "补量自定义猎手完成", 0);
                }
                else
                {
                    task.Complate(false, null, "补量自定义猎手失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Exception path: log, then complete with null and the failure message.
                task.Complate(null, null, "补量自定义猎手失败", 0);
            }

        }
        #endregion
    }
}
