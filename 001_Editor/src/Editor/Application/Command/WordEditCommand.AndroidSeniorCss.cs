/*
 * Runs batch word edits on a list of selected items: replacing, inserting or deleting words, or
 * removing words that contain a given character. Each edit goes to the Sublink, SeniorCss or
 * SeniorAndroid business class, chosen by which method is called. Each internal entry method first
 * makes a tracking call for its EDataType. It then asks CommandManager for a TaskCommand bound to
 * a private worker and, if one is returned, opens a TaskProgressBar with the database key, the
 * selection and the edit model. The workers here read those three values back by position, pass
 * them to the business call, refresh the center and tree displays, and report the outcome through
 * Complate.
 */
using System;
using System.Collections.Generic;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        /// <summary>
        /// Worker for deleting words in Sublink data. Its steps are a cancel check, positional
        /// unpacking, the business call, a display refresh, then a Complate call whose first
        /// argument is true on success, false when the business result reports failure, and null on
        /// cancel or exception.
        /// </summary>
        private static void WordDeleteLinkWorkEvent(TaskCommand command, params object[] parameters)
        {
            try
            {
                // IsCancel is read only once, before any data is touched, so a cancel that arrives
                // later is not seen by this check; the command itself is still passed on to the
                // business call.
                if (command.IsCancel)
                {
                    // The cancel path and the exception path both pass null as the first argument
                    // and differ only in their message text.
                    command.Complate(null, null, "已取消关联词编辑‐删除词语", 0);
                    return;
                }
                // Positions 0, 1 and 2 must match the dbKey, selection, model order of the
                // ShowDialog call that opens the progress bar; a wrong order or type makes the as
                // casts yield null instead of throwing, and that null goes straight into the
                // business layer.
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordDelete = parameters[2] as WordDeleteEditModel;
                var result = new AdvEditResult();
                // The business result replaces the AdvEditResult built on the line above; if the
                // call returns null, reading Result below throws and the catch block reports the
                // failure.
                result = BSublink.WordDelete(command, dbKey, aSelectedUuid, wordDelete);

                // Both displays are refreshed before the result is checked, so the view is redrawn
                // after a failed edit as well, and before Complate is called.
                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐删除词语成功", 0);
                    // The result check runs only on success and only after Complate has been
                    // issued, so a failed edit never reaches it.
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐删除词语失败", 0);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a NullReferenceException from a failed cast or a null
                // result, is logged and turned into a failure report with a null first argument,
                // so Complate is still called on this path.
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐删除词语失败", 0);
            }
        }




        /// <summary>
        /// 关联词编辑‐通用‐剔除含有某字符的词
        /// </summary>
        internal static void WordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel wordCommon)
        {
            // The tracking call runs before CreateCommand, so it happens even when no command is
            // created and no dialog appears.
            TrackingCommon(EDataType.Sublink);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐通用‐剔除含有某字符的词", CommonDoWork, aTaskType: ETaskType.EditMode);
            // CreateCommand may return null; the method then returns without showing a progress
            // bar.
            if (command != null)
            {
                // The same three boolean flags are passed in every entry method of this file.
                var progressBar = new TaskProgressBar(command, true, false, false);
                // This argument order fixes the positions CommonDoWork reads: 0 is the key, 1 the
                // selection, 2 the WordCommonEditModel.
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordCommon);
            }
        }
        /// <summary>
        /// Worker for the Sublink strip-words edit; it differs from the Sublink delete worker only
        /// in the WordCommonEditModel cast and the BSublink.WordCommon call.
        /// </summary>
        private static void CommonDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐通用‐剔除含有某字符的词", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordCommon = parameters[2] as WordCommonEditModel;
                var result = new AdvEditResult();
                // The command is passed together with the data, so anything done with it during
                // the edit, such as progress or cancel handling, is left to BSublink.
                result = BSublink.WordCommon(command, dbKey, aSelectedUuid, wordCommon);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐通用‐剔除含有某字符的词成功", 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐通用‐剔除含有某字符的词失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐通用‐剔除含有某字符的词失败", 0);
            }
        }





        /// <summary>
        /// 关联词编辑‐替换词语
        /// </summary>
        internal static void SeniorCssWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel wordReplace)
        {
            // This SeniorCss replace uses the same task title as the SeniorAndroid replace, so
            // only the EDataType.SeniorCss tracking value and the BSeniorCss worker tell them
            // apart.
            TrackingReplace(EDataType.SeniorCss);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐替换词语", SeniorCssReplaceDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordReplace);
            }
        }
        /// <summary>
        /// Worker for the SeniorCss replace; if parameters[2] is not a WordReplaceEditModel,
        /// wordReplace is null and BSeniorCss.WordReplace receives that null.
        /// </summary>
        private static void SeniorCssReplaceDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐替换词语", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordReplace = parameters[2] as WordReplaceEditModel;
                var result = new AdvEditResult();
                // Only the business class differs from the Android replace worker; the refresh,
                // the Complate calls and the result check are identical.
                result = BSeniorCss.WordReplace(command, dbKey, aSelectedUuid, wordReplace);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐替换词语成功", 0);
                    // AdvEditResultCheck receives the full result object, so any follow-up it
                    // performs uses the data the SeniorCss call returned.
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐替换词语失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐替换词语失败", 0);
            }
        }

        /// <summary>
        /// 关联词编辑‐插入词语
        /// </summary>
        internal static void SeniorCssWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel wordInsert)
        {
            // Insert entry for SeniorCss: it tracks EDataType.SeniorCss and binds
            // SeniorCssInsertDoWork, which expects a WordInsertEditModel at position 2.
            TrackingInsert(EDataType.SeniorCss);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐插入词语", SeniorCssInsertDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordInsert);
            }
        }
        /// <summary>
        /// Worker for the SeniorCss insert; the cancel message and the success and failure messages
        /// are the insert wording shared with the Android insert worker.
        /// </summary>
        private static void SeniorCssInsertDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐插入词语", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordInsert = parameters[2] as WordInsertEditModel;
                var result = new AdvEditResult();
                // For example, a selection of three ids goes through as one list in a single
                // BSeniorCss.WordInsert call; this method never loops over the items itself.
                result = BSeniorCss.WordInsert(command, dbKey, aSelectedUuid, wordInsert);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐插入词语成功", 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐插入词语失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐插入词语失败", 0);
            }
        }




        /// <summary>
        /// 关联词编辑‐删除词语
        /// </summary>
        internal static void SeniorCssWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel wordDelete)
        {
            // Delete entry for SeniorCss. Its title and messages match WordDeleteLinkWorkEvent and
            // AndroidDeleteDoWork, so log text alone does not show which data type was edited.
            TrackingDelete(EDataType.SeniorCss);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐删除词语", SeniorCssDeleteDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordDelete);
            }
        }
        /// <summary>
        /// Worker for the SeniorCss delete; the outcome is reported with true, false or null in the
        /// same way as the other workers.
        /// </summary>
        private static void SeniorCssDeleteDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐删除词语", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordDelete = parameters[2] as WordDeleteEditModel;
                var result = new AdvEditResult();
                // When the business call throws partway through, the display refresh below is
                // skipped, because the exception jumps straight to the catch block.
                result = BSeniorCss.WordDelete(command, dbKey, aSelectedUuid, wordDelete);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐删除词语成功", 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐删除词语失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐删除词语失败", 0);
            }
        }



        /// <summary>
        /// 关联词编辑‐通用‐剔除含有某字符的词
        /// </summary>
        internal static void SeniorCssWordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel wordCommon)
        {
            // Strip-words entry for SeniorCss. It reuses the WordCommonEditModel type and the task
            // title of the Sublink WordCommon entry and differs only in EDataType and worker.
            TrackingCommon(EDataType.SeniorCss);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐通用‐剔除含有某字符的词", SeniorCssCommonDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordCommon);
            }
        }
        /// <summary>
        /// Worker for the SeniorCss strip-words edit; like the others, it treats a result whose
        /// Result is false as a plain failure and does not run the result check.
        /// </summary>
        private static void SeniorCssCommonDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐通用‐剔除含有某字符的词", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordCommon = parameters[2] as WordCommonEditModel;
                var result = new AdvEditResult();
                // The SeniorCss variant of the call made in CommonDoWork; the arguments go in the
                // same order.
                result = BSeniorCss.WordCommon(command, dbKey, aSelectedUuid, wordCommon);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐通用‐剔除含有某字符的词成功", 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐通用‐剔除含有某字符的词失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐通用‐剔除含有某字符的词失败", 0);
            }
        }







        /// <summary>
        /// 关联词编辑‐替换词语
        /// </summary>
        internal static void AndroidWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel wordReplace)
        {
            // Replace entry for SeniorAndroid. It tracks EDataType.SeniorAndroid and binds
            // AndroidReplaceDoWork, which calls BSeniorAndroid.
            TrackingReplace(EDataType.SeniorAndroid);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐替换词语", AndroidReplaceDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordReplace);
            }
        }
        /// <summary>
        /// Worker for the SeniorAndroid replace; when IsCancel is already set, no database work or
        /// display refresh takes place.
        /// </summary>
        private static void AndroidReplaceDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐替换词语", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordReplace = parameters[2] as WordReplaceEditModel;
                var result = new AdvEditResult();
                // The SeniorAndroid business class gets the same command, key, selection and model
                // arguments as its SeniorCss counterpart.
                result = BSeniorAndroid.WordReplace(command, dbKey, aSelectedUuid, wordReplace);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐替换词语成功", 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐替换词语失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐替换词语失败", 0);
            }
        }

        /// <summary>
        /// 关联词编辑‐插入词语
        /// </summary>
        internal static void AndroidWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel wordInsert)
        {
            // Insert entry for SeniorAndroid; if CreateCommand returns null, the tracking call has
            // still run but no progress bar appears.
            TrackingInsert(EDataType.SeniorAndroid);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐插入词语", AndroidInsertDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordInsert);
            }
        }
        /// <summary>
        /// Worker for the SeniorAndroid insert; it unpacks a WordInsertEditModel at position 2 to
        /// match AndroidWordInsert's ShowDialog call.
        /// </summary>
        private static void AndroidInsertDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐插入词语", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordInsert = parameters[2] as WordInsertEditModel;
                var result = new AdvEditResult();
                // The edit itself happens entirely inside BSeniorAndroid.WordInsert; this method
                // only adds the refresh and the reporting around it.
                result = BSeniorAndroid.WordInsert(command, dbKey, aSelectedUuid, wordInsert);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐插入词语成功", 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐插入词语失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐插入词语失败", 0);
            }
        }



        /// <summary>
        /// 关联词编辑‐删除词语
        /// </summary>
        internal static void AndroidWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel wordDelete)
        {
            // Delete entry for SeniorAndroid, using the same task title as the SeniorCss and
            // Sublink delete paths.
            TrackingDelete(EDataType.SeniorAndroid);
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐删除词语", AndroidDeleteDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordDelete);
            }
        }
        /// <summary>
        /// Worker for the SeniorAndroid delete; the exception path logs through LogHelper before
        /// reporting, so the stack trace is kept even though the user sees only the failure
        /// message.
        /// </summary>
        private static void AndroidDeleteDoWork(TaskCommand command, params object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "已取消关联词编辑‐删除词语", 0);
                    return;
                }
                var dbKey = parameters[0] as DBKey;
                var aSelectedUuid = parameters[1] as List<long>;
                var wordDelete = parameters[2] as WordDeleteEditModel;
                var result = new AdvEditResult();
                // A null dbKey from a failed cast reaches this call as well as the two display
                // refreshes that follow.
                result = BSeniorAndroid.WordDelete(command, dbKey, aSelectedUuid, wordDelete);

                MainManager.ToDisplayCenter(dbKey);
                MainManager.ToDisplayTree(dbKey);

                if (result.Result)
                {
                    command.Complate(true, null, "关联词编辑‐删除词语成功", 0);
                    CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    command.Complate(false, null, "关联词编辑‐删除词语失败", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                command.Complate(null, null, "关联词编辑‐删除词语失败", 0);
            }
        }

        /// <summary>
        /// 关联词编辑‐通用‐剔除含有某字符的词
        /// </summary>
        internal static void AndroidWordCommon(DBKey dbKey, List<long> aSelectedUuid, WordCommonEditModel wordCommon)
        {
            // Strip-words entry for SeniorAndroid; it records EDataType.SeniorAndroid with
            // TrackingCommon before any command exists.
            TrackingCommon(EDataType.SeniorAndroid);
            // The worker bound here, AndroidCommonDoWork, must read the key, the selection and the
            // WordCommonEditModel at positions 0, 1 and 2 to match the ShowDialog call below.
            var command = CommandManager.CreateCommand(dbKey, "关联词编辑‐通用‐剔除含有某字符的词", AndroidCommonDoWork, aTaskType: ETaskType.EditMode);
            if (command != null)
            {
                var progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(dbKey, aSelectedUuid, wordCommon);
            }
        }
    }
}
