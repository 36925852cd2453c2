/*
 * Launches and runs batch word edits (replace, insert, delete and a common edit) over a set of
 * selected ids for three data families, handled by BSeniorAndroidMulti, BSeniorBooth and
 * BSeniorBanner. Each internal launcher first makes a tracking call. It then asks CommandManager
 * for a TaskCommand bound to the private worker overload of the same name, and if one is returned
 * it opens a modal TaskProgressBar with the key, the selected ids and the options. The worker
 * reads those three values back from aParams by position, runs the matching BLL call and refreshes
 * the center and tree views for the key. It then reports a three-state completion through
 * Complate: true for success, false for a failed result, null for cancel or exception.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using System.Windows.Automation;
using EditorDB = Editor.BLL.EditorDB;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        /// <summary>
        /// Worker for the mobile replace task. It runs only when Obfuscator.Hidden.Check(4732) is
        /// true. Otherwise it returns without calling Complate, so the command gets no completion
        /// status from this method. Each worker in this file has its own id for that check.
        /// </summary>
        private static void WordReplace_Mobl(TaskCommand aCommand, object[] aParams)
        {
            if (Obfuscator.Hidden.Check(4732))
            {
                // Everything past the gate runs inside one try. An aParams with fewer than three
                // entries, a null result or a throwing refresh therefore ends in the Failection
                // completion below instead of leaving the worker.
                try
                {
                    // Cancellation is checked once, before any parameter is read or any data is
                    // touched; aCommand is also handed to the BLL call, so later cancel handling,
                    // if any, happens there.
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordReplace.WordReplace.Cancel"/*优化任务-{1}-替换词语-已经取消*/, 0);
                        return;
                    }

                    // The `as` casts give null instead of throwing when an entry has another type,
                    // so a mismatched entry reaches the BLL as null rather than failing here.
                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordReplaceEditModel _opts = aParams[2] as WordReplaceEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // The AdvEditResult created on the line above is replaced by the BLL result.
                    // Its Result flag picks the completion branch, and a null return makes that
                    // read throw, which lands in the catch.
                    _result = EditorDB.BSeniorAndroidMulti.WordReplace(aCommand, _curactdk, _seluuids, _opts);
                    // Both views are redrawn before the outcome is checked, so they refresh even
                    // after a failed edit. If either refresh throws, the completion comes from the
                    // catch although the edit has already run.
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        aCommand.Complate(true, null, "EditorDB.WordReplace.WordReplace.Ok"/*优化任务-{1}-替换词语-执行成功*/, 0);
                        // The detailed result check runs only on success and only after
                        // Complate(true) has reported the task.
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        // false marks a finished but unsuccessful edit, distinct from the null
                        // used for cancel and for exceptions.
                        aCommand.Complate(false, null, "EditorDB.WordReplace.WordReplace.Error"/*优化任务-{1}-替换词语-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged first, so it is recorded even if the Complate call
                    // after it throws.
                    LogHelper.Log.Print.Error(ex);
                    aCommand.Complate(null, null, "EditorDB.WordReplace.WordReplace.Failection"/*优化任务-{1}-替换词语-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 正文前插入-移动端
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordInsert_Mobl(DBKey aCurActDK, List<long> aSelectedUuid, WordInsertEditModel aOpts)
        {
            // Tracking runs before the command is created, so it is recorded even when
            // CreateCommand returns null and no dialog opens.
            TrackingInsert(Domain.CommEnum.EDataType.SeniorAndroidMulti);

            // The delegate binds the private (TaskCommand, object[]) overload, which C# selects
            // through the WorkEventHandler signature rather than this launcher of the same name.
            // The string is the task name handed to the command.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "正文前/中插入-移动端", new TaskCommand.WorkEventHandler(WordInsert_Mobl), Domain.CommEnum.ETaskType.优化中, true);
            // A null command means none was created; the method then returns with no progress view
            // and no error.
            if (_cmd != null)
            {
                // Every launcher here passes the same flag combination (true, false, false) to the
                // progress bar.
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                // The key, selection and options are passed in the order the worker reads them
                // back as aParams[0], [1] and [2]. Adding or reordering arguments means changing
                // the worker casts as well.
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// Worker for the mobile insert task, with the same flow as the mobile replace worker but
        /// using WordInsertEditModel and BSeniorAndroidMulti.WordInsert.
        /// </summary>
        private static void WordInsert_Mobl(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4736. The ids step by four per worker in this file, from 4732 for mobile
            // replace to 4764 for banner replace, and a false check returns without any Complate
            // call.
            if (Obfuscator.Hidden.Check(4736))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordInsert.WordInsert.Cancel"/*优化任务-{1}-正文中插入-已经取消*/, 0);
                        return;
                    }

                    // The positions must match the launcher: 0 is the key, 1 the selected ids, 2
                    // the insert options.
                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordInsertEditModel _opts = aParams[2] as WordInsertEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // The insert runs through the mobile family BLL with aCommand passed along,
                    // and the view refresh below depends on it having returned.
                    _result = EditorDB.BSeniorAndroidMulti.WordInsert(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        // Insert workers report with their own EditorDB.WordInsert keys; the
                        // trailing 0 is the same in every Complate call in this file.
                        aCommand.Complate(true, null, "EditorDB.WordInsert.WordInsert.Ok"/*优化任务-{1}-正文中插入-执行成功*/, 0);
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        aCommand.Complate(false, null, "EditorDB.WordInsert.WordInsert.Error"/*优化任务-{1}-正文中插入-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // null with the Failection key is the exception outcome, kept apart from the
                    // Cancel key that also completes with null.
                    aCommand.Complate(null, null, "EditorDB.WordInsert.WordInsert.Failection"/*优化任务-{1}-正文中插入-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 删除词语-移动端
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordDelete_Mobl(DBKey aCurActDK, List<long> aSelectedUuid, WordDeleteEditModel aOpts)
        {
            // Same order as the other launchers: tracking, then command creation, then the dialog
            // only when a command exists.
            TrackingDelete(Domain.CommEnum.EDataType.SeniorAndroidMulti);

            // Binds the mobile delete worker; the string is only the task name passed to
            // CreateCommand.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "删除词语-移动端", new TaskCommand.WorkEventHandler(WordDelete_Mobl), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// The delete worker has four exits: Cancel with null, Ok with true, Error with false, and
        /// Failection with null after an exception.
        /// </summary>
        private static void WordDelete_Mobl(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4740, four above the mobile insert worker.
            if (Obfuscator.Hidden.Check(4740))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordDelete.WordDelete.Cancel"/*优化任务-{1}-删除词语-已经取消*/, 0);
                        return;
                    }

                    // WordDeleteEditModel is read from index 2, so options of any other model type
                    // arrive at the BLL as null.
                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordDeleteEditModel _opts = aParams[2] as WordDeleteEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // The view refresh below runs whether or not the delete reports success.
                    _result = EditorDB.BSeniorAndroidMulti.WordDelete(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        // AdvEditResultCheck is reached only on this branch, after completion has
                        // been reported.
                        aCommand.Complate(true, null, "EditorDB.WordDelete.WordDelete.Ok"/*优化任务-{1}-删除词语-执行成功*/, 0);
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        aCommand.Complate(false, null, "EditorDB.WordDelete.WordDelete.Error"/*优化任务-{1}-删除词语-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Any exception from the BLL call, the refresh or the result check completes
                    // the task here with null.
                    aCommand.Complate(null, null, "EditorDB.WordDelete.WordDelete.Failection"/*优化任务-{1}-删除词语-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 通用优化词语-移动端
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordCommon_Mobl(DBKey aCurActDK, List<long> aSelectedUuid, WordCommonEditModel aOpts)
        {
            // Each operation has its own tracking helper, and each takes the data family as its
            // argument.
            TrackingCommon(Domain.CommEnum.EDataType.SeniorAndroidMulti);

            // Only the tracking helper, the task name and the worker delegate differ from the
            // other mobile launchers.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "通用优化词语-移动端任务", new TaskCommand.WorkEventHandler(WordCommon_Mobl), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// Worker for the mobile common edit, built the same way as the other workers and calling
        /// BSeniorAndroidMulti.WordCommon.
        /// </summary>
        private static void WordCommon_Mobl(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4744, the last of the mobile family ids.
            if (Obfuscator.Hidden.Check(4744))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordCommon.WordCommon.Cancel"/*优化任务-{1}-通用优化词语-已经取消*/, 0);
                        return;
                    }

                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordCommonEditModel _opts = aParams[2] as WordCommonEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // Which edits a WordCommonEditModel applies is decided inside the BLL call;
                    // this worker only routes the result.
                    _result = EditorDB.BSeniorAndroidMulti.WordCommon(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        // On success the common edit reports Ok first and then passes the result
                        // on for checking.
                        aCommand.Complate(true, null, "EditorDB.WordCommon.WordCommon.Ok"/*优化任务-{1}-通用优化词语-执行成功*/, 0);
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        aCommand.Complate(false, null, "EditorDB.WordCommon.WordCommon.Error"/*优化任务-{1}-通用优化词语-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    aCommand.Complate(null, null, "EditorDB.WordCommon.WordCommon.Failection"/*优化任务-{1}-通用优化词语-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 替换词语-竞价页面
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordReplace_Booth(DBKey aCurActDK, List<long> aSelectedUuid, WordReplaceEditModel aOpts)
        {
            // Booth launchers pass EDataType.SeniorBooth to tracking, matching the BSeniorBooth
            // class their workers call.
            TrackingReplace(Domain.CommEnum.EDataType.SeniorBooth);

            // Binds the Booth replace worker; a null command skips the dialog.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "替换词语-竞价页面", new TaskCommand.WorkEventHandler(WordReplace_Booth), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// Booth replace worker: the control flow matches the mobile replace worker, with the BLL
        /// call switched to BSeniorBooth.
        /// </summary>
        private static void WordReplace_Booth(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4748, the first of the Booth family ids.
            if (Obfuscator.Hidden.Check(4748))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        // The status keys are the same ones the mobile replace worker uses, so the
                        // completion message alone does not tell which family ran.
                        aCommand.Complate(null, null, "EditorDB.WordReplace.WordReplace.Cancel"/*优化任务-{1}-替换词语-已经取消*/, 0);
                        return;
                    }

                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordReplaceEditModel _opts = aParams[2] as WordReplaceEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // Replacement for the Booth family goes through BSeniorBooth with the same
                    // three inputs the mobile worker uses.
                    _result = EditorDB.BSeniorBooth.WordReplace(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        aCommand.Complate(true, null, "EditorDB.WordReplace.WordReplace.Ok"/*优化任务-{1}-替换词语-执行成功*/, 0);
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        aCommand.Complate(false, null, "EditorDB.WordReplace.WordReplace.Error"/*优化任务-{1}-替换词语-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // The exception completion uses the shared replace Failection key.
                    aCommand.Complate(null, null, "EditorDB.WordReplace.WordReplace.Failection"/*优化任务-{1}-替换词语-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 正文前插入-竞价页面
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordInsert_Booth(DBKey aCurActDK, List<long> aSelectedUuid, WordInsertEditModel aOpts)
        {
            // Insert tracking for the Booth family uses SeniorBooth, like the other Booth
            // launchers.
            TrackingInsert(Domain.CommEnum.EDataType.SeniorBooth);

            // Creates the Booth insert task bound to the worker overload below.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "正文前/中插入-竞价页面", new TaskCommand.WorkEventHandler(WordInsert_Booth), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// Booth insert worker, reading WordInsertEditModel from index 2 and calling
        /// BSeniorBooth.WordInsert.
        /// </summary>
        private static void WordInsert_Booth(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4752.
            if (Obfuscator.Hidden.Check(4752))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordInsert.WordInsert.Cancel"/*优化任务-{1}-正文中插入-已经取消*/, 0);
                        return;
                    }

                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordInsertEditModel _opts = aParams[2] as WordInsertEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // The insert result decides between the Ok and Error keys after both views are
                    // refreshed.
                    _result = EditorDB.BSeniorBooth.WordInsert(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        aCommand.Complate(true, null, "EditorDB.WordInsert.WordInsert.Ok"/*优化任务-{1}-正文中插入-执行成功*/, 0);
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        // A false Result completes with false and skips the result check.
                        aCommand.Complate(false, null, "EditorDB.WordInsert.WordInsert.Error"/*优化任务-{1}-正文中插入-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    aCommand.Complate(null, null, "EditorDB.WordInsert.WordInsert.Failection"/*优化任务-{1}-正文中插入-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 删除词语-竞价页面
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordDelete_Booth(DBKey aCurActDK, List<long> aSelectedUuid, WordDeleteEditModel aOpts)
        {
            // Delete tracking for the Booth family.
            TrackingDelete(Domain.CommEnum.EDataType.SeniorBooth);

            // Binds the Booth delete worker through the WorkEventHandler signature.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "删除词语-竞价页面", new TaskCommand.WorkEventHandler(WordDelete_Booth), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// Booth delete worker; its exits and status keys are the same as those of the mobile
        /// delete worker.
        /// </summary>
        private static void WordDelete_Booth(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4756.
            if (Obfuscator.Hidden.Check(4756))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordDelete.WordDelete.Cancel"/*优化任务-{1}-删除词语-已经取消*/, 0);
                        return;
                    }

                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordDeleteEditModel _opts = aParams[2] as WordDeleteEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // The BLL call receives the selected ids as given, so an empty list or a null
                    // from the cast is left for BSeniorBooth to handle.
                    _result = EditorDB.BSeniorBooth.WordDelete(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        // Success reports Ok first and then runs the result check.
                        aCommand.Complate(true, null, "EditorDB.WordDelete.WordDelete.Ok"/*优化任务-{1}-删除词语-执行成功*/, 0);
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        aCommand.Complate(false, null, "EditorDB.WordDelete.WordDelete.Error"/*优化任务-{1}-删除词语-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Exceptions complete with null and the delete Failection key.
                    aCommand.Complate(null, null, "EditorDB.WordDelete.WordDelete.Failection"/*优化任务-{1}-删除词语-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 通用优化词语-竞价页面
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordCommon_Booth(DBKey aCurActDK, List<long> aSelectedUuid, WordCommonEditModel aOpts)
        {
            // Common edit tracking for the Booth family.
            TrackingCommon(Domain.CommEnum.EDataType.SeniorBooth);

            // Binds the Booth common edit worker; no dialog opens when no command is returned.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "通用优化词语-竞价页面", new TaskCommand.WorkEventHandler(WordCommon_Booth), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// Booth common edit worker, calling BSeniorBooth.WordCommon with the common edit options.
        /// </summary>
        private static void WordCommon_Booth(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4760, the last of the Booth family ids.
            if (Obfuscator.Hidden.Check(4760))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordCommon.WordCommon.Cancel"/*优化任务-{1}-通用优化词语-已经取消*/, 0);
                        return;
                    }

                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordCommonEditModel _opts = aParams[2] as WordCommonEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // As in every worker here, the center and tree refresh follow the BLL call
                    // directly.
                    _result = EditorDB.BSeniorBooth.WordCommon(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        aCommand.Complate(true, null, "EditorDB.WordCommon.WordCommon.Ok"/*优化任务-{1}-通用优化词语-执行成功*/, 0);
                        // The result check sees only successful common edits.
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        aCommand.Complate(false, null, "EditorDB.WordCommon.WordCommon.Error"/*优化任务-{1}-通用优化词语-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Exceptions complete with null and the common edit Failection key.
                    aCommand.Complate(null, null, "EditorDB.WordCommon.WordCommon.Failection"/*优化任务-{1}-通用优化词语-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 替换词语-Banner页面
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordReplace_Banner(DBKey aCurActDK, List<long> aSelectedUuid, WordReplaceEditModel aOpts)
        {
            // Banner tasks are tracked with EDataType.SeniorBanner, not a type named after banners.
            // The same value is used by the banner insert launcher.
            TrackingReplace(Domain.CommEnum.EDataType.SeniorBanner);

            // Creates the banner replace task bound to the worker overload below.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "替换词语-Banner页面", new TaskCommand.WorkEventHandler(WordReplace_Banner), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
        /// <summary>
        /// Banner replace worker, with the same flow as the other replace workers but calling
        /// BSeniorBanner.WordReplace.
        /// </summary>
        private static void WordReplace_Banner(TaskCommand aCommand, object[] aParams)
        {
            // Gate id 4764, the highest id used in this file.
            if (Obfuscator.Hidden.Check(4764))
            {
                try
                {
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(null, null, "EditorDB.WordReplace.WordReplace.Cancel"/*优化任务-{1}-替换词语-已经取消*/, 0);
                        return;
                    }

                    DBKey _curactdk = aParams[0] as DBKey;
                    List<long> _seluuids = aParams[1] as List<long>;
                    WordReplaceEditModel _opts = aParams[2] as WordReplaceEditModel;

                    AdvEditResult _result = new AdvEditResult();
                    // The banner family BLL receives the same key, ids and replace options as the
                    // other families.
                    _result = EditorDB.BSeniorBanner.WordReplace(aCommand, _curactdk, _seluuids, _opts);
                    Manager.MainManager.ToDisplayCenter(_curactdk);
                    Manager.MainManager.ToDisplayTree(_curactdk);
                    if (_result.Result)
                    {
                        aCommand.Complate(true, null, "EditorDB.WordReplace.WordReplace.Ok"/*优化任务-{1}-替换词语-执行成功*/, 0);
                        Manager.CheckManager.AdvEditResultCheck(_result);
                    }
                    else
                    {
                        // Failure completes with false and the shared replace Error key.
                        aCommand.Complate(false, null, "EditorDB.WordReplace.WordReplace.Error"/*优化任务-{1}-替换词语-执行失败*/, 0);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Exceptions complete with null and the replace Failection key.
                    aCommand.Complate(null, null, "EditorDB.WordReplace.WordReplace.Failection"/*优化任务-{1}-替换词语-发生异常*/, 0);
                }
            }
        }

        /// <summary>
        /// 正文前插入-Banner页面
        /// </summary>
        /// <param name="aCurActDK"></param>
        /// <param name="aSelectedUuid"></param>
        /// <param name="aOpts"></param>
        internal static void WordInsert_Banner(DBKey aCurActDK, List<long> aSelectedUuid, WordInsertEditModel aOpts)
        {
            // The banner insert launcher passes the same SeniorBanner value to tracking as the
            // banner replace launcher.
            TrackingInsert(Domain.CommEnum.EDataType.SeniorBanner);

            // The delegate binds the WordInsert_Banner worker overload, selected through the
            // WorkEventHandler signature.
            var _cmd = Manager.CommandManager.CreateCommand(aCurActDK, "正文前/中插入-Banner页面", new TaskCommand.WorkEventHandler(WordInsert_Banner), Domain.CommEnum.ETaskType.优化中, true);
            if (_cmd != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar _view = new CustomControls.CustomProgressBar.TaskProgressBar(_cmd, true, false, false);
                // As in the other launchers, the dialog gets the key, the selection and the insert
                // options in the order the worker reads them.
                _view.ShowDialog(aCurActDK, aSelectedUuid, aOpts);
            }
        }
    }
}
