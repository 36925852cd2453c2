/*
 * Runs copy, cut and paste of SeniorHunter data as tasks with a progress dialog. CopyIosMultiIc,
 * CutIosMultiIc and PasteIosMultiIc record a tracking event and create a TaskCommand bound to a
 * worker. When the command is created, they show a TaskProgressBar whose object array becomes the
 * worker's args. Each worker checks cancellation first, unpacks args by position and finishes
 * through Complate with true, false or null. Copy and cut workers clear the clipboard on the UI
 * dispatcher and store the selection in CopyCutPasteHelper. Paste workers hand it to a
 * business-layer Paste, refresh the views and clear the helper after a successful cut.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Export;

namespace Editor.Application.Command
{
    /// <summary>
    /// 剪切复制粘贴命令
    /// </summary>
    public partial class CopyCutPasteCommand
    {
        /// <summary>
        /// Worker for PasteIosMultiIc. Its args must keep that method's order: DBKey, uuid list,
        /// then CopyCutPasteModel.
        /// </summary>
        private static void PasteIosMultiWork(TaskCommand task, object[] args)
        {
            try
            {
                // Cancellation is checked only once, before any work starts. It is reported with a
                // null result, which is neither success nor failure.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(119056));
                    return;
                }

                // The `as` casts give null on a type mismatch instead of throwing here. Any
                // exception that follows later is caught by the handler below.
                DBKey xDBKey = args[0] as DBKey;
                List<long> xCopyUuids = args[1] as List<long>;
                CopyCutPasteModel xOptions = args[2] as CopyCutPasteModel;

                bool result = BSeniorIosMulti.Paste(task, xDBKey, xCopyUuids, xOptions);
                // The center and tree views are refreshed whether or not Paste returned true.
                MainManager.ToDisplayCenter(xDBKey);
                MainManager.ToDisplayTree(xDBKey);
                if (result)
                {
                    // Only a paste of cut data clears the helper. Copied data is left in place, so
                    // it can be pasted again.
                    if (xOptions.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    task.Complate(true, null, Obfuscator.Hidden.Text(119064));
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(119072));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(119080));
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        internal static void CopyIosMultiIc(DBKey currentAccessory, List<long> aSelectUuids, ExportSelectModel aExportSelectModel)
        {
            // Tracking is recorded before the command is created. It therefore happens even when
            // CreateCommand returns null and no dialog appears.
            TrackingCopy(EDataType.SeniorHunter);

            //创建任务
            TaskCommand command = CommandManager.CreateCommand(currentAccessory, Obfuscator.Hidden.Text(119088), CopyIosMultiIcWork, ETaskType.UpdateValue, true);
            // A null command means no task runs and nothing is shown.
            if (command != null)
            {
                TaskProgressBar xform = new TaskProgressBar(command, true, false, false);
                // This array reaches CopyIosMultiIcWork as args, so its order must match the
                // indexes read there.
                xform.ShowDialog(new object[] { currentAccessory, aSelectUuids, aExportSelectModel });
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        internal static void CutIosMultiIc(DBKey currentAccessory, List<long> aSelectUuids, ExportSelectModel aExportSelectModel)
        {
            TrackingCut(EDataType.SeniorHunter);

            //创建任务
            TaskCommand command = CommandManager.CreateCommand(currentAccessory, Obfuscator.Hidden.Text(119128), CutIosMultiIcWork, ETaskType.UpdateValue, true);
            if (command != null)
            {
                TaskProgressBar xform = new TaskProgressBar(command, true, false, false);
                xform.ShowDialog(new object[] { currentAccessory, aSelectUuids, aExportSelectModel });
            }
        }

        #region 复制剪切处理
        private static void CopyIosMultiIcWork(TaskCommand task, object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(119104));
                    return;
                }

                // The third argument is read into xSelectDevice, but nothing after this uses it.
                DBKey xDBKey = args[0] as DBKey;
                List<long> xCopyUuids = args[1] as List<long>;
                ExportSelectModel xSelectDevice = args[2] as ExportSelectModel;

                // The clipboard is cleared through the current application's dispatcher. This
                // keeps the access on the UI thread, whatever thread runs the worker.
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                    Pro.Common.Tools.MyClipboard.Clear(); //清除剪切板
                }), DispatcherPriority.Normal);

                // Stores the key and uuids under type Copy. When pasted, the model's EditType
                // decides whether the helper is cleared.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.SeniorHunter, xDBKey, xCopyUuids);
                task.Complate(true, null, Obfuscator.Hidden.Text(119112));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(119120));
            }
        }

        /// <summary>
        /// Same flow as CopyIosMultiIcWork, but the selection is stored as Cut.
        /// </summary>
        private static void CutIosMultiIcWork(TaskCommand task, object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(119144));
                    return;
                }

                DBKey xDBKey = args[0] as DBKey;
                List<long> xCopyUuids = args[1] as List<long>;
                ExportSelectModel xSelectDevice = args[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                    Pro.Common.Tools.MyClipboard.Clear(); //清除剪切板
                }), DispatcherPriority.Normal);

                // Nothing is removed from the source here. The Cut type only makes a later
                // successful paste clear the helper.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.SeniorHunter, xDBKey, xCopyUuids);
                task.Complate(true, null, Obfuscator.Hidden.Text(119152));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(119160));
            }
        }
        #endregion

        /// <summary>
        /// 粘贴
        /// </summary>
        internal static void PasteIosMultiIc(DBKey currentAccessory, List<long> aParentUuidList, CopyCutPasteModel options)
        {
            // Tracking is recorded before the command exists, as in copy and cut.
            TrackingPaste(EDataType.SeniorHunter);

            //创建任务
            TaskCommand command = CommandManager.CreateCommand(currentAccessory, Obfuscator.Hidden.Text(119168), PasteIosMultiWork, ETaskType.UpdateValue, true);
            if (command != null)
            {
                TaskProgressBar xform = new TaskProgressBar(command, true, false, false);
                // aParentUuidList arrives in PasteIosMultiWork as xCopyUuids and is passed on to
                // BSeniorIosMulti.Paste.
                xform.ShowDialog(new object[] { currentAccessory, aParentUuidList, options });
            }
        }
        /// <summary>
        /// Same cancel, unpack, refresh and complete sequence as PasteIosMultiWork. It differs only
        /// in delegating to BSeniorHunter.Paste.
        /// </summary>
        private static void PasteHunterWork(TaskCommand task, object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(119184));
                    return;
                }
                DBKey xDBkey = args[0] as DBKey;
                List<long> xPatedUuids = args[1] as List<long>;
                CopyCutPasteModel xOptions = args[2] as CopyCutPasteModel;

                bool result = BSeniorHunter.Paste(task, xDBkey, xPatedUuids, xOptions);
                MainManager.ToDisplayCenter(xDBkey);
                MainManager.ToDisplayTree(xDBkey);
                // A false result still follows the view refresh above. It completes with false and
                // keeps the stored cut data.
                if (result)
                {
                    if (xOptions.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear(); //清除剪切板
                    }
                    task.Complate(true, null, Obfuscator.Hidden.Text(119192));
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(119200));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(119208));
            }
        }
    }
}
