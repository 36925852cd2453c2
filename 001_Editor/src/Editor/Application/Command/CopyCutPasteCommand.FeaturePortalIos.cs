/*
 * Runs cut, copy and paste of selected records as background tasks shown in a progress dialog, for
 * the record kinds named by EDataType: SeniorBooking, SeniorDetail, SeniorIos and SeniorIosMulti.
 * Each internal entry method makes a tracking call, asks CommandManager for a TaskCommand bound to
 * a private worker handler, and, when one is returned, opens a TaskProgressBar dialog with a key,
 * a uuid list and a model. Copy and cut workers record the selection in the static
 * CopyCutPasteHelper. Paste workers hand the parent uuids and the CopyCutPasteModel to the
 * business layer, refresh the center and tree views, and clear CopyCutPasteHelper after a
 * successful paste of cut content. Each shown worker ends its task through Complate: null for a
 * cancel or an exception, true for success, and false for a paste that reported failure.
 */
using System;
using System.Collections.Generic;


using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Domain.Common.Export;
using Editor.Domain.CommEnum;

namespace Editor.Application.Command
{
    /// <summary>
    /// 复制剪切粘贴命令
    /// </summary>
    public partial class CopyCutPasteCommand
    {
        #region 详细竞品-剪切

        /// <summary>
        /// 剪切
        /// </summary>
        private static void CutWorkeEventHandler(TaskCommand progress, params object[] parm)
        {
            // The whole body sits in a try, so any failure, including a malformed parm array,
            // still ends the task through Complate instead of escaping from the worker.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    // A task cancelled before this worker starts is ended with a null result, the
                    // same result used after an exception, and nothing is written to
                    // CopyCutPasteHelper.
                    progress.Complate(null);
                    return;
                }

                // parm is read by position and cast with as, so index 0 must be the DBKey and
                // index 1 the selected uuid list. A value of another type becomes null here, and a
                // too-short array throws IndexOutOfRangeException, which the catch turns into a
                // null completion.
                var tempDBKey = parm[0] as DBKey;
                var tempSelectUuids = parm[1] as List<long>;

