/*
 * Runs batch URL updates on selected items of many ad data types, each behind a progress dialog.
 * Each update pairs an internal entry method with a private worker. The entry method records a
 * tracking click, asks CommandManager for a TaskCommand bound to the worker, and opens a
 * TaskProgressBar with an object array of key, selected ids and model. The worker reads those
 * three back by position and hands the edit to the matching business class's URLEdit. It then
 * refreshes the center view and tree for the key and reports the outcome through command.Complate,
 * passing a successful result on to CheckManager.AdvEditResultCheck.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Application.CustomControls.CustomProgressBar;
using Pro.Common;
using Editor.Domain.CommEnum;
using Privonex.Tracking;
using Privonex.Tracking.model;


namespace Editor.Application.Command
{
    /// <summary>
    /// Holds only static members and no fields, so separate updates share no state in this class
    /// beyond the managers they call.
    /// </summary>
    public class URLEditCommand
    {
        /// <summary>
        /// Sends one click to TrackingManager under EModuleCode.创意 with id 169L and a label made of
        /// "更新URL." followed by the GetAttachBinderData text of the given data type. Every entry
        /// method below calls it before creating its command.
        /// </summary>
        public static void TrackingAdd(EDataType eDataType)
        {
            // Module, id and depth are fixed, so the data type argument is the only thing that
            // changes the recorded label between the update kinds.
            TrackingManager.Click(EModuleCode.创意, 169L, "更新URL." + eDataType.GetAttachBinderData(), EDepth.默认, "");
        }

        /// <summary>
        /// 多情景创意URL更新
        /// </summary>
        internal static void BIdeaURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking runs before the command exists, so the click is counted even when
            // CreateCommand returns null and nothing else happens.
            TrackingAdd(EDataType.Idea);
            // The task title is the type text joined with "URL更新". The handler is the worker
            // below, which reads its inputs from the object array given to ShowDialog.
            TaskCommand tc = CommandManager.CreateCommand(key, "多情景创意" + "URL更新", new TaskCommand.WorkEventHandler(BIdeaURLEdit_Work), ETaskType.缓存数据, true);
            // When CreateCommand returns null, the method returns without opening a dialog, and
            // the worker bound to that command is never reached from here.
            if (tc != null)
            {
                // The three flags after the command are the same in every entry method of this
                // class, so every update gets the same dialog setup.
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                // The array order is a contract with the worker: index 0 must be the DBKey, 1 the
                // List<long> of selected ids, and 2 the URLEditModel. Because the worker casts
                // with as, a swapped or wrongly typed entry becomes null instead of failing at the
                // cast.
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BIdeaURLEdit. Each path ends in one Complate call: true after a successful
        /// edit, false when the edit reports failure, and null after cancellation or an exception.
        /// </summary>
        private static void BIdeaURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                // Cancellation is tested only here, before any work. After URLEdit starts, this
                // method does not look at IsCancel again.
                if (command.IsCancel)
                {
                    // The outcome passed is null, so a cancelled run is reported as neither
                    // success nor failure.
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                // For a missing or wrongly typed element, as yields null and the business call
                // gets a null argument. An args array shorter than three throws
                // IndexOutOfRangeException, which the catch turns into the error completion.
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // The command itself is passed in, so BIdea.URLEdit works with the same
                // TaskCommand, including its IsCancel flag, while it processes the selection.
                advEditResult = BIdea.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                // Both refreshes run whether Result is true or false. They are skipped when
                // URLEdit throws, because control jumps straight to the catch.
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                // Only the Result flag decides between the success and failure completions. Other
                // contents of the result are used only by the check after success.
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    // Runs after Complate and only for a successful result. A result with Result
                    // false is never passed to the check.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    // false marks an edit that returned normally but reported failure.
                    // Cancellation and exceptions use null instead.
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                // An exception from any step after the cancel test, including the casts, the edit
                // and the two refreshes, ends up here and is logged before the command is
                // completed.
                LogHelper.Log.Print.Error(ex);
                // The text matches the failure branch, but the outcome is null, the same as for
                // cancellation.
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 创意URL更新
        /// </summary>
        internal static void KeywordURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // The click is recorded under EDataType.Idea, the same type BIdeaURLEdit uses, so both
            // updates produce the same tracking label.
            TrackingAdd(EDataType.Idea);
            // Apart from the title, handler and tracking type, this setup matches BIdeaURLEdit.
            TaskCommand tc = CommandManager.CreateCommand(key, "创意" + "URL更新", new TaskCommand.WorkEventHandler(KeywordURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                // The dialog receives the same three arguments in the same order that
                // KeywordURLEdit_Work expects.
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Follows the same sequence as BIdeaURLEdit_Work (cancel test, positional casts, edit,
        /// refresh, completion), with BKeyword doing the edit.
        /// </summary>
        private static void KeywordURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                // A cancel set before the worker starts ends it immediately, with no edit and no
                // view refresh.
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BKeyword.URLEdit receives the command, key, ids and model in the same order as
                // every other URLEdit call in this class.
                advEditResult = BKeyword.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                // The refresh uses the key cast from args, which is null if index 0 held something
                // other than a DBKey.
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    // The check only sees results from successful keyword edits.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    // The failure text is the same one that every worker in this class uses for
                    // its false and exception completions.
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                // Logging comes before completion, so the exception is recorded even if Complate
                // itself throws.
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }


        /// <summary>
        /// 安卓URL更新
        /// </summary>
        internal static void BAndroidURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking uses EDataType.Android, so the label ends with that value's
            // GetAttachBinderData text.
            TrackingAdd(EDataType.Android);
            // The title becomes "安卓URL更新", and the worker bound here is BAndroidURLEdit_Work.
            TaskCommand tc = CommandManager.CreateCommand(key, "安卓" + "URL更新", new TaskCommand.WorkEventHandler(BAndroidURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BAndroidURLEdit, with BAndroid performing the edit and the same three-way
        /// outcome as the other workers.
        /// </summary>
        private static void BAndroidURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                // A run cancelled before it starts completes with "取消完成" and a null outcome.
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // Whatever BAndroid.URLEdit returns decides the outcome. If it throws, the views
                // are not refreshed and the outcome is null.
                advEditResult = BAndroid.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    // Success is reported to the command before CheckManager sees the result.
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// IOS URL更新
        /// </summary>
        internal static void BIosURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // The click is tracked as EDataType.IOS before the command is created.
            TrackingAdd(EDataType.IOS);
            // A null command from CreateCommand means no dialog and no iOS edit for this call.
            TaskCommand tc = CommandManager.CreateCommand(key, "IOS" + "URL更新", new TaskCommand.WorkEventHandler(BIosURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BIosURLEdit, reading key, ids and model from args positions 0, 1 and 2.
        /// </summary>
        private static void BIosURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BIos.URLEdit gets the command so it shares the same IsCancel flag that was
                // tested above.
                advEditResult = BIos.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                // Center and tree are redrawn for the key after the edit returns, whether it
                // reported success or not.
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                // An iOS edit that throws is logged and completed with a null outcome, like a
                // cancellation.
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 副链接URL更新
        /// </summary>
        internal static void BSublinkURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.Sublink for this update.
            TrackingAdd(EDataType.Sublink);
            // The title is "副链接URL更新", and the handler is BSublinkURLEdit_Work.
            TaskCommand tc = CommandManager.CreateCommand(key, "副链接" + "URL更新", new TaskCommand.WorkEventHandler(BSublinkURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSublinkURLEdit, where BSublink performs the edit.
        /// </summary>
        private static void BSublinkURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // The selected ids from args index 1 go to BSublink.URLEdit together with the
                // model from index 2.
                advEditResult = BSublink.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    // The check only runs after the command has been completed as successful.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级CSS URL更新
        /// </summary>
        internal static void BSeniorCssURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorCss, and the command title is built from "高级CSS".
            TrackingAdd(EDataType.SeniorCss);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级CSS" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorCssURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorCssURLEdit, where BSeniorCss performs the edit.
        /// </summary>
        private static void BSeniorCssURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                // Cancellation is not checked again after this point, so a cancel during the edit
                // does not take this branch.
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorCss.URLEdit returns the result that chooses between the true and false
                // completions.
                advEditResult = BSeniorCss.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    // A false outcome here still comes after the views have been refreshed.
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级安卓URL更新
        /// </summary>
        internal static void BSeniorAndroidURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // The click is tracked as EDataType.SeniorAndroid, which is a separate tracking type
            // from the plain Android update.
            TrackingAdd(EDataType.SeniorAndroid);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级安卓" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorAndroidURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorAndroidURLEdit, where BSeniorAndroid performs the edit.
        /// </summary>
        private static void BSeniorAndroidURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorAndroid receives the same command, so a cancel request remains visible
                // through IsCancel during the edit.
                advEditResult = BSeniorAndroid.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    // Only a successful advanced Android result reaches CheckManager.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级图片链接URL更新
        /// </summary>
        internal static void BSeniorImgLinkURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorImgLink, and the title is built from "高级图片链接".
            TrackingAdd(EDataType.SeniorImgLink);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级图片链接" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorImgLinkURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorImgLinkURLEdit, where BSeniorImgLink performs the edit.
        /// </summary>
        private static void BSeniorImgLinkURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // The edit result comes straight from BSeniorImgLink.URLEdit. An exception there
                // skips both refreshes.
                advEditResult = BSeniorImgLink.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                // Errors from this worker are logged through LogHelper before the null completion.
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级通知栏URL更新
        /// </summary>
        internal static void BSeniorGoldenURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorGolden, while the title uses "高级通知栏".
            TrackingAdd(EDataType.SeniorGolden);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级通知栏" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorGoldenURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorGoldenURLEdit, where BSeniorGolden performs the edit.
        /// </summary>
        private static void BSeniorGoldenURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorGolden.URLEdit gets the cast key, ids and model, any of which is null if
                // args held an unexpected type.
                advEditResult = BSeniorGolden.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    // true marks success here, and only then does CheckManager run.
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级安卓创意URL更新
        /// </summary>
        internal static void BSeniorAndroidMultiURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorAndroidMulti, a separate type from SeniorAndroid.
            TrackingAdd(EDataType.SeniorAndroidMulti);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级安卓创意" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorAndroidMultiURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorAndroidMultiURLEdit, where BSeniorAndroidMulti performs the edit.
        /// </summary>
        private static void BSeniorAndroidMultiURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorAndroidMulti.URLEdit decides the outcome through its Result flag.
                advEditResult = BSeniorAndroidMulti.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    // The failure text here is the same as for every other data type, so the
                    // message alone does not show which update failed.
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级橱窗URL更新
        /// </summary>
        internal static void BSeniorBoothURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorBooth, and the title is built from "高级橱窗".
            TrackingAdd(EDataType.SeniorBooth);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级橱窗" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorBoothURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorBoothURLEdit, where BSeniorBooth performs the edit.
        /// </summary>
        private static void BSeniorBoothURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorBooth.URLEdit is the only step that differs from the other workers in
                // this class.
                advEditResult = BSeniorBooth.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                // Refreshing happens before completion, so the views are redrawn before the
                // command reports its outcome.
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级Banner URL更新
        /// </summary>
        internal static void BSeniorBannerURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorBanner, and the title is built from "高级Banner".
            TrackingAdd(EDataType.SeniorBanner);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级Banner" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorBannerURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorBannerURLEdit, where BSeniorBanner performs the edit.
        /// </summary>
        private static void BSeniorBannerURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // The result of BSeniorBanner.URLEdit replaces the empty AdvEditResult created
                // just above.
                advEditResult = BSeniorBanner.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                // A banner edit that throws is logged, and the command completes with a null
                // outcome.
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级预约URL更新
        /// </summary>
        internal static void BSeniorBookingURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorBooking, and the title is built from "高级预约".
            TrackingAdd(EDataType.SeniorBooking);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级预约" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorBookingURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorBookingURLEdit, where BSeniorBooking performs the edit.
        /// </summary>
        private static void BSeniorBookingURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorBooking.URLEdit receives the command first, as in every worker here.
                advEditResult = BSeniorBooking.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    // The booking result is checked only after a successful completion.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级详情URL更新
        /// </summary>
        internal static void BSeniorDetailURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorDetail, and the title is built from "高级详情".
            TrackingAdd(EDataType.SeniorDetail);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级详情" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorDetailURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorDetailURLEdit, where BSeniorDetail performs the edit.
        /// </summary>
        private static void BSeniorDetailURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // The detail edit's Result flag chooses between the "执行成功" and failure
                // completions.
                advEditResult = BSeniorDetail.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    // false here means BSeniorDetail returned normally but reported failure.
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级IOS URL更新
        /// </summary>
        internal static void BSeniorIosURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorIos, a separate type from the plain IOS update.
            TrackingAdd(EDataType.SeniorIos);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级IOS" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorIosURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorIosURLEdit, where BSeniorIos performs the edit.
        /// </summary>
        private static void BSeniorIosURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorIos.URLEdit gets the ids cast from args index 1, which may be an empty or
                // null list.
                advEditResult = BSeniorIos.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                // An exception from any step after the cancel test of this worker is logged here.
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级IOS创意URL更新
        /// </summary>
        internal static void BSeniorIosMultiURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorIosMulti, and the title is built from "高级IOS创意".
            TrackingAdd(EDataType.SeniorIosMulti);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级IOS创意" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorIosMultiURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorIosMultiURLEdit, where BSeniorIosMulti performs the edit.
        /// </summary>
        private static void BSeniorIosMultiURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // The result of BSeniorIosMulti.URLEdit drives the completion and the check that
                // follows success.
                advEditResult = BSeniorIosMulti.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }

        /// <summary>
        /// 高级猎客URL更新
        /// </summary>
        internal static void BSeniorHunterURLEdit(DBKey key, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking records EDataType.SeniorHunter, and the title is built from "高级猎客".
            TrackingAdd(EDataType.SeniorHunter);
            TaskCommand tc = CommandManager.CreateCommand(key, "高级猎客" + "URL更新", new TaskCommand.WorkEventHandler(BSeniorHunterURLEdit_Work), ETaskType.缓存数据, true);
            if (tc != null)
            {
                TaskProgressBar proBar = new TaskProgressBar(tc, true, false, false);
                proBar.ShowDialog(new object[] { key, aSelectedUuid, model });
            }
        }

        /// <summary>
        /// Worker for BSeniorHunterURLEdit, where BSeniorHunter performs the edit, following the
        /// same sequence as every other worker in this class.
        /// </summary>
        private static void BSeniorHunterURLEdit_Work(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "取消完成", 0);
                    return;
                }
                DBKey keyaaa = args[0] as DBKey;
                List<long> aSelectedUuidaaa = args[1] as List<long>;
                URLEditModel modelaaa = args[2] as URLEditModel;

                AdvEditResult advEditResult = new AdvEditResult();
                // BSeniorHunter.URLEdit receives the command, key, ids and model in the fixed
                // order used throughout.
                advEditResult = BSeniorHunter.URLEdit(command, keyaaa, aSelectedUuidaaa, modelaaa);
                MainManager.ToDisplayCenter(keyaaa);
                MainManager.ToDisplayTree(keyaaa);
                if (advEditResult.Result)
                {
                    command.Complate(true, null, "执行成功", 0);
                    // As in every worker, the result check follows the success completion and is
                    // skipped on failure, cancellation or exception.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    command.Complate(false, null, "批量更新创意时出错", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // The hunter worker ends with the same logged null completion on error as all the
                // others.
                command.Complate(null, null, "批量更新创意时出错", 0);
            }
        }
    }
}
