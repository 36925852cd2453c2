/*
 * Runs word-level bulk edits (replace, insert, delete and a combined edit) over keyword, idea and
 * Android data as cancellable tasks behind a modal progress dialog. Each edit is a pair of
 * methods. The internal entry point records the edit kind, asks the command manager for a
 * TaskCommand bound to the private overload, and opens a TaskProgressBar with the key, the
 * selected ids and the edit model packed into an array. The private overload unpacks that array by
 * position, calls the matching BKeyword, BIdea or BAndroid method, refreshes the views and
 * completes the task.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System;
using System.Collections.Generic;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {

        #region 关键词替换
        /// <summary>
        /// Entry point for replacing words in the selected keywords. The Tracking call runs before
        /// any command is created, so it is recorded even when CreateCommand returns null and no
        /// dialog opens. The key, the selected ids and the model are only forwarded. Nothing here
        /// checks them for null or for an empty selection.
        /// </summary>
        internal static void WordKeywordReplace(DBKey dKey, List<long> aSelectedUuid, WordReplaceEditModel mWord)
        {
            TrackingReplace(EDataType.Keyword);

            // The method group resolves to the private (TaskCommand, object[]) overload below,
            // which becomes the task body. The display name, the advanced-edit task type and the
            // trailing true go to the command manager unchanged.
            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "关键词替换", WordKeywordReplace, ETaskType.关键词_高级编辑, true);
            // A null command means the manager made no task. The method then returns without
            // showing anything and without telling the caller.
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                // The order dKey, selection, model is the contract with the worker, which reads
                // para[0], para[1] and para[2]. If either side is reordered, the as casts quietly
                // produce nulls instead of failing.
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Task body for keyword replace, called with the command and the array given to
        /// ShowDialog. Every path ends in a Complate call: cancel, success, failure or exception.
        /// AdvEditResultCheck runs inside the try, so an exception from it reaches the catch after
        /// the task has already been completed as successful.
        /// </summary>
        private static void WordKeywordReplace(TaskCommand sender, object[] para)
        {
            try
            {
                // Cancellation is checked only once, before any work starts. The cancel outcome
                // passes null as the first Complate argument, the same value the exception path
                // uses, together with the abort message.
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                // The as casts yield null rather than throwing when an element has another type. A
                // shorter array throws IndexOutOfRangeException, and the catch reports that as a
                // failure.
                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordReplaceEditModel mWord = para[2] as WordReplaceEditModel;

                AdvEditResult result = new AdvEditResult();

                // The running task is handed to BKeyword.WordReplace along with the unpacked
                // arguments. The Result flag of the AdvEditResult it returns picks the branch
                // below.
                result = BKeyword.WordReplace(sender, dKey, aSelectedUuid, mWord);

                // Both views are refreshed before the outcome is known, so the display also
                // updates after a failed edit. If WordReplace throws, control jumps to the catch
                // and no refresh happens.
                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                // When Result is true, the task completes with true and the success message, and
                // only then does the check manager receive the result. When it is false, the task
                // completes with false and the failure message, and the check is skipped.
                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                // An exception from unpacking, the business call, the refresh or the check is
                // logged and reported with the failure message. The first argument is null rather
                // than false.
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }

        #endregion

        #region 关键词插入

        /// <summary>
        /// Same flow as keyword replace, but for insertion. TrackingInsert is recorded, and the
        /// worker receives a WordInsertEditModel in the third slot.
        /// </summary>
        internal static void WordKeywordInsert(DBKey dKey, List<long> aSelectedUuid, WordInsertEditModel mWord)
        {
            TrackingInsert(EDataType.Keyword);

            // Registered under the insert display name with the same task type as the keyword
            // replace command.
            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "关键词插入", WordKeywordInsert, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Worker for keyword insert. It mirrors the replace worker step for step, so a change to
        /// outcome handling in one worker needs the same change in all twelve to keep them
        /// consistent.
        /// </summary>
        private static void WordKeywordInsert(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                // para[2] must be a WordInsertEditModel here. A replace or delete model in this
                // slot becomes null through the cast.
                WordInsertEditModel mWord = para[2] as WordInsertEditModel;

                AdvEditResult result = new AdvEditResult();

                // BKeyword.WordInsert performs the insertion, and the refresh below follows it
                // whatever the result.
                result = BKeyword.WordInsert(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 关键词删除
        /// <summary>
        /// Keyword deletion entry point. It is tracked as a delete and carries a
        /// WordDeleteEditModel to the worker.
        /// </summary>
        internal static void WordKeywordDelete(DBKey dKey, List<long> aSelectedUuid, WordDeleteEditModel mWord)
        {
            TrackingDelete(EDataType.Keyword);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "关键词删除", WordKeywordDelete, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                // Same argument order as the other entry points, with the delete model last.
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Worker for keyword delete. Its cancel check, refresh and completion rules match the
        /// replace worker.
        /// </summary>
        private static void WordKeywordDelete(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordDeleteEditModel mWord = para[2] as WordDeleteEditModel;

                AdvEditResult result = new AdvEditResult();

                // BKeyword.WordDelete removes words from the selected keywords. Its result flag
                // alone decides success or failure.
                result = BKeyword.WordDelete(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 关键词增删改

        /// <summary>
        /// Entry point for the combined edit on keywords, named add/delete/modify in its display
        /// name. It takes a WordCommonEditModel and is tracked with TrackingCommon.
        /// </summary>
        internal static void WordKeywordCommon(DBKey dKey, List<long> aSelectedUuid, WordCommonEditModel mWord)
        {
            TrackingCommon(EDataType.Keyword);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "关键词增删改", WordKeywordCommon, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Worker for the combined keyword edit, dispatching to BKeyword.WordCommon.
        /// </summary>
        private static void WordKeywordCommon(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordCommonEditModel mWord = para[2] as WordCommonEditModel;

                AdvEditResult result = new AdvEditResult();

                result = BKeyword.WordCommon(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    // The check manager sees the result only on success, after the task has
                    // already been marked complete.
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 创意替换
        /// <summary>
        /// First of the idea operations. EDataType.Idea is tracked, but the command is created with
        /// the same keyword advanced-edit task type that all twelve entry points pass.
        /// </summary>
        internal static void WordIdeaReplace(DBKey dKey, List<long> aSelectedUuid, WordReplaceEditModel mWord)
        {
            TrackingReplace(EDataType.Idea);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意替换", WordIdeaReplace, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Worker for idea replace. It uses the same WordReplaceEditModel type as the keyword path
        /// and routes to BIdea instead of BKeyword.
        /// </summary>
        private static void WordIdeaReplace(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordReplaceEditModel mWord = para[2] as WordReplaceEditModel;

                AdvEditResult result = new AdvEditResult();

                // BIdea.WordReplace receives the running task, the key, the selection and the
                // replace model, in the same order as BKeyword.WordReplace.
                result = BIdea.WordReplace(sender, dKey, aSelectedUuid, mWord);

                // The key is refreshed in the center and tree views even when the idea edit
                // reports failure.
                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }

        #endregion

        #region 创意插入

        /// <summary>
        /// Idea insertion entry point, tracked as an insert for EDataType.Idea.
        /// </summary>
        internal static void WordIdeaInsert(DBKey dKey, List<long> aSelectedUuid, WordInsertEditModel mWord)
        {
            TrackingInsert(EDataType.Idea);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意插入", WordIdeaInsert, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        private static void WordIdeaInsert(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordInsertEditModel mWord = para[2] as WordInsertEditModel;

                AdvEditResult result = new AdvEditResult();

                // BIdea.WordInsert performs the insertion on the selected ideas.
                result = BIdea.WordInsert(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 创意删除
        /// <summary>
        /// Idea deletion entry point, tracked as a delete for EDataType.Idea.
        /// </summary>
        internal static void WordIdeaDelete(DBKey dKey, List<long> aSelectedUuid, WordDeleteEditModel mWord)
        {
            TrackingDelete(EDataType.Idea);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意删除", WordIdeaDelete, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Worker for idea delete. A cancelled task returns before the array is read, so nothing is
        /// cast or refreshed on that path.
        /// </summary>
        private static void WordIdeaDelete(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordDeleteEditModel mWord = para[2] as WordDeleteEditModel;

                AdvEditResult result = new AdvEditResult();

                // BIdea.WordDelete does the deletion, and its result drives the completion status.
                result = BIdea.WordDelete(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 创意增删改

        /// <summary>
        /// Combined edit entry point for ideas, pairing TrackingCommon with a WordCommonEditModel.
        /// </summary>
        internal static void WordIdeaCommon(DBKey dKey, List<long> aSelectedUuid, WordCommonEditModel mWord)
        {
            TrackingCommon(EDataType.Idea);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意增删改", WordIdeaCommon, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        private static void WordIdeaCommon(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordCommonEditModel mWord = para[2] as WordCommonEditModel;

                AdvEditResult result = new AdvEditResult();

                // BIdea.WordCommon applies the combined edit on the selected ideas.
                result = BIdea.WordCommon(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 创意标题替换
        /// <summary>
        /// First of the Android operations. Their display names carry a title prefix, while
        /// tracking uses EDataType.Android and the work goes to BAndroid.
        /// </summary>
        internal static void WordAndroidReplace(DBKey dKey, List<long> aSelectedUuid, WordReplaceEditModel mWord)
        {
            TrackingReplace(EDataType.Android);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意标题替换", WordAndroidReplace, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Worker for Android replace. It follows the same cancel, unpack, call, refresh and
        /// complete order as the keyword and idea workers.
        /// </summary>
        private static void WordAndroidReplace(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordReplaceEditModel mWord = para[2] as WordReplaceEditModel;

                AdvEditResult result = new AdvEditResult();

                // BAndroid.WordReplace receives the replace model unpacked from the third slot.
                result = BAndroid.WordReplace(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }

        #endregion

        #region 创意标题插入

        /// <summary>
        /// Android insertion entry point, tracked as an insert for EDataType.Android.
        /// </summary>
        internal static void WordAndroidInsert(DBKey dKey, List<long> aSelectedUuid, WordInsertEditModel mWord)
        {
            TrackingInsert(EDataType.Android);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意标题插入", WordAndroidInsert, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        private static void WordAndroidInsert(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordInsertEditModel mWord = para[2] as WordInsertEditModel;

                AdvEditResult result = new AdvEditResult();

                // BAndroid.WordInsert performs the insertion on the selected Android rows.
                result = BAndroid.WordInsert(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 创意标题删除
        /// <summary>
        /// Android deletion entry point, tracked as a delete for EDataType.Android.
        /// </summary>
        internal static void WordAndroidDelete(DBKey dKey, List<long> aSelectedUuid, WordDeleteEditModel mWord)
        {
            TrackingDelete(EDataType.Android);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意标题删除", WordAndroidDelete, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        private static void WordAndroidDelete(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordDeleteEditModel mWord = para[2] as WordDeleteEditModel;

                AdvEditResult result = new AdvEditResult();

                // BAndroid.WordDelete removes words, and a false Result leads to the failure
                // completion without a check.
                result = BAndroid.WordDelete(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion

        #region 创意标题增删改

        /// <summary>
        /// Combined edit entry point for Android data, the last of the twelve pairs.
        /// </summary>
        internal static void WordAndroidCommon(DBKey dKey, List<long> aSelectedUuid, WordCommonEditModel mWord)
        {
            TrackingCommon(EDataType.Android);

            TaskCommand command = Manager.CommandManager.CreateCommand(dKey, "创意标题增删改", WordAndroidCommon, ETaskType.关键词_高级编辑, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar pBar = new CustomControls.CustomProgressBar.TaskProgressBar(command, true);
                pBar.ShowDialog(new object[] { dKey, aSelectedUuid, mWord });
            }
        }

        /// <summary>
        /// Worker for the combined Android edit. Like every worker here, it refreshes the views
        /// before branching on the result.
        /// </summary>
        private static void WordAndroidCommon(TaskCommand sender, object[] para)
        {
            try
            {
                if (sender.IsCancel)
                {
                    sender.Complate(null, null, "您中止了任务！");
                    return;
                }

                DBKey dKey = para[0] as DBKey;
                List<long> aSelectedUuid = para[1] as List<long>;
                WordCommonEditModel mWord = para[2] as WordCommonEditModel;

                AdvEditResult result = new AdvEditResult();

                // BAndroid.WordCommon applies the combined edit. An exception from it skips the
                // refresh and goes straight to logging.
                result = BAndroid.WordCommon(sender, dKey, aSelectedUuid, mWord);

                Manager.MainManager.ToDisplayCenter(dKey);
                Manager.MainManager.ToDisplayTree(dKey);

                if (result.Result)
                {
                    sender.Complate(true, null, "操作成功！");
                    // The check manager runs after the successful completion, so a failure inside
                    // the check lands in the catch as a second completion.
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    sender.Complate(false, null, "操作失败！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // The exception path completes with null and the failure message, matching the
                // other eleven workers.
                sender.Complate(null, null, "操作失败！");
            }

        }
        #endregion
    }
}