                //create copy data
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                }));
                // Records the selection as cut SeniorBooking data in the shared CopyCutPasteHelper
                // state; nothing in this handler changes the records themselves.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.SeniorBooking, tempDBKey, tempSelectUuids);
                // Success is reported with true once SetData has returned without throwing.
                progress.Complate(true, null);
            }
            catch (Exception ex)
            {
                // The exception is logged and the task ends with null, the same result as a
                // cancel, which keeps it distinct from the false used when a paste call reports
                // failure.
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }

        #endregion

        #region 详细竞品-粘贴
        /// <summary>
        /// 弹出粘贴提示窗
        /// </summary>
        internal static void Paste(DBKey dbKey, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            // The tracking call runs before the command is created, so it is recorded even when
            // CreateCommand returns null and no dialog appears.
            TrackingPaste(EDataType.SeniorDetail);
            // The task title is the localized Generic_PasteData text, and PasteWorkeEventHandler
            // is the worker bound to this command.
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_PasteData), PasteWorkeEventHandler, Domain.CommEnum.ETaskType.AllTask);
            // A null command means no task was created; the method then returns silently and the
            // worker never runs.
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                // The worker casts parm by position, so these arguments must keep this order: key,
                // parent uuid list, then the paste model.
                tp.ShowDialog(dbKey, aParentUuidList, copyCutPasteModel);
            }
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        private static void PasteWorkeEventHandler(TaskCommand progress, params object[] parm)
        {
            // This is the task body of the command created in Paste.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempParentUuidList = parm[1] as List<long>;
                // If the model is null and the paste call still returns true, reading EditType
                // below throws NullReferenceException, which ends in the catch with a null result.
                var tempCopyCutPasteModel = parm[2] as CopyCutPasteModel;

                // This handler checks IsCancel only once, before this call; progress is passed on
                // to the paste call, and flag is its success result.
                var flag = BLL.EditorDB.BSeniorBooking.Paste(progress, tempDBKey, tempParentUuidList, tempCopyCutPasteModel);
                // Both views are refreshed before flag is tested, so the display is rebuilt after
                // a failed paste as well as after a successful one.
                MainManager.ToDisplayCenter(tempDBKey);
                MainManager.ToDisplayTree(tempDBKey);
                if (flag)
                {
                    // Only a successful paste of cut content clears the helper; after a paste of
                    // copied content, CopyCutPasteHelper is left as it was.
                    if (tempCopyCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    progress.Complate(true, null);
                }
                else
                {
                    // A paste that reports failure ends with false, distinct from the null used
                    // for a cancel or an exception.
                    progress.Complate(false, null);
                }

            }
            catch (Exception ex)
            {
                // If the exception came after the paste call, the views may already have been
                // refreshed; the task still ends with null.
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }
        #endregion

        #region 板块-复制
        /// <summary>
        /// 弹出复制提示窗
        /// </summary>
        internal static void CopyIos(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            // The copy is tracked as SeniorIos, the same EDataType that the worker stores in
            // CopyCutPasteHelper.
            TrackingCopy(EDataType.SeniorIos);
            // CopyWorkeEventHandlerIos becomes the task body, and the title is the localized
            // Generic_CopyData text.
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_CopyData), CopyWorkeEventHandlerIos, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                // The argument order here must match the positions the worker casts: key first,
                // selected uuids second.
                tp.ShowDialog(dbKey, aSelectUuids, exportSelectModel);
            }
        }

        /// <summary>
        /// 板块-复制
        /// </summary>
        private static void CopyWorkeEventHandlerIos(TaskCommand progress, params object[] parm)
        {
            // Follows the same flow as the other copy and cut workers and differs only in the copy
            // type and EDataType passed to SetData.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempSelectUuids = parm[1] as List<long>;

                //create copy data
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                }));
                // Stores the selection as SeniorIos copy data; every copy or cut worker here
                // writes to this same shared helper.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.SeniorIos, tempDBKey, tempSelectUuids);
                progress.Complate(true, null);
            }
            catch (Exception ex)
            {
                // Any exception, from a failed cast through to SetData, is logged and ends the
                // task with null.
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }

        #endregion

        #region 板块-剪切


        /// <summary>
        /// 弹出剪切提示窗
        /// </summary>
        internal static void CutIos(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            // Tracking uses SeniorIos, matching the data type that the cut worker records.
            TrackingCut(EDataType.SeniorIos);
            // Uses the localized Generic_CutData title and binds CutWorkeEventHandlerIos as the
            // task body.
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_CutData), CutWorkeEventHandlerIos, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                tp.ShowDialog(dbKey, aSelectUuids, exportSelectModel);
            }
        }

        /// <summary>
        /// 板块-剪切
        /// </summary>
        private static void CutWorkeEventHandlerIos(TaskCommand progress, params object[] parm)
        {
            // Differs from the copy worker only in CopyCutPasteType.Cut, the value the paste
            // workers compare EditType against before clearing the helper.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempSelectUuids = parm[1] as List<long>;

                //create copy data
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                }));
                // Example: with parm holding a key and the list [10, 11], this stores Cut,
                // SeniorIos, the key and [10, 11], and the task then completes with true.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.SeniorIos, tempDBKey, tempSelectUuids);
                progress.Complate(true, null);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }




        #endregion

        #region 板块-粘贴
        /// <summary>
        /// 弹出粘贴提示窗
        /// </summary>
        internal static void PasteIos(DBKey dbKey, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            // Tracking uses SeniorIos, and the worker bound below pastes through BSeniorIos.
            TrackingPaste(EDataType.SeniorIos);
            // Binds PasteWorkeEventHandlerIos with the localized Generic_PasteData title.
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_PasteData), PasteWorkeEventHandlerIos, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                tp.ShowDialog(dbKey, aParentUuidList, copyCutPasteModel);
            }
        }
        /// <summary>
        /// 板块-粘贴
        /// </summary>
        private static void PasteWorkeEventHandlerIos(TaskCommand progress, params object[] parm)
        {
            // Mirrors PasteWorkeEventHandler but passes the paste to BSeniorIos instead of
            // BSeniorBooking.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempParentUuidList = parm[1] as List<long>;
                var tempCopyCutPasteModel = parm[2] as CopyCutPasteModel;

                // Example: with parents [5] and a model whose EditType is Cut, a true result
                // refreshes both views, clears the helper and completes with true. A false result
                // still refreshes the views and completes with false.
                var flag = BLL.EditorDB.BSeniorIos.Paste(progress, tempDBKey, tempParentUuidList, tempCopyCutPasteModel);
                MainManager.ToDisplayCenter(tempDBKey);
                MainManager.ToDisplayTree(tempDBKey);
                if (flag)
                {
                    if (tempCopyCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    progress.Complate(true, null);
                }
                else
                {
                    // A failed paste leaves CopyCutPasteHelper untouched, so cut content stays
                    // stored after the failure.
                    progress.Complate(false, null);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }
        #endregion

        #region 功能-复制
        /// <summary>
        /// 弹出复制提示窗
        /// </summary>
        internal static void CopyByFeature(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            // Tracked as SeniorDetail, the type that the worker stores.
            TrackingCopy(EDataType.SeniorDetail);
            // The title comes from Generic_CopyData, and CopyWorkeEventHandlerByFeature is the
            // task body.
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_CopyData), CopyWorkeEventHandlerByFeature, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                tp.ShowDialog(dbKey, aSelectUuids, exportSelectModel);
            }
        }

        /// <summary>
        /// 功能-复制
        /// </summary>
        private static void CopyWorkeEventHandlerByFeature(TaskCommand progress, params object[] parm)
        {
            // Copy worker for SeniorDetail: only the cancel check, the casts and SetData come
            // before the true completion.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempSelectUuids = parm[1] as List<long>;

                //create copy data
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                }));
                // Stores SeniorDetail copy data under tempDBKey with the selected uuids.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.SeniorDetail, tempDBKey, tempSelectUuids);
                progress.Complate(true, null);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }

        #endregion

        #region 功能-剪切


        /// <summary>
        /// 弹出剪切提示窗
        /// </summary>
        internal static void CutByFeature(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            // Tracked as a SeniorDetail cut before the command is requested, so it is recorded
            // even if no dialog opens.
            TrackingCut(EDataType.SeniorDetail);
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_CutData), CutWorkeEventHandlerByFeature, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                tp.ShowDialog(dbKey, aSelectUuids, exportSelectModel);
            }
        }

        /// <summary>
        /// 功能-剪切
        /// </summary>
        private static void CutWorkeEventHandlerByFeature(TaskCommand progress, params object[] parm)
        {
            // Cut worker for SeniorDetail, built like the other cut workers.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempSelectUuids = parm[1] as List<long>;

                //create copy data
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                }));
                // Example: with parm holding a key and [7], this stores Cut, SeniorDetail and uuid
                // 7, then completes with true; an empty uuid list is passed to SetData unchanged.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.SeniorDetail, tempDBKey, tempSelectUuids);
                progress.Complate(true, null);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }




        #endregion

        #region 功能-粘贴
        #region 功能-粘贴
        /// <summary>
        /// 弹出粘贴提示窗
        /// </summary>
        internal static void PasteByFeature(DBKey dbKey, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            // Tracking and title match Paste, but the worker bound here pastes through
            // BSeniorDetail.
            TrackingPaste(EDataType.SeniorDetail);
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_PasteData), PasteWorkeEventHandlerByFeature, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                tp.ShowDialog(dbKey, aParentUuidList, copyCutPasteModel);
            }
        }
        /// <summary>
        /// 功能-粘贴
        /// </summary>
        private static void PasteWorkeEventHandlerByFeature(TaskCommand progress, params object[] parm)
        {
            // Paste worker for SeniorDetail; parm order is key, parent uuids, then model.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempParentUuidList = parm[1] as List<long>;
                var tempCopyCutPasteModel = parm[2] as CopyCutPasteModel;

                // Once this call returns normally, both views refresh, and clearing the helper
                // depends on both flag and EditType.
                var flag = BLL.EditorDB.BSeniorDetail.Paste(progress, tempDBKey, tempParentUuidList, tempCopyCutPasteModel);
                MainManager.ToDisplayCenter(tempDBKey);
                MainManager.ToDisplayTree(tempDBKey);
                if (flag)
                {
                    if (tempCopyCutPasteModel.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    progress.Complate(true, null);
                }
                else
                {
                    progress.Complate(false, null);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }
        #endregion

        #endregion



        #region 入口-复制
        /// <summary>
        /// 弹出复制提示窗
        /// </summary>
        internal static void CopyByPortal(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            // Tracked as SeniorIosMulti, the type that the portal copy and cut workers pass to
            // SetData.
            TrackingCopy(EDataType.SeniorIosMulti);
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_CopyData), CopyWorkeEventHandlerByPortal, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                tp.ShowDialog(dbKey, aSelectUuids, exportSelectModel);
            }
        }

        /// <summary>
        /// 入口-复制
        /// </summary>
        private static void CopyWorkeEventHandlerByPortal(TaskCommand progress, params object[] parm)
        {
            // Copy worker for SeniorIosMulti, with the same cancel, cast and error handling as the
            // other copy workers.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempSelectUuids = parm[1] as List<long>;

                //create copy data
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                }));
                // Stores the selection as SeniorIosMulti copy data.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.SeniorIosMulti, tempDBKey, tempSelectUuids);
                progress.Complate(true, null);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }

        #endregion

        #region 入口-剪切


        /// <summary>
        /// 弹出剪切提示窗
        /// </summary>
        internal static void CutByPortal(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel exportSelectModel)
        {
            // Cut entry for SeniorIosMulti; tracking happens even when no command is created.
            TrackingCut(EDataType.SeniorIosMulti);
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_CutData), CutWorkeEventHandlerByPortal, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                tp.ShowDialog(dbKey, aSelectUuids, exportSelectModel);
            }
        }

        /// <summary>
        /// 入口-剪切
        /// </summary>
        private static void CutWorkeEventHandlerByPortal(TaskCommand progress, params object[] parm)
        {
            // Cut worker for SeniorIosMulti.
            try
            {
                //end when cancel
                if (progress.IsCancel)
                {
                    progress.Complate(null);
                    return;
                }

                var tempDBKey = parm[0] as DBKey;
                var tempSelectUuids = parm[1] as List<long>;

                //create copy data
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
                {
                }));
                // Stores the selection as cut SeniorIosMulti data and leaves the records
                // unchanged.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.SeniorIosMulti, tempDBKey, tempSelectUuids);
                progress.Complate(true, null);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                progress.Complate(null);
            }
        }




        #endregion
        #region 入口-粘贴
        /// <summary>
        /// 弹出粘贴提示窗
        /// </summary>
        internal static void PasteByPortal(DBKey dbKey, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            // Tracked as SeniorIosMulti before the paste command is requested.
            TrackingPaste(EDataType.SeniorIosMulti);
            // Unlike the other entries, this one binds PasteIosMultiWork as its worker; the title
            // is still the localized Generic_PasteData text.
            var taskCommand = Manager.CommandManager.CreateCommand(dbKey, Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Generic_PasteData), PasteIosMultiWork, Domain.CommEnum.ETaskType.AllTask);
            if (taskCommand != null)
            {
                TaskProgressBar tp = new TaskProgressBar(taskCommand);
                // The arguments reach PasteIosMultiWork as parm in this order: key,
                // parents, model.
                tp.ShowDialog(dbKey, aParentUuidList, copyCutPasteModel);
            }
        }
        #endregion
    }
}
