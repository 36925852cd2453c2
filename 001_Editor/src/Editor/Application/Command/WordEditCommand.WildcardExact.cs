/*
 * Runs keyword and promotion-text edits on a set of selected records as cancellable background
 * tasks, against BSeniorBanner, BSeniorBooking or BSeniorDetail depending on the method. Each
 * launcher records a tracking entry and asks CommandManager for a TaskCommand bound to a worker
 * method. If a command is returned, the launcher shows a TaskProgressBar dialog with the database
 * key, the selected uuid list and the edit model. Each worker reads those three values from its
 * argument array in that order, calls the matching BLL edit, refreshes the center and tree
 * displays, and completes the command. The completion status is true on success, false when the
 * BLL reports failure, and null for cancellation or an exception.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Application.CustomControls.CustomProgressBar;

namespace Editor.Application.Command
{
    /*指令，广告创意扩写相关操作分发*/
    public partial class WordEditCommand
    {
        #region 穿行创意变更

        #region 插入

        /// <summary>
        /// 处理插入关键词
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void WordInsert_Banner(TaskCommand aCommand, object[] aArgs)
        {
            // The whole body is inside a try, so an IndexOutOfRangeException from an aArgs array
            // shorter than three items ends the command with the EditException message instead of
            // escaping the task. A NullReferenceException from a null BLL result ends it the same
            // way.
            try
            {
                // Cancellation is checked only once, before anything is read; this method does not
                // check IsCancel again after the BLL call starts.
                if (aCommand.IsCancel)
                {
                    // A cancelled task completes with a null status, the same status the catch
                    // block uses, so the two outcomes differ only in their message text.
                    aCommand.Complate(null, null, "任务取消 ！");
                    // Returning here skips the display refresh, so a cancelled task leaves the
                    // center and tree views as they were.
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                // Like the DBKey above, these are cast with as, so an element of the wrong type
                // becomes null here instead of throwing, and that null is passed on to the BLL
                // call.
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                WordInsertEditModel wordEditModel = aArgs[2] as WordInsertEditModel;

                AdvEditResult Result = new AdvEditResult();
                // The insert on banner data is done by BSeniorBanner; this method only wraps it
                // with the cancel check, the display refresh and the completion.
                Result = Editor.BLL.EditorDB.BSeniorBanner.WordInsert(aCommand, currDBKey, qSelectedUuid, wordEditModel);

                // Both views are refreshed before the result is inspected, so they redraw after a
                // failed edit as well as a successful one. An exception from either refresh goes
                // to the catch block, which completes the command with a null status.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                // Result.Result alone picks the success or failure branch; a null Result throws
                // here and is handled by the catch block.
                if (Result.Result)
                {
                    aCommand.Complate(true, null, "关键词插入成功 ！");

                    // The check runs only after Complate(true) has been called, so the command is
                    // already reported finished while CheckManager processes the result.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    // Unlike cancellation, this branch comes after the displays have already been
                    // refreshed.
                    aCommand.Complate(false, null, "关键词插入失败 ！");
                }
            }
            catch (Exception ex)
            {
                // If AdvEditResultCheck throws, control arrives here after Complate(true) has
                // already run, so the command receives a second Complate call, this time with a
                // null status.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }

        #endregion

        #region 删除关键词

        /// <summary>
        /// 启动删除关键词的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void WordDelete_Banner(DBKey aDBKey, List<Int64> aSelectedUuid, WordDeleteEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingDelete(Domain.CommEnum.EDataType.Group);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealDelete, Domain.CommEnum.ETaskType.Default, true);
            // CreateCommand can return null; then no dialog is shown and DealDelete is not started
            // from this call, but the Group tracking entry above has already been recorded.
            if (taskCommand != null)
            {
                // The three flags are passed as given; every launcher here uses the same
                // combination.
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealDelete casts its arguments in this same order (DBKey, uuid list,
                // WordDeleteEditModel), so the order and count here have to stay in step with
                // those casts.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理删除关键词
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void DealDelete(TaskCommand aCommand, object[] aArgs)
        {
            // Same flow as the banner insert worker, but it calls BSeniorBanner.WordDelete with a
            // WordDeleteEditModel.
            try
            {
                // As in every worker here, a cancel requested before this point completes the task
                // with a null status and touches neither the data nor the views.
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // If the third argument is not a WordDeleteEditModel, wordEditModel is null at
                // this point.
                WordDeleteEditModel wordEditModel = aArgs[2] as WordDeleteEditModel;

                AdvEditResult Result = new AdvEditResult();
                // The delete is done entirely in BSeniorBanner.WordDelete. aCommand is passed in
                // along with the key, the uuid list and the model.
                Result = Editor.BLL.EditorDB.BSeniorBanner.WordDelete(aCommand, currDBKey, qSelectedUuid, wordEditModel);

                // The refresh happens whether or not the delete succeeded.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "关键词删除成功 ！");

                    // This runs only on the success branch; a failed delete is not passed to
                    // CheckManager.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "关键词删除失败 ！");
                }
            }
            catch (Exception ex)
            {
                // An exception is logged before the null-status completion, so the log holds the
                // details and the task shows only the generic EditException text.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }
        #endregion

        #region 删除创意推广语

        /// <summary>
        /// 启动删除创意推广语的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void WordCommon_Banner(DBKey aDBKey, List<Int64> aSelectedUuid, WordCommonEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingCommon(Domain.CommEnum.EDataType.Group);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealCommon, Domain.CommEnum.ETaskType.Default, true);
            // The Group tracking entry for this launcher has already been written even when
            // CreateCommand returns null here.
            if (taskCommand != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealCommon reads its arguments in this order, with a WordCommonEditModel at
                // index 2.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理删除创意推广语
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void DealCommon(TaskCommand aCommand, object[] aArgs)
        {
            // Runs the promotion-text removal on banner data through BSeniorBanner.WordCommon,
            // with the same cancel, refresh and completion steps as the other workers.
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // A wrong-typed third argument yields a null model here, and that null is passed
                // to BSeniorBanner.WordCommon.
                WordCommonEditModel wordEditModel = aArgs[2] as WordCommonEditModel;

                AdvEditResult Result = new AdvEditResult();
                Result = Editor.BLL.EditorDB.BSeniorBanner.WordCommon(aCommand, currDBKey, qSelectedUuid, wordEditModel);

                // Both displays redraw before the outcome is known, including when the removal
                // failed.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "创意推广语删除成功 ！");

                    // Result checking is skipped on the failure branch below.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "创意推广语删除失败 ！");
                }
            }
            catch (Exception ex)
            {
                // Any failure in the BLL call, the refresh or the result check ends up here.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }
        #endregion

        #region 通配关键词替换

        /// <summary>
        /// 启动通配关键词替换的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void WildcardWordReplace(DBKey aDBKey, List<Int64> aSelectedUuid, WordReplaceEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingReplace(Domain.CommEnum.EDataType.SeniorBooking);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealReplace, Domain.CommEnum.ETaskType.Default, true);
            // Tracking for this entry uses EDataType.SeniorBooking and runs even if no command is created.
            if (taskCommand != null)
            {
                // This launcher and the other wildcard launchers use the same dialog flags as the
                // banner ones; only the tracking type and the worker differ.
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealReplace expects a WordReplaceEditModel at index 2, so the model must stay
                // the third value passed.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理通配关键词替换
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void DealReplace(TaskCommand aCommand, object[] aArgs)
        {
            // Calls BSeniorBooking.WordReplace, which is the wildcard path, and otherwise follows
            // the shared worker pattern.
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // A null here, from a model that is not a WordReplaceEditModel, is passed straight
                // to BSeniorBooking.WordReplace.
                WordReplaceEditModel wordEditModel = aArgs[2] as WordReplaceEditModel;

                AdvEditResult Result = new AdvEditResult();
                Result = Editor.BLL.EditorDB.BSeniorBooking.WordReplace(aCommand, currDBKey, qSelectedUuid, wordEditModel);

                // The refresh uses the same DBKey that was edited, and it runs on both the success
                // and the failure branch.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "关键词删除成功 ！");

                    // The result is passed to CheckManager only after the task has been marked
                    // successful.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "关键词删除失败 ！");
                }
            }
            catch (Exception ex)
            {
                // The exception path also ends with a Complate call, so the command receives a
                // null status with the EditException message.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }

        #endregion

        #region 通配插入关键词

        /// <summary>
        /// 启动通配插入关键词的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void WildcardWordInsert(DBKey aDBKey, List<Int64> aSelectedUuid, WordInsertEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingInsert(Domain.CommEnum.EDataType.SeniorBooking);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealWordInsert, Domain.CommEnum.ETaskType.Default, true);
            // Tracking is recorded as SeniorBooking before this check, so a null command still
            // leaves a tracking entry.
            if (taskCommand != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealWordInsert reads a WordInsertEditModel from index 2 of this argument list.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理通配插入关键词
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void DealWordInsert(TaskCommand aCommand, object[] aArgs)
        {
            // Wildcard insert goes through BSeniorBooking.WordInsert; the banner insert worker
            // above uses the same model type with BSeniorBanner instead.
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // A third argument of any other type becomes null here and reaches the BLL as
                // null.
                WordInsertEditModel WordEditModel = aArgs[2] as WordInsertEditModel;

                AdvEditResult Result = new AdvEditResult();
                Result = Editor.BLL.EditorDB.BSeniorBooking.WordInsert(aCommand, currDBKey, qSelectedUuid, WordEditModel);

                // The views redraw before the flag is read, so they show the state the BLL left
                // behind even when it reports failure.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "通配插入关键词成功 ！");

                    // If this check throws, the catch below calls Complate a second time with a
                    // null status.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "通配插入关键词失败 ！");
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the command is then completed with the shared
                // EditException message.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }

        #endregion

        #region 通配删除关键词

        /// <summary>
        /// 启动通配删除关键词的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void WildcardWordDelete(DBKey aDBKey, List<Int64> aSelectedUuid, WordDeleteEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingDelete(Domain.CommEnum.EDataType.SeniorBooking);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealWordDelete, Domain.CommEnum.ETaskType.Default, true);
            // CreateCommand may return null, and in that case nothing is shown. The SeniorBooking
            // tracking entry has already been written by then.
            if (taskCommand != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealWordDelete reads its arguments in this order, with a WordDeleteEditModel at
                // index 2.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理通配删除关键词
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void DealWordDelete(TaskCommand aCommand, object[] aArgs)
        {
            // Wildcard delete goes through BSeniorBooking.WordDelete with the same pattern: cancel
            // check, cast, BLL call, refresh, complete.
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // If the third argument is not a WordDeleteEditModel, the model is null here.
                WordDeleteEditModel WordEditModel = aArgs[2] as WordDeleteEditModel;

                AdvEditResult Result = new AdvEditResult();
                Result = Editor.BLL.EditorDB.BSeniorBooking.WordDelete(aCommand, currDBKey, qSelectedUuid, WordEditModel);

                // The refresh runs for both outcomes and happens before Complate.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "通配删除关键词成功 ！");

                    // Only successful results reach CheckManager.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "通配删除关键词失败 ！");
                }
            }
            catch (Exception ex)
            {
                // This block handles exceptions from any step after the cancel check.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }
        #endregion

        #region 通配删除创意推广语

        /// <summary>
        /// 启动通配删除创意推广语的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void WildcardWordCommon(DBKey aDBKey, List<Int64> aSelectedUuid, WordCommonEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingCommon(Domain.CommEnum.EDataType.SeniorBooking);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealWordCommon, Domain.CommEnum.ETaskType.Default, true);
            // A SeniorBooking tracking entry is recorded before this check, whether or not a
            // command is created.
            if (taskCommand != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealWordCommon reads a WordCommonEditModel from index 2 of these arguments.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理通配删除创意推广语
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void DealWordCommon(TaskCommand aCommand, object[] aArgs)
        {
            // Wildcard promotion-text removal goes through BSeniorBooking.WordCommon, with the
            // same steps as the banner version but a different BLL class.
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // A wrong-typed third argument becomes null here instead of throwing.
                WordCommonEditModel WordEditModel = aArgs[2] as WordCommonEditModel;

                AdvEditResult Result = new AdvEditResult();
                Result = Editor.BLL.EditorDB.BSeniorBooking.WordCommon(aCommand, currDBKey, qSelectedUuid, WordEditModel);

                // Both displays redraw before the outcome is checked.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "通配删除创意推广语成功 ！");

                    // The result check runs after the success completion, not before it.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "通配删除创意推广语失败 ！");
                }
            }
            catch (Exception ex)
            {
                // The command is completed here with a null status, the same status used when the
                // task is cancelled.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }
        #endregion

        #region 精准关键词替换

        /// <summary>
        /// 启动精准关键词替换的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void ExactWordReplace(DBKey aDBKey, List<Int64> aSelectedUuid, WordReplaceEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingReplace(Domain.CommEnum.EDataType.Keyword);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", ComReplace, Domain.CommEnum.ETaskType.Default, true);
            // The exact launchers record Keyword as the tracking type; the tracking call runs
            // before this null check.
            if (taskCommand != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // ComReplace reads a WordReplaceEditModel from index 2 of these arguments.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理精准关键词替换
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void ComReplace(TaskCommand aCommand, object[] aArgs)
        {
            // The exact replace goes through BSeniorDetail.WordReplace, which sets it apart from
            // the wildcard replace worker that calls BSeniorBooking.
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // The model is null here if the third argument has another type.
                WordReplaceEditModel WordEditModel = aArgs[2] as WordReplaceEditModel;

                AdvEditResult Result = new AdvEditResult();
                Result = Editor.BLL.EditorDB.BSeniorDetail.WordReplace(aCommand, currDBKey, qSelectedUuid, WordEditModel);

                // The views are refreshed on both the success and the failure path.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "通配关键词替换成功 ！");

                    // CheckManager sees the result only when Result.Result is true.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "通配关键词替换失败 ！");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the command is completed with the generic
                // edit-exception text.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }
        #endregion

        #region 精准插入关键词

        /// <summary>
        /// 启动精准插入关键词的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void ExactWordInsert(DBKey aDBKey, List<Int64> aSelectedUuid, WordInsertEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingInsert(Domain.CommEnum.EDataType.Keyword);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealKeyInsert, Domain.CommEnum.ETaskType.Default, true);
            // The Keyword tracking entry is written first; a null command only skips the dialog.
            if (taskCommand != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealKeyInsert reads these three values in this order, with a WordInsertEditModel
                // at index 2.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }

        /// <summary>
        /// 处理精准插入关键词
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aArgs"></param>
        private static void DealKeyInsert(TaskCommand aCommand, object[] aArgs)
        {
            // The exact insert goes through BSeniorDetail.WordInsert, using the same model type as
            // the wildcard and banner inserts.
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, "任务取消 ！");
                    return;
                }

                //任务数据
                DBKey currDBKey = aArgs[0] as DBKey;
                List<Int64> qSelectedUuid = aArgs[1] as List<Int64>;
                // A null model, from a wrong-typed third argument, is passed through unchanged.
                WordInsertEditModel WordEditModel = aArgs[2] as WordInsertEditModel;

                AdvEditResult Result = new AdvEditResult();
                Result = Editor.BLL.EditorDB.BSeniorDetail.WordInsert(aCommand, currDBKey, qSelectedUuid, WordEditModel);

                // The refresh comes before the success check, so the views update even when the
                // insert fails.
                MainManager.ToDisplayCenter(currDBKey);
                MainManager.ToDisplayTree(currDBKey);

                if (Result.Result)
                {
                    aCommand.Complate(true, null, "精准插入关键词成功 ！");

                    // The result check follows the success completion; if it throws, the catch
                    // completes the task again with a null status.
                    CheckManager.AdvEditResultCheck(Result);
                }
                else
                {
                    aCommand.Complate(false, null, "精准插入关键词失败 ！");
                }
            }
            catch (Exception ex)
            {
                // The error goes to the log first, then the command is completed.
                LogHelper.Log.Print.Error(ex);
                aCommand.Complate(null, null, MessageConsts.EditException);
            }
        }
        #endregion

        #region 精准删除关键词

        /// <summary>
        /// 启动精准删除关键词的任务
        /// </summary>
        /// <param name="aDBKey"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aCellContentModel"></param>
        internal static void ExactWordDelete(DBKey aDBKey, List<Int64> aSelectedUuid, WordDeleteEditModel aCellContentModel)
        {
            // 跟踪日志
            TrackingDelete(Domain.CommEnum.EDataType.Keyword);

            // 启动任务
            TaskCommand taskCommand = CommandManager.CreateCommand(aDBKey, "关键词编辑", DealKeyDelete, Domain.CommEnum.ETaskType.Default, true);
            // When CreateCommand returns null, no dialog appears and the delete is not started,
            // although the Keyword tracking entry has already been recorded.
            if (taskCommand != null)
            {
                // The dialog uses the same flag combination as every other launcher here.
                TaskProgressBar taskProgressBar = new TaskProgressBar(taskCommand, true, false, false);
                // DealKeyDelete receives these values; its casts have to follow this order, with a
                // WordDeleteEditModel at index 2.
                taskProgressBar.ShowDialog(aDBKey, aSelectedUuid, aCellContentModel);
            }
        }
        #endregion

        #endregion
    }
}
