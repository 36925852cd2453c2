using System;
using System.Collections.Generic;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain;
using Editor.Domain.CommEnum;
using System.Windows;
using Editor.BLL;

namespace Editor.Application.Command
{
    /// <summary>
    /// 词条编辑
    /// </summary>
    public partial class WordEditCommand
    {
#if false // repeat of the Android word edits in WordEditCommand.KeywordIdeaAndroid.cs (WordAndroid*), built there
        /// <summary>
        /// 插入的任务委托
        /// </summary>
        private static void WordInsertAndroidWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            // When this check fails the method returns before the try block, so Complate is not
            // called on this path and no message is shown for the task.
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                // Cancellation is checked once, before any argument is read or any data is
                // touched. After this point the edit runs to the end within this method.
                if (aTask.IsCancel)
                {
                    // A parameterless Complate marks a cancelled run. It is kept apart from the
                    // true, false and null outcomes used below.
                    aTask.Complate();
                    return;
                }
                // The argument order must match the ShowDialog call in WordInsertAndroid: key,
                // then selected ids, then model. A mismatched type becomes null through "as", and
                // no exception is thrown here.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordInsertEditModel aModel = aArgs[2] as WordInsertEditModel;
                // This instance is replaced by the value returned on the next line.
                AdvEditResult aResult = new AdvEditResult();

