/*
 * Runs the senior word-rewrite commands (synonym, near-synonym, insert, delete and general
 * rewrite) as cancellable background tasks with a progress dialog. Each public-facing entry
 * records a tracking event and creates a TaskCommand bound to a private task body of the same
 * name. It then shows a TaskProgressBar dialog that receives the key, the selected ids and an edit
 * model. Each task body checks for cancellation, unpacks those three arguments by position, and
 * calls a business-layer rewrite. It then refreshes the center and tree views and completes the
 * command with true, false or null. A successful result is also passed to CheckManager.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        #region 词条同义词改写

        /// <summary>
        /// 词条同义词改写
        /// </summary>
        private static void IosMultiWordCommonCommand(TaskCommand aTaskCommand, params object[] aArgument)
        {
            try
            {
                // A task cancelled before it starts is completed with a null status and does no
                // work.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "任务取消", 0);
                    return;
                }
                // The arguments are read by position as key, selected ids and edit model, which
                // must match the order given to ShowDialog. A wrong type becomes null through the
                // as cast.
                DBKey _dbKey = aArgument[0] as DBKey;
                List<long> _selectUuid = aArgument[1] as List<long>;
                WordCommonEditModel _editModel = aArgument[2] as WordCommonEditModel;

                AdvEditResult _editResult = new AdvEditResult();
                // This rewrite goes through BSeniorIosMulti, while the other task bodies in this
                // class call BSeniorHunter.
                _editResult = BSeniorIosMulti.WordCommon(aTaskCommand, _dbKey, _selectUuid, _editModel);

                //通知词条显示有改变
                MainManager.ToDisplayCenter(_dbKey);
                //通知章节展示重新加载数据
                MainManager.ToDisplayTree(_dbKey);

                // The center and tree views above are refreshed whether or not the edit succeeded.
                // Only the completion status passed to Complate depends on Result.
                if (_editResult.Result)
                {
                    aTaskCommand.Complate(true, null, "成功", 0);
                    // The result is checked only on success, and only after the command has been
                    // marked complete.
                    CheckManager.AdvEditResultCheck(_editResult);
                }
                else
                {
                    aTaskCommand.Complate(false, null, "失败", 0);
                }
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
                // An exception completes the command with a null status, the same as a cancel, but
                // with a different message, so the dialog is still closed out.
                aTaskCommand.Complate(null, null, "异常", 0);
            }
        }

        #endregion

        #region 词条近义词改写

        /// <summary>
        /// 词条近义词改写
        /// </summary>
        internal static void WordReplaceHunter(DBKey aDBKey, List<long> aSelectedUuid, WordReplaceEditModel aEditModel)
        {
            //埋点
            TrackingReplace(EDataType.SeniorHunter);


            // The method group resolves to the private task-body overload, because only that one
            // fits the task-delegate signature.
            TaskCommand _taskCommand = CommandManager.CreateCommand(aDBKey, "词条近义词改写", WordReplaceHunter, ETaskType.Edit, true);
            // If CreateCommand returns null, no dialog is shown and the rewrite does not run.
            if (_taskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar _taskProgressBar = new TaskProgressBar(_taskCommand, true, false, false);
                // The three arguments given here become aArgument[0..2] in the task body, in this
                // order.
                _taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aEditModel);
            }
        }

        /// <summary>
        /// 词条近义词改写
        /// </summary>
        private static void WordReplaceHunter(TaskCommand aTaskCommand, params object[] aArgument)
        {
            try
            {
                // The task body follows the same pattern as the synonym rewrite, but calls
                // BSeniorHunter.WordReplace with a WordReplaceEditModel.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "任务取消", 0);
                    return;
                }
                DBKey _dbKey = aArgument[0] as DBKey;
                List<long> _selectUuid = aArgument[1] as List<long>;
                WordReplaceEditModel _editModel = aArgument[2] as WordReplaceEditModel;

                AdvEditResult _editResult = new AdvEditResult();
                // The AdvEditResult created on the line above is replaced at once by the
                // business-layer result.
                _editResult = BSeniorHunter.WordReplace(aTaskCommand, _dbKey, _selectUuid, _editModel);

                //通知词条显示有改变
                MainManager.ToDisplayCenter(_dbKey);
                //通知章节展示重新加载数据
                MainManager.ToDisplayTree(_dbKey);

                // Success marks the task complete and then runs the result check. Failure only
                // marks it complete with false.
                if (_editResult.Result)
                {
                    aTaskCommand.Complate(true, null, "成功", 0);
                    CheckManager.AdvEditResultCheck(_editResult);
                }
                else
                {
                    aTaskCommand.Complate(false, null, "失败", 0);
                }
            }
            catch (Exception _e)
            {
                // The exception is logged before completion, so the log entry comes before the
                // dialog shows the "异常" message.
                LogHelper.Log.Print.Error(_e);
                aTaskCommand.Complate(null, null, "异常", 0);
            }
        }

        #endregion

        #region 词条插词改写

        /// <summary>
        /// 词条插词改写
        /// </summary>
        internal static void WordInsertHunter(DBKey aDBKey, List<long> aSelectedUuid, WordInsertEditModel aEditModel)
        {
            //埋点
            TrackingInsert(EDataType.SeniorHunter);


            // The method group binds to the private task-body overload of WordInsertHunter.
            TaskCommand _taskCommand = CommandManager.CreateCommand(aDBKey, "词条插词改写", WordInsertHunter, ETaskType.Edit, true);
            // If CreateCommand returns null, nothing is shown.
            if (_taskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar _taskProgressBar = new TaskProgressBar(_taskCommand, true, false, false);
                // The argument order here must stay key, ids, model, because the insert task body
                // reads them by index.
                _taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aEditModel);
            }
        }

        /// <summary>
        /// 词条插词改写
        /// </summary>
        private static void WordInsertHunter(TaskCommand aTaskCommand, params object[] aArgument)
        {
            try
            {
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "任务取消", 0);
                    return;
                }
                DBKey _dbKey = aArgument[0] as DBKey;
                List<long> _selectUuid = aArgument[1] as List<long>;
                WordInsertEditModel _editModel = aArgument[2] as WordInsertEditModel;

                AdvEditResult _editResult = new AdvEditResult();
                // The insert rewrite uses the task command passed in, so the business layer can
                // see progress and cancellation on the same command.
                _editResult = BSeniorHunter.WordInsert(aTaskCommand, _dbKey, _selectUuid, _editModel);

                //通知词条显示有改变
                MainManager.ToDisplayCenter(_dbKey);
                //通知章节展示重新加载数据
                MainManager.ToDisplayTree(_dbKey);

                // The views have already been refreshed by this point, even if the insert failed.
                if (_editResult.Result)
                {
                    aTaskCommand.Complate(true, null, "成功", 0);
                    CheckManager.AdvEditResultCheck(_editResult);
                }
                else
                {
                    aTaskCommand.Complate(false, null, "失败", 0);
                }
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
                aTaskCommand.Complate(null, null, "异常", 0);
            }
        }

        #endregion

        #region 词条字块删除改写

        /// <summary>
        /// 词条字块删除改写
        /// </summary>
        internal static void WordDeleteHunter(DBKey aDBKey, List<long> aSelectedUuid, WordDeleteEditModel aEditModel)
        {
            //埋点
            TrackingDelete(EDataType.SeniorHunter);


            // The task title given here differs in wording from the region name, but the command
            // is still bound to the private WordDeleteHunter task body.
            TaskCommand _taskCommand = CommandManager.CreateCommand(aDBKey, "词条删除改写", WordDeleteHunter, ETaskType.Edit, true);
            // If CreateCommand returns null, no dialog is shown.
            if (_taskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar _taskProgressBar = new TaskProgressBar(_taskCommand, true, false, false);
                _taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aEditModel);
            }
        }

        /// <summary>
        /// 词条字块删除改写
        /// </summary>
        private static void WordDeleteHunter(TaskCommand aTaskCommand, params object[] aArgument)
        {
            try
            {
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "任务取消", 0);
                    return;
                }
                DBKey _dbKey = aArgument[0] as DBKey;
                List<long> _selectUuid = aArgument[1] as List<long>;
                WordDeleteEditModel _editModel = aArgument[2] as WordDeleteEditModel;

                AdvEditResult _editResult = new AdvEditResult();
                // The delete rewrite receives the selected ids as a list. It is passed on as is,
                // including null if the argument was not a List<long>.
                _editResult = BSeniorHunter.WordDelete(aTaskCommand, _dbKey, _selectUuid, _editModel);

                //通知词条显示有改变
                MainManager.ToDisplayCenter(_dbKey);
                //通知章节展示重新加载数据
                MainManager.ToDisplayTree(_dbKey);

                // As in the other bodies, only a successful result is sent to CheckManager.
                if (_editResult.Result)
                {
                    aTaskCommand.Complate(true, null, "成功", 0);
                    CheckManager.AdvEditResultCheck(_editResult);
                }
                else
                {
                    aTaskCommand.Complate(false, null, "失败", 0);
                }
            }
            catch (Exception _e)
            {
                // An exception completes the command with a null status, so callers cannot tell it
                // from a cancel by status alone.
                LogHelper.Log.Print.Error(_e);
                aTaskCommand.Complate(null, null, "异常", 0);
            }
        }

        #endregion

        #region 词条通用改写

        /// <summary>
        /// 词条通用改写
        /// </summary>
        internal static void WordCommonHunter(DBKey aDBKey, List<long> aSelectedUuid, WordCommonEditModel aEditModel)
        {
            //埋点
            TrackingCommon(EDataType.SeniorHunter);


            // The general rewrite uses the same WordCommonEditModel as the synonym rewrite, but
            // its task body calls BSeniorHunter.
            TaskCommand _taskCommand = CommandManager.CreateCommand(aDBKey, "词条通用改写", WordCommonHunter, ETaskType.Edit, true);
            if (_taskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar _taskProgressBar = new TaskProgressBar(_taskCommand, true, false, false);
                _taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aEditModel);
            }
        }
        /// <summary>
        /// 词条通用改写
        /// </summary>
        private static void WordCommonHunter(TaskCommand aTaskCommand, params object[] aArgument)
        {
            try
            {
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "任务取消", 0);
                    return;
                }
                DBKey _dbKey = aArgument[0] as DBKey;
                List<long> _selectUuid = aArgument[1] as List<long>;
                WordCommonEditModel _editModel = aArgument[2] as WordCommonEditModel;

                AdvEditResult _editResult = new AdvEditResult();
                // Only the business-layer call differs from the synonym rewrite body; the argument
                // layout and the completion handling are the same.
                _editResult = BSeniorHunter.WordCommon(aTaskCommand, _dbKey, _selectUuid, _editModel);

                //通知词条显示有改变
                MainManager.ToDisplayCenter(_dbKey);
                //通知章节展示重新加载数据
                MainManager.ToDisplayTree(_dbKey);

                if (_editResult.Result)
                {
                    // A true status is reported before the result check runs, so a slow check does
                    // not delay completion.
                    aTaskCommand.Complate(true, null, "成功", 0);
                    CheckManager.AdvEditResultCheck(_editResult);
                }
                else
                {
                    aTaskCommand.Complate(false, null, "失败", 0);
                }
            }
            catch (Exception _e)
            {
                // The exception is logged, and the command is still completed so that the progress
                // dialog is not left open.
                LogHelper.Log.Print.Error(_e);
                aTaskCommand.Complate(null, null, "异常", 0);
            }
        }

        #endregion

    }
}
