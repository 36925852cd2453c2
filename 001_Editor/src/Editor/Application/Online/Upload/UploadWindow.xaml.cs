/*
 * Runs a three-page upload dialog: pick data, check it, then upload it as a background command
 * while showing live per-type counts. Account data starts on the pick page; any other data type
 * skips it and starts checking the given UUIDs at once. The check page's upload callback builds a
 * command whose worker thread fills mWorkResult and the success/total pair. A one-shot timer that
 * rearms itself, or each report when the delay is zero, copies these values to the work page. When
 * the upload ends, the worker records mTaskResult and sets mTaskStatus to End, and the Closing
 * handler reads both to decide how the command is completed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Upload;
using Editor.Domain.Common.StringCache;
using Editor.Domain.Config;
using Editor.BLL.Online.Upload;
using Editor.Application.Manager;
using Privonex.Tracking;
using Privonex.Tracking.model;

namespace Editor.Application.Online.Upload
{
    /// <summary>
    /// Interaction logic for UploadWindow.xaml
    /// </summary>
    public partial class UploadWindow : Pro.ExControls.Windows.PopupWindow
    {
        /// <summary>
        /// 当前上传步骤
        /// </summary>
        EUploadStep mCurrentUploadStep;

        /// <summary>
        /// 当前数据库
        /// </summary>
        DBKey mDBKey;

        /// <summary>
        /// 命令对象
        /// </summary>
        TaskCommand mWorkTask;

        /// <summary>
        /// 用户选择数据
        /// </summary>
        UploadSelectInfo mSelectInfo;

        /// <summary>
        /// 任务状态
        /// </summary>
        public ETaskStatus mTaskStatus = ETaskStatus.None;

        /// <summary>
        /// 任务结果(true上传成功，false上传失败，null上传暂停)
        /// </summary>
        public bool? mTaskResult = false;

        /// <summary>
        /// 进度更新延时间毫秒
        /// </summary>
        int mProgressDelay = EditorConfig.ProgressBarReportDelay;

        /// <summary>
        /// 延时执行任务
        /// </summary>
        Timer mProgressDelayTask;

        /// <summary>
        /// 界面缓存的进度值
        /// </summary>
        double mFailCount = -1;

        /// <summary>
        /// 界面缓存的总数
        /// </summary>
        double mIgnoreCount = -1;

        /// <summary>
        /// 成功值
        /// </summary>
        double mSuccessCount = 0;

        /// <summary>
        /// 总数
        /// </summary>
        double mTotalCount = 0;

        /// <summary>
        /// 统计数据
        /// </summary>
        ConcurrentDictionary<EUploadDataType, UploadWorkProgressResult> mWorkResult = new ConcurrentDictionary<EUploadDataType, UploadWorkProgressResult>();

        /// <summary>
        /// 路径
        /// </summary>
        StringReference mStrRef;

        /// <summary>
        /// Takes the database key and the user's selection, which ToInitial reads to choose the
        /// first page.
        /// </summary>
        public UploadWindow(DBKey aKey, UploadSelectInfo aSelectInfo)
        {
            // Both fields are set before ToInitial runs, because it reads them to pick the
            // starting step and to build the check request.
            mDBKey = aKey;
            mSelectInfo = aSelectInfo;
            // The named child controls (MyUploadSelect, MyUploadCheck, MyUploadWork) exist only
            // after InitializeComponent, so wiring must follow it.
            InitializeComponent();
            ToInitial();
        }

        /// <summary>
        /// 进行初始化控件
        /// </summary>
        void ToInitial()
        {
            // Wires the three child pages to this window's handlers and callbacks, then enters
            // either the pick step or the check step; any exception is logged and the window stays
            // open in whatever state was reached.
            try
            {
                // One StringReference instance is shared by the check page and later by
                // UploadWorkHelper, so both see the same path data.
                this.mStrRef = new StringReference();

                #region 弹窗控制
                // Every close path goes through this handler, including the four buttons below, so
                // it alone decides whether a running check or upload blocks the close.
                this.Closing += UploadWindow_Closing;
                #endregion

                #region 选择控制
                // Callbacks are assigned with '=', not '+=', so each page has exactly one owner
                // for its next and previous actions.
                this.MyUploadSelect.UploadSelect_Check = UploadSelect_Check;
                this.MyUploadSelect.Button_Cancel.Click += Button_Cancel_Click;
                #endregion

                #region 检查控制
                // Each page's cancel button only asks the window to close; the decision to really
                // close is made in UploadWindow_Closing.
                this.MyUploadCheck.Button_Cancel.Click += Button_Cancel_Click1;
                this.MyUploadCheck.UploadCheck_Previous = UploadCheck_Previous;
                this.MyUploadCheck.UploadCheck_Upload = UploadCheck_Upload;
                // The check page gets a reference back to this window, presumably to own its own
                // dialogs.
                this.MyUploadCheck.mOwner = this;
                #endregion

                #region 上传控制
                // The work page is hidden until an upload starts; the ToSet…Step methods later
                // toggle it together with the other two pages.
                this.MyUploadWork.Visibility = Visibility.Hidden;
                this.MyUploadWork.button_Change.Click += button_Change_Click;
                this.MyUploadWork.button_CsvFailMessage.Click += button_CsvFailMessage_Click;
                this.MyUploadWork.button_Cancel.Click += Button_Cancel_Click2;
                this.MyUploadWork.button_Complate.Click += button_Complate_Click;
                this.MyUploadWork.ErrorMessageFun = ErrorMessageFun;
                #endregion

                // Only account data goes through the pick page; every other type already names its
                // records through mSelectInfo.UUID.
                if (mSelectInfo.DataType == EDataType.Account)
                {
                    // The pick page is tracked as Edition_Text and the check page as Select_Text;
                    // the Closing switch depends on these values.
                    mCurrentUploadStep = EUploadStep.Edition_Text;
                    ToSetSelectStep();
                    this.MyUploadSelect.ToLoadData(mDBKey);
                }
                else
                {
                    // This skips the pick step, so the step is set straight to the check value
                    // that Closing watches.
                    mCurrentUploadStep = EUploadStep.Select_Text;
                    // With no pick page to return to, the Previous button is hidden so
                    // UploadCheck_Previous cannot be reached.
                    this.MyUploadCheck.Button_Previous.Visibility = Visibility.Hidden;
                    ToSetCheckStep();
                    //取消选择界面，直接选取资料
                    UploadSelectResult selectInfo = new UploadSelectResult();
                    // Builds by hand the same result object the pick page would pass to
                    // UploadSelect_Check, copying the UUIDs into a new list.
                    selectInfo.DataType = mSelectInfo.DataType;
                    selectInfo.UuidList = new List<long>();
                    selectInfo.UuidList.AddRange(mSelectInfo.UUID);
                    this.MyUploadCheck.StartCheck(mDBKey, mStrRef, selectInfo);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 弹窗关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UploadWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // How a close is handled depends on the step: a running check or a running upload
                // can block it, and in the work step the command is completed with the stored
                // outcome.
                switch (mCurrentUploadStep)
                {
                    case EUploadStep.Select_Text:
                        // Only a check that is still running needs confirmation; a finished or
                        // idle check closes without a prompt.
                        if (MyUploadCheck.mTaskStatus == ETaskStatus.Run)
                        {
                            var result = Pro.ExControls.Windows.MessageDialog.Show("数据检查进行中！\n请选择保存已检查数据或者继续数据检查!", "关闭窗口", MessageBoxButton.YesNo);
                            // Yes stops the check and lets the close go ahead; No sets e.Cancel so
                            // the window stays open and the check continues.
                            if (result == MessageBoxResult.Yes)
                            {
                                this.MyUploadCheck.CancelCheck();
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                        }
                        break;
                    // Closing from the pick page needs no cleanup, because no check or command
                    // exists yet.
                    case EUploadStep.Edition_Text:

                        break;
                    case EUploadStep.Work:
                        switch (mTaskStatus)
                        {
                            // At this status the command is completed as failed, with no message.
                            case ETaskStatus.None:
                                this.mWorkTask.Complate(false, null, "");
                                break;
                            // While uploading, a first close asks for confirmation and requests
                            // cancellation but keeps the window open. Later closes are blocked
                            // until the worker finishes; the worker then calls Close, which
                            // reaches the End case.
                            case ETaskStatus.Run:
                                //任务进行中关闭窗口
                                if (this.mWorkTask.IsCancel == false)
                                {
                                    // MessageDialog is modal, so the worker can finish while the
                                    // prompt is open; that is why mTaskStatus is checked again
                                    // after the answer.
                                    var result = Pro.ExControls.Windows.MessageDialog.Show("数据上传进行中！\n请选择关闭窗口，保留已上传数据，或者继续上传数据!", "关闭窗口", MessageBoxButton.YesNo);
                                    if (result == MessageBoxResult.Yes)
                                    {
                                        // If the upload ended during the prompt, the command is
                                        // completed with the recorded result and the window closes
                                        // normally.
                                        if (mTaskStatus == ETaskStatus.End)
                                        {
                                            mWorkTask.Complate(mTaskResult, null, "");
                                        }
                                        else
                                        {
                                            // The window stays open while cancellation takes
                                            // effect; all three work-page buttons are disabled so
                                            // no second close or account change can start while
                                            // the worker is stopping.
                                            e.Cancel = true;//取消关闭窗口
                                            this.mWorkTask.Cancel();
                                            this.MyUploadWork.button_Cancel.IsEnabled = false;
                                            this.MyUploadWork.button_Complate.IsEnabled = false;
                                            this.MyUploadWork.button_Change.IsEnabled = false;
                                        }
                                    }
                                    else
                                    {
                                        // The user chose to keep uploading, so the close is
                                        // dropped and nothing is sent to the command.
                                        e.Cancel = true;//取消关闭窗口
                                        break;
                                    }
                                }
                                else
                                {
                                    // Cancellation was already requested, so the close is blocked
                                    // until the worker's final Close call arrives.
                                    e.Cancel = true;//取消关闭窗口
                                    break;
                                }
                                break;
                            // The upload has finished, so closing completes the command with the
                            // true/false/null outcome kept in mTaskResult.
                            case ETaskStatus.End:
                                mWorkTask.Complate(mTaskResult, null, "");
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close runs through InvokeOnCheck so it happens on the window's dispatcher; the
                // Closing handler can still cancel it.
                InvokeHelper.InvokeOnCheck(this, new Action(() => { this.Close(); }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Cancel_Click1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same close request as the pick page's cancel; whether the close goes ahead
                // depends on the running check.
                InvokeHelper.InvokeOnCheck(this, new Action(() => { this.Close(); }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void Button_Cancel_Click2(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel on the work page; the Closing handler's Work branch decides whether the
                // upload blocks the close.
                InvokeHelper.InvokeOnCheck(this, new Action(() => { this.Close(); }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void button_Complate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Finish button; when mTaskStatus is End, closing completes the command with
                // mTaskResult.
                InvokeHelper.InvokeOnCheck(this, new Action(() => { this.Close(); }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 检查错误信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void button_CsvFailMessage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When no data type has any progress entry, no error window opens at all.
                if (mWorkResult.Count > 0)
                {
                    List<UploadWorkErrorItem> data = new List<UploadWorkErrorItem>();
                    // Merges the error items of every data type into one list; types whose Errors
                    // list is null or empty add nothing.
                    foreach (UploadWorkProgressResult result in mWorkResult.Values)
                    {
                        if (result.Errors != null && result.Errors.Count > 0)
                        {
                            data.AddRange(result.Errors);
                        }
                    }

                    // Shown modally over this window, so the upload window cannot be used until
                    // the error list is closed.
                    UploadWorkErrorWindow errorWin = new UploadWorkErrorWindow(mDBKey, "全部数据", data);
                    errorWin.Owner = this;
                    errorWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    errorWin.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 修改服务器账户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void button_Change_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A tracking click with event code 150 is recorded before the permission check, so
                // the click is counted even when permission is denied.
                TrackingManager.Click(EModuleCode.数据上传, 150, "修改服务器账户,且在任务页面选择账户按钮");
                // Without background-task permission the upload stays in this window and nothing
                // is handed off.
                if (CheckManager.Permission_BackgroundTask() == false)
                {
                    return;
                }
                // The account window fills outAccid only when it returns true; the value then
                // selects the account database command below.
                long outAccid = 0;
                //显示账户界面
                if (MainManager.ToShowAccountWindow(out outAccid))
                {
                    //隐藏上传界面
                    ToHideUploadWindow();
                    //任务添加到账户
                    MainManager.AddBackTask(this.mWorkTask);
                    //对应完成当前任务
                    var work = CommandManager.GetCommand(new DBKey() { Key = outAccid.ToString(), DBType = EDBType.AccountDB });
                    // The command for the chosen account database is looked up by its key;
                    // ReturenBackTask is called only if such a command exists.
                    if (work != null)
                    {
                        MainManager.ReturenBackTask(work);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置查询选择页面
        /// </summary>
        void ToSetSelectStep()
        {
            try
            {
                // Invoke marshals to the UI thread, so these step methods can be called from
                // anywhere.
                InvokeHelper.Invoke(this, new Action(() =>
                {
                    //更新进度条
                    this.Label_N1.IsChecked = true;
                    this.Label_N2.IsChecked = false;
                    this.Label_N3.IsChecked = false;
                    // Step 1: only the first label is checked, the bar is at 1, and only the pick
                    // page is visible.
                    this.aProgressBar.Value = 1;

                    //修改进度条
                    this.MyUploadSelect.Visibility = Visibility.Visible;
                    this.MyUploadCheck.Visibility = Visibility.Hidden;
                    this.MyUploadWork.Visibility = Visibility.Hidden;
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置检查选择页面
        /// </summary>
        void ToSetCheckStep()
        {
            try
            {
                // Moves to step 2: the bar shows 2 of 3 steps and only the check page is visible;
                // labels 1 and 2 are checked.
                InvokeHelper.Invoke(this, new Action(() =>
                {
                    //更新进度条
                    this.Label_N2.IsChecked = true;
                    this.Label_N1.IsChecked = true;
                    this.Label_N3.IsChecked = false;
                    // The progress bar value matches the step number, 1 to 3, as in the other two
                    // step methods.
                    this.aProgressBar.Value = 2;

                    //修改进度条
                    this.MyUploadSelect.Visibility = Visibility.Hidden;
                    this.MyUploadCheck.Visibility = Visibility.Visible;
                    this.MyUploadWork.Visibility = Visibility.Hidden;
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置上传数据页面
        /// </summary>
        void ToSetUploadStep()
        {
            try
            {
                // Moves to step 3: all three labels are checked, the bar is at 3, and only the
                // work page is visible.
                InvokeHelper.Invoke(this, new Action(() =>
                {
                    //更新进度条
                    this.Label_N1.IsChecked = true;
                    this.Label_N2.IsChecked = true;
                    this.Label_N3.IsChecked = true;
                    // Value 3 is the last step; the same step-number scheme as the pick and check
                    // methods.
                    this.aProgressBar.Value = 3;

                    //修改进度条
                    this.MyUploadSelect.Visibility = Visibility.Hidden;
                    this.MyUploadCheck.Visibility = Visibility.Hidden;
                    this.MyUploadWork.Visibility = Visibility.Visible;
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示页面
        /// </summary>
        /// <param name="aState"></param>
        void ToShowUploadWindow(object aState)
        {
            try
            {
                // Called from the thread pool by ShowEvent; InvokeOnCheck moves the modal
                // ShowDialog onto the window's dispatcher.
                InvokeHelper.InvokeOnCheck(this, new Action(() =>
                {
                    this.ShowDialog();
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 隐藏页面
        /// </summary>
        void ToHideUploadWindow()
        {
            try
            {
                // Hides the window without closing it, so the Closing handler does not run and the
                // command keeps running.
                InvokeHelper.InvokeOnCheck(this, new Action(() =>
                {
                    this.Hide();
                }));

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新进度条值
        /// </summary>
        /// <param name="aState"></param>
        void ProgressDelayTaskExcute(object aState)
        {
            try
            {
                // mFailCount and mIgnoreCount hold the success and total last drawn, starting at
                // -1, so the first tick always draws. Later ticks redraw only when the worker has
                // changed either value.
                if (mSuccessCount != mFailCount || mTotalCount != mIgnoreCount)
                {
                    ProgressBarValue();
                    UploadItemStatistics();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // The timer is one-shot, so it keeps ticking only while it is rearmed here; after
                // cancel or completion it stops, and WorkTask_Upload does the last redraw.
                if (!mWorkTask.IsCancel && !mWorkTask.IsComplate)
                {
                    // Period -1 keeps the timer one-shot; for example, with a 500 ms delay, a tick
                    // that ends at time t schedules the next tick for t+500.
                    mProgressDelayTask.Change(mProgressDelay, -1);
                }
            }
        }

        /// <summary>
        /// 更新进度条值
        /// </summary>
        void ProgressBarValue()
        {
            try
            {
                // Pushes the overall success/total pair, then caches it so ProgressDelayTaskExcute
                // can skip unchanged ticks.
                MyUploadWork.SetProgressValue(mSuccessCount, mTotalCount);
                // The cache is updated only after SetProgressValue succeeds, so a failed draw is
                // retried on the next tick.
                mFailCount = mSuccessCount;
                mIgnoreCount = mTotalCount;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void UploadItemStatistics()
        {
            try
            {
                // Redraws every data type's success, fail and ignore counts from the shared
                // per-type results.
                foreach (var result in mWorkResult.Values)
                {
                    if (result != null)
                    {
                        // These counts are raised under lock(mWorkResult) in the report handler,
                        // but this read takes no lock.
                        MyUploadWork.SetProgressData(result.DataType, result.SuccessCount, result.FailCount, result.IgnoreCount);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 统计各种数据类型总数
        /// </summary>
        void StatTotalTypeCount()
        {
            try
            {
                // Sends each type's planned total to the work page; the worker thread calls it
                // once, after ToSetUploadTypeData and before the upload begins.
                foreach (var result in mWorkResult.Values)
                {
                    if (result != null)
                    {
                        MyUploadWork.SetTotalCount(result.DataType, result.TotalCount);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="aCheckResult"></param>
        void ToSetUploadTypeData(UploadCheckResult aCheckResult)
        {
            try
            {
                // Each entry maps a data type to a dictionary of collections; the type's total is
                // the sum of their counts.
                foreach (var item in aCheckResult.Result)
                {
                    EUploadDataType type = item.Key;
                    int count = 0;
                    // Example: a type whose inner dictionary has two collections, of 3 and 5
                    // items, gets a TotalCount of 8.
                    foreach (var dic in item.Value)
                    {
                        count += dic.Value.Count;
                    }

                    // Only new types are added; an entry that already exists keeps its current
                    // TotalCount.
                    if (!mWorkResult.ContainsKey(type))
                    {
                        mWorkResult[type] = new UploadWorkProgressResult();
                        mWorkResult[type].DataType = type;
                        mWorkResult[type].TotalCount = count;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 选择完成，开始检查数据
        /// </summary>
        /// <param name="aResult"></param>
        void UploadSelect_Check(UploadSelectResult aResult)
        {
            try
            {
                // The check page is tracked as Select_Text, which lets Closing notice a running
                // check.
                this.mCurrentUploadStep = EUploadStep.Select_Text;
                ToSetCheckStep();
                // The same shared path reference goes to the check, so the checked data and the
                // later upload use one StringReference.
                this.MyUploadCheck.StartCheck(this.mDBKey, this.mStrRef, aResult);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 把检查结果开始上传
        /// </summary>
        /// <param name="aCheckResult"></param>
        void UploadCheck_Upload(UploadCheckResult aCheckResult)
        {
            try
            {
                // The step is set to Work before the command exists, so Closing uses the upload
                // rules from here on.
                this.mCurrentUploadStep = EUploadStep.Work;
                ToSetUploadStep();

                #region 开始创建线程
                // Status becomes Run before the command is created, so a close in this gap takes
                // the confirmation path.
                this.mTaskStatus = ETaskStatus.Run;
                // WorkTask_Upload becomes the command's worker body; it receives the arguments
                // passed to AsynExcute below.
                this.mWorkTask = CommandManager.CreateCommand(this.mDBKey, "上传数据到服务器", WorkTask_Upload, ETaskType.DataUpload, false);
                // All six handlers are attached before AsynExcute, so no early report or event is
                // lost.
                this.mWorkTask.CancelEvent += mWorkTask_CancelEvent;
                this.mWorkTask.CompleteEvent += mWorkTask_CompleteEvent;
                this.mWorkTask.HiddenEvent += mWorkTask_HiddenEvent;
                this.mWorkTask.ShowEvent += mWorkTask_ShowEvent;
                this.mWorkTask.ReportValueEvent += mWorkTask_ReportValueEvent;
                this.mWorkTask.ReportMessageEvent += mWorkTask_ReportMessageEvent;
                // The arguments arrive in WorkTask_Upload as obj[0] (the DBKey) and obj[1] (the
                // check result), in this order.
                this.mWorkTask.AsynExcute(this.mDBKey, aCheckResult);
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 返回数据查询页面
        /// </summary>
        void UploadCheck_Previous()
        {
            try
            {
                // Going back resets the step to the pick value, so Closing stops treating the
                // window as checking.
                mCurrentUploadStep = EUploadStep.Edition_Text;
                ToSetSelectStep();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示某类数据的错误信息
        /// </summary>
        /// <param name="aView"></param>
        void ErrorMessageFun(UploadWorkView aView)
        {
            try
            {
                // Only types that already have a progress entry can show their errors; other types
                // do nothing.
                if (mWorkResult.ContainsKey(aView.DataType))
                {
                    // The title is the data type's attached display text plus a fixed suffix.
                    string title = Pro.Common.EnumExtensions.GetAttachBinderData(aView.DataType) + "错误数据";
                    UploadWorkErrorWindow errorWin = new UploadWorkErrorWindow(mDBKey, title, mWorkResult[aView.DataType].Errors);
                    errorWin.Owner = this;
                    errorWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    errorWin.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 任务暂停
        /// </summary>
        /// <param name="sender"></param>
        void mWorkTask_CancelEvent(TaskCommand sender)
        {
            // Called for a pause/cancel; it only changes the work page's message and leaves the
            // counts as they are.
            this.MyUploadWork.SetLableMessage("上传数据已暂停");
        }

        /// <summary>
        /// 任务完成，取消事件绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="result"></param>
        /// <param name="message"></param>
        /// <param name="obj"></param>
        void mWorkTask_CompleteEvent(TaskCommand sender, bool? result, string message, object obj)
        {
            try
            {
                // Four of the six handlers are removed; HiddenEvent and ShowEvent stay attached
                // after completion.
                this.mWorkTask.CancelEvent -= mWorkTask_CancelEvent;
                this.mWorkTask.CompleteEvent -= mWorkTask_CompleteEvent;
                this.mWorkTask.ReportValueEvent -= mWorkTask_ReportValueEvent;
                this.mWorkTask.ReportMessageEvent -= mWorkTask_ReportMessageEvent;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 隐藏处理
        /// </summary>
        /// <param name="sender"></param>
        void mWorkTask_HiddenEvent(TaskCommand sender)
        {
            try
            {
                // Hide keeps the window and its command alive; the window can come back through
                // ShowEvent.
                InvokeHelper.InvokeOnCheck(this, new Action(() =>
                {
                    this.Hide();
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新进度条值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        /// <param name="max"></param>
        /// <param name="obj"></param>
        void mWorkTask_ReportValueEvent(TaskCommand sender, double value, double max, object obj)
        {
            try
            {
                // Reports that arrive after cancellation are dropped, so the counts stay as they
                // were when the user paused.
                if (sender.IsCancel) { return; }

                // A report may carry only overall progress; per-type counts change only when it
                // carries an item.
                if (obj != null)
                {
                    // The lock makes the add-if-missing step and the non-atomic += on the result
                    // fields happen as one unit when reports arrive at the same time.
                    lock (mWorkResult)
                    {
                        // The payload is expected to be an UploadWorkProgressItem; its DataType
                        // chooses the entry to update.
                        UploadWorkProgressItem item = obj as UploadWorkProgressItem;

                        if (!mWorkResult.ContainsKey(item.DataType))
                        {
                            mWorkResult[item.DataType] = new UploadWorkProgressResult();
                            mWorkResult[item.DataType].DataType = item.DataType;
                        }

                        // isError has three states: false counts as a success, true adds the error
                        // data and counts a fail, null counts as ignored.
                        if (item.isError == false)
                        {
                            mWorkResult[item.DataType].SuccessCount += 1;
                        }
                        if (item.isError == true)
                        {
                            mWorkResult[item.DataType].Errors.Add(item.ErrorData);
                            mWorkResult[item.DataType].FailCount += 1;
                        }
                        if (item.isError == null)
                        {
                            mWorkResult[item.DataType].IgnoreCount += 1;
                        }
                    }
                }

                // The overall pair is written without a lock; the timer or the direct update reads
                // it later.
                mSuccessCount = value;
                mTotalCount = max;

                // A delay of zero means every report redraws at once on the reporting thread; any
                // other value passes drawing to the timer.
                if (mProgressDelay == 0)
                {
                    //显示更新
                    ProgressBarValue();
                    UploadItemStatistics();
                }
                else if (mProgressDelayTask == null)
                {
                    // Only the first report gets here to create the timer; after that it drives
                    // itself.
                    lock (this)
                    {
                        if (mProgressDelayTask == null)
                        {
                            // The timer is stored before it is started with due time 0 and period
                            // -1, so it fires once at once and then only when rearmed. The double null check under the
                            // lock means concurrent reports create only one timer.
                            mProgressDelayTask = new Timer(this.ProgressDelayTaskExcute, null, Timeout.Infinite, -1);
                            mProgressDelayTask.Change(0, -1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新显示文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        void mWorkTask_ReportMessageEvent(TaskCommand sender, object obj)
        {
            try
            {
                // Once cancelled, message reports are ignored, so the paused text set by the
                // cancel handler remains.
                if (sender.IsCancel) { return; }

                if (obj != null)
                {
                    this.MyUploadWork.SetLableMessage(obj.ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示处理
        /// </summary>
        /// <param name="sender"></param>
        void mWorkTask_ShowEvent(TaskCommand sender)
        {
            // Queued on the thread pool so ShowEvent returns without waiting on the modal
            // ShowDialog.
            ThreadPool.QueueUserWorkItem(ToShowUploadWindow);//异步
        }

        /// <summary>
        /// 任务线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        void WorkTask_Upload(TaskCommand sender, object[] obj)
        {
            try
            {
                //KET_ACTION:上传数据弹窗界面,执行上传数据
                TrackingManager.Click(EModuleCode.数据上传, 120, "成功从数据检查界面开始上传");

                // Runs on the command's thread; the casts follow the argument order given to
                // AsynExcute.
                DBKey key = obj[0] as DBKey;
                UploadCheckResult aUploadeResult = obj[1] as UploadCheckResult;
                // The per-type totals are built and shown before the upload, so the work page has
                // denominators from the first report.
                ToSetUploadTypeData(aUploadeResult);
                StatTotalTypeCount();

                // The helper shares the command, so its reports reach mWorkTask_ReportValueEvent
                // and mWorkTask_ReportMessageEvent.
                UploadWorkHelper workHelper = new UploadWorkHelper(sender, key, aUploadeResult, mStrRef);
                // Upload returns true, false or null; the same value is later read by Closing and
                // used in the tracking branch.
                this.mTaskResult = workHelper.Upload();

                #region 统计显示更新
                //最后更新文本框
                if (mProgressDelay != 0)
                {
                    // With delayed updates the last timer tick may be stale, so success is set
                    // equal to total and drawn once more; the bar shows full whatever the outcome.
                    this.mSuccessCount = this.mTotalCount;
                    ProgressBarValue();
                    UploadItemStatistics();
                }
                #endregion

                //扫描缓存，获取全部目录uuid
                MainManager.GetTreeSelectAllIndex();

                #region 追踪上传结果
                // Copies each type's counts into tracking models; the serialized list goes with
                // whichever of the three outcome events below is sent.
                List<TrackingUploadModel> aTrackingList = new List<TrackingUploadModel>();
                foreach (var aResult in mWorkResult.Values)
                {
                    TrackingUploadModel aModel = new TrackingUploadModel();
                    aModel.DT = aResult.DataType.ToString();
                    aModel.F = aResult.FailCount;
                    aModel.I = aResult.IgnoreCount;
                    aModel.S = aResult.SuccessCount;
                    aModel.T = aResult.TotalCount;
                    aTrackingList.Add(aModel);
                }

                // Event code 121 is used for success, pause and failure alike; only the message
                // text tells them apart.
                if (this.mTaskResult == true)
                {
                    TrackingManager.Click(EModuleCode.数据上传, 121, "上传数据执行成功", default(EDepth), JsonHelper.SerializeObject(aTrackingList));
                    #region 账户是当前账户则进行本地范围数据更新和树状图的更新
                    if (MainManager.CurrentUser != null)
                    {
                        // The tree and center views are refreshed only when the uploaded database
                        // belongs to the signed-in account.
                        if (MainManager.CurrentUser.AccID.ToString() == mDBKey.Key)
                        {
                            #region 数据修改通知
                            //创建树状图管理对象
                            BLL.Factory.TreeNodeFactory treeNodeFactory = new BLL.Factory.TreeNodeFactory(mWorkTask.Key);
                            //创建树状图修改管理实体
                            BLL.Factory.TreeEditStatusFactory childEditFactory = new BLL.Factory.TreeEditStatusFactory(mWorkTask.Key);//计划下属修改状态
                            BLL.Factory.TreeEditStatusFactory planEditFactory = new BLL.Factory.TreeEditStatusFactory(mWorkTask.Key);//计划及分组修改状态
                            #region 计划修改
                            //删除长度大于0，移出节点
                            if (workHelper.mTreeModify.PlanDelete != null && workHelper.mTreeModify.PlanDelete.Count > 0)
                            {
                                // Each deleted plan UUID is removed from the tree.
                                foreach (long uuid in workHelper.mTreeModify.PlanDelete)
                                {
                                    treeNodeFactory.Remove(uuid);
                                }
                            }
                            //修改长度大于0，场景变成修改状态
                            if (workHelper.mTreeModify.PlanModify != null && workHelper.mTreeModify.PlanModify.Count > 0)
                            {
                                foreach (long uuid in workHelper.mTreeModify.PlanModify)
                                {
                                    planEditFactory.Add(EDataType.Plan, uuid);
                                }
                            }
                            #endregion
                            #region 计划组修改
                            //删除长度大于0,场景添加修改状态，计划添加修改状态
                            if (workHelper.mTreeModify.GroupDelete != null && workHelper.mTreeModify.GroupDelete.Count > 0)
                            {
                                // For each deleted group, its key is removed from the tree and its
                                // value is marked as a modified Group in the plan edit state.
                                foreach (KeyValuePair<long, long> kv in workHelper.mTreeModify.GroupDelete)
                                {
                                    // Removal uses the pair's key and the edit mark uses its
                                    // value; modified groups below use only the value.
                                    treeNodeFactory.Remove(kv.Key);
                                    planEditFactory.Add(EDataType.Group, kv.Value);
                                }
                            }
                            //修改长度大于0，场景添加修改状态
                            if (workHelper.mTreeModify.GroupModify != null && workHelper.mTreeModify.GroupModify.Count > 0)
                            {
                                foreach (KeyValuePair<long, long> kv in workHelper.mTreeModify.GroupModify)
                                {
                                    planEditFactory.Add(EDataType.Group, kv.Value);
                                }
                            }
                            #endregion
                            #region 计划下属数据
                            //修改长度大于0，场景添加修改状态
                            if (workHelper.mTreeModify.ChildModify != null && workHelper.mTreeModify.ChildModify.Count > 0)
                            {
                                foreach (KeyValuePair<EDataType, Dictionary<long, long>> kv in workHelper.mTreeModify.ChildModify)
                                {
                                    // Data types whose id map is empty are skipped; otherwise all
                                    // their mapped values are marked as modified.
                                    if (kv.Value.Count > 0)
                                    {
                                        childEditFactory.Add(kv.Key, kv.Value.Values.ToList());//通告计划为修改
                                    }
                                }
                            }
                            #endregion
                            //通知数据修改
                            childEditFactory.Commit();//提交缓存
                            // Commits run in a fixed order: child edit state, then plan edit
                            // state, then tree node removals.
                            planEditFactory.Commit();//提交缓存
                            treeNodeFactory.Commit();//清除其他数据

                            // After the commits, the reload flag is set and then the center and
                            // tree displays are refreshed for this command's key.
                            MainManager.SetNeedReloadAll();//设置上传状态
                            MainManager.ToDisplayCenter(mWorkTask.Key);
                            MainManager.ToDisplayTree(mWorkTask.Key);//加载树节点状态
                            #endregion
                        }
                    }
                    #endregion
                }
                else if (this.mWorkTask.IsCancel)
                {
                    // A paused run is identified by the command's IsCancel flag; it is checked
                    // only when the result is not true.
                    TrackingManager.Click(EModuleCode.数据上传, 121, "上传数据暂停", default(EDepth), JsonHelper.SerializeObject(aTrackingList));
                }
                else
                {
                    TrackingManager.Click(EModuleCode.数据上传, 121, "上传数据执行失败", default(EDepth), JsonHelper.SerializeObject(aTrackingList));
                }
                #endregion

                #region 完成读取
                // End is set before the final dispatch, so a Close raised by the cancel branch
                // hits the End case and completes the command with mTaskResult.
                this.mTaskStatus = ETaskStatus.End;
                // The work page is switched to its finished state from the worker thread, before
                // the dispatch below.
                this.MyUploadWork.SetComplate();
                // If the task was cancelled, closing runs through UploadWindow_Closing, which now
                // sees Compate. Otherwise the command is completed with the real outcome held in
                // mTaskResult, which is also kept for Closing.
                InvokeHelper.InvokeOnCheck(this, new Action(() =>
                {
                    // Each branch ends up completing the command: the close path does so through
                    // UploadWindow_Closing, the other calls Complate directly.
                    if (this.mWorkTask.IsCancel)
                    {
                        this.Close();//关闭窗口
                    }
                    else
                    {
                        //任务结束则进行任务提交
                        sender.Complate(this.mTaskResult, null, "");
                    }
                }));
                #endregion
            }
            catch (Exception ex)
            {
                // On any failure the command is marked cancelled and completed as failed, so the
                // timer stops rearming.
                LogHelper.Log.Print.Error(ex);
                // IsCancel is set before Complate, so cancel-aware handlers ignore any late
                // reports.
                sender.IsCancel = true;
                sender.Complate(false, null, "");
            }
        }
    }
}
