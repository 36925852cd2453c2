/*
 * Starts image edits for thirteen data types, and every type follows the same two steps. A
 * launcher records a tracking click for its EDataType. It then asks CommandManager for a
 * TaskCommand bound to its matching Execute handler and, if it gets one, opens a TaskProgressBar
 * dialog with the database key, the selected ids and the edit model. That handler reads the three
 * values back from its object array by position and runs the type's BLL ImageEdit. It then
 * refreshes the center view and the tree, and completes the task with a true, false or null flag.
 * No state is shared between calls: everything travels through the task and its argument array.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System.Windows.Threading;
using Editor.Application.CustomControls;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.BLL.EditorDB;
using Pro.Common;

namespace Editor.Application.Command
{
    /// <summary>
    /// Has only static methods and no fields, so each edit carries its own key, selection and model
    /// through the task it creates rather than through shared state.
    /// </summary>
    public class ImageEditCommand
    {
        /// <summary>
        /// Sends one click to TrackingManager with fixed numeric module and item codes. The label
        /// is a string with the data type's GetAttachBinderData value appended. Every launcher
        /// below calls this once, before it tries to create its task.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void TrackingAdd(EDataType eDataType)
        {
            // Nothing comes back from this call, so a launcher gets no signal from it and goes on
            // to create its task in the same way.
            Privonex.Tracking.TrackingManager.Click((Privonex.Tracking.model.EModuleCode)201, 168, Obfuscator.Hidden.Text(123574) + eDataType.GetAttachBinderData(), 0, "");
        }
        /// <summary>
        /// 生成安卓图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AndroidImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Tracking runs before the task is created, so the click is counted even when
            // CreateCommand returns null and no dialog opens.
            TrackingAdd(EDataType.Android);
            // Binds ExecuteAndroidImageEdit as the work handler and passes a title string and
            // ETaskType.简单任务. CommandManager may decline and return null, which the next check
            // handles.
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123590), new TaskCommand.WorkEventHandler(ExecuteAndroidImageEdit), ETaskType.简单任务, true);
            // A null task means no command was created, and the method returns without a dialog
            // and without running the edit.
            if (task != null)
            {
                // The three boolean flags set up the progress dialog, and every launcher here
                // passes the same true, false, false.
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // ShowDialog gets the three values that ExecuteAndroidImageEdit later reads as
                // obj[0], obj[1] and obj[2]. If this order changes, the `as` casts in the handler
                // return null instead of the intended objects.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteAndroidImageEdit(TaskCommand task, object[] obj)
        {
            // The whole body runs only when this Check call returns true. Otherwise the handler
            // returns at once and never calls Complate.
            if (Obfuscator.Hidden.Check(4320))
            {
                // Everything past the Check sits in this try, so an exception from the edit, the
                // view refresh or the result check is logged and ends in a Complate call instead
                // of leaving the handler.
                try
                {
                    // Cancellation is tested once, before any work. A cancelled task completes
                    // with a null flag and returns before anything is unpacked or edited.
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123606)); return; }
                    // Arguments are unpacked by position with `as`, so a wrongly typed entry
                    // becomes null instead of throwing here. An array with fewer than three
                    // entries throws an index exception, which the catch block handles.
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BAndroid.ImageEdit does the real edit for the selected ids and is also given
                    // the task itself. The Result of the AdvEditResult it returns picks the
                    // completion path below.
                    res = Editor.BLL.EditorDB.BAndroid.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    // The center view is refreshed, then the tree, and both happen before Complate
                    // whether or not the edit succeeded. The displays therefore show whatever the
                    // edit wrote, even on a false result.
                    MainManager.ToDisplayTree(dbKey);
                    // With Result true the task completes with true and the result check follows.
                    // With false it completes with false and the check is skipped.
                    if (res.Result)
                    {
                        // The task is marked done before AdvEditResultCheck runs, so the progress
                        // dialog already has its final flag when the check starts.
                        task.Complate(true, null, Obfuscator.Hidden.Text(123614));
                        // This check still runs inside the try. An exception from it is logged and
                        // followed by a second Complate call with a null flag.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        // A false flag marks an edit that ran without throwing but reported
                        // failure. The views were already refreshed above.
                        task.Complate(false, null, Obfuscator.Hidden.Text(123622));
                    }
                }
                catch (Exception ex)
                {
                    // The exception itself is kept only in this log entry, because the task
                    // receives just a flag and a fixed message string.
                    LogHelper.Log.Print.Error(ex);
                    // Errors complete with a null flag, the same flag as cancellation, so only the
                    // different message strings passed in each case tell the two apart.
                    task.Complate(null, null, Obfuscator.Hidden.Text(123630));
                }
            }
        }

        /// <summary>
        /// 生成IOS图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void IosImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Same flow as the Android launcher, except that EDataType.IOS tags the tracking
            // click.
            TrackingAdd(EDataType.IOS);
            // Each launcher pairs its own title string with its own handler. If a handler were
            // bound to the wrong launcher, the other data type's BLL edit would run on this
            // selection.
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123638), new TaskCommand.WorkEventHandler(ExecuteIosImageEdit), ETaskType.简单任务, true);
            // As with every launcher, a null task from CommandManager ends the call with nothing
            // shown.
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Positions must match the reads in ExecuteIosImageEdit: key first, then the id
                // list, then the model.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteIosImageEdit(TaskCommand task, object[] obj)
        {
            // Guarded by its own Check number, different from the one in every other handler in
            // this class.
            if (Obfuscator.Hidden.Check(4324))
            {
                try
                {
                    // A cancelled task stops here with a null flag, before the BIos edit is
                    // reached.
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123654)); return; }
                    // Like every handler here, this one does not test the unpacked values for null
                    // before handing them to the BLL call.
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BIos.ImageEdit does the iOS variant of the edit. Apart from this call, the
                    // handler matches the Android one step for step.
                    res = Editor.BLL.EditorDB.BIos.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    // Tree refresh follows the center refresh, and both run before the result is
                    // examined.
                    MainManager.ToDisplayTree(dbKey);
                    // For example, if the edit returns Result false, both views have still been
                    // refreshed, Complate gets false, and AdvEditResultCheck does not run.
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123662));
                        // Reached only after a successful Complate, so the result check never sees
                        // a failed result from this handler.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(123670));
                    }
                }
                catch (Exception ex)
                {
                    // Logs before completing, so the exception is recorded even if the following
                    // Complate call also fails.
                    LogHelper.Log.Print.Error(ex);
                    // Ends with a null flag and a message string different from the one used for
                    // cancellation.
                    task.Complate(null, null, Obfuscator.Hidden.Text(123678));
                }
            }
        }

        /// <summary>
        /// 生成安卓竖幅精编图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorCssImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorCss edit. Tracking, task creation and dialog work as in the
            // launchers above.
            TrackingAdd(EDataType.SeniorCss);
            // ExecuteSeniorCssImageEdit is the handler run for this task once CommandManager has
            // created it.
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123686), new TaskCommand.WorkEventHandler(ExecuteSeniorCssImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // The dialog receives the same three values in the same order that the handler
                // reads.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorCssImageEdit(TaskCommand task, object[] obj)
        {
            // Only a true result from this Check lets the SeniorCss edit run.
            if (Obfuscator.Hidden.Check(4328))
            {
                try
                {
                    // Checked before unpacking, so a task cancelled before start never touches the
                    // database key or the selection.
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123702)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorCss.ImageEdit gets the task, the key, the id list and the model
                    // exactly as they were unpacked.
                    res = Editor.BLL.EditorDB.BSeniorCss.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    // Both views refresh even when the edit reports failure, but not after
                    // cancellation or an exception thrown by the edit.
                    MainManager.ToDisplayTree(dbKey);
                    // A successful result completes with true and then runs the result check. A
                    // failed one completes with false only.
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123710));
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(123718));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the edit, the refresh or the result check all end up here.
                    LogHelper.Log.Print.Error(ex);
                    task.Complate(null, null, Obfuscator.Hidden.Text(123726));
                }
            }
        }

        /// <summary>
        /// 生成安卓大屏图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorAndroidImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorAndroid edit and tags the tracking click with
            // EDataType.SeniorAndroid.
            TrackingAdd(EDataType.SeniorAndroid);
            // A declined creation returns null, and the null check below then skips the dialog.
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123734), new TaskCommand.WorkEventHandler(ExecuteSeniorAndroidImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Forwards the key, the selection and the model that ExecuteSeniorAndroidImageEdit
                // unpacks by index.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorAndroidImageEdit(TaskCommand task, object[] obj)
        {
            // The empty if branch means the body runs only when Check returns true, which behaves
            // the same as the positive test in the handlers above.
            if (!Obfuscator.Hidden.Check(4332))
            {
            }
            else
            {
                try
                {
                    // Cancellation completes the task with a null flag and returns immediately.
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123750)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorAndroid.ImageEdit does the edit. Its Result flag alone decides
                    // between the two completion calls below.
                    res = Editor.BLL.EditorDB.BSeniorAndroid.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    // Refreshes both views before completing the task, as every handler in this
                    // class does.
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123758));
                        // Runs only after Complate(true, ...), as in every handler here.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(123766));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // A null flag marks the exception path, just as it marks cancellation.
                    task.Complate(null, null, Obfuscator.Hidden.Text(123774));
                }
            }
        }

        /// <summary>
        /// 生成安卓跳转图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorImgLinkImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorImgLink edit with the same tracking, task creation and dialog
            // steps.
            TrackingAdd(EDataType.SeniorImgLink);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123782), new TaskCommand.WorkEventHandler(ExecuteSeniorImgLinkImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Argument order here must match the obj indexes read in
                // ExecuteSeniorImgLinkImageEdit.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorImgLinkImageEdit(TaskCommand task, object[] obj)
        {
            // Also uses the empty-if form, so the edit runs only when Check returns true.
            if (!Obfuscator.Hidden.Check(4336))
            {
            }
            else
            {
                try
                {
                    // A cancelled task is completed with a null flag before any argument is read.
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123798)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorImgLink.ImageEdit does the edit and returns the AdvEditResult checked
                    // below.
                    res = Editor.BLL.EditorDB.BSeniorImgLink.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    // Views are refreshed before the outcome is reported, so the displayed data is
                    // current when the dialog gets its final flag.
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123806));
                        // The result check receives the same AdvEditResult that decided success.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(123814));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Completes with a null flag after the exception has been logged.
                    task.Complate(null, null, Obfuscator.Hidden.Text(123822));
                }
            }
        }

        /// <summary>
        /// 生成安卓黄金首图图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorGoldenImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorGolden edit, with tracking tagged EDataType.SeniorGolden.
            TrackingAdd(EDataType.SeniorGolden);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123830), new TaskCommand.WorkEventHandler(ExecuteSeniorGoldenImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Dialog arguments go in key, selection, model order for the handler to unpack.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorGoldenImageEdit(TaskCommand task, object[] obj)
        {
            // The empty-if guard runs the body only when this Check returns true.
            if (!Obfuscator.Hidden.Check(4340))
            {
            }
            else
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123846)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorGolden.ImageEdit does the edit. Any exception it throws skips the
                    // view refresh and goes straight to the catch block.
                    res = Editor.BLL.EditorDB.BSeniorGolden.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    // Both displays are refreshed whatever the edit returned.
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123854));
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(123862));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Null flag for failures that threw, the same as cancellation.
                    task.Complate(null, null, Obfuscator.Hidden.Text(123870));
                }
            }
        }

        /// <summary>
        /// 生成安卓魔方通彩四图图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorAndroidMultiImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorAndroidMulti edit, with tracking tagged
            // EDataType.SeniorAndroidMulti.
            TrackingAdd(EDataType.SeniorAndroidMulti);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123878), new TaskCommand.WorkEventHandler(ExecuteSeniorAndroidMultiImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Hands the three values to the dialog in the positions
                // ExecuteSeniorAndroidMultiImageEdit expects.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorAndroidMultiImageEdit(TaskCommand task, object[] obj)
        {
            // Empty-if guard: the edit runs only when Check returns true.
            if (!Obfuscator.Hidden.Check(4344))
            {
            }
            else
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123894)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorAndroidMulti.ImageEdit does the edit for the selected ids.
                    res = Editor.BLL.EditorDB.BSeniorAndroidMulti.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123902));
                        // Result check after a successful completion, still inside the try.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(123910));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Completes with a null flag after logging.
                    task.Complate(null, null, Obfuscator.Hidden.Text(123918));
                }
            }
        }

        /// <summary>
        /// 生成安卓搜索图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorBoothImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorBooth edit, with tracking tagged EDataType.SeniorBooth.
            TrackingAdd(EDataType.SeniorBooth);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123926), new TaskCommand.WorkEventHandler(ExecuteSeniorBoothImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Passes key, selection and model in the order the handler reads them.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorBoothImageEdit(TaskCommand task, object[] obj)
        {
            // Positive-form guard: the body runs only when Check returns true.
            if (Obfuscator.Hidden.Check(4348))
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123942)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorBooth.ImageEdit does the edit and is given the task along with the
                    // unpacked values.
                    res = Editor.BLL.EditorDB.BSeniorBooth.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    // Refresh happens before Complate on both the success and the failure path.
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123950));
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(123958));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Null flag and a distinct message for the exception path.
                    task.Complate(null, null, Obfuscator.Hidden.Text(123966));
                }
            }
        }

        /// <summary>
        /// 生成安卓视频咨询图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorDetailImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorDetail edit, with tracking tagged EDataType.SeniorDetail.
            TrackingAdd(EDataType.SeniorDetail);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(124070), new TaskCommand.WorkEventHandler(ExecuteSeniorDetailImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Same three-value argument order as every launcher in this class.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorDetailImageEdit(TaskCommand task, object[] obj)
        {
            // Runs the SeniorDetail edit only when this Check returns true.
            if (Obfuscator.Hidden.Check(4360))
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(124086)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorDetail.ImageEdit does the edit, and its Result picks the completion
                    // flag.
                    res = Editor.BLL.EditorDB.BSeniorDetail.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(124094));
                        // Runs the result check only on the success path.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(124102));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Logged exceptions complete the task with a null flag.
                    task.Complate(null, null, Obfuscator.Hidden.Text(124110));
                }
            }
        }

        /// <summary>
        /// 生成IOS魔方图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorIosImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorIos edit, with tracking tagged EDataType.SeniorIos.
            TrackingAdd(EDataType.SeniorIos);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(124118), new TaskCommand.WorkEventHandler(ExecuteSeniorIosImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Dialog arguments follow the key, selection, model order.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorIosImageEdit(TaskCommand task, object[] obj)
        {
            // Positive-form guard around the SeniorIos edit.
            if (Obfuscator.Hidden.Check(4364))
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(124134)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorIos.ImageEdit does the edit for this data type.
                    res = Editor.BLL.EditorDB.BSeniorIos.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(124142));
                        // Result check after completion with a true flag.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(124150));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Null flag after the exception is logged.
                    task.Complate(null, null, Obfuscator.Hidden.Text(124158));
                }
            }
        }

        /// <summary>
        /// 生成安卓通栏图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorBannerImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorBanner edit, with tracking tagged EDataType.SeniorBanner.
            TrackingAdd(EDataType.SeniorBanner);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(123974), new TaskCommand.WorkEventHandler(ExecuteSeniorBannerImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Forwards key, selection and model in the order the handler unpacks them.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorBannerImageEdit(TaskCommand task, object[] obj)
        {
            // Empty-if guard: the body runs only when Check returns true.
            if (!Obfuscator.Hidden.Check(4352))
            {
            }
            else
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(123990)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorBanner.ImageEdit does the edit and returns the result examined below.
                    res = Editor.BLL.EditorDB.BSeniorBanner.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(123998));
                        // Result check only after a successful completion.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(124006));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Exception path completes with a null flag.
                    task.Complate(null, null, Obfuscator.Hidden.Text(124014));
                }
            }
        }

        /// <summary>
        /// 生成安卓预约图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorBookingImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorBooking edit, with tracking tagged EDataType.SeniorBooking.
            TrackingAdd(EDataType.SeniorBooking);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(124022), new TaskCommand.WorkEventHandler(ExecuteSeniorBookingImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Same argument order that ExecuteSeniorBookingImageEdit reads by index.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorBookingImageEdit(TaskCommand task, object[] obj)
        {
            // Empty-if guard, equivalent to running the body only when Check is true.
            if (!Obfuscator.Hidden.Check(4356))
            {
            }
            else
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(124038)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorBooking.ImageEdit does the edit on the selected ids.
                    res = Editor.BLL.EditorDB.BSeniorBooking.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(124046));
                        // Runs only on success and after Complate(true, ...).
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(124054));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Null flag after logging the exception.
                    task.Complate(null, null, Obfuscator.Hidden.Text(124062));
                }
            }
        }

        /// <summary>
        /// 生成IOS通彩四图图片编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SeniorIosMultiImageEdit(DBKey dbKey, List<long> aSelectedUuid, Editor.Domain.Common.ImageEditModel imageEditModel)
        {
            // Starts the SeniorIosMulti edit, with tracking tagged EDataType.SeniorIosMulti.
            TrackingAdd(EDataType.SeniorIosMulti);
            TaskCommand task = CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(124166), new TaskCommand.WorkEventHandler(ExecuteSeniorIosMultiImageEdit), ETaskType.简单任务, true);
            if (task != null)
            {
                TaskProgressBar t = new TaskProgressBar(task, true, false, false);
                // Passes the three values in the positions ExecuteSeniorIosMultiImageEdit reads.
                t.ShowDialog(dbKey, aSelectedUuid, imageEditModel);
            }
        }

        /// <summary>
        /// 图片编辑 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExecuteSeniorIosMultiImageEdit(TaskCommand task, object[] obj)
        {
            // Positive-form guard around the SeniorIosMulti edit.
            if (Obfuscator.Hidden.Check(4368))
            {
                try
                {
                    if (task.IsCancel) { task.Complate(null, null, Obfuscator.Hidden.Text(124182)); return; }
                    DBKey dbKey = obj[0] as DBKey;
                    List<long> aSelectedUuid = obj[1] as List<long>;
                    Editor.Domain.Common.ImageEditModel imageEditModel = obj[2] as Editor.Domain.Common.ImageEditModel;
                    AdvEditResult res = new AdvEditResult();
                    // BSeniorIosMulti.ImageEdit does the edit. Refresh and completion then follow
                    // the same order as in every other handler here.
                    res = Editor.BLL.EditorDB.BSeniorIosMulti.ImageEdit(task, dbKey, aSelectedUuid, imageEditModel);
                    //刷新树
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);
                    if (res.Result)
                    {
                        task.Complate(true, null, Obfuscator.Hidden.Text(124190));
                        // Result check after a successful completion, still inside the try.
                        CheckManager.AdvEditResultCheck(res);
                    }
                    else
                    {
                        task.Complate(false, null, Obfuscator.Hidden.Text(124198));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    // Completes with a null flag once the exception has been logged.
                    task.Complate(null, null, Obfuscator.Hidden.Text(124206));
                }
            }
        }
    }
}
