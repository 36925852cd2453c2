/*
 * Runs word edits (common replace, replace, insert and delete) over the records whose ids are
 * selected in a database, as background tasks shown with a progress dialog. Each internal entry
 * method records a tracking event for a data type and asks CommandManager for a task. It passes as
 * the worker the private method of the same name, except that WordCommonOld is paired with
 * WordCommonOldGolden. It then shows a TaskProgressBar with the array db, selected ids, model.
 * Each worker checks TP(), honours an earlier cancel and unpacks that array by position. It then
 * calls a BSeniorImgLink, BSeniorGolden or BSeniorAndroid edit method, refreshes the center and
 * tree views, and reports the outcome through Complate.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System;
using System.Collections.Generic;
using CommEnum = Editor.Domain.CommEnum;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        #region word通用替换
        /// <summary>
        /// Has the same (TaskCommand, object[]) shape as the workers handed to CreateCommand below,
        /// and runs the common edit through BSeniorAndroid.WordCommon. parameters must hold a
        /// DBKey, a List&lt;long&gt; of ids and a WordCommonEditModel at indexes 0, 1 and 2. An
        /// array with fewer items throws IndexOutOfRangeException, which the catch turns into an
        /// error completion.
        /// </summary>
        private static void AndroidCommonDoWork(TaskCommand manager, object[] parameters)
        {
            // When TP() returns false the method returns here, outside the try, so Complate is not
            // called and neither the edit nor the view refresh happens.
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                // Cancellation is only tested here, before the edit starts; the business call
                // below also receives manager. Complate gets null as its first argument both for a
                // cancel and for an exception, while the edit's own outcome is passed as true or
                // false.
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                // as yields null instead of throwing when an item has another type, so a
                // mismatched array reaches the business call as null arguments rather than as a
                // cast exception.
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordCommonEditModel model = parameters[2] as WordCommonEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorAndroid.WordCommon(manager, db, aSelectedUuid, model);

                // Both views are reloaded from db before completion is reported, on success and on
                // a false Result alike. If the business call throws, these refreshes are skipped
                // and only the error completion in the catch runs.
                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                // AdvEditResultCheck receives the whole result only on success and only after
                // Complate, so the task is already reported complete when the check starts.
                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                // Any exception from unpacking, the edit or the refresh is logged and then
                // reported with null and the error key, so the task still receives a completion
                // call.
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }

        #endregion word通用替换

        #region word替换
        /// <summary>
        /// Tracks a replace under SeniorImgLink, then creates an ePerReplace task of type WordEdit.
        /// The method group WordReplace binds to the private overload below through the delegate
        /// type CreateCommand expects. Tracking comes first, so it is recorded even when
        /// CreateCommand returns null and no dialog opens.
        /// </summary>
        internal static void WordReplace(DBKey db, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            TrackingReplace(EDataType.SeniorImgLink);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerReplace, WordReplace, ETaskType.WordEdit, true);

            if (task != null)
            {
                // The object array is what the worker unpacks by index, so its order db, ids,
                // model must stay in step with the casts there; every entry in this file builds it
                // the same way.
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Edits the selected ids through BSeniorImgLink.WordReplace, with the same cancel, unpack,
        /// refresh and completion steps as AndroidCommonDoWork.
        /// </summary>
        private static void WordReplace(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordReplaceEditModel model = parameters[2] as WordReplaceEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorImgLink.WordReplace(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                // A true Result yields Complate(true) with the complete key plus the result check,
                // and a false Result yields Complate(false) with the error key.
                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }

        #endregion word替换

        #region word插入
        /// <summary>
        /// Tracks an insert under SeniorImgLink and registers an ePerInsert task whose worker is
        /// the WordInsert overload taking (TaskCommand, object[]). Nothing runs if CreateCommand
        /// returns null.
        /// </summary>
        internal static void WordInsert(DBKey db, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            TrackingInsert(EDataType.SeniorImgLink);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerInsert, WordInsert, ETaskType.WordEdit, true);

            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Runs BSeniorImgLink.WordInsert on the unpacked ids and model; a cancelled task returns
        /// before the insert, so no record is edited and no view is refreshed.
        /// </summary>
        private static void WordInsert(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordInsertEditModel model = parameters[2] as WordInsertEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorImgLink.WordInsert(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }
        #endregion word插入

        #region word删除
        /// <summary>
        /// Tracks a delete under SeniorImgLink and registers an ePerDelete task bound to the
        /// private WordDelete overload, then shows the dialog with the db, ids, model array.
        /// </summary>
        internal static void WordDelete(DBKey db, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            TrackingDelete(EDataType.SeniorImgLink);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerDelete, WordDelete, ETaskType.WordEdit, true);

            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Performs the delete through BSeniorImgLink.WordDelete; the three casts must match
        /// WordDeleteEditModel at index 2, or the model arrives as null.
        /// </summary>
        private static void WordDelete(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    // A cancelled task completes with null and the cancel key and returns before
                    // the delete, so the selected ids are left as they are.
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordDeleteEditModel model = parameters[2] as WordDeleteEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorImgLink.WordDelete(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }

        #endregion word删除

        #region word通用替换
        /// <summary>
        /// Tracks a common edit and registers an ePerCommon task. Its tracking type is
        /// SeniorImgLink and its worker calls BSeniorImgLink.WordCommon, whereas the NewGolden
        /// replace, insert and delete entries use SeniorGolden and BSeniorGolden.
        /// </summary>
        internal static void WordCommonNewGolden(DBKey db, List<long> aSelectedUuid, WordCommonEditModel model)
        {
            TrackingCommon(EDataType.SeniorImgLink);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerCommon, WordCommonNewGolden, ETaskType.WordEdit, true);

            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Runs BSeniorImgLink.WordCommon with a WordCommonEditModel, the same model type
        /// AndroidCommonDoWork passes to BSeniorAndroid.
        /// </summary>
        private static void WordCommonNewGolden(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordCommonEditModel model = parameters[2] as WordCommonEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorImgLink.WordCommon(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }

        #endregion word通用替换

        #region word替换
        /// <summary>
        /// Tracks a replace under SeniorGolden and registers an ePerReplace task bound to the
        /// WordReplaceNewGolden worker. It shares the command value with WordReplace and differs
        /// only in tracking type and business class.
        /// </summary>
        internal static void WordReplaceNewGolden(DBKey db, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            TrackingReplace(EDataType.SeniorGolden);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerReplace, WordReplaceNewGolden, ETaskType.WordEdit, true);

            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Applies the replace through BSeniorGolden.WordReplace; the steps after the call match
        /// the other workers.
        /// </summary>
        private static void WordReplaceNewGolden(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordReplaceEditModel model = parameters[2] as WordReplaceEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorGolden.WordReplace(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                // AdvEditResultCheck is reached only when Result is true, so a failed replace
                // reports the error key without a result check.
                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }

        #endregion word替换

        #region word插入
        /// <summary>
        /// Tracks an insert under SeniorGolden and registers an ePerInsert task whose worker is the
        /// WordInsertNewGolden overload below.
        /// </summary>
        internal static void WordInsertNewGolden(DBKey db, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            TrackingInsert(EDataType.SeniorGolden);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerInsert, WordInsertNewGolden, ETaskType.WordEdit, true);

            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Inserts through BSeniorGolden.WordInsert; an exception anywhere in the try is logged and
        /// completes the task with null and the error key.
        /// </summary>
        private static void WordInsertNewGolden(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordInsertEditModel model = parameters[2] as WordInsertEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorGolden.WordInsert(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }
        #endregion word插入

        #region word删除
        /// <summary>
        /// Tracks a delete under SeniorGolden and registers an ePerDelete task bound to
        /// WordDeleteNewGolden; the dialog is shown only when a task was created.
        /// </summary>
        internal static void WordDeleteNewGolden(DBKey db, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            TrackingDelete(EDataType.SeniorGolden);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerDelete, WordDeleteNewGolden, ETaskType.WordEdit, true);

            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Deletes through BSeniorGolden.WordDelete, then refreshes the center and tree views
        /// before reporting success or failure.
        /// </summary>
        private static void WordDeleteNewGolden(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordDeleteEditModel model = parameters[2] as WordDeleteEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorGolden.WordDelete(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }

        #endregion word删除

        #region word通用替换
        /// <summary>
        /// Tracks a common edit under SeniorGolden and registers an ePerCommon task. The worker has
        /// a different name, WordCommonOldGolden, so the pairing is by explicit name rather than
        /// overload.
        /// </summary>
        internal static void WordCommonOld(DBKey db, List<long> aSelectedUuid, WordCommonEditModel model)
        {
            TrackingCommon(EDataType.SeniorGolden);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerCommon, WordCommonOldGolden, ETaskType.WordEdit, true);

            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }
        /// <summary>
        /// Runs BSeniorGolden.WordCommon with a WordCommonEditModel read from index 2, with the
        /// same cancel, refresh and completion handling as the other workers.
        /// </summary>
        private static void WordCommonOldGolden(TaskCommand manager, object[] parameters)
        {
            if (!AuthenticationNoDecorations.TP())
                return;
            try
            {
                if (manager.IsCancel)
                {
                    manager.Complate(null, null, CommLanguageKey.Key_OfCancel);
                    return;
                }
                DBKey db = parameters[0] as DBKey;
                List<long> aSelectedUuid = parameters[1] as List<long>;
                WordCommonEditModel model = parameters[2] as WordCommonEditModel;

                AdvEditResult rt = new AdvEditResult();
                rt = BSeniorGolden.WordCommon(manager, db, aSelectedUuid, model);

                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);

                if (rt.Result)
                {
                    manager.Complate(true, null, CommLanguageKey.Key_OfComplate);
                    CheckManager.AdvEditResultCheck(rt);
                }
                else
                {
                    manager.Complate(false, null, CommLanguageKey.Key_OfError);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                manager.Complate(null, null, CommLanguageKey.Key_OfError);
            }
        }

        #endregion word通用替换

        #region word替换
        /// <summary>
        /// Tracks a replace under SeniorAndroidMulti and registers an ePerReplace task. C# binds
        /// the WordReplace_Mobl method group to the overload whose signature matches
        /// CreateCommand's delegate parameter, so that overload decides which business class edits
        /// the ids.
        /// </summary>
        internal static void WordReplace_Mobl(DBKey db, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            TrackingReplace(EDataType.SeniorAndroidMulti);
            TaskCommand task = CommandManager.CreateCommand(db, CommEnum.ECommand.ePerReplace, WordReplace_Mobl, ETaskType.WordEdit, true);

            if (task != null)
            {
                // As in the other entries, the array handed to ShowDialog is read by the worker in
                // the order db, ids, model.
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(new object[] { db, aSelectedUuid, model });
            }
        }

        #endregion word替换
    }
}
