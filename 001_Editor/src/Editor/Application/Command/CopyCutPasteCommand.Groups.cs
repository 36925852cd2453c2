/*
 * Puts copy, cut and paste of grouped items into background commands that show a progress dialog.
 * Each public entry method records a tracking event and creates a TaskCommand through
 * CommandManager, bound to a worker method. It then opens a TaskProgressBar dialog with the key, a
 * uuid list and a model packed into an object array. Copy and cut workers switch the main window
 * to another tab and store the selection in CopyCutPasteHelper, tagged Copy or Cut and with an
 * EDataType. Paste workers hand the stored model to a B* class's Paste, refresh the center and
 * tree views, and clear the helper after a cut is pasted.
 */
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Command
{
    /// <summary>
    /// 复制剪切粘贴工具类
    /// </summary>
    public partial class CopyCutPasteCommand
    {
        #region 复制
        /// <summary>
        /// 复制横幅组
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void CopyBannerGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Worker body for a banner-group copy, passed as a delegate to a TaskCommand. Every
            // path inside the try or the catch ends in exactly one Complate call, so the command
            // is always given a final state.
            try
            {
                // Cancellation is checked only once, before any work. A null first argument to
                // Complate is the same state the catch branch reports, unlike the true of a
                // finished copy.
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }
                // Arguments are read by position: 0 is the key, 1 is the selected uuids, 2 is the
                // export model. A wrong type gives null through "as" rather than throwing. An
                // array with fewer than three items throws, and the catch below handles it.
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuids = args[1] as List<long>;
                ExportSelectModel aExportModel = args[2] as ExportSelectModel;

                // The main window's controls belong to the UI thread, so the tab index is set
                // through InvokeHelper against Application.Current and not directly from the task
                // body. The same index 1 is used by every copy and cut worker in this file.
                InvokeHelper.Invoke(System.Windows.Application.Current, delegate ()
                {
                    Views.MainView.GetWindow().TabControls.SelectedIndex = 1;
                });
                // Nothing is written to the database here. The helper receives only the kind Copy,
                // the data type SeniorAndroidMulti, the key and the uuid list, and a later paste
                // reads these back.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, Domain.CommEnum.EDataType.SeniorAndroidMulti, aBKey, aSelectUuids);
                aTCommand.Complate(true, null, "复制完成");
            }
            catch (Exception e)
            {
                // The exception is logged before Complate, so the cause is kept even though the
                // user only sees a fixed failure message.
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "复制失败");
            }
        }

        /// <summary>
        /// 复制文本组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="aExportModel"></param>
        internal static void CopyTextGroup(DBKey aBKey, List<long> aSelectUuids, ExportSelectModel aExportModel)
        {
            // Tracking is recorded before the command is created, so it is counted even when
            // CreateCommand returns null and nothing else happens. This entry and its worker both
            // use SeniorBooth as the data type.
            TrackingCopy(Domain.CommEnum.EDataType.SeniorBooth);
            // The command binds the key, a title shown for the task, and CopyTextGroupMethod as
            // the body that runs when the dialog starts it.
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "复制文本组", CopyTextGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            // A null command means none could be created for this key. The method returns without
            // showing a dialog or touching the helper.
            if (aTCommand == null)
            {
                return;
            }
            // The progress bar is built around the command and shown modally with ShowDialog, so
            // this entry method does not return until the dialog closes.
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // The worker reads these values by index, so the order key, uuids, export model must
            // stay as it is.
            progressBar.ShowDialog(new object[] { aBKey, aSelectUuids, aExportModel });
        }

        /// <summary>
        /// 复制文本组
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void CopyTextGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Same flow as the banner-group copy worker: a single cancel check, positional
            // arguments, a tab switch on the UI thread, then storage in the helper.
            try
            {
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuids = args[1] as List<long>;
                ExportSelectModel aExportModel = args[2] as ExportSelectModel;

                // Runs before SetData, so the tab changes even if storing the selection then
                // throws.
                InvokeHelper.Invoke(System.Windows.Application.Current, delegate ()
                {
                    Views.MainView.GetWindow().TabControls.SelectedIndex = 1;
                });
                // Tagged SeniorBooth, which matches the TrackingCopy call in CopyTextGroup. A
                // paste is routed by this stored type.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, Domain.CommEnum.EDataType.SeniorBooth, aBKey, aSelectUuids);
                aTCommand.Complate(true, null, "复制完成");
            }
            catch (Exception e)
            {
                // Logged and reported with a null result, the same state as a cancelled command.
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "复制失败");
            }
        }

        /// <summary>
        /// 复制通码组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="aExportModel"></param>
        internal static void CopyExtensionsGroup(DBKey aBKey, List<long> aSelectUuids, ExportSelectModel aExportModel)
        {
            // The data type for this group is SeniorBanner, both here and in the worker's SetData.
            // The command title passed next reads differently from the summary above.
            TrackingCopy(Domain.CommEnum.EDataType.SeniorBanner);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "复制扩展组", CopyExtensionsGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // Argument order is key, uuids, export model, matching the indexes
            // CopyExtensionsGroupMethod reads.
            progressBar.ShowDialog(new object[] { aBKey, aSelectUuids, aExportModel });
        }

        /// <summary>
        /// 复制通码组
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void CopyExtensionsGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Identical to the other copy workers apart from the data type passed to SetData.
            try
            {
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuids = args[1] as List<long>;
                ExportSelectModel aExportModel = args[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, delegate ()
                {
                    Views.MainView.GetWindow().TabControls.SelectedIndex = 1;
                });
                // A later copy or cut call replaces this stored selection, because each call sets
                // the helper's data again.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, Domain.CommEnum.EDataType.SeniorBanner, aBKey, aSelectUuids);
                aTCommand.Complate(true, null, "复制完成");
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "复制失败");
            }
        }
        #endregion

        #region 剪切

        /// <summary>
        /// 剪切横幅组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="aExportModel"></param>
        internal static void CutBannerGroup(DBKey aBKey, List<long> aSelectUuids, ExportSelectModel aExportModel)
        {
            // Follows the same flow as the copy entries but records TrackingCut. The worker stores
            // the selection with the kind Cut instead of Copy.
            TrackingCut(Domain.CommEnum.EDataType.SeniorAndroidMulti);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "剪切横幅组", CutBannerGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // Key, uuids, export model, in the order CutBannerGroupMethod reads them.
            progressBar.ShowDialog(new object[] { aBKey, aSelectUuids, aExportModel });
        }

        /// <summary>
        /// 剪切横幅组
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void CutBannerGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Cut worker for SeniorAndroidMulti. Like the copy workers, it only records the
            // selection, and no item is removed or moved here.
            try
            {
                if (aTCommand.IsCancel)
                {
                    // A cancelled cut leaves the helper's current data untouched, because the
                    // return comes before SetData.
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuids = args[1] as List<long>;
                ExportSelectModel aExportModel = args[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, delegate ()
                {
                    Views.MainView.GetWindow().TabControls.SelectedIndex = 1;
                });
                // The Cut kind stored here is what a paste worker later checks on its
                // CopyCutPasteModel's EditType to decide whether to clear the helper after a
                // successful paste.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, Domain.CommEnum.EDataType.SeniorAndroidMulti, aBKey, aSelectUuids);
                // A successful cut completes with true, the same as a copy; only the message
                // differs.
                aTCommand.Complate(true, null, "剪切完成");
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "剪切失败");
            }
        }

        /// <summary>
        /// 剪切文本组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="aExportModel"></param>
        internal static void CutTextGroup(DBKey aBKey, List<long> aSelectUuids, ExportSelectModel aExportModel)
        {
            // Cut entry for the SeniorBooth type, matching CopyTextGroup except for TrackingCut
            // and the worker it binds.
            TrackingCut(Domain.CommEnum.EDataType.SeniorBooth);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "剪切文本组", CutTextGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // The argument array has the same shape as the copy entries, so the cut worker reads
            // it with the same indexes.
            progressBar.ShowDialog(new object[] { aBKey, aSelectUuids, aExportModel });
        }

        /// <summary>
        /// 剪切文本组
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void CutTextGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            try
            {
                // One cancel check at the start; after it the cut always goes on to SetData unless
                // an exception is thrown.
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuids = args[1] as List<long>;
                ExportSelectModel aExportModel = args[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, delegate ()
                {
                    Views.MainView.GetWindow().TabControls.SelectedIndex = 1;
                });
                // Stored as Cut with SeniorBooth; the source items stay in place until a paste of
                // this data succeeds.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, Domain.CommEnum.EDataType.SeniorBooth, aBKey, aSelectUuids);
                aTCommand.Complate(true, null, "剪切完成");
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "剪切失败");
            }
        }

        /// <summary>
        /// 剪切通码组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="aExportModel"></param>
        internal static void CutExtensionsGroup(DBKey aBKey, List<long> aSelectUuids, ExportSelectModel aExportModel)
        {
            // Cut entry for SeniorBanner. Tracking is recorded here before the command exists, as
            // in every entry method.
            TrackingCut(Domain.CommEnum.EDataType.SeniorBanner);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "剪切扩展组", CutExtensionsGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            progressBar.ShowDialog(new object[] { aBKey, aSelectUuids, aExportModel });
        }

        /// <summary>
        /// 剪切通码组
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void CutExtensionsGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            try
            {
                // Same structure as the other cut workers; only the data type passed to SetData
                // below differs.
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuids = args[1] as List<long>;
                ExportSelectModel aExportModel = args[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, delegate ()
                {
                    Views.MainView.GetWindow().TabControls.SelectedIndex = 1;
                });
                // Records the selection as a SeniorBanner cut, replacing whatever the helper held
                // before.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, Domain.CommEnum.EDataType.SeniorBanner, aBKey, aSelectUuids);
                aTCommand.Complate(true, null, "剪切完成");
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "剪切失败");
            }
        }
        #endregion

        #region 粘贴
        /// <summary>
        /// 粘贴横幅组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aParentUuidList">选择的父容器,   文件时null,    文件夹1个    编辑框 可多选添加</param>
        /// <param name="aPasteModel"></param>
        internal static void PasteBannerGroup(DBKey aBKey, List<long> aParentUuidList, CopyCutPasteModel aPasteModel)
        {
            // Paste entries take different arguments from copy and cut: the second is the list of
            // target parent containers, and the third is the CopyCutPasteModel to paste, not an
            // export model.
            TrackingPaste(Domain.CommEnum.EDataType.SeniorAndroidMulti);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "粘贴横幅组", PasteBannerGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            // As with copy and cut, a null command ends the call without a dialog. The stored
            // clipboard data is left as it was.
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // Packed as key, parent uuids, paste model; PasteBannerGroupMethod reads them at
            // indexes 0, 1 and 2.
            progressBar.ShowDialog(new object[] { aBKey, aParentUuidList, aPasteModel }); 
        }

        /// <summary>
        /// 粘贴横幅组的方法
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void PasteBannerGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Paste worker for SeniorAndroidMulti. It reports three outcomes: true when Paste
            // succeeds, false when Paste returns false, and null on cancel or exception.
            try
            {
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }

                // The parent list from PasteBannerGroup arrives here as aSelectUuidList and is
                // passed on unchanged as Paste's target list.
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuidList = args[1] as List<long>;
                CopyCutPasteModel aCutPasteModel = args[2] as CopyCutPasteModel;

                //开始做操作
                bool isOk = BSeniorAndroidMulti.Paste(aTCommand, aBKey, aSelectUuidList, aCutPasteModel);
                // BSeniorAndroidMulti.Paste receives the command itself along with the key, the
                // targets and the model. The center and tree views are refreshed as soon as Paste
                // returns, before its result is checked, so they are redrawn after a failed paste
                // as well.
                MainManager.ToDisplayCenter(aBKey);
                MainManager.ToDisplayTree(aBKey);
                if (isOk)
                {
                    // For a Copy the helper keeps its data, so the same content can be pasted
                    // again into other targets.
                    if (aCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();//剪切之后要清空残留数据
                    }
                    aTCommand.Complate(true, null, "粘贴完成");
                }
                else
                {
                    // False separates a paste that ran and reported failure from the null result
                    // of an exception or a cancel.
                    aTCommand.Complate(false, null, "粘贴失败");
                }
            }
            catch (Exception e)
            {
                // An exception thrown by Paste or by the view refresh skips both the Clear and the
                // success report, so data stored by a cut stays in the helper.
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "粘贴失败");
            }
        }


        /// <summary>
        /// 粘贴文本组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aParentUuidList">选择的父容器,   文件时null,    文件夹1个    编辑框 可多选添加</param>
        /// <param name="aPasteModel"></param>
        internal static void PasteTextGroup(DBKey aBKey, List<long> aParentUuidList, CopyCutPasteModel aPasteModel)
        {
            // Paste entry for SeniorBooth data; the rest is the same as PasteBannerGroup.
            TrackingPaste(Domain.CommEnum.EDataType.SeniorBooth);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "粘贴文本组", PasteTextGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // Same packing as the other paste entries: key, parent uuids, paste model.
            progressBar.ShowDialog(new object[] { aBKey, aParentUuidList, aPasteModel }); 
        }

        /// <summary>
        /// 粘贴文本组的方法
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void PasteTextGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Same outcome rules as the banner paste worker; only the B* class that does the paste
            // differs.
            try
            {
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }

                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuidList = args[1] as List<long>;
                CopyCutPasteModel aCutPasteModel = args[2] as CopyCutPasteModel;

                //开始做操作
                bool isOk = BSeniorBooth.Paste(aTCommand, aBKey, aSelectUuidList, aCutPasteModel);
                // BSeniorBooth.Paste has just run; both views are refreshed whatever it returned.
                MainManager.ToDisplayCenter(aBKey);
                MainManager.ToDisplayTree(aBKey);
                if (isOk)
                {
                    // Only a Cut clears the helper; for a Copy the data stays available for
                    // further pastes.
                    if (aCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();//剪切之后要清空残留数据
                    }
                    aTCommand.Complate(true, null, "粘贴完成");
                }
                else
                {
                    // Reached when BSeniorBooth.Paste returns false and no exception was thrown.
                    aTCommand.Complate(false, null, "粘贴失败");
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "粘贴失败");
            }
        }

        /// <summary>
        /// 粘贴通码组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aParentUuidList">选择的父容器,   文件时null,    文件夹1个    编辑框 可多选添加</param>
        /// <param name="aPasteModel"></param>
        internal static void PasteExtensionsGroup(DBKey aBKey, List<long> aParentUuidList, CopyCutPasteModel aPasteModel)
        {
            // Paste entry for SeniorBanner data, using BSeniorBanner in its worker.
            TrackingPaste(Domain.CommEnum.EDataType.SeniorBanner);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "粘贴扩展组", PasteExtensionsGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // The argument order must match the indexes PasteExtensionsGroupMethod reads.
            progressBar.ShowDialog(new object[] { aBKey, aParentUuidList, aPasteModel }); 
        }

        /// <summary>
        /// 粘贴通码组的方法
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void PasteExtensionsGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Same three outcomes as the other paste workers: true, false, or null on cancel or
            // exception.
            try
            {
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }

                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuidList = args[1] as List<long>;
                CopyCutPasteModel aCutPasteModel = args[2] as CopyCutPasteModel;

                //开始做操作
                bool isOk = BSeniorBanner.Paste(aTCommand, aBKey, aSelectUuidList, aCutPasteModel);
                // Refresh follows BSeniorBanner.Paste directly, before isOk is looked at.
                MainManager.ToDisplayCenter(aBKey);
                MainManager.ToDisplayTree(aBKey);
                if (isOk)
                {
                    // The check uses the model passed in, not the helper's current state, to
                    // decide whether to clear.
                    if (aCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();//剪切之后要清空残留数据
                    }
                    aTCommand.Complate(true, null, "粘贴完成");
                }
                else
                {
                    // Paste reported failure; the helper keeps its data, so the user can try
                    // again.
                    aTCommand.Complate(false, null, "粘贴失败");
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "粘贴失败");
            }
        }
        #endregion

        #region 复制----cache

        /// <summary>
        /// 复制缓存组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="aExportModel"></param>
        internal static void CopyCacheGroup(DBKey aBKey, List<long> aSelectUuids, ExportSelectModel aExportModel)
        {
            // Copy entry for SeniorBooking, with the same command and dialog flow as the other
            // copy entries.
            TrackingCopy(Domain.CommEnum.EDataType.SeniorBooking);
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "复制缓存组", CopyCacheGroupMethod, Domain.CommEnum.ETaskType.综合型, true);
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // Key, uuids, export model, matching the indexes CopyCacheGroupMethod reads.
            progressBar.ShowDialog(new object[] { aBKey, aSelectUuids, aExportModel });
        }

        /// <summary>
        /// 复制缓存组
        /// </summary>
        /// <param name="aTCommand"></param>
        /// <param name="args"></param>
        static void CopyCacheGroupMethod(TaskCommand aTCommand, params object[] args)
        {
            // Copy worker for SeniorBooking; apart from the data type it is identical to the other
            // copy workers.
            try
            {
                if (aTCommand.IsCancel)
                {
                    aTCommand.Complate(null, null, "已取消操作");
                    return;
                }
                DBKey aBKey = args[0] as DBKey;
                List<long> aSelectUuids = args[1] as List<long>;
                ExportSelectModel aExportModel = args[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, delegate ()
                {
                    Views.MainView.GetWindow().TabControls.SelectedIndex = 1;
                });
                // Stores a Copy of SeniorBooking items, replacing any earlier copy or cut in the
                // helper.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, Domain.CommEnum.EDataType.SeniorBooking, aBKey, aSelectUuids);
                aTCommand.Complate(true, null, "复制完成");
            }
            catch (Exception e)
            {
                // Failures are logged and the command is completed with null, leaving no partial
                // data in the helper because SetData is the last step before Complate.
                LogHelper.Log.Print.Error(e);
                aTCommand.Complate(null, null, "复制失败");
            }
        }


        #endregion

        #region 剪切----cache

        /// <summary>
        /// 剪切缓存组
        /// </summary>
        /// <param name="aBKey"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="aExportModel"></param>
        internal static void CutCacheGroup(DBKey aBKey, List<long> aSelectUuids, ExportSelectModel aExportModel)
        {
            // The command is built with CutWorkeEventHandler as its task body; tracking is recorded
            // before the command is created.
            TrackingCut(Domain.CommEnum.EDataType.SeniorBooking);
            // Like every entry in this file, this one passes a command title, a worker delegate,
            // the 综合型 task type and true to CreateCommand.
            TaskCommand aTCommand = Editor.Application.Manager.CommandManager.CreateCommand(
                aBKey, "剪切缓存组", CutWorkeEventHandler, Domain.CommEnum.ETaskType.综合型, true);
            // A null command returns early, but the TrackingCut call above has already run.
            if (aTCommand == null)
            {
                return;
            }
            Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar progressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(aTCommand);
            // The array has the same shape as the other cut entries: key, selected uuids, export
            // model.
            progressBar.ShowDialog(new object[] { aBKey, aSelectUuids, aExportModel });
        }

        #endregion
    }
}
