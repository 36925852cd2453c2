/*
 * Runs restore operations for the editor's data types and reports each one through a task progress
 * bar. Each data type has a launcher that records a tracking click, asks CommandManager to create
 * a SqliteOperator task bound to a private worker, and hands the task to a TaskProgressBar along
 * with the key and, for all types except Account, the selected uuids. The worker returns early on
 * cancellation, otherwise calls that type's Restore in the business layer, refreshes the center
 * display (and the tree too, for every type except Account), and ends the task with true, false or
 * null. The class keeps no state, so the only required order is that a launcher creates the task
 * before its worker runs.
 */
using System.Collections.Generic;
using System.Windows;
using Editor.Application.CustomControls;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Privonex.Tracking.model;
using Pro.Common;

namespace Editor.Application.Command
{
    /// <summary>
    /// Every member is static and the class declares no fields, so launchers are called without an
    /// instance and two restores started one after the other share nothing through this class.
    /// </summary>
    public class RestoreCommand
    {
        /// <summary>
        /// 埋点
        /// </summary>
        /// <param name="eDataType"></param>
        public static void TrackingRestore(EDataType eDataType)
        {
            // The tracking text is built by concatenating a fixed label with the type's
            // GetAttachBinderData() result, so Account yields a different string from Plan;
            // module, id 163, depth one and the empty trailing argument are the same for every
            // data type.
            Privonex.Tracking.TrackingManager.Click(EModuleCode.EditorBinder, 163, "编辑启动器-右键-恢复操作-选中数据类型为=" + eDataType.GetAttachBinderData(), Privonex.Tracking.EDepth.one, "");
        }
        
        #region Account

        /// <summary>
        /// Launcher for the Account restore; unlike every other launcher here it takes only a key
        /// and no selection list, because the Account worker restores by key alone.
        /// </summary>
        internal static void Restore(DBKey key)
        {
            // Tracking runs before the task is created, so the click is recorded even when
            // CreateCommand returns null or the user cancels before the worker checks IsCancel.
            TrackingRestore(EDataType.Account);
            // The string is the command identifier handed to CreateCommand and RestoreAccount is
            // the delegate the task will run with the dialog's arguments; the other launchers
            // follow the same shape with their own identifier and worker.
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreAccount", RestoreAccount,
                ETaskType.SqliteOperator,
                true);
            // A null task means no command was created, and the method returns without opening any
            // dialog, so the worker never runs and nothing is restored.
            if (task == null)
                return;
            // The fourth constructor argument is true here, while every other launcher in this
            // class passes false in that position.
            var proDialog = new TaskProgressBar(task, true, false, true);
            // Only the key is passed, so the worker's argument array is expected to carry the key
            // alone at index 0.
            proDialog.ShowDialog(key);
        }

