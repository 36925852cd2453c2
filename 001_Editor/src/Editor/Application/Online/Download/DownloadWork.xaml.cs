/*
 * Runs one account download as a background task command inside a popup window and shows its
 * progress. The constructor creates the command with Excute as its work body, subscribes to its
 * events and starts a one-second timer that writes the elapsed time into the title. The Loaded
 * handler sets the status to Run and starts the command asynchronously. Progress and message
 * events arrive off the UI thread and only store values in fields and dictionaries; a 10 ms
 * self-rescheduling timer, created on the first progress report, pushes changed values to the
 * progress and details controls. When Excute ends it sets the status to End and reports the
 * outcome, and Closing uses that status to decide whether to complete, cancel or keep the window
 * open.
 */
using Editor.Application.Manager;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;
using Editor.Domain.CommEnum;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using Privonex.MainSDK.Models;

namespace Editor.Application.Online.Download
{
    /// <summary>
    /// DownloadWork.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadWork : PopupWindow
    {
        /// <summary>
        /// Task command that owns the download; its events drive this window, and its IsCancel and
        /// IsComplate flags stop each timer chain from rescheduling.
        /// </summary>
        private TaskCommand mCommand;

        /// <summary>
        /// Key of the account being downloaded. Key is parsed to a long for the account lookup and
        /// compared with the current user's AccID once the download ends.
        /// </summary>
        private DBKey mInstance;

        /// <summary>
        /// Passed with mInstance to AsynExcute; Excute reads its Type to choose an account download
        /// or a quality download.
        /// </summary>
        private DownloadSelectInfo mSelectInfo;

        /// <summary>
        /// Read by Closing. It is None until Loaded sets Run, and becomes End once Excute returns,
        /// including early returns and exceptions.
        /// </summary>
        public ETaskStatus mTaskStatus = ETaskStatus.None;

        /// <summary>
        /// Outcome from the download object. Excute takes three branches: Success, SeriousError
        /// after an account switch, and everything else.
        /// </summary>
        public EDownloadResult mTaskResult;

        /// <summary>
        /// Set only when the change button hides this window and switches accounts; with a
        /// SeriousError result it selects the branch that clears the cache and reloads the current
        /// account.
        /// </summary>
        private bool isInToAccount = false;

        /// <summary>
        /// One-shot timer with no period; each callback schedules the next tick, so two ticks never
        /// run at the same time.
        /// </summary>
        private Timer mTimer;

        private int mTimerSpace = 1000;

        /// <summary>
        /// Started in the constructor, so the time shown includes the time before the window
        /// loaded. It stops on cancel and at the end of Excute, and its milliseconds go out with
        /// the result tracking call.
        /// </summary>
        private Stopwatch mTimerSW;

        /// <summary>
        /// Auto-close countdown timer, created in Excute only after a successful download.
        /// </summary>
        private Timer mCompleteTimer;

        private int mCompleteTimerSpace = 1000;

        private Stopwatch mCompleteTimerSW;

        /// <summary>
        /// Length of the auto-close countdown: 15 seconds measured by mCompleteTimerSW.
        /// </summary>
        private TimeSpan mCompleteCountDown = new TimeSpan(0, 0, 15);

        /// <summary>
        /// Shared text buffer used by both the elapsed-time title and the countdown button.
        /// </summary>
        private string mCompleteCountDownString;

        /// <summary>
        /// UI refresh timer, created lazily by the first progress report and rescheduled every
        /// mDownloadStepTimerSpace milliseconds.
        /// </summary>
        private Timer mDownloadStepTimer;

        /// <summary>
        /// Refresh delay in milliseconds. At 0 the progress handler updates the controls directly
        /// and no refresh timer is created.
        /// </summary>
        private int mDownloadStepTimerSpace = 10;

        private DownloadReportValueStep mDownloadStep;

        /// <summary>
        /// Latest step progress written by the progress handler. The refresh callback compares it
        /// with the matching current... fields, which hold the values last pushed to the control.
        /// </summary>
        private double downloadStepCurrentValue;

        private double downloadStepMaxValue;

        private string currentDescriptionText;

        /// <summary>
        /// Step values last shown. A difference from the latest values is the only thing that
        /// triggers SetValue, so an unchanged tick costs nothing.
        /// </summary>
        private double currentcurrentValue;

        private double currentMaxValue;

        private string currentDescriptionText2;

        /// <summary>
        /// Latest overall progress from the event's currentValue and maxValue arguments.
        /// </summary>
        private double downloadTotalCurrentValue;

        private double downloadTotalMaxValue;

        /// <summary>
        /// Overall values last shown, compared with the latest ones before SetTotalValue is called.
        /// </summary>
        private double currentTotalcurrentValue;

        private double currentTotalMaxValue;

        /// <summary>
        /// Detail messages keyed by Title. A repeated title replaces the earlier model and adds no
        /// new row.
        /// </summary>
        private ConcurrentDictionary<string, DownloadReportDetailItemModel> mReportItemDic = new ConcurrentDictionary<string, DownloadReportDetailItemModel>();

        /// <summary>
        /// Maps arrival order to title, so details are replayed in the order their titles first
        /// appeared. Valid keys run from 0 to mReportItemIndex - 1.
        /// </summary>
        private ConcurrentDictionary<int , string> mReportItemIndexDic = new ConcurrentDictionary<int, string>();

        /// <summary>
        /// Next free index in mReportItemIndexDic. It grows only under the dictionary lock in the
        /// message handler.
        /// </summary>
        private int mReportItemIndex = 0;

        public DownloadWork(DBKey aKey, DownloadSelectInfo aSelectInfo)
        {
            try
            {
                mInstance = aKey;
                mSelectInfo = aSelectInfo;
                InitializeComponent();
                this.Closing += DownloadWork_Closing;
                this.Loaded += DownloadWork_Loaded;
                this.button_Change.Click += Button_Change_Click;
                this.button_Cancel.Click += Button_Cancel_Click;
                this.button_Complate.Click += Button_Complate_Click;
                //创建任务
                ResGetAccList accModel = BLL.Factory.AccountManager.GetAccountByID(mInstance.Key.ToLong());
                if (accModel != null)
                {
                    label_Name.Content = string.Format("账户名称：{0}", accModel.AccName);
                    label_ID.Content = string.Format("ID：{0}", accModel.AccID);
                }
                // Excute becomes the command's work body and receives the arguments later passed
                // to AsynExcute.
                this.mCommand = CommandManager.CreateCommand(mInstance, "下载账户数据", Excute, ETaskType.Download, true);
                //增加事件
                this.mCommand.CancelEvent += DownloadWork_CancelEvent;
                this.mCommand.CompleteEvent += DownloadWork_CompleteEvent;
                this.mCommand.HiddenEvent += DownloadWork_HiddenEvent;
                this.mCommand.ShowEvent += DownloadWork_ShowEvent;
                this.mCommand.ReportValueEvent += DownloadWork_ReportValueEvent;
                this.mCommand.ReportMessageEvent += DownloadWork_ReportMessageEvent;
                // Created disarmed with Timeout.Infinite and period -1, then fired at once; every
                // later tick is scheduled by TimerCallback itself.
                this.mTimer = new Timer(this.TimerCallback, null, Timeout.Infinite, -1);
                this.mTimer.Change(0, -1);
                this.mTimerSW = new Stopwatch();
                this.mTimerSW.Start();
            }
            catch (Exception ex)
            {
                // A failure here is only logged, and mCommand may be left null, which is why the
                // timer callbacks check it before use.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Writes the elapsed task time into the window title about once a second. The finally
        /// block reschedules even after an exception, and only while the command is neither
        /// cancelled nor complete. After that the chain stops by itself and the title keeps its
        /// last text. For example, after 75 seconds the title shows 1 minute 15 seconds.
        /// </summary>
        private void TimerCallback(object state)
        {
            try
            {
                if (this.mCommand != null && this.mTimer != null)
                {
                    if (!this.mCommand.IsCancel && !this.mCommand.IsComplate)
                    {
                        mCompleteCountDownString = FormatComplateCountDown(this.mTimerSW.Elapsed);
                        ShowTimeText("任务已用时间：" + mCompleteCountDownString);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                if (this.mCommand != null && this.mTimer != null)
                {
                    if (!this.mCommand.IsCancel && !this.mCommand.IsComplate)
                    {
                        this.mTimer.Change(this.mTimerSpace, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Callers run on timer and worker threads, so the title change is marshalled to the
        /// window's dispatcher through InvokeHelper.
        /// </summary>
        private void ShowTimeText(string msg)
        {
            DownloadWork mySelf = this;
            try
            {
                InvokeHelper.Invoke(this, delegate
                {
                    mySelf.Title = msg;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Counts down the 15-second auto-close after a successful download. With 4.3 s elapsed,
        /// the remaining time is 10.7 s and Seconds is 10, so the button shows the complete label
        /// with 10 seconds. A detail message with a fixed title is also reported, so it overwrites
        /// the same row on every tick. Once Seconds reaches 0 the window is closed and the finally
        /// block stops rescheduling. The value is computed before the try so the finally block can
        /// read it.
        /// </summary>
        private void FormatCompleteCountDownCallback(object state)
        {
            TimeSpan value = this.mCompleteCountDown - this.mCompleteTimerSW.Elapsed;
            try
            {
                if (this.mCommand != null)
                {
                    if (this.mCompleteTimer != null)
                    {
                        if (value.Seconds <= 0)
                        {
                            InvokeHelper.InvokeOnCheck(this, delegate
                            {
                                this.Close();
                            }, DispatcherPriority.Normal);
                        }
                        else
                        {
                            mCompleteCountDownString = FormatComplateCountDown(value);
                            InvokeHelper.Invoke(this, delegate
                            {
                                this.button_Complate.Content = string.Format("完成({0})", this.mCompleteCountDownString);
                            }, DispatcherPriority.Normal);
                            DownloadReportDetailItemModel downloadReportDetailItemModel = new DownloadReportDetailItemModel();
                            downloadReportDetailItemModel.Title = "下载已完成";
                            downloadReportDetailItemModel.Content = string.Format("操作将在{0} 后自动完成，您可以取消相关操作", this.mCompleteCountDownString);
                            this.mCommand.ReportMessage(downloadReportDetailItemModel);
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return;
            }
            finally
            {
                if (this.mCommand != null && this.mCompleteTimer != null && value.Seconds > 0)
                {
                    this.mCompleteTimer.Change(this.mCompleteTimerSpace, -1);
                }
            }
        }


        /// <summary>
        /// Runs on a thread pool thread queued by DownloadWork_ShowEvent and marshals ShowDialog
        /// onto the window's dispatcher.
        /// </summary>
        private void ShowDownloadWorkCallback(object state)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, delegate
                {
                    this.ShowDialog();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Hides the window on its own dispatcher. The command keeps running, because the change
        /// button hands it to the main manager as a background task.
        /// </summary>
        private void HiddenDownloadWork()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, delegate
                {
                    this.Hide();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Refresh tick. It updates the step bar and the total bar only when their latest values
        /// differ from those last shown, but re-pushes every detail row on each tick. It
        /// reschedules itself 10 ms later until the command is cancelled or complete, so progress
        /// stays smooth however often the worker reports.
        /// </summary>
        private void UpdateDownloadWorkCallback(object state)
        {
            try
            {
                if (this.mCommand != null && this.mDownloadStepTimer != null)
                {
                    if (this.downloadStepCurrentValue != this.currentcurrentValue || this.downloadStepMaxValue != this.currentMaxValue || this.currentDescriptionText != this.currentDescriptionText2)
                    {
                        this.UpdateDownloadWorkStepReport();
                    }
                    if (this.currentTotalcurrentValue != this.downloadTotalCurrentValue || this.currentTotalMaxValue != this.downloadTotalMaxValue)
                    {
                        this.UpdateDownloadWorkTotalReport();
                    }
                    this.UpdateDownloadDetailsReport();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                if (this.mCommand != null && this.mDownloadStepTimer != null)
                {
                    if (!this.mCommand.IsCancel && !this.mCommand.IsComplate)
                    {
                        this.mDownloadStepTimer.Change(this.mDownloadStepTimerSpace, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the latest step values and records them as shown. Callers are the refresh timer,
        /// the progress handler when the interval is 0, and the final flush in Excute.
        /// </summary>
        private void UpdateDownloadWorkStepReport()
        {
            try
            {
                MyDownloadProgress.SetValue(currentDescriptionText, downloadStepCurrentValue, downloadStepMaxValue);
                currentDescriptionText2 = currentDescriptionText;
                this.currentcurrentValue = this.downloadStepCurrentValue;
                this.currentMaxValue = this.downloadStepMaxValue;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same pattern as the step report, for the overall bar.
        /// </summary>
        private void UpdateDownloadWorkTotalReport()
        {
            try
            {
                MyDownloadProgress.SetTotalValue(downloadTotalCurrentValue, downloadTotalMaxValue);
                this.currentTotalcurrentValue = this.downloadTotalCurrentValue;
                this.currentTotalMaxValue = this.downloadTotalMaxValue;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Replays the detail models in first-arrival order. The count is read once, so items added
        /// during the loop wait for the next tick, and the ContainsKey checks skip any index or
        /// title that is not present.
        /// </summary>
        private void UpdateDownloadDetailsReport()
        {
            try
            {
                // For example, messages titled A, then B, then A again give index 0 for A and 1
                // for B, and the second A model is shown in A's row.
                int num = this.mReportItemIndex;
                for (int num2 = 0; num2 < num; num2++)
                {
                    if (this.mReportItemIndexDic.ContainsKey(num2))
                    {
                        string str = this.mReportItemIndexDic[num2];
                        if (this.mReportItemDic.ContainsKey(str))
                        {
                            MyDownloadDetails.SetData(this.mReportItemDic[str]);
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
        /// Closing alone decides whether the close completes the task or asks to cancel it; this
        /// button only requests the close.
        /// </summary>
        private void Button_Complate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, delegate
                {
                    this.Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Goes through the same Closing logic as the complete button, so while running it asks for
        /// confirmation instead of closing.
        /// </summary>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, delegate
                {
                    this.Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Lets the user move to another account while this download keeps running. After the
        /// permission check, the account window is shown. If an account was chosen, this window is
        /// hidden and its command is registered as a background task. Any existing command for the
        /// chosen account is then returned to the foreground. isInToAccount changes how Excute
        /// reacts to a SeriousError result.
        /// </summary>
        private void Button_Change_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.网页下载_批量下载窗口, 150, "右上角按钮，切换账户按钮");
                if (!CheckManager.Permission_BackgroundTask(null, true))
                {
                    return;
                }
                long value = 0L;
                if (MainManager.ToShowAccountWindow(out value))
                {
                    isInToAccount = true;
                    this.HiddenDownloadWork();
                    MainManager.AddBackTask(this.mCommand);
                    TaskCommand command = CommandManager.GetCommand(new DBKey
                    {
                        Key = value.ToString(),
                        DBType = EDBType.AccountDB
                    });
                    if (command != null)
                    {
                        MainManager.ReturenBackTask(command);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Chooses what a close request does from mTaskStatus. With None the window closed before
        /// Loaded and the command is completed with false. With Run the user is asked to confirm.
        /// Yes cancels the command but keeps the window open with both buttons disabled; Excute
        /// later closes it once it sees IsCancel. No, or a command that is already cancelled, keeps
        /// the window open. With End the command is completed with true.
        /// </summary>
        private void DownloadWork_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                switch (this.mTaskStatus)
                {
                case ETaskStatus.None:
                    this.mCommand.Complate(false, null, "", 0);
                    break;
                case ETaskStatus.Run:
                    if (!this.mCommand.IsCancel)
                    {
                        if (MessageDialog.Show("是否取消下载？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            // Re-checks the status because the download can finish while the
                            // confirmation dialog is open; in that case the close goes ahead and
                            // completes the command.
                            if (this.mTaskStatus == ETaskStatus.End)
                            {
                                this.mCommand.Complate(false, null, "", 0);
                            }
                            else
                            {
                                e.Cancel = true;
                                this.mCommand.Cancel();
                                this.button_Cancel.IsEnabled = false;
                                this.button_Change.IsEnabled = false;
                            }
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    break;
                case ETaskStatus.End:
                    this.mCommand.Complate(true, null, "", 0);
                    break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Starts the download only once the window is loaded. The arguments become args[0] and
        /// args[1] in Excute.
        /// </summary>
        private void DownloadWork_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.mTaskStatus = ETaskStatus.Run;
                this.mCommand.AsynExcute(this.mInstance, this.mSelectInfo);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Stores a detail message for the refresh timer and ignores it after cancellation. The
        /// lock keeps the index assignment and the increment together, so concurrent messages with
        /// new titles get distinct indices.
        /// </summary>
        private void DownloadWork_ReportMessageEvent(TaskCommand task, object arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    return;
                }
                if (arg != null)
                {
                    lock (this.mReportItemDic)
                    {
                        DownloadReportDetailItemModel downloadReportDetailItemModel = arg as DownloadReportDetailItemModel;
                        if (!this.mReportItemDic.ContainsKey(downloadReportDetailItemModel.Title))
                        {
                            this.mReportItemIndexDic[this.mReportItemIndex] = downloadReportDetailItemModel.Title;
                            this.mReportItemIndex++;
                        }
                        this.mReportItemDic[downloadReportDetailItemModel.Title] = downloadReportDetailItemModel;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Stopping the stopwatch keeps the elapsed time frozen, and the cancelled text replaces
        /// the title.
        /// </summary>
        private void DownloadWork_CancelEvent(TaskCommand work)
        {
            try
            {
                this.mTimerSW.Stop();
                ShowTimeText("下载已取消");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Unsubscribes the four progress and result handlers. The hidden and show handlers stay
        /// attached.
        /// </summary>
        private void DownloadWork_CompleteEvent(TaskCommand work, bool? result, string msg, object obj)
        {
            try
            {
                this.mCommand.CancelEvent -= this.DownloadWork_CancelEvent;
                this.mCommand.CompleteEvent -= this.DownloadWork_CompleteEvent;
                this.mCommand.ReportValueEvent -= this.DownloadWork_ReportValueEvent;
                this.mCommand.ReportMessageEvent -= this.DownloadWork_ReportMessageEvent;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The command can ask for the window to be hidden; Hide runs on the window's dispatcher.
        /// </summary>
        private void DownloadWork_HiddenEvent(TaskCommand work)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, delegate
                {
                    this.Hide();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Called from the worker. It stores the latest values and leaves the UI to the refresh
        /// timer. A null arg leaves the step fields unchanged, but the total is always updated.
        /// </summary>
        private void DownloadWork_ReportValueEvent(TaskCommand task, double currentValue, double maxValue, object arg)
        {
            try
            {
                if (task.IsCancel)
                {
                    return;
                }
                if (arg != null)
                {
                    DownloadReportValueModel downloadReportValueModel = arg as DownloadReportValueModel;
                    mDownloadStep = downloadReportValueModel.Step;
                    downloadStepCurrentValue = downloadReportValueModel.StepCurrentValue;
                    downloadStepMaxValue = downloadReportValueModel.StepMaxValue;
                    currentDescriptionText = downloadReportValueModel.Step.GetAttachBinderData();
                }
                downloadTotalCurrentValue = currentValue;
                downloadTotalMaxValue = maxValue;
                if (mDownloadStepTimerSpace == 0)
                {
                    this.UpdateDownloadWorkStepReport();
                    this.UpdateDownloadWorkTotalReport();
                    this.UpdateDownloadDetailsReport();
                }
                else if (this.mDownloadStepTimer == null)
                {
                    // Double-checked creation, so concurrent first reports start exactly one
                    // refresh timer chain.
                    lock (this)
                    {
                        if (this.mDownloadStepTimer == null)
                        {
                            this.mDownloadStepTimer = new Timer(UpdateDownloadWorkCallback, null, Timeout.Infinite, -1);
                            this.mDownloadStepTimer.Change(0, -1);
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
        /// Queues ShowDialog on the thread pool, so this handler returns without waiting for the
        /// dialog.
        /// </summary>
        private void DownloadWork_ShowEvent(TaskCommand work)
        {
            ThreadPool.QueueUserWorkItem(ShowDownloadWorkCallback);
        }

        /// <summary>
        /// Builds a duration text from the TimeSpan components. A unit is appended whenever the
        /// total in that unit is at least 1, even if its component is 0. For example, 3725 s gives
        /// 1 hour 2 minutes 5 seconds, and 3605 s gives 1 hour 0 minutes 5 seconds. Seconds are
        /// always appended, so 0.4 s gives 0 seconds.
        /// </summary>
        private string FormatComplateCountDown(TimeSpan ts)
        {
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                if ((int)ts.TotalDays > 0)
                {
                    stringBuilder.Append(ts.Days + "天");
                }
                if ((int)ts.TotalHours > 0)
                {
                    stringBuilder.Append(ts.Hours + "小时");
                }
                if ((int)ts.TotalMinutes > 0)
                {
                    stringBuilder.Append(ts.Minutes + "分钟");
                }
                stringBuilder.Append(ts.Seconds + "秒");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Work body run by the command with the AsynExcute arguments: args[0] is the DBKey and
        /// args[1] the DownloadSelectInfo. It runs the chosen download, flushes the progress
        /// display, reports the outcome and then updates the buttons on the UI thread.
        /// </summary>
        private void Excute(TaskCommand obj, object[] args)
        {
            try
            {
                Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.网页下载_批量下载窗口, 110, "启动下载任务");
                if (obj.IsCancel)
                {
                    this.mTaskResult = EDownloadResult.Cancel;
                    return;
                }
                DBKey dBKey = args[0] as DBKey;
                DownloadSelectInfo downloadSelectInfo = args[1] as DownloadSelectInfo;
                // A Type other than Account or Quality runs no download and leaves mTaskResult at
                // its default.
                switch (downloadSelectInfo.Type)
                {
                case DownloadType.Account:
                    {
                        Editor.BLL.Online.Download.DownloadData.DownloadData downloadData = new Editor.BLL.Online.Download.DownloadData.DownloadData(obj, downloadSelectInfo);
                        this.mTaskResult = downloadData.Download();
                        break;
                    }
                case DownloadType.Quality:
                    {
                        Editor.BLL.Online.Download.DownloadQuality.DownloadQuality downloadQuality = new Editor.BLL.Online.Download.DownloadQuality.DownloadQuality(obj, downloadSelectInfo);
                        this.mTaskResult = downloadQuality.Download();
                        break;
                    }
                }
                // The refresh timer may already have stopped, so the controls are updated directly
                // once more to show the last reported values.
                this.mTimerSW.Stop();
                this.UpdateDownloadWorkStepReport();
                this.UpdateDownloadWorkTotalReport();
                this.UpdateDownloadDetailsReport();
                this.mTaskStatus = ETaskStatus.End;
                if (this.mTaskResult == EDownloadResult.Success)
                {
                    Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.网页下载_批量下载窗口, 112, "下载结果-成功", default(Privonex.Tracking.EDepth), mTimerSW.ElapsedMilliseconds.ToString());
                    // On success both bars are forced full, step 20 of 20 and total 70 of 70,
                    // whatever the last report was.
                    this.MyDownloadProgress.SetValue(DownloadReportValueStep.BuildDownloadReport.GetAttachBinderData(), 20.0, 20.0);
                    this.MyDownloadProgress.SetTotalValue(70.0, 70.0);
                    this.ShowTimeText("下载完成");
                    // The main window reloads or switches only when the downloaded account is the
                    // one currently open.
                    if (MainManager.CurrentUser != null && MainManager.CurrentUser.AccID.ToString() == this.mInstance.Key)
                    {
                        switch (downloadSelectInfo.Type)
                        {
                        case DownloadType.Account:
                            MainManager.SetNeedReloadAll();
                            MainManager.ToSelectAccount(this.mInstance.Key.ToLong());
                            break;
                        case DownloadType.Quality:
                            MainManager.ToDisplayCenter(this.mInstance);
                            break;
                        }
                    }
                }
                else if (this.mTaskResult == EDownloadResult.SeriousError && this.isInToAccount)
                {
                    if (this.mCommand.IsCancel)
                    {
                        Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.网页下载_批量下载窗口, 112, "下载结果-取消", default(Privonex.Tracking.EDepth), mTimerSW.ElapsedMilliseconds.ToString());
                    }
                    else
                    {
                        Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.网页下载_批量下载窗口, 112, "下载结果-错误", default(Privonex.Tracking.EDepth), mTimerSW.ElapsedMilliseconds.ToString());
                    }
                    this.ShowTimeText("账户下载已自动取消");
                    DownloadReportDetailItemModel downloadReportDetailItemModel = new DownloadReportDetailItemModel();
                    downloadReportDetailItemModel.Title = "下载任务已取消";
                    downloadReportDetailItemModel.Content = "因为您的操作已经取消该账户的下载";
                    downloadReportDetailItemModel.Desc = "";
                    downloadReportDetailItemModel.TextColor = Brushes.Red;
                    // Reported through the command, so it arrives in the message handler unless
                    // that handler was already removed on completion or dropped because the task
                    // was cancelled.
                    this.mCommand.ReportMessage(downloadReportDetailItemModel);
                    if (MainManager.CurrentUser != null)
                    {
                        if (MainManager.CurrentUser.AccID.ToString() == this.mInstance.Key)
                        {
                            BLL.Factory.CacheManager.ClearCache(this.mCommand.Key);
                            MainManager.SetNeedReloadAll();
                            MainManager.ToSelectAccount(this.mInstance.Key.ToLong());
                        }
                    }
                }
                else
                {
                    if (this.mCommand.IsCancel)
                    {
                        Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.网页下载_批量下载窗口, 112, "下载结果-取消", default(Privonex.Tracking.EDepth), mTimerSW.ElapsedMilliseconds.ToString());
                    }
                    else
                    {
                        Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.网页下载_批量下载窗口, 112, "下载结果-错误", default(Privonex.Tracking.EDepth), mTimerSW.ElapsedMilliseconds.ToString());
                    }
                    this.ShowTimeText("下载已自动取消");
                    DownloadReportDetailItemModel downloadReportDetailItemModel2 = new DownloadReportDetailItemModel();
                    downloadReportDetailItemModel2.Title = "下载任务已取消";
                    downloadReportDetailItemModel2.Content = "因为您的操作已经取消该账户的下载";
                    downloadReportDetailItemModel2.Desc = "";
                    downloadReportDetailItemModel2.TextColor = Brushes.Red;
                    this.mCommand.ReportMessage(downloadReportDetailItemModel2);
                }
                // Marshalled through button_Change's dispatcher. On success the cancel button
                // gives way to the complete button and the auto-close countdown starts; otherwise
                // the cancel button's label changes to close. A cancelled command closes the
                // window here, and Closing then sees End and completes it.
                InvokeHelper.InvokeOnCheck(this.button_Change, delegate
                {
                    if (this.mTaskResult == EDownloadResult.Success)
                    {
                        this.button_Complate.Content = "完成";
                        this.button_Cancel.Visibility = Visibility.Collapsed;
                        this.button_Complate.Visibility = Visibility.Visible;
                        //创建计时器
                        this.mCompleteTimerSW = new Stopwatch();
                        this.mCompleteTimerSW.Start();
                        this.mCompleteTimer = new Timer(FormatCompleteCountDownCallback, null, Timeout.Infinite, -1);
                        this.mCompleteTimer.Change(0, -1);
                    }
                    else
                    {
                        this.button_Cancel.Content = "关闭";
                    }
                    this.button_Change.IsEnabled = true;
                    if (this.mCommand.IsCancel)
                    {
                        this.Close();
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // On an exception the command is marked cancelled, so the timer chains that check
                // IsCancel stop rescheduling.
                obj.IsCancel = true;
            }
            finally
            {
                // Guarantees End even after the early cancel return or an exception, so a later
                // close completes the command instead of prompting.
                this.mTaskStatus = ETaskStatus.End;
            }
        }
    }
}
