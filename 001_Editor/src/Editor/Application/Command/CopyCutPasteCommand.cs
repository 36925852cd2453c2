using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Domain.Common.Export;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.BLL.EditorDB;
using EditorDB = Editor.BLL.EditorDB;
using Editor.BLL.ImportExport.Export;
using Pro.Common;
using Privonex.Tracking;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        #region 追踪埋点
        /// <summary>
        /// 追踪埋点 - 复制
        /// </summary>
        /// <param name="eDataType">数据类型</param>
        public static void TrackingCopy(EDataType eDataType)
        {
            // Click id 160 marks the copy button. The data type's binder text is appended so one
            // id covers every data type.
            TrackingManager.Click(Privonex.Tracking.model.EModuleCode.MODULE_GROUP, 160, "数据管理-复制按钮" + eDataType.GetAttachBinderData()
                                , Privonex.Tracking.EDepth.CLICK, "");
        }

        /// <summary>
        /// 追踪埋点 - 剪切
        /// </summary>
        /// <param name="eDataType">数据类型</param>
        public static void TrackingCut(EDataType eDataType)
        {
            // Click id 161 marks the cut button. The label follows the same pattern as copy and
            // paste.
            TrackingManager.Click(Privonex.Tracking.model.EModuleCode.MODULE_GROUP, 161, "数据管理-剪切按钮" + eDataType.GetAttachBinderData()
                                , Privonex.Tracking.EDepth.CLICK, "");
        }

        /// <summary>
        /// 追踪埋点 - 粘贴
        /// </summary>
        /// <param name="eDataType">数据类型</param>
        public static void TrackingPaste(EDataType eDataType)
        {
            // Click id 162 marks the paste button.
            TrackingManager.Click(Privonex.Tracking.model.EModuleCode.MODULE_GROUP, 162, "数据管理-粘贴按钮" + eDataType.GetAttachBinderData()
                                , Privonex.Tracking.EDepth.CLICK, "");
        }
        #endregion

        #region 计划

        //计划复制
        internal static void PlanCopy(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            // Tracking is recorded before the task is created, so the click is counted even when
            // CreateCommand returns null and no dialog opens.
            TrackingCopy(Domain.CommEnum.EDataType.Plan);

            // CreateCommand may return null, and the caller then shows nothing. The callback
            // receives the arguments given to ShowDialog as its state array.
            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyData),
                PlanCopyWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                // The order of these arguments fixes the state indices in PlanCopyWorkEvent: key
                // at 0, ids at 1, selection at 2.
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        /// <summary>
        /// Runs as the task body. Every exit path except the early cancel return reports through
        /// task.Complate with true, false or null.
        /// </summary>
        static void PlanCopyWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                // Cancellation is checked once, before any work starts. A cancel requested later
                // is left to the export or paste call, which receives the task.
                if (task.IsCancel)
                {
                    // Uses the key-less lookup, because the key has not been read from state yet.
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                // The "as" casts give null instead of throwing if the state order changes, so a
                // mismatch shows up later inside the export call.
                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                // The export writes the rows to the system clipboard. The internal clipboard
                // record is set only when it returns true, so the two never disagree after a
                // failed export.
                if (new PlanExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    // Records which operation, data type, database and ids the clipboard holds,
                    // which is what a later paste reads to decide copy or move.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Plan, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopySuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, then reported as a failure so the progress dialog can
                // close.
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CopyFaild);
                // Complate with null here, unlike false for an ordinary failure, separates an
                // exception from an export that returned false.
                task.Complate(null, null, faild);
            }
        }

        //计划剪切
        internal static void PlanCut(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCut(Domain.CommEnum.EDataType.Plan);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutData),
                PlanCutWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        /// <summary>
        /// Same flow as PlanCopyWorkEvent, but it marks the clipboard as Cut. Nothing is removed
        /// here, because the move happens only when the data is pasted.
        /// </summary>
        static void PlanCutWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new PlanExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    // Cut only tags the clipboard data; the source rows stay in place until a
                    // paste succeeds.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Plan, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CutFaild);
                task.Complate(null, null, faild);
            }
        }

        //计划粘贴
        internal static void PlanPaste(DBKey key, CopyCutPasteModel dataSelect)
        {
            TrackingPaste(Domain.CommEnum.EDataType.Plan);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_PasteData),
                PlanPasteWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                // Plan paste takes no parent list, so the state holds only key at 0 and the paste
                // model at 1.
                pb.ShowDialog(key, dataSelect);
            }
        }

        /// <summary>
        /// Pastes plans from the clipboard model into the database named by key.
        /// </summary>
        static void PlanPasteWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                CopyCutPasteModel dataSelect = state[1] as CopyCutPasteModel;
                // The paste receives the task so it can report progress and observe cancellation.
                bool success = EditorDB.BPlan.Paste(task, key, dataSelect);

                // The center view and tree are refreshed on success and on failure alike, so
                // whatever the paste changed becomes visible either way.
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (success)
                {
                    // After a successful cut-paste the clipboard is cleared, so the same cut data
                    // cannot be moved a second time. Copied data stays available for repeated
                    // pastes.
                    if (dataSelect.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_PasteFaild);
                task.Complate(null, null, faild);
            }
        }
        #endregion

        #region 单元

        //单元复制
        internal static void GroupCopy(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCopy(Domain.CommEnum.EDataType.Group);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyData),
                GroupCopyWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        static void GroupCopyWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new GroupExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Group, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopySuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CopyFaild);
                task.Complate(null, null, faild);
            }
        }

        //单元剪切
        internal static void GroupCut(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCut(Domain.CommEnum.EDataType.Group);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_CutData ),
                GroupCutWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        static void GroupCutWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new GroupExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Group, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CutFaild);
                task.Complate(null, null, faild);
            }
        }

        //单元粘贴
        internal static void GroupPaste(DBKey key, List<long> aParentUuidList, CopyCutPasteModel dataSelect)
        {
            TrackingPaste(Domain.CommEnum.EDataType.Group);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_PasteData),
                GroupPasteWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                // Group paste also passes the selected parent ids, so the state order is key,
                // parent ids, paste model.
                pb.ShowDialog(key, aParentUuidList, dataSelect);
            }
        }

        /// <summary>
        /// Same flow as PlanPasteWorkEvent, with the target parent ids passed through to the paste.
        /// </summary>
        static void GroupPasteWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                CopyCutPasteModel dataSelect = state[2] as CopyCutPasteModel;
                // The ids here are the target parents chosen by the user, not the source rows
                // being pasted.
                bool success = EditorDB.BGroup.Paste(task, key, ids, dataSelect);

                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (success)
                {
                    if (dataSelect.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_PasteFaild);
                task.Complate(null, null, faild);
            }
        }

        #endregion

        #region 关键词
        //关键词复制
        internal static void KeywordCopy(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCopy(Domain.CommEnum.EDataType.Keyword);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyData),
                KeywordCopyWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        static void KeywordCopyWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new KeywordExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Keyword, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopySuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CopyFaild);
                task.Complate(null, null, faild);
            }
        }

        //关键词剪切
        internal static void KeywordCut(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCut(Domain.CommEnum.EDataType.Keyword);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_CutData ),
                KeywordCutWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        static void KeywordCutWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new KeywordExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Keyword, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CutFaild);
                task.Complate(null, null, faild);
            }
        }

        //关键词粘贴
        internal static void KeywordPaste(DBKey key, List<long> aParentUuidList, CopyCutPasteModel dataSelect)
        {
            TrackingPaste(Domain.CommEnum.EDataType.Keyword);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_PasteData),
                KeywordPasteWorkEvent, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                // The parent ids tell the keyword paste where the keywords go.
                pb.ShowDialog(key, aParentUuidList, dataSelect);
            }
        }

        static void KeywordPasteWorkEvent(TaskCommand task, Object[] state)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                CopyCutPasteModel dataSelect = state[2] as CopyCutPasteModel;
                // The keyword paste inserts under the parent ids taken from state[1].
                bool success = EditorDB.BKeyword.Paste(task, key, ids, dataSelect);

                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (success)
                {
                    if (dataSelect.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_PasteFaild);
                task.Complate(null, null, faild);
            }
        }

        #endregion

        #region 创意
        //创意复制
        internal static void CreativeCopy(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCopy(Domain.CommEnum.EDataType.Idea);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_CopyData),
                complate, ETaskType.CopyCutPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

