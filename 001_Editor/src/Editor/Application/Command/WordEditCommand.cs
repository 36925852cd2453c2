namespace Editor.Application.Command
{
    using Editor.Application.CustomControls.CustomProgressBar;
    using Editor.Application.Manager;
    using Editor.BLL.EditorDB;
    using Editor.Domain.CommEnum;
    using Editor.Domain.Common;

    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using Privonex.Tracking;
    using Privonex.Tracking.model;
    using Pro.Common;

    public partial class WordEditCommand
    {
        /// <summary>
        /// These four methods log one usage click each under SysWordEdit. Replace, insert, delete
        /// and common use the consecutive codes 170 to 173 (0xab is 171). The event text is a
        /// string-table entry followed by the data type's attached binder data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TrackingReplace(EDataType eDataType)
        {
            // The same code is shared by plan, group and word-edit replaces. Only the EDataType
            // suffix in the text separates them.
            TrackingManager.Click(EModuleCode.SysWordEdit, 170, (Obfuscator.Hidden.Text(126474) + eDataType.GetAttachBinderData()), EDepth.Normal, "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TrackingInsert(EDataType eDataType)
        {
            TrackingManager.Click(EModuleCode.SysWordEdit, 0xab, (Obfuscator.Hidden.Text(126490) + eDataType.GetAttachBinderData()), EDepth.Normal, "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TrackingDelete(EDataType eDataType)
        {
            TrackingManager.Click(EModuleCode.SysWordEdit, 0xac, (Obfuscator.Hidden.Text(126506) + eDataType.GetAttachBinderData()), EDepth.Normal, "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TrackingCommon(EDataType eDataType)
        {
            TrackingManager.Click(EModuleCode.SysWordEdit, 0xad, (Obfuscator.Hidden.Text(126522) + eDataType.GetAttachBinderData()), EDepth.Normal, "");
        }

        /// <summary>
        /// This method starts a keyword replace over the selected plans. Tracking is logged first,
        /// so a click is recorded even when no task gets created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PlanWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            TrackingReplace(EDataType.Plan);
            // CreateCommand may return null. When it does, no dialog opens and PlanWordReplaceWork
            // never runs. The last argument and ETaskType.Normal are the same for every launcher
            // here.
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordreplceperson", PlanWordReplaceWork, ETaskType.Normal, true);
            if (task != null)
            {
                // The dialog owns the run: ShowDialog passes the object array on as the work
                // method's args.
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                // The order of this array must match the index reads in PlanWordReplaceWork.
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Every work method below follows the same order: check for cancel, unpack args, run the
        /// edit, refresh the views, then complete the task. Apart from the model type and the BPlan
        /// or BGroup call, they differ only in their message strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PlanWordReplaceWork(TaskCommand task, object[] args)
        {
            try
            {
                // The task can already be cancelled before any work starts. In that case it is
                // completed with a null status and returns before the args are read, so no data is
                // touched.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126554), 0);
                    return;
                }
                // The args arrive in the order the launcher passed to ShowDialog: key, selected
                // ids, model. Because the casts use "as", a reordered or wrong-typed array gives
                // nulls here instead of an exception at this point.
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordReplaceEditModel model = args[2] as WordReplaceEditModel;
                // This instance is replaced on the next line, so the result always comes from the
                // BPlan call.
                AdvEditResult result = new AdvEditResult();
                result = BPlan.WordReplace(task, dBKey, source, model);
                // Both views are refreshed before the result is checked. They are therefore
                // redrawn whether the edit reports success or failure.
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                // Success completes with true and failure with false. Cancel and the catch block
                // use null, so the dialog can tell the three outcomes apart.
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126562), 0);
                    // The result check runs only on success, and only after the task has been
                    // completed.
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126570), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126578), 0);
            }
        }

        /// <summary>
        /// This method works like PlanWordReplace but runs BPlan.WordInsert with an insert model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PlanWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            TrackingInsert(EDataType.Plan);
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordinsertperson", PlanWordInsertWork, ETaskType.Normal, true);
            if (task != null)
            {
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PlanWordInsertWork(TaskCommand task, object[] args)
        {
            try
            {
                // A pre-cancelled task completes with a null status before any args are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126602), 0);
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordInsertEditModel model = args[2] as WordInsertEditModel;
                AdvEditResult result = new AdvEditResult();
                result = BPlan.WordInsert(task, dBKey, source, model);
                // The views are refreshed whatever the result.
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126610), 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126618), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126626), 0);
            }
        }

        /// <summary>
        /// This method works like PlanWordReplace but runs BPlan.WordDelete with a delete model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PlanWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            TrackingDelete(EDataType.Plan);
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordeleteperson", PlanWordDeleteWork, ETaskType.Normal, true);
            if (task != null)
            {
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PlanWordDeleteWork(TaskCommand task, object[] args)
        {
            try
            {
                // A pre-cancelled task completes with a null status before any args are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126650), 0);
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordDeleteEditModel model = args[2] as WordDeleteEditModel;
                AdvEditResult result = new AdvEditResult();
                result = BPlan.WordDelete(task, dBKey, source, model);
                // The views are refreshed whatever the result.
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126658), 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126666), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126674), 0);
            }
        }

        /// <summary>
        /// This method works like PlanWordReplace but runs BPlan.WordCommon for common changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PlanWordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel model)
        {
            TrackingCommon(EDataType.Plan);
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordcommonperson", PlanWordCommonWork, ETaskType.Normal, true);
            if (task != null)
            {
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PlanWordCommonWork(TaskCommand task, object[] args)
        {
            try
            {
                // A pre-cancelled task completes with a null status before any args are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126698), 0);
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordCommonEditModel model = args[2] as WordCommonEditModel;
                AdvEditResult result = new AdvEditResult();
                result = BPlan.WordCommon(task, dBKey, source, model);
                // The views are refreshed whatever the result.
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126706), 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126714), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126722), 0);
            }
        }

        /// <summary>
        /// The group launchers mirror the plan launchers. They log with EDataType.Guopei and run
        /// the BGroup calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GroupWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            TrackingReplace(EDataType.Group);
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordreplceguopei", GroupWordReplaceWork, ETaskType.Normal, true);
            if (task != null)
            {
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GroupWordReplaceWork(TaskCommand task, object[] args)
        {
            try
            {
                // A pre-cancelled task completes with a null status before any args are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126746), 0);
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordReplaceEditModel model = args[2] as WordReplaceEditModel;
                AdvEditResult result = new AdvEditResult();
                result = BGroup.WordReplace(task, dBKey, source, model);
                // The views are refreshed whatever the result.
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126754), 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126762), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126770), 0);
            }
        }

        /// <summary>
        /// This method is the group version of PlanWordInsert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GroupWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            TrackingInsert(EDataType.Group);
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordinsertguopei", GroupWordInsertWork, ETaskType.Normal, true);
            if (task != null)
            {
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GroupWordInsertWork(TaskCommand task, object[] args)
        {
            try
            {
                // A pre-cancelled task completes with a null status before any args are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126794), 0);
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordInsertEditModel model = args[2] as WordInsertEditModel;
                AdvEditResult result = new AdvEditResult();
                result = BGroup.WordInsert(task, dBKey, source, model);
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126802), 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126810), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126818), 0);
            }
        }

        /// <summary>
        /// This method is the group version of PlanWordDelete.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GroupWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            TrackingDelete(EDataType.Group);
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordeleteguopei", GroupWordDeleteWork, ETaskType.Normal, true);
            if (task != null)
            {
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GroupWordDeleteWork(TaskCommand task, object[] args)
        {
            try
            {
                // A pre-cancelled task completes with a null status before any args are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126842), 0);
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordDeleteEditModel model = args[2] as WordDeleteEditModel;
                AdvEditResult result = new AdvEditResult();
                result = BGroup.WordDelete(task, dBKey, source, model);
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126850), 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126858), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126866), 0);
            }
        }

        /// <summary>
        /// This method is the group version of PlanWordCommon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GroupWordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel model)
        {
            TrackingCommon(EDataType.Group);
            TaskCommand task = CommandManager.CreateCommand(dbKey, "wordcommonguopei", GroupWordCommonWork, ETaskType.Normal, true);
            if (task != null)
            {
                TaskProgressBar taskBar = new TaskProgressBar(task, true, false, false);
                taskBar.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GroupWordCommonWork(TaskCommand task, object[] args)
        {
            try
            {
                // A pre-cancelled task completes with a null status before any args are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(126890), 0);
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                List<long> source = args[1] as List<long>;
                WordCommonEditModel model = args[2] as WordCommonEditModel;
                AdvEditResult result = new AdvEditResult();
                result = BGroup.WordCommon(task, dBKey, source, model);
                MainManager.ToDisplayCenter(dBKey);
                MainManager.ToDisplayTree(dBKey);
                if (result.Result)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(126898), 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(126906), 0);
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
                task.Complate(null, null, Obfuscator.Hidden.Text(126914), 0);
            }
        }

#if false // repeat of WordKeywordReplace in WordEditCommand.KeywordIdeaAndroid.cs, built there
        /// <summary>
        /// This method logs with EDataType.WordEdit and gets its command name from the string table
        /// instead of a literal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WordEditReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            TrackingReplace(EDataType.WordEdit);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(126922), WordEditReplaceWork, ETaskType.Normal, true);
            // When no task is created, nothing runs after the tracking click.
            if (task != null)
            {
                TaskProgressBar progress = new TaskProgressBar(task, true, false, false);
                progress.ShowDialog(new object[] { dbKey, aSelectedUuid, model });
            }
        }
#endif
    }
}
