/*
 * Runs exports of several record kinds (accounts, plans, groups, keywords, ideas, sublinks,
 * templates) as progress-tracked tasks. Each internal Export method sends a tracking click, asks
 * CommandManager.CreateCommand for a task bound to its matching private Run worker, and, if a task
 * comes back, opens a TaskProgressBar with the export inputs packed into an object array. Each Run
 * worker reads those inputs back from its args array by position, so the order packed in an Export
 * method must match the indexes read in its worker. A worker stops early on cancellation;
 * otherwise it builds the matching exporter, passes the exporter's boolean result to Complate and
 * shows a message dialog through InvokeHelper. Exceptions are logged, and inside a worker they
 * also finish the task with a null result.
 */
using Editor.BLL.ImportExport.Export;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;



namespace Editor.Application.Command
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is shared between exports apart from
    /// what CommandManager and the exporters keep themselves.
    /// </summary>
    public class ExportCommand
    {
        /// <summary>
        /// Records a click under module code 个人中心 and bury point 管理台页面_推广管理_导出_数据, labelled with a
        /// fixed prefix plus the value that GetAttachBinderData returns for the given data type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TrackingExport(Editor.Domain.CommEnum.EDataType eDataType)
        {
            // The bury-point enum member is cast to long because that is the type passed to Click;
            // the module code is passed as its enum value.
            Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.个人中心,
                   (long)Privonex.Tracking.EBuryPointCode.管理台页面_推广管理_导出_数据,
                   "选择导出类型:" + eDataType.GetAttachBinderData());
        }


        /// <summary>
        /// Entry point for account export, and the only one that takes no list of selected ids, so
        /// it packs a two-element argument array instead of three or four.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportAccount(DBKey dbKey, ExportSelectModel selectModel)
        {
            // Any exception from tracking, task creation or the dialog is logged and swallowed
            // here, so the caller gets no signal that the export never started.
            try
            {
                // Tracking runs before the task is created, so a click is recorded even when
                // CreateCommand returns null or a later step throws.
                TrackingExport(Domain.CommEnum.EDataType.Account);

                // Binds RunAccountExport as the worker for the new task, with task type 无取消任务数量限制
                // and the flag true.
                var command = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, "",
                                   RunAccountExport, Domain.CommEnum.ETaskType.无取消任务数量限制, true);
                // A null command means no task was created; nothing is shown and no export runs.
                if (command != null)
                {
                    var progressBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, true, false);
                    // Packs the worker inputs as [dbKey, selectModel]; RunAccountExport reads
                    // index 0 as DBKey and index 1 as ExportSelectModel.
                    progressBar.ShowDialog(new object[] { dbKey, selectModel });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Worker for account export; every path that finishes inside the try calls Complate once,
        /// with true, false or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunAccountExport(Domain.Common.TaskCommand command, object[] args)
        {
            try
            {
                // A task that is already cancelled finishes with a null result and never builds an
                // exporter.
                if (command.IsCancel)//判断任务状态
                {
                    command.Complate(null, null, "");
                    return;
                }

                // The `as` casts give null instead of throwing when an element has another type,
                // and those nulls reach the exporter constructor unchecked.
                var dbKey = args[0] as DBKey;
                var selectModel = args[1] as ExportSelectModel;



                // The exporter receives the task command along with the database key and the
                // selection, so it works within the same task that Complate later finishes.
                var export = new AccountExport(command, dbKey, selectModel);


                // The exporter's boolean maps straight to Complate(true) or Complate(false); both
                // branches then show a message dialog.
                if (export.ToAccountExport())
                {
                    command.Complate(true, null, "");
                    // The dialog is routed through InvokeHelper.Invoke at
                    // DispatcherPriority.Normal instead of being shown directly from the worker.
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    command.Complate(false, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                // A thrown exception is logged and the task finishes with a null result, the same
                // value the cancellation path reports.
                LogHelper.Log.Print.Error(ex);

                command.Complate(null, null, "");
            }
        }

        /// <summary>
        /// Plan export; its three-element argument array [dbKey, aSelectUuids, selectModel] uses
        /// the same layout as the group, keyword, idea and sublink exports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportPlans(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel selectModel)
        {
            try
            {

                TrackingExport(Editor.Domain.CommEnum.EDataType.Plan);

                // Binds RunPlanExport as the worker, with the same task type and flag as the other
                // exports.
                var command = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, "", RunPlanExport,
                    Domain.CommEnum.ETaskType.无取消任务数量限制, true);
                if (command != null)
                {
                    var progressBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, true, false);
                    // Index 1 carries the selected ids as List<long>, which RunPlanExport casts
                    // back with `as`.
                    progressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Worker for plan export, following the same cancel, export and finish sequence as
        /// RunAccountExport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunPlanExport(Domain.Common.TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)//判断任务状态
                {
                    command.Complate(null, null, "");
                    return;
                }

                // Indexes 0 to 2 must stay in the order ExportPlans packs them, because a swapped
                // element becomes null through the `as` cast instead of raising an error.
                var dbKey = args[0] as DBKey;
                var selectUuids = args[1] as List<long>;
                var selectModel = args[2] as ExportSelectModel;

                // PlanExportCsv takes the task command, key, selected ids and selection model;
                // ToPlanExport decides the result reported below.
                var export = new PlanExportCsv(command, dbKey, selectUuids, selectModel);
                if (export.ToPlanExport())
                {
                    command.Complate(true, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    command.Complate(false, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "");
            }
        }

        /// <summary>
        /// Group export; it creates a task bound to RunGroupExport with the same three-element
        /// argument layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportGroups(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel selectModel)
        {
            try
            {

                TrackingExport(Editor.Domain.CommEnum.EDataType.Group);

                var command = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, "", RunGroupExport,
                        Domain.CommEnum.ETaskType.无取消任务数量限制, true);
                if (command != null)
                {
                    var progressBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, true, false);
                    // Packs [dbKey, aSelectUuids, selectModel] for RunGroupExport.
                    progressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Worker for group export; cancellation and exceptions finish the task with null, and the
        /// exporter result finishes it with true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunGroupExport(Domain.Common.TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)//判断任务状态
                {
                    command.Complate(null, null, "");
                    return;
                }

                var dbKey = args[0] as DBKey;
                var selectUuids = args[1] as List<long>;
                var selectModel = args[2] as ExportSelectModel;

                // GroupExportCsv is built only after the cancel check, so a cancelled task never
                // touches the database key or the selection.
                var export = new GroupExportCsv(command, dbKey, selectUuids, selectModel);
                if (export.ToGroupExport())
                {
                    command.Complate(true, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    command.Complate(false, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "");
            }
        }

        /// <summary>
        /// Keyword export; it tracks the Keyword data type before creating a task bound to
        /// RunKeywordExport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportKeywords(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel selectModel)
        {
            try
            {
                TrackingExport(Editor.Domain.CommEnum.EDataType.Keyword);

                var command = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, "", RunKeywordExport,
                        Domain.CommEnum.ETaskType.无取消任务数量限制, true);
                if (command != null)
                {
                    var progressBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, true, false);
                    // Packs [dbKey, aSelectUuids, selectModel] for RunKeywordExport.
                    progressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Worker for keyword export, with the same three-way Complate outcome as the other
        /// workers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunKeywordExport(Domain.Common.TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)//判断任务状态
                {
                    command.Complate(null, null, "");
                    return;
                }

                var dbKey = args[0] as DBKey;
                var selectUuids = args[1] as List<long>;
                var selectModel = args[2] as ExportSelectModel;

                // KeywordExportCsv receives the unpacked values as they are; any element that
                // failed its cast arrives as null.
                var export = new KeywordExportCsv(command, dbKey, selectUuids, selectModel);

                if (export.ToKeywordExport())
                {
                    command.Complate(true, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    command.Complate(false, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "");
            }
        }

        /// <summary>
        /// Idea export; it tracks the Idea data type and binds RunIdeaExport as the worker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportIdeas(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel selectModel)
        {
            try
            {
                TrackingExport(Editor.Domain.CommEnum.EDataType.Idea);

                var command = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, "", RunIdeaExport,
                        Domain.CommEnum.ETaskType.无取消任务数量限制, true);
                if (command != null)
                {
                    var progressBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, true, false);
                    // Packs [dbKey, aSelectUuids, selectModel] for RunIdeaExport.
                    progressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Worker for idea export; the exporter's boolean becomes the Complate result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunIdeaExport(Domain.Common.TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)//判断任务状态
                {
                    command.Complate(null, null, "");
                    return;
                }

                var dbKey = args[0] as DBKey;
                var selectUuids = args[1] as List<long>;
                var selectModel = args[2] as ExportSelectModel;

                // IdeaExportCsv gets the task command so it works within the task this method
                // finishes.
                var export = new IdeaExportCsv(command, dbKey, selectUuids, selectModel);

                if (export.ToIdeaExport())
                {
                    command.Complate(true, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    command.Complate(false, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "");
            }
        }

        /// <summary>
        /// Sublink export; it creates a task bound to RunSublinkExport with the three-element
        /// argument layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportSublinks(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel selectModel)
        {
            try
            {
                TrackingExport(Editor.Domain.CommEnum.EDataType.Idea);


                var command = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, "", RunSublinkExport,
                        Domain.CommEnum.ETaskType.无取消任务数量限制, true);
                if (command != null)
                {
                    var progressBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, true, false);
                    // Packs [dbKey, aSelectUuids, selectModel] for RunSublinkExport.
                    progressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Worker for sublink export, following the same cancel, export and finish sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunSublinkExport(Domain.Common.TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)//判断任务状态
                {
                    command.Complate(null, null, "");
                    return;
                }

                var dbKey = args[0] as DBKey;
                var selectUuids = args[1] as List<long>;
                var selectModel = args[2] as ExportSelectModel;

                // SublinkExportCsv's ToSublinkExport result decides between Complate(true) and
                // Complate(false).
                var export = new SublinkExportCsv(command, dbKey, selectUuids, selectModel);

                if (export.ToSublinkExport())
                {
                    command.Complate(true, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    command.Complate(false, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "");
            }
        }

        /// <summary>
        /// Template export; it is the only entry point that forwards a data type to its worker, as
        /// a fourth array element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportTemplate(DBKey dbKey, List<long> aSelectUuids, ExportSelectModel selectModel, Domain.CommEnum.EDataType dataType)
        {
            try
            {
                TrackingExport(Editor.Domain.CommEnum.EDataType.Idea);

                var command = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, "", RunTemplateExport,
                       Domain.CommEnum.ETaskType.无取消任务数量限制, true);
                if (command != null)
                {
                    var progressBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, true, false);
                    // dataType is an enum value, so placing it in the object array boxes it;
                    // RunTemplateExport unboxes it from index 3.
                    progressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel, dataType });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Worker for template export; it needs four arguments, where the other workers need two or
        /// three.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunTemplateExport(Domain.Common.TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)//判断任务状态
                {
                    command.Complate(null, null, "");
                    return;
                }

                var dbKey = args[0] as DBKey;
                var selectUuids = args[1] as List<long>;
                var selectModel = args[2] as ExportSelectModel;
                // Casting with `as` to a nullable enum gives null when index 3 holds no EDataType.
                // For example, a three-element array would already throw on args[3], and a wrong
                // element type would make dataType.Value throw; either way the catch logs it and
                // finishes the task with null.
                var dataType = args[3] as Domain.CommEnum.EDataType?;

                // dataType.Value is read here, so a null from the cast above fails before any
                // template export work starts.
                var export = new TemplateExportCsv(command, dbKey, selectUuids, selectModel, dataType.Value);

                if (export.ToTemplateExport())
                {
                    command.Complate(true, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    command.Complate(false, null, "");
                    InvokeHelper.Invoke(null, new Action(() => Pro.ExControls.Windows.MessageDialog.Show("")), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the cast, the exporter or the dialog call all end up here, and
                // the task is finished with a null result.
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "");
            }
        }
    }
}
