/*
 * Runs copy, cut and paste of tree items for the Idea, Android, iOS and Phone data types as tasks
 * shown in a progress dialog. Each entry method first records a tracking event. It then asks
 * CommandManager for a task command bound to a completion callback and, if one is returned, opens
 * a TaskProgressBar with an array of the DB key, a uuid list and a model, which the callback later
 * unpacks by position. Idea copy and cut export the selection through IdeaExportClipboard before
 * recording it in CopyCutPasteHelper, while the Android, iOS and Phone copy and cut callbacks
 * close the main window's right content pane on the UI dispatcher and only record the selection.
 * Paste callbacks call the type's Paste method, refresh the center and tree views, and clear the
 * shared CopyCutPasteHelper state only after a successful paste of a cut.
 */
using System;
using System.Collections.Generic;
using Editor.BLL.EditorDB;
using Editor.BLL.ImportExport.Export;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.Domain.Common.Export;
using System.Windows.Threading;
using System.Windows;
using Privonex.Tracking;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        /// <summary>
        /// Completion callback for an Idea copy task. arg holds the DB key, the selected uuids and
        /// the export model in that order. The first argument of cmd.Complate follows one
        /// convention here: null for cancellation or an exception, true for success, false when the
        /// export reports failure.
        /// </summary>
        private static void complate(TaskCommand cmd, object[] arg)
        {
            try
            {
                // Cancellation is checked before arg is read, so a cancelled task exports nothing
                // and leaves the clipboard state as it was.
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return;
                }
                // The `as` casts give null rather than throwing when a slot holds another type, so
                // the array order built by the entry method must match these positions.
                DBKey curDBKey = arg[0] as DBKey;
                List<long> uuids = arg[1] as List<long>;
                ExportSelectModel exportSelectModel = arg[2] as ExportSelectModel;
                IdeaExportClipboard exportClipboard = new IdeaExportClipboard(cmd, curDBKey, uuids, exportSelectModel);
                // The export runs first, and the selection is recorded as a Copy only when it
                // returns true. A failed export therefore leaves whatever CopyCutPasteHelper held
                // before.
                if (exportClipboard.ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Idea, curDBKey, uuids);
                    cmd.Complate(true, null, "复制成功");
                }
                else
                {
                    cmd.Complate(false, null, "复制失败");
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported with a null result, the same as a
                // cancellation, unlike the false result of a failed export.
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "复制失败");
            }
        }

        /// <summary>
        /// Starts an Idea cut as a dialog-backed task. complateCut later reads the three values
        /// passed to ShowDialog.
        /// </summary>
        internal static void CutIdea(DBKey curDBKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            TrackingCut(EDataType.Idea);
            // CreateCommand can return null, which the check below handles. In that case no dialog
            // is shown and complateCut never runs.
            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "剪切任务", complateCut, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd,true);
                // Array order (key, uuids, export model) is the contract with complateCut's
                // arg[0..2].
                progress.ShowDialog(new object[] { curDBKey, aSelectUuids, exportSelectModel });
            }

        }
        /// <summary>
        /// Same flow as the Idea copy callback, but the selection is recorded as a Cut. Nothing is
        /// removed from the source in this method.
        /// </summary>
        private static void complateCut(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }
                DBKey curDBKey = arg[0] as DBKey;
                List<long> uuids = arg[1] as List<long>;
                ExportSelectModel exportSelectModel = arg[2] as ExportSelectModel;
                IdeaExportClipboard exportClipboard = new IdeaExportClipboard(cmd, curDBKey, uuids,exportSelectModel);
                if (exportClipboard.ExportToClipboard())
                {
                    // Recording the type as Cut is what later lets complatePaste clear the shared
                    // state after the items are pasted.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Idea, curDBKey, uuids);
                    cmd.Complate(true, null, "剪切成功");
                }
                else
                {
                    cmd.Complate(false, null, "剪切失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "剪切失败");
            }
        }
        /// <summary>
        /// Starts an Idea paste under the given parent uuids. copyCutPasteModel carries the pending
        /// operation, including its EditType.
        /// </summary>
        internal static void PasteIdea(DBKey curDBKey, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            TrackingPaste(EDataType.Idea);

            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "粘贴任务", complatePaste, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd,true);
                progress.ShowDialog(new object[] { curDBKey, aParentUuidList, copyCutPasteModel });
            }

        }

        /// <summary>
        /// Completion callback for an Idea paste. arg holds the key, the parent uuid list and the
        /// CopyCutPasteModel.
        /// </summary>
        private static void complatePaste(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }

                DBKey curDBKey = arg[0] as DBKey;
                List<long> parentUuidList = arg[1] as List<long>;
                CopyCutPasteModel copyCutPasteModel = arg[2] as CopyCutPasteModel;
                // The boolean returned by BIdea.Paste alone decides the success or failure message
                // below.
                bool isF = BIdea.Paste(cmd, curDBKey, parentUuidList, copyCutPasteModel);
                //刷新界面
                MainManager.ToDisplayCenter(curDBKey);
                // Both views are refreshed before the result is checked, so they are redrawn
                // whether the paste succeeded or not.
                MainManager.ToDisplayTree(curDBKey);

                //如果是剪切，则要清零
                if (isF)
                {
                    // Only a successful paste of a Cut clears the shared state. For example, after
                    // a copy two pastes both find the data still recorded, while after a cut a
                    // second paste finds it cleared.
                    if (copyCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    cmd.Complate(true, null, "粘贴成功");
                }
                else
                {
                    cmd.Complate(false, null, "粘贴失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "粘贴失败");
            }
        }
        /// <summary>
        /// Starts an Android copy. Unlike the Idea path, its callback does no clipboard export and
        /// only records the selection.
        /// </summary>
        internal static void AndroidCopy(DBKey curDBKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            TrackingCopy(EDataType.Android);

            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "复制任务", complateAndroidCopy, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd, true);
                progress.ShowDialog(new object[] { curDBKey, aSelectUuids,exportSelectModel });
            }

        }

        /// <summary>
        /// Completion callback for an Android copy. It reads the key and uuids, closes the right
        /// content pane and records the selection as a Copy.
        /// </summary>
        private static void complateAndroidCopy(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }
                DBKey curDBKey = arg[0] as DBKey;
                List<long> uuids = arg[1] as List<long>;
                ExportSelectModel exportSelectModel = arg[2] as ExportSelectModel;
                // The pane is closed through the application's dispatcher so the window call runs
                // on the UI thread. If MainWindow is not a MainView, window is null and the
                // resulting exception is caught below and reported as a failed copy.
                InvokeHelper.Invoke(System.Windows.Application.Current as System.Windows.Threading.DispatcherObject, new Action(()=> {
                    var window = System.Windows.Application.Current.MainWindow as Views.MainView;
                    window.CloseRightContetntPannelWindow();
                }));
                // Recording happens after the pane-closing call returns, so an exception from that
                // call leaves the previous clipboard state in place.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Android, curDBKey, uuids);
                cmd.Complate(true, null, "复制成功");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "复制失败");
            }
        }
        /// <summary>
        /// Starts an Android cut with the same task and dialog pattern as the copy.
        /// </summary>
        internal static void AndroidCut(DBKey curDBKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            TrackingCut(EDataType.Android);
            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "剪切任务", complateAndroidCut, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd, true);
                progress.ShowDialog(new object[] { curDBKey, aSelectUuids, exportSelectModel });
            }
        }

        /// <summary>
        /// Same as the Android copy callback, except that the selection is recorded as a Cut.
        /// </summary>
        private static void complateAndroidCut(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }
                DBKey curDBKey = arg[0] as DBKey;
                List<long> uuids = arg[1] as List<long>;
                ExportSelectModel exportSelectModel = arg[2] as ExportSelectModel;
                InvokeHelper.Invoke(System.Windows.Application.Current as System.Windows.Threading.DispatcherObject, new Action(() => {
                    var window = System.Windows.Application.Current.MainWindow as Views.MainView;
                    window.CloseRightContetntPannelWindow();
                }));
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Android, curDBKey, uuids);
                cmd.Complate(true, null, "剪切成功");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "剪切失败");
            }
        }
        /// <summary>
        /// Starts an Android paste. The array passed to the dialog matches complateAndroidPaste's
        /// positions.
        /// </summary>
        internal static void AndroidPaste(DBKey curDBKey, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            TrackingPaste(EDataType.Android);

            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "粘贴任务", complateAndroidPaste, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd,true);
                progress.ShowDialog(new object[] { curDBKey, aParentUuidList, copyCutPasteModel });
            }
        }

        /// <summary>
        /// Android paste callback. It follows the Idea paste flow but calls BAndroid.Paste.
        /// </summary>
        private static void complateAndroidPaste(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }

                DBKey curDBKey = arg[0] as DBKey;
                List<long> parentUuidList = arg[1] as List<long>;
                CopyCutPasteModel copyCutPasteModel = arg[2] as CopyCutPasteModel;
                // isF is the sole success signal. An exception thrown from here skips the view
                // refresh and goes to the catch below.
                bool isF = BAndroid.Paste(cmd, curDBKey, parentUuidList, copyCutPasteModel);
                //刷新界面
                MainManager.ToDisplayCenter(curDBKey);
                MainManager.ToDisplayTree(curDBKey);
                // A successful paste of a Cut clears the shared state, as in the Idea path. A Copy
                // stays available for further pastes.
                if (isF)
                {
                    if (copyCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    cmd.Complate(true, null, "粘贴成功");
                }
                else
                {
                    cmd.Complate(false, null, "粘贴失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "粘贴失败");
            }
        }
        /// <summary>
        /// Starts an iOS copy that is tracked and recorded under EDataType.IOS.
        /// </summary>
        internal static void IOSCopy(DBKey curDBKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            TrackingCopy(EDataType.IOS);

            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "复制任务", complateIOSCopy, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd, true);
                progress.ShowDialog(new object[] { curDBKey, aSelectUuids,exportSelectModel });
            }
        }

        /// <summary>
        /// iOS copy callback. It closes the right content pane on the UI dispatcher, then records
        /// the selection as a Copy.
        /// </summary>
        private static void complateIOSCopy(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }
                DBKey curDBKey = arg[0] as DBKey;
                List<long> uuids = arg[1] as List<long>;
                //当复制左侧树结构时，关闭window容器
                InvokeHelper.Invoke(System.Windows.Application.Current as System.Windows.Threading.DispatcherObject, new Action(() => {
                    var window = System.Windows.Application.Current.MainWindow as Views.MainView;
                    window.CloseRightContetntPannelWindow();
                }));
                // The export model is read after the pane has been closed. The value is not passed
                // on to SetData.
                ExportSelectModel exportSelectModel = arg[2] as ExportSelectModel;
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.IOS, curDBKey, uuids);
                cmd.Complate(true, null, "复制成功");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "复制失败");
            }
        }
        /// <summary>
        /// Starts an iOS cut. complateIOSCut receives this same three-element array.
        /// </summary>
        internal static void IOSCut(DBKey curDBKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            TrackingCut(EDataType.IOS);
            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "剪切任务", complateIOSCut, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd, true);
                progress.ShowDialog(new object[] { curDBKey, aSelectUuids, exportSelectModel });
            }
        }

        /// <summary>
        /// iOS cut callback. It matches the iOS copy flow but records the selection as a Cut.
        /// </summary>
        private static void complateIOSCut(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }
                DBKey curDBKey = arg[0] as DBKey;
                List<long> uuids = arg[1] as List<long>;
                ExportSelectModel exportSelectModel = arg[2] as ExportSelectModel;
                //当复制左侧树结构时，关闭window容器
                InvokeHelper.Invoke(System.Windows.Application.Current as System.Windows.Threading.DispatcherObject, new Action(() => {
                    var window = System.Windows.Application.Current.MainWindow as Views.MainView;
                    window.CloseRightContetntPannelWindow();
                }));

                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.IOS, curDBKey, uuids);
                cmd.Complate(true, null, "剪切成功");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "剪切失败");
            }
        }
        /// <summary>
        /// Starts an iOS paste into the given parent uuids.
        /// </summary>
        internal static void IOSPaste(DBKey curDBKey, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            TrackingPaste(EDataType.IOS);

            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "粘贴任务", complateIOSPaste, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd,true);
                progress.ShowDialog(new object[] { curDBKey, aParentUuidList, copyCutPasteModel });
            }
        }

        /// <summary>
        /// iOS paste callback. It follows the Idea and Android paste flow with BIos.Paste.
        /// </summary>
        private static void complateIOSPaste(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }
                DBKey curDBKey = arg[0] as DBKey;
                List<long> parentUuidList = arg[1] as List<long>;
                CopyCutPasteModel copyCutPasteModel = arg[2] as CopyCutPasteModel;
                // Its boolean result picks the message. Any exception goes to the catch and yields
                // a null result.
                bool isF = BIos.Paste(cmd, curDBKey, parentUuidList, copyCutPasteModel);
                //刷新界面
                MainManager.ToDisplayCenter(curDBKey);
                MainManager.ToDisplayTree(curDBKey);
                // Only a successful paste whose model is a Cut clears the shared state.
                if (isF)
                {
                    if (copyCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    cmd.Complate(true, null, "粘贴成功");
                }
                else
                {
                    cmd.Complate(false, null, "粘贴失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "粘贴失败");
            }
        }
        /// <summary>
        /// Starts a ShenMaAds copy. It is tracked and later recorded as EDataType.Phone, so it
        /// shares that data type's entry in the shared clipboard state.
        /// </summary>
        internal static void ShenMaAdsCopy(DBKey curDBKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            TrackingCopy(EDataType.Phone);

            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "复制任务", complateShenMaAdsCopy, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd, true);
                progress.ShowDialog(new object[] { curDBKey, aSelectUuids, exportSelectModel });
            }
        }

        /// <summary>
        /// ShenMaAds copy callback. It closes the right content pane, then records the uuids as a
        /// Copy under EDataType.Phone.
        /// </summary>
        private static void complateShenMaAdsCopy(TaskCommand cmd, object[] arg)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作取消");
                    return ;
                }
                DBKey curDBKey = arg[0] as DBKey;
                List<long> uuids = arg[1] as List<long>;
                ExportSelectModel exportSelectModel = arg[2] as ExportSelectModel;
                //当复制左侧树结构时，关闭window容器
                InvokeHelper.Invoke(System.Windows.Application.Current as System.Windows.Threading.DispatcherObject, new Action(() => {
                    var window = System.Windows.Application.Current.MainWindow as Views.MainView;
                    window.CloseRightContetntPannelWindow();
                }));
                // Recording under Phone rather than a separate type means a later paste is handled
                // by whatever code processes Phone data.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Phone, curDBKey, uuids);
                cmd.Complate(true, null, "复制成功");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                cmd.Complate(null, null, "复制失败");
            }
        }
        /// <summary>
        /// Starts a ShenMaAds cut tracked as a Phone cut. Its completion callback is PhoneWork_Cut,
        /// which receives the key, uuids and export model in this order.
        /// </summary>
        internal static void ShenMaAdsCut(DBKey curDBKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            TrackingCut(EDataType.Phone);
            TaskCommand cmd = CommandManager.CreateCommand(curDBKey, "剪切任务", PhoneWork_Cut, ETaskType.NotMuluti,true);
            if (cmd != null)
            {
                TaskProgressBar progress = new TaskProgressBar(cmd, true);
                progress.ShowDialog(new object[] { curDBKey, aSelectUuids, exportSelectModel });
            }
        }
    }
}