                // The task is passed in so the business layer can report progress and see
                // cancellation while it works through the selected ids.
                aResult = BAndroid.WordInsert(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                // Both views refresh whether the edit succeeded or failed. They do not refresh
                // when an exception is thrown.
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    // Complate is called with true for success, false for a reported failure and
                    // null for an exception. Each outcome has its own localised message.
                    aTask.Complate(true, aWorkMsg: I18n.Translate("task_insertwordcomplate"));
                    // The result check runs only on success, after the task has been completed.
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("task_word_update_failed"));
                }
            }
            catch (Exception ex)
            {
                // Any exception from the edit or the refresh is logged and turned into a null
                // outcome, so the dialog still receives a result.
                LogHelper.Log.Print.Error(ex);
                aTask.Complate(null, aWorkMsg: I18n.Translate("task_throw_exception"));
            }
        }

        private static void WordDeleteAndroidWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordDeleteAndroid. The model here
                // must be a WordDeleteEditModel.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordDeleteEditModel aModel = aArgs[2] as WordDeleteEditModel;
                AdvEditResult aResult = new AdvEditResult();

                aResult = BAndroid.WordDelete(aTask, aKey, aSelectedUuid, aModel);

                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                // Both views refresh whether the delete succeeded or failed.
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    // The success key is task_insertcomplate and the failure key is
                    // task_delete_failed. Changing either changes the text the user sees.
                    aTask.Complate(true, aWorkMsg: I18n.Translate("task_insertcomplate"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("task_delete_failed"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                aTask.Complate(null, aWorkMsg: I18n.Translate("task_throw_exception"));
            }
        }

        /// <summary>
        /// 删除词条
        /// </summary>
        internal static void WordDeleteAndroid(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aModel)
        {
            // Tracking is recorded before the command is created. It is therefore counted even
            // when CreateCommand returns null and nothing runs.
            TrackingDelete(EDataType.Android);

            // The work delegate is only registered here. It runs later on the task and receives
            // the three values given to ShowDialog as aArgs.
            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("group_edit"),
                WordDeleteAndroidWorkEvent,
                ETaskType.CommonEdit,
                true);
            // CreateCommand can return null. In that case no dialog opens and no edit runs.
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                // The order of these three values is the order the work event reads from aArgs, at
                // indexes 0, 1 and 2.
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }

        }


        private static void WordCommonAndroidWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordCommonAndroid. The model here
                // must be a WordCommonEditModel.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordCommonEditModel aModel = aArgs[2] as WordCommonEditModel;
                AdvEditResult aResult = new AdvEditResult();

                aResult = BAndroid.WordCommon(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    // Standardising uses the task_common_success and task_common_fail keys, not
                    // the insert or delete ones.
                    aTask.Complate(true, aWorkMsg: I18n.Translate("task_common_success"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("task_common_fail"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                aTask.Complate(null, aWorkMsg: I18n.Translate("task_throw_exception"));
            }
        }

        /// <summary>
        /// 词条规范
        /// </summary>
        internal static void WordCommonAndroid(DBKey aKey, List<long> aSelectedUuid, WordCommonEditModel aModel)
        {
            // Tracking for the standardising edit is recorded as soon as it is called, before the
            // task exists.
            TrackingCommon(EDataType.Android);

            // The task title key here is "Common". The insert, delete and replace edits use
            // group_edit instead.
            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("Common"),
                WordCommonAndroidWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }
        }
#endif

        private static void WordReplaceIosWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordReplaceIos. The model here
                // must be a WordReplaceEditModel.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordReplaceEditModel aModel = aArgs[2] as WordReplaceEditModel;
                AdvEditResult aResult = new AdvEditResult();

                aResult = BIos.WordReplace(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    // The replace edits use the Task_complate, Task_complate_fail and Task_faild
                    // keys. These differ from the keys used by the other edits.
                    aTask.Complate(true, aWorkMsg: I18n.Translate("Task_complate"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("Task_complate_fail"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // The exception message for replace is Task_faild, not task_throw_exception.
                aTask.Complate(null, aWorkMsg: I18n.Translate("Task_faild"));
            }
        }

        /// <summary>
        /// 替换词条
        /// </summary>
        internal static void WordReplaceIos(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aModel)
        {
            // iOS edits are tracked under EDataType.IOS.
            TrackingReplace(EDataType.IOS);

            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("group_edit"),
                WordReplaceIosWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }

        }

        /// <summary>
        /// 插入的任务委托
        /// </summary>
        private static void WordInsertIosWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordInsertIos.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordInsertEditModel aModel = aArgs[2] as WordInsertEditModel;
                AdvEditResult aResult = new AdvEditResult();

                // The iOS edits are handled by BIos. Apart from that, the flow matches the Android
                // insert.
                aResult = BIos.WordInsert(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTask.Complate(true, aWorkMsg: I18n.Translate("task_insertwordcomplate"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("task_word_update_failed"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                aTask.Complate(null, aWorkMsg: I18n.Translate("task_throw_exception"));
            }
        }

        /// <summary>
        /// 插入词条
        /// </summary>
        internal static void WordInsertIos(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aModel)
        {
            // Tracking is recorded before the command is created, as in the Android methods.
            TrackingInsert(EDataType.IOS);

            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("group_edit"),
                WordInsertIosWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }

        }

        private static void WordDeleteIosWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordDeleteIos.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordDeleteEditModel aModel = aArgs[2] as WordDeleteEditModel;
                AdvEditResult aResult = new AdvEditResult();

                aResult = BIos.WordDelete(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTask.Complate(true, aWorkMsg: I18n.Translate("task_insertcomplate"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("task_delete_failed"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                aTask.Complate(null, aWorkMsg: I18n.Translate("task_throw_exception"));
            }
        }

        /// <summary>
        /// 删除词条
        /// </summary>
        internal static void WordDeleteIos(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aModel)
        {
            // Tracking is recorded before the command is created, as in the Android methods.
            TrackingDelete(EDataType.IOS);

            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("group_edit"),
                WordDeleteIosWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }

        }

        private static void WordCommonIosWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordCommonIos.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordCommonEditModel aModel = aArgs[2] as WordCommonEditModel;
                AdvEditResult aResult = new AdvEditResult();

                aResult = BIos.WordCommon(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTask.Complate(true, aWorkMsg: I18n.Translate("task_common_success"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("task_common_fail"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                aTask.Complate(null, aWorkMsg: I18n.Translate("task_throw_exception"));
            }
        }

        /// <summary>
        /// 词条规范
        /// </summary>
        internal static void WordCommonIos(DBKey aKey, List<long> aSelectedUuid, WordCommonEditModel aModel)
        {
            TrackingCommon(EDataType.IOS);

            // The title key is "Common", the same as the Android standardising edit.
            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("Common"),
                WordCommonIosWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }
        }

        /// <summary>
        /// 插入的任务委托
        /// </summary>
        private static void WordInsertLinkWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordInsertLink.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordInsertEditModel aModel = aArgs[2] as WordInsertEditModel;
                AdvEditResult aResult = new AdvEditResult();

                // The sub-link edits are handled by BSublink and share the Android result keys.
                aResult = BSublink.WordInsert(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTask.Complate(true, aWorkMsg: I18n.Translate("task_insertwordcomplate"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("task_word_update_failed"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                aTask.Complate(null, aWorkMsg: I18n.Translate("task_throw_exception"));
            }
        }

        /// <summary>
        /// 插入词条
        /// </summary>
        internal static void WordInsertLink(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aModel)
        {
            // Sub-link edits are tracked under EDataType.Sublink.
            TrackingInsert(EDataType.Sublink);

            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("group_edit"),
                WordInsertLinkWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }

        }

        /// <summary>
        /// 删除词条
        /// </summary>
        internal static void WordDeleteLink(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aModel)
        {
            TrackingDelete(EDataType.Sublink);

            // WordDeleteLinkWorkEvent receives the same three arguments in the same order as the
            // other delete events.
            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("group_edit"),
                WordDeleteLinkWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }

        }


        private static void WordReplaceLinkWorkEvent(TaskCommand aTask, object[] aArgs)
        {
            if (!Pub.Class.CheckUpdate.CheckEditProductVersion())
                return;

            try
            {
                if (aTask.IsCancel)
                {
                    aTask.Complate();
                    return;
                }
                // Same argument order as the ShowDialog call in WordReplaceLink.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordReplaceEditModel aModel = aArgs[2] as WordReplaceEditModel;
                AdvEditResult aResult = new AdvEditResult();

                aResult = BSublink.WordReplace(aTask, aKey, aSelectedUuid, aModel);
                //刷新界面
                Application.Manager.MainManager.ToDisplayCenter(aKey);
                Application.Manager.MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTask.Complate(true, aWorkMsg: I18n.Translate("Task_complate"));
                    Manager.CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTask.Complate(false, aWorkMsg: I18n.Translate("Task_complate_fail"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // The exception message for replace is Task_faild, matching the iOS replace.
                aTask.Complate(null, aWorkMsg: I18n.Translate("Task_faild"));
            }
        }

        /// <summary>
        /// 替换词条
        /// </summary>
        internal static void WordReplaceLink(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aModel)
        {
            // Sub-link replace is tracked under EDataType.Sublink.
            TrackingReplace(EDataType.Sublink);

            var t = Editor.Application.Manager.CommandManager.CreateCommand(
                aKey,
                I18n.Translate("group_edit"),
                WordReplaceLinkWorkEvent,
                ETaskType.CommonEdit,
                true);
            if (t != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar bar = new CustomControls.CustomProgressBar.TaskProgressBar(t, true, false, false);
                bar.ShowDialog(aKey, aSelectedUuid, aModel);
            }

        }
    }
}
