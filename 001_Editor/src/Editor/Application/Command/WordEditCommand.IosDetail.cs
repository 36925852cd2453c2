/*
 * Runs text edits (a common edit, a batch replace, a delete and an insert) on a list of selected
 * item ids under one database key, each as a modal task with a progress dialog. Each internal
 * entry method records a tracking call for its data type and asks CommandManager for a command
 * bound to a private worker. When a command comes back, it opens a TaskProgressBar with the key,
 * the id list and the edit model. Each worker shown here checks for cancellation, unpacks those
 * three values by position and hands them to a business-layer method. It then refreshes the center
 * view and the tree and completes the task with true, false or null. The Ios and IosMulti variants
 * differ only in the tracking type, the task title and which business class does the work.
 */
using System;
using System.Collections.Generic;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain;
using Editor.BLL.EditorDB;
using Editor.Application.CustomControls.CustomProgressBar;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        /// <summary>
        /// Worker for a delete that goes through BSeniorDetail. It returns nothing and reports its
        /// outcome only through taskCommand.Complate, so the outcome is read from the task's
        /// completion, not from a return value.
        /// </summary>
        private static void DealKeyDelete(TaskCommand taskCommand, object[] args)
        {
            try
            {
                // Cancellation is checked once, before any data is touched. A task cancelled here
                // completes with a null status and skips both the edit and the view refresh.
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                // The args positions mirror the ShowDialog call order: key, id list, edit model.
                // The as casts yield null instead of throwing if a slot holds another type, so a
                // mismatch passes null into the business call rather than failing here.
                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordDeleteEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                // The running task itself is passed down with the key, ids and model, so the
                // business method gets the same task the progress dialog is tracking.
                result = BSeniorDetail.WordDelete(taskCommand, key, aSelectedUuid, editModel);
                // Both views are refreshed whether result reports success or failure. They are not
                // refreshed after cancellation or when an exception is thrown before this point.
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                // Result selects the completion status. For example, Result true gives
                // Complate(true, ...) followed by the result check, and false gives
                // Complate(false, ...) with no check. If the call returned null, reading Result
                // throws and the catch below completes the task with null.
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    // The result check runs only for a successful edit, after the task has already
                    // been completed with its success status.
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                // An exception from unpacking, the business call, the refresh or the result check
                // ends here, is logged, and completes the task with a null status. Cancellation
                // uses the same null status, so the two are told apart only by the message.
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// Entry point for the common edit that is tracked under SeniorDetail and runs
        /// DetailWordCommonCommand as a modal task over the selected ids.
        /// </summary>
        internal static void DetailWordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel editModel)
        {
            TrackingCommon(EDataType.SeniorDetail);

            // CreateCommand binds the title and worker to the key. Every entry method in this file
            // passes ETaskType.ModalTask and true here.
            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本通用编辑命令", DetailWordCommonCommand, ETaskType.ModalTask, true);

            // A null command means no task was created, and the method returns without showing a
            // dialog or running the edit.
            if (command != null)
            {
                // Every entry method in this file constructs the progress bar with the same three
                // flags, true, false, false.
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                // ShowDialog receives the key, id list and model in the same order the worker
                // later reads them from args, so reordering either side breaks the casts.
                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Same flow as DealKeyDelete, with a WordCommonEditModel expected in args[2] and
        /// BSeniorDetail.WordCommon doing the edit.
        /// </summary>
        private static void DetailWordCommonCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordCommonEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                result = BSeniorDetail.WordCommon(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// Same shape as DetailWordCommon, but tracked as SeniorIos and run by
        /// IosWordCommonCommand, which edits through BSeniorIos instead of BSeniorDetail.
        /// </summary>
        internal static void IosWordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel editModel)
        {
            TrackingCommon(EDataType.SeniorIos);

            // The title is the same string DetailWordCommon uses, so the two commands differ by
            // their worker, not by their title.
            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本通用编辑命令", IosWordCommonCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Worker for the Ios common edit. args[2] must be a WordCommonEditModel, or the business
        /// call receives null.
        /// </summary>
        private static void IosWordCommonCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordCommonEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                result = BSeniorIos.WordCommon(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// IosMulti common edit, tracked as SeniorIosMulti. Its worker, IosMultiWordCommonCommand,
        /// is handed to CreateCommand here.
        /// </summary>
        internal static void IosMultiWordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel editModel)
        {
            TrackingCommon(EDataType.SeniorIosMulti);

            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本通用编辑(IOS多写)", IosMultiWordCommonCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// IosMulti batch replace. Tracking goes through TrackingReplace rather than
        /// TrackingCommon, and the model type becomes WordReplaceEditModel.
        /// </summary>
        internal static void IosMultiWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel editModel)
        {
            TrackingReplace(EDataType.SeniorIosMulti);

            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本批量替换(IOS多写)", IosMultiWordReplaceCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Worker for the IosMulti replace. args[2] must be a WordReplaceEditModel.
        /// </summary>
        private static void IosMultiWordReplaceCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordReplaceEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                // The only difference from IosWordReplaceCommand is that BSeniorIosMulti performs
                // the replace.
                result = BSeniorIosMulti.WordReplace(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// Ios batch replace, tracked as SeniorIos through TrackingReplace.
        /// </summary>
        internal static void IosWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel editModel)
        {
            TrackingReplace(EDataType.SeniorIos);

            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本批量替换", IosWordReplaceCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Worker for the Ios replace. It is identical to the IosMulti one except that BSeniorIos
        /// does the work.
        /// </summary>
        private static void IosWordReplaceCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordReplaceEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                result = BSeniorIos.WordReplace(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// IosMulti delete, tracked through TrackingDelete under SeniorIosMulti and carried out by
        /// IosMultiWordDeleteCommand.
        /// </summary>
        internal static void IosMultiWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel editModel)
        {
            TrackingDelete(EDataType.SeniorIosMulti);

            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本删除(IOS多写)", IosMultiWordDeleteCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Expects a WordDeleteEditModel in args[2], the same model type DealKeyDelete reads.
        /// </summary>
        private static void IosMultiWordDeleteCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordDeleteEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                // BSeniorIosMulti.WordDelete receives the whole id list and the delete model in a
                // single call.
                result = BSeniorIosMulti.WordDelete(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// Ios delete, tracked as SeniorIos through TrackingDelete.
        /// </summary>
        internal static void IosWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel editModel)
        {
            TrackingDelete(EDataType.SeniorIos);

            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本删除", IosWordDeleteCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Worker for the Ios delete. It differs from the IosMulti worker only in calling
        /// BSeniorIos.
        /// </summary>
        private static void IosWordDeleteCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordDeleteEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                result = BSeniorIos.WordDelete(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// IosMulti insert, tracked through TrackingInsert under SeniorIosMulti.
        /// </summary>
        internal static void IosMultiWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel editModel)
        {
            TrackingInsert(EDataType.SeniorIosMulti);

            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本插入(IOS多写)", IosMultiWordInsertCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Expects a WordInsertEditModel in args[2].
        /// </summary>
        private static void IosMultiWordInsertCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordInsertEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                // BSeniorIosMulti.WordInsert performs the insert with the running task, key, ids
                // and model.
                result = BSeniorIosMulti.WordInsert(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }

        /// <summary>
        /// Ios insert, tracked as SeniorIos. It follows the same order: tracking first, then
        /// command creation, then the dialog.
        /// </summary>
        internal static void IosWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel editModel)
        {
            TrackingInsert(EDataType.SeniorIos);

            TaskCommand command = CommandManager.CreateCommand(dbKey, "文本插入", IosWordInsertCommand, ETaskType.ModalTask, true);

            if (command != null)
            {
                TaskProgressBar taskMessage = new TaskProgressBar(command, true, false, false);

                taskMessage.ShowDialog(dbKey, aSelectedUuid, editModel);
            }
        }

        /// <summary>
        /// Worker for the Ios insert, calling BSeniorIos.WordInsert.
        /// </summary>
        private static void IosWordInsertCommand(TaskCommand taskCommand, object[] args)
        {
            try
            {
                if (taskCommand.IsCancel)
                {
                    taskCommand.Complate(null, null, "任务被取消");
                    return;
                }

                DBKey key = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordInsertEditModel;

                //执行业务逻辑......
                AdvEditResult result = new AdvEditResult();
                result = BSeniorIos.WordInsert(taskCommand, key, aSelectedUuid, editModel);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (result.Result)
                {
                    taskCommand.Complate(true, null, "操作成功");
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    taskCommand.Complate(false, null, "操作失败");
                }

            }
            catch (Exception ex)
            {
                // If the exception came from the business call, neither view was refreshed before
                // the task ends here with a null status.
                LogHelper.Log.Print.Error(ex);
                taskCommand.Complate(null, null, "操作失败");
            }
        }
    }
}