#if false // repeat of the Idea copy worker, cut and paste in CopyCutPasteCommand.AndroidIosIdea.cs (complate, CutIdea, PasteIdea), built there
        static void CreativeCopyWorkEvent(TaskCommand task, Object[] state)
        {
            // While the offline database path is active, this returns before the cancel check and
            // before any Complate call, so no copy takes place.
            if (Domain.Common.DBManager.IsOfflineDBPath)
                return;

            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new CreativeExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Idea, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopySuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CopyFaild);
                task.Complate(null, null, faild);
            }

        }

        //创意剪切
        internal static void CreativeCut(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCut(Domain.CommEnum.EDataType.Idea);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutData),
                CreativeCutWorkEvent, ETaskType.CreativeCut, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        static void CreativeCutWorkEvent(TaskCommand task, Object[] state)
        {
            // In offline database mode the cut returns immediately, leaving both the system
            // clipboard and the cut record unchanged.
            if (Domain.Common.DBManager.IsOfflineDBPath)
                return;

            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new CreativeExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Idea, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CutFaild);
                task.Complate(null, null, faild);
            }
        }

        //创意粘贴
        internal static void CreativePaste(DBKey key, List<long> aParentUuidList, CopyCutPasteModel dataSelect)
        {
            TrackingPaste(Domain.CommEnum.EDataType.Idea);
            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_PasteData),
                CreativePasteWorkEvent, ETaskType.CreativePaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aParentUuidList, dataSelect);
            }
        }

        static void CreativePasteWorkEvent(TaskCommand task, Object[] state)
        {
            // In offline database mode nothing is pasted and the views are not refreshed.
            if (Domain.Common.DBManager.IsOfflineDBPath)
                return;

            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }


                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                CopyCutPasteModel dataSelect = state[2] as CopyCutPasteModel;
                // Creatives are pasted under the parent ids given at state[1].
                bool success = EditorDB.BCreative.Paste(task, key, ids, dataSelect);

                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (success)
                {
                    if (dataSelect.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_PasteFaild);
                task.Complate(null, null, faild);
            }
        }