        /// <summary>
        /// Worker for the Account restore; it always ends by calling task.Complate exactly once on
        /// each path, whether cancelled, successful, empty or failed.
        /// </summary>
        static void RestoreAccount(TaskCommand task, object[] arg)
        {
            try
            {
                // Cancellation is checked once, before any restore work; a cancel requested after
                // this point is not seen by this method.
                if (task.IsCancel)
                {
                    // A null first argument marks the task as interrupted, distinct from true
                    // (restored) and false (nothing restored).
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                // The as cast yields null instead of throwing if arg[0] is not a DBKey, and that
                // null is passed straight on to BAccount.Restore; an empty arg array instead
                // throws IndexOutOfRangeException, which the catch below turns into a failed task.
                var key = arg[0] as DBKey;

                var result = BAccount.Restore(task, key);

                // The center display is refreshed whether Restore returned true or false; the
                // Account path does not refresh the tree, unlike the list-based workers below.
                MainManager.ToDisplayCenter(key);

                // Restore's boolean chooses the outcome only after the display refresh, so a
                // refresh that throws skips both branches and the task is reported as failed even
                // though the restore call already returned.
                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from the cast, the restore or the refresh is logged and converted
                // to a null completion, so no exception leaves the worker.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Plan

        /// <summary>
        /// Plan launcher; this overload is told apart from the Account one only by the extra list
        /// parameter, and the list is forwarded as given, with no check here for null or empty.
        /// </summary>
        internal static void Restore(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.Plan);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestorePlan", ExecuteRestorePlan,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            // Fourth argument false, matching every non-Account launcher in this class.
            var proDialog = new TaskProgressBar(task, true, false, false);
            // Key and list are passed in this order, which is the order ExecuteRestorePlan reads
            // them back from arg[0] and arg[1].
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Example: for selected uuids [101, 102], arg[0] is the key and arg[1] is that list; if
        /// BPlan.Restore returns true, center and tree are refreshed and the task completes with
        /// true; if it returns false, both refreshes still run and the task completes with false.
        /// </summary>
        private static void ExecuteRestorePlan(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                // If arg has only one element, as the Account launcher supplies, this index throws
                // and the catch reports a failed task rather than restoring anything.
                var aSelectUuids = arg[1] as List<long>;

                // What counts as restored for an empty or null list is decided entirely inside
                // BPlan.Restore; this method only maps its boolean to a completion.
                var result = BPlan.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                // Tree refresh follows the center refresh, so a failure in ToDisplayCenter means
                // the tree is not refreshed either.
                MainManager.ToDisplayTree(key);

                // true completes with the done message, false with the no-data message; neither is
                // treated as an error.
                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                // Logging comes before completion so the exception is recorded even if Complate
                // itself throws.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Group

        /// <summary>
        /// Group launcher; same flow as Plan, with its own command identifier and tracking type.
        /// </summary>
        internal static void RestoreGroup(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.Group); 
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreGroup", ExecuteRestoreGroup,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            // Same dialog flags as the Plan launcher.
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Reads key and uuid list by position, so changing the order in RestoreGroup's ShowDialog
        /// call would make both casts yield null.
        /// </summary>
        private static void ExecuteRestoreGroup(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // BGroup.Restore receives the task itself, so it can consult or update the task
                // while restoring.
                var result = BGroup.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Idea

        /// <summary>
        /// Idea launcher; tracking, task creation and dialog follow the shared pattern with
        /// EDataType.Idea.
        /// </summary>
        internal static void RestoreIdea(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.Idea); 
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreIdea", ExecuteRestoreIdea,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for Idea; cancellation, restore, two display refreshes, then a completion of true
        /// or false, or null on cancel or exception.
        /// </summary>
        private static void ExecuteRestoreIdea(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // A null key or list from a failed cast is passed unchanged to BIdea.Restore.
                var result = BIdea.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Keyword

        /// <summary>
        /// Keyword launcher; a null task from CreateCommand ends it before any dialog is shown.
        /// </summary>
        internal static void RestoreKeyword(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.Keyword);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreKeyword", ExecuteRestoreKeyword,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for Keyword; the same three-valued completion as the other workers, so callers
        /// can tell cancel and failure (null) from an empty restore (false).
        /// </summary>
        private static void ExecuteRestoreKeyword(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // Restore runs only after the cancel check, and the display refreshes run after
                // Restore returns, regardless of its result.
                var result = BKeyword.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Android

        /// <summary>
        /// Android launcher, tracked as EDataType.Android.
        /// </summary>
        internal static void RestoreAndroid(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.Android);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreAndroid", ExecuteRestoreAndroid,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for Android; every path ends in exactly one Complate call.
        /// </summary>
        private static void ExecuteRestoreAndroid(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // If this call throws, neither display refresh runs and the catch completes the
                // task with null.
                var result = BAndroid.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Ios

        /// <summary>
        /// Ios launcher; note the tracking type is EDataType.IOS while the business class is BIos.
        /// </summary>
        internal static void RestoreIos(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.IOS);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreIos", ExecuteRestoreIos,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for Ios; reads the same positional arguments as the other list-based workers.
        /// </summary>
        private static void ExecuteRestoreIos(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // The result only selects which completion message is used; both refreshes happen
                // either way.
                var result = BIos.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Phone

        /// <summary>
        /// Phone launcher, following the shared pattern.
        /// </summary>
        internal static void RestorePhone(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.Phone);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestorePhone", ExecuteRestorePhone,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for Phone; a cancelled task returns before the key and list are read, so
        /// cancellation never touches the arguments.
        /// </summary>
        private static void ExecuteRestorePhone(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // BPhone.Restore gets the task, the key and the list in the same order used by
                // every list-based worker.
                var result = BPhone.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Sublink

        internal static void RestoreSublink(DBKey key, List<long> aSelectUuids)
        {
            // The event is tagged EDataType.Sublink, not a Sublink value. Usage counts for
            // this action appear under that type.
            TrackingRestore(EDataType.Sublink);
            // Command identifier and worker delegate for Sublink; a null task ends the launcher
            // here.
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSublink", ExecuteRestoreSublink,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for Sublink; same cancel check, restore, refresh and completion order as the Plan
        /// worker.
        /// </summary>
        private static void ExecuteRestoreSublink(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // On false the task still refreshes the display before reporting that nothing was
                // restored.
                var result = BSublink.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region Highlight

        /// <summary>
        /// Highlight launcher, tracked as EDataType.Highlight.
        /// </summary>
        internal static void RestoreHighlight(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.Highlight);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreHighlight", ExecuteRestoreHighlight,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for Highlight; an exception anywhere in the try block, including in the refresh
        /// calls, yields a null completion.
        /// </summary>
        private static void ExecuteRestoreHighlight(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // The list is forwarded as received, with no filtering or deduplication in this
                // class.
                var result = BHighlight.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorCss

        /// <summary>
        /// SeniorCss launcher; same dialog flags as the other list-based launchers.
        /// </summary>
        internal static void RestoreSeniorCss(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorCss);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorCss", ExecuteRestoreSeniorCss,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorCss; the center refresh always comes before the tree refresh.
        /// </summary>
        private static void ExecuteRestoreSeniorCss(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // Cast failures become null arguments here rather than exceptions.
                var result = BSeniorCss.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorAndroid

        /// <summary>
        /// SeniorAndroid launcher, tracked as EDataType.SeniorAndroid.
        /// </summary>
        internal static void RestoreSeniorAndroid(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorAndroid);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorAndroid", ExecuteRestoreSeniorAndroid,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorAndroid; cancellation is checked only once, at entry.
        /// </summary>
        private static void ExecuteRestoreSeniorAndroid(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // The boolean result maps to completion true or false after both refreshes.
                var result = BSeniorAndroid.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorImglink

        internal static void RestoreSeniorImglink(DBKey key, List<long> aSelectUuids)
        {
            // The tracking type and business class use the SeniorImgLink spelling while the method
            // names and command identifier use SeniorImglink.
            TrackingRestore(EDataType.SeniorImgLink);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorImglink", ExecuteRestoreSeniorImglink,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorImglink; calls BSeniorImgLink.Restore with the positional key and list.
        /// </summary>
        private static void ExecuteRestoreSeniorImglink(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // If this throws, the task is logged and completed with null, and no display
                // refresh runs.
                var result = BSeniorImgLink.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorGolden

        /// <summary>
        /// SeniorGolden launcher, following the shared pattern.
        /// </summary>
        internal static void RestoreSeniorGolden(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorGolden);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorGolden", ExecuteRestoreSeniorGolden,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorGolden; exactly one Complate call on each path.
        /// </summary>
        private static void ExecuteRestoreSeniorGolden(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // A false result still leads to both display refreshes before completion.
                var result = BSeniorGolden.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorAndroidMulti

        /// <summary>
        /// SeniorAndroidMulti launcher, tracked under its own EDataType value.
        /// </summary>
        internal static void RestoreSeniorAndroidMulti(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorAndroidMulti);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorAndroidMulti", ExecuteRestoreSeniorAndroidMulti,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorAndroidMulti; reads key at index 0 and list at index 1.
        /// </summary>
        private static void ExecuteRestoreSeniorAndroidMulti(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // BSeniorAndroidMulti.Restore decides the outcome; this method only translates it.
                var result = BSeniorAndroidMulti.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorBooth

        /// <summary>
        /// SeniorBooth launcher; a null task skips the dialog.
        /// </summary>
        internal static void RestoreSeniorBooth(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorBooth);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorBooth", ExecuteRestoreSeniorBooth,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorBooth; same cancel, restore, refresh, complete order.
        /// </summary>
        private static void ExecuteRestoreSeniorBooth(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // Exceptions from here on are caught and reported as a null completion.
                var result = BSeniorBooth.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorBanner

        /// <summary>
        /// SeniorBanner launcher, tracked as EDataType.SeniorBanner.
        /// </summary>
        internal static void RestoreSeniorBanner(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorBanner);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorBanner", ExecuteRestoreSeniorBanner,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorBanner; cancel returns before any argument is read.
        /// </summary>
        private static void ExecuteRestoreSeniorBanner(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // Both refreshes follow this call whatever it returns.
                var result = BSeniorBanner.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorBooking

        /// <summary>
        /// SeniorBooking launcher with its own command identifier.
        /// </summary>
        internal static void RestoreSeniorBooking(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorBooking);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorBooking", ExecuteRestoreSeniorBooking,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorBooking; true, false or null completion as in the other workers.
        /// </summary>
        private static void ExecuteRestoreSeniorBooking(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // A null list from a failed cast reaches BSeniorBooking.Restore unchanged.
                var result = BSeniorBooking.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorDetail

        /// <summary>
        /// SeniorDetail launcher, following the shared pattern.
        /// </summary>
        internal static void RestoreSeniorDetail(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorDetail);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorDetail", ExecuteRestoreSeniorDetail,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorDetail; the refreshes run only if Restore returns without throwing.
        /// </summary>
        private static void ExecuteRestoreSeniorDetail(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // The result selects between the done and no-data messages after refreshing.
                var result = BSeniorDetail.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorIos

        /// <summary>
        /// SeniorIos launcher, tracked as EDataType.SeniorIos.
        /// </summary>
        internal static void RestoreSeniorIos(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorIos);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorIos", ExecuteRestoreSeniorIos,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorIos; reads key and list by position, in the order the launcher supplies
        /// them.
        /// </summary>
        private static void ExecuteRestoreSeniorIos(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // An exception here leaves the display unrefreshed and completes the task with
                // null.
                var result = BSeniorIos.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorIosMulti

        /// <summary>
        /// SeniorIosMulti launcher with its own command identifier.
        /// </summary>
        internal static void RestoreSeniorIosMulti(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorIosMulti);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorIosMulti", ExecuteRestoreSeniorIosMulti,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorIosMulti; a single Complate call ends every path.
        /// </summary>
        private static void ExecuteRestoreSeniorIosMulti(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // The boolean only chooses the completion; both refreshes run first.
                var result = BSeniorIosMulti.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion

        #region SeniorHunter

        /// <summary>
        /// SeniorHunter launcher, the last type handled by this class, following the shared
        /// pattern.
        /// </summary>
        internal static void RestoreSeniorHunter(DBKey key, List<long> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorHunter);
            var task = CommandManager.CreateCommand(key, "EditorNew.Edit.RightMenu.RestoreSeniorHunter", ExecuteRestoreSeniorHunter,
                ETaskType.SqliteOperator,
                true);
            if (task == null)
                return;
            var proDialog = new TaskProgressBar(task, true, false, false);
            proDialog.ShowDialog(key, aSelectUuids);
        }

        /// <summary>
        /// Worker for SeniorHunter; same cancel check, positional argument reads and three-valued
        /// completion as every list-based worker above.
        /// </summary>
        private static void ExecuteRestoreSeniorHunter(TaskCommand task, object[] arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, "用户中断任务");
                    return;
                }

                var key = arg[0] as DBKey;
                var aSelectUuids = arg[1] as List<long>;

                // The display refreshes follow this call whether it returns true or false, and are
                // skipped only if it throws.
                var result = BSeniorHunter.Restore(task, key, aSelectUuids);

                MainManager.ToDisplayCenter(key);

                MainManager.ToDisplayTree(key);

                if (result)
                {
                    task.Complate(true, null, "恢复完成");
                }
                else
                {
                    task.Complate(false, null, "没有恢复数据");
                }
            }
            catch (System.Exception ex)
            {
                // As in every worker, the exception is logged first and then turned into a null
                // completion, so it is not rethrown to the task runner.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, "任务执行失败,请截图提示BUG");
            }
        }
        #endregion
    }
}