#endif
        #endregion

        #region 地域

        //地域复制
        internal static void AreaCopy(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            // Area tracking uses the allowed-area data type, and that same type is stored on the
            // clipboard record.
            TrackingCopy(Domain.CommEnum.EDataType.OBJECT_TYPE_ALLOW_AREA);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyData),
                AreaCopyWorkEvent, ETaskType.AreaCopy, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        static void AreaCopyWorkEvent(TaskCommand task, Object[] state)
        {
            // As with creatives, area copy does nothing while the offline database path is active.
            if (Domain.Common.DBManager.IsOfflineDBPath)
                return;

            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new AreaExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.OBJECT_TYPE_ALLOW_AREA, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopySuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CopyFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CopyFaild);
                task.Complate(null, null, faild);
            }
        }

        //地域剪切
        internal static void AreaCut(DBKey key, List<long> aSelectUuids, ExportSelectModel dataSelect)
        {
            TrackingCut(Domain.CommEnum.EDataType.OBJECT_TYPE_ALLOW_AREA);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutData),
                AreaCutWorkEvent, ETaskType.AreaCut, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                pb.ShowDialog(key, aSelectUuids, dataSelect);
            }
        }

        static void AreaCutWorkEvent(TaskCommand task, Object[] state)
        {
            // In offline mode the area cut exits before reading state.
            if (Domain.Common.DBManager.IsOfflineDBPath)
                return;

            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                List<long> ids = state[1] as List<long>;
                ExportSelectModel dataSelect = state[2] as ExportSelectModel;
                if (new AreaExportClipboard(task, key, ids, dataSelect).ExportToClipboard())
                {
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.OBJECT_TYPE_ALLOW_AREA, key, ids);

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_CutSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_CutFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CutFaild);
                task.Complate(null, null, faild);
            }
        }

        //地域粘贴
        internal static void AreaPaste(DBKey key, CopyCutPasteModel dataSelect)
        {
            TrackingPaste(Domain.CommEnum.EDataType.OBJECT_TYPE_ALLOW_AREA);

            TaskCommand taskCommand = CommandManager.CreateCommand(key, Domain.Lang.LangModelHelper.GetUiLangByKey(key,LangKey.Generic_PasteData),
                AreaPasteWorkEvent, ETaskType.AreaPaste, true);
            if (taskCommand != null)
            {
                TaskProgressBar pb = new TaskProgressBar(taskCommand, true);
                // Area paste, like plan paste, takes no parent list, so the state holds key at 0
                // and the paste model at 1.
                pb.ShowDialog(key, dataSelect);
            }
        }

        static void AreaPasteWorkEvent(TaskCommand task, Object[] state)
        {
            // In offline database mode the area paste exits without pasting or refreshing.
            if (Domain.Common.DBManager.IsOfflineDBPath)
                return;

            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_CancelTheOperation));
                    return;
                }

                DBKey key = state[0] as DBKey;
                CopyCutPasteModel dataSelect = state[1] as CopyCutPasteModel;
                // The paste model alone decides where the areas are written, because no parent ids
                // are passed.
                bool success = EditorDB.BAllowArea.Paste(task, key, dataSelect);

                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (success)
                {
                    if (dataSelect.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }

                    string successMsg = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteSuccess);
                    task.Complate(true, null, successMsg);
                }
                else
                {
                    string faildMsgTemp = Domain.Lang.LangModelHelper.GetUiLangByKey(key, LangKey.Generic_PasteFaild);
                    task.Complate(false, null, faildMsgTemp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);

                string faild = Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.Generic_PasteFaild);
                task.Complate(null, null, faild);
            }
        }
        #endregion
    }
}
