/*
 * Binds a TaskCommand to a progress dialog built by CustomProgressBarHelper and turns the
 * command's events into dialog updates. ShowDialog starts or re-reports the command on a pool
 * thread and opens the dialog only after a show delay, so a command that is cancelled or completes
 * first never displays it. Value reports are stored in CVal and MVal and are either drawn at once
 * or throttled through a one-shot timer that re-arms itself. Completion draws any pending value,
 * unsubscribes the handlers and hides the dialog, and shared show state is guarded by the Guid
 * lock.
 */
using System;
using System.Windows;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Application.Manager;
using Pro.Common;
using Pro.ExControls.Windows;
using Editor.Domain.Config;
using System.Threading;
using Privonex.Tracking.model;
using Privonex.Tracking;

namespace Editor.Application.CustomControls.CustomProgressBar
{
    public class TaskProgressBar
    {
        /// <summary>
        /// Per-instance object used only as the lock target for show, hide, cancel and close.
        /// Inside this class the name hides the System.Guid type.
        /// </summary>
        object Guid = MyTools.NewGuid();

        //进度条
        TaskCommand mCommand;
        CustomProgressBarHelper mProgressBar;

        //进度条报告延时
        public int mReportDelay = EditorConfig.ProgressBarReportDelay;
        /// <summary>
        /// One-shot throttle timer. The first value report creates it when mReportDelay is not 0,
        /// and it stops re-arming once the command is cancelled or complete.
        /// </summary>
        Timer mReportTimer;

        //等待显示时间
        bool? mIsShow = null;
        /// <summary>
        /// Number of 1 ms waits that ShowDialog makes before showing, and 0 shows at once. Like
        /// mReportDelay it is public and read when used, so it must be set before ShowDialog or
        /// before the first value report.
        /// </summary>
        public int mShowDelay = EditorConfig.ProgressBarShowDelay;

        /// <summary>
        /// CVal and MVal always hold the latest reported pair, while the hver_ pair below holds the
        /// last pair actually drawn. A difference between the two means an update is still pending.
        /// </summary>
        double CVal = 0, MVal = 0;
        //上一次报告的值，
        double hver_CVal = -1, hver_MVal = -1;

        /// <summary>
        /// Shows the cancel button, hides the switch button and starts as a determinate bar at
        /// aCurrentValue of aMaxValue.
        /// </summary>
        public TaskProgressBar(TaskCommand aCommand, double aCurrentValue = 0, double aMaxValue = 1)
        {
            Init(aCommand, true, false, false, aCurrentValue, aMaxValue);
        }

        /// <summary>
        /// A determinate bar (0 to 1) without the background-switch button.
        /// </summary>
        public TaskProgressBar(TaskCommand aCommand, bool aShowCancel)
        {
            Init(aCommand, aShowCancel, false, false);
        }

        public TaskProgressBar(TaskCommand aCommand, bool aShowCancel, bool aShowSwitch, double aCurrentValue = 0, double aMaxValue = 1)
        {
            Init(aCommand, aShowCancel, aShowSwitch, false, aCurrentValue, aMaxValue);
        }

        public TaskProgressBar(TaskCommand aCommand, bool aShowCancel, bool aShowSwitch, bool aIsIndeterminate)
        {
            Init(aCommand, aShowCancel, aShowSwitch, aIsIndeterminate);
        }

        /// <summary>
        /// The flags map to the constructors as b for showing cancel, c for showing switch and d
        /// for indeterminate, and they are passed to the helper in the order d, c, b. Any exception
        /// is logged and swallowed.
        /// </summary>
        private void Init(TaskCommand a, bool b, bool c, bool d, double e = 0, double i = 1)
        {
            try
            {
                mProgressBar = new CustomProgressBarHelper(d, c, b);
                mProgressBar.SetTitle(a.TaskName);

                mProgressBar.ClickCancel = OnClickCancel;
                mProgressBar.ClickClose = OnClickClose;
                mProgressBar.ClickSwitch = OnClickSwitch;

                // Only a determinate bar gets initial values. Seeding the hver_ pair with them
                // keeps Timer_Elapsed from redrawing a value that has not changed, while an
                // indeterminate bar keeps CVal and MVal at 0 against hver_ values of -1.
                if (d == false)
                {
                    CVal = e;
                    MVal = i;

                    mProgressBar.SetValue(e, i);

                    hver_CVal = e;
                    hver_MVal = i;
                }

                // Each of the six subscriptions made here is removed again in CloseTaskBar.
                mCommand = a;
                mCommand.CancelEvent += TaskBar_CancelEvent;
                mCommand.CompleteEvent += TaskBar_CompleteEvent;
                mCommand.HiddenEvent += TaskBar_HiddenEvent;
                mCommand.ShowEvent += TaskBar_ShowEvent;
                mCommand.ReportMessageEvent += TaskBar_ReportMessageEvent;
                mCommand.ReportValueEvent += TaskBar_ReportValueEvent;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgress.Init", ex);
            }
        }

        private void TaskBar_HiddenEvent(TaskCommand a)
        {
            Hidden();
        }

        private void TaskBar_ReportMessageEvent(TaskCommand a, object b)
        {
            Content(b);
        }

        /// <summary>
        /// CVal and MVal are overwritten on every report, so with throttling on only the newest
        /// pair is drawn. The argument d is not used.
        /// </summary>
        private void TaskBar_ReportValueEvent(TaskCommand a, double b, double c, object d)
        {
            CVal = b;
            MVal = c;
            // A delay of 0 draws on the reporting thread every time. Otherwise only the first
            // report creates the timer, and later reports just update the stored pair for its next
            // tick.
            if (mReportDelay == 0)
            {
                RunReport();
            }
            else if (mReportTimer == null)
            {
                lock (this)
                {
                    if (mReportTimer == null)
                    {
                        // The timer is one-shot. It is created idle, stored, and then started with a
                        // due time of 0 and period Infinite, so the first report fires at once.
                        // Timer_Elapsed re-arms it every mReportDelay ms, so bursts of value
                        // reports collapse into at most one UI update per interval.
                        mReportTimer = new Timer(Timer_Elapsed, null, Timeout.Infinite, Timeout.Infinite);
                        mReportTimer.Change(0, Timeout.Infinite);
                    }
                }
            }
        }

        /// <summary>
        /// Cancelling only clears the title. The dialog is hidden by CloseTaskBar on the completion
        /// event, not here.
        /// </summary>
        private void TaskBar_CancelEvent(TaskCommand a)
        {
            mProgressBar.SetTitle("");
        }

        /// <summary>
        /// Queues LoopShow directly, so a show event opens the dialog without the mShowDelay wait
        /// that ShowDialog applies.
        /// </summary>
        private void TaskBar_ShowEvent(TaskCommand a)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(LoopShow);
        }

        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="Params"></param>
        public void ShowDialog(params object[] Params)
        {
            // Runs on a pool thread so the caller returns at once. Starting the command before the
            // wait lets short tasks finish within the delay and never show the dialog.
            Action run = () =>
            {
                try
                {
                    if (mCommand != null)
                    {
                        // A command that is already running is not started again; its current and
                        // maximum values are reported once more through ReportValue instead.
                        if (!mCommand.IsExcute)
                            mCommand.AsynExcute(Params);
                        else
                            mCommand.ReportValue(mCommand.CurrrentValue, mCommand.MaxValue, null);
                    }
                    if (mShowDelay == 0)
                    {
                        if (mCommand.IsCancel) return;
                        if (mCommand.IsComplate) return;
                        LoopShow(null);
                    }
                    else
                    {
                        // Example: with mShowDelay at 200, the loop sleeps 1 ms up to 200 times
                        // and calls DoEventHelper.DoEvent after each sleep. It returns without
                        // showing if the command is cancelled or complete at any check.
                        for (int i = 0; i < mShowDelay; i++)
                        {
                            if (mCommand.IsCancel) return;
                            if (mCommand.IsComplate) return;
                            Thread.Sleep(1);
                            DoEventHelper.DoEvent();
                        }

                        // The checks are repeated after the loop because the command can finish
                        // during the last sleep.
                        if (mCommand.IsCancel) return;
                        if (mCommand.IsComplate) return;
                        LoopShow(null);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("TaskProgress.ShowDialog", ex);
                }
            };
            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem((o) => { run(); });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgress.ShowDialog.QueueUserWorkItem", ex);
            }
        }

        /// <summary>
        /// 点击取消
        /// </summary>
        private void OnClickCancel()
        {
            try
            {
                CancelSelf();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.OnClickCancel", ex);
            }
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        private void OnClickClose()
        {
            try
            {
                CancelSelf();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.OnClickClose", ex);
            }
        }

        /// <summary>
        /// 转为后台任务
        /// </summary>
        private void OnClickSwitch()
        {
            try
            {
                // The click is recorded before the permission check, so it is tracked even when
                // permission is refused.
                TrackingManager.Click(EModuleCode.BackgroundTask, 150L, "", EDepth.First, "");
                if (!CheckManager.Permission_BackgroundTask(null, true))
                    return;

                long accountId = 0;
                // Nothing changes unless the account window returns true. In that case this bar is
                // hidden but not closed, so its handlers stay subscribed; the command is added to
                // the background tasks, and any command found under the chosen account's AccountDB
                // key is passed to ReturenBackTask.
                if (MainManager.ToShowAccountWindow(out accountId))
                {
                    Hidden();
                    MainManager.AddBackTask(mCommand);
                    TaskCommand command = CommandManager.GetCommand(new DBKey() { Key = accountId.ToString(), DBType = EDBType.AccountDB });
                    if (command != null)
                        MainManager.ReturenBackTask(command);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.OnClickSwitch", ex);
            }
        }

        /// <summary>
        /// 关闭进度条
        /// </summary>
        private void CloseTaskBar()
        {
            try
            {
                lock (Guid)
                {
                    // With throttling on, the last stored pair may not have been drawn yet. It is
                    // drawn here with SetValue directly, because RunReport returns early once the
                    // command reports cancelled or complete.
                    if (mReportDelay != 0)
                    {
                        if (CVal != hver_CVal
                            || MVal != hver_MVal)
                        {
                            mProgressBar.SetValue(CVal, MVal);
                        }
                    }
                    // Removing every handler stops further reports and show requests from reaching
                    // this instance after completion.
                    mCommand.CancelEvent -= new TaskCommand.CancelEventHandler(TaskBar_CancelEvent);
                    mCommand.CompleteEvent -= new TaskCommand.CompleteEventHandler(TaskBar_CompleteEvent);
                    mCommand.HiddenEvent -= new TaskCommand.HiddenEventHandler(TaskBar_HiddenEvent);
                    mCommand.ReportMessageEvent -= new TaskCommand.ReportMessageEventHandler(TaskBar_ReportMessageEvent);
                    mCommand.ReportValueEvent -= new TaskCommand.ReportValueEventHandler(TaskBar_ReportValueEvent);
                    mCommand.ShowEvent -= new TaskCommand.ShowEventHandler(TaskBar_ShowEvent);
                    if (mIsShow == true)
                    {
                        mIsShow = false;
                        mProgressBar.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("CloseTaskBar", ex);
            }
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        private void CancelSelf()
        {
            try
            {
                lock (Guid)
                {
                    // Confirmation is asked only while the command is still running. The message
                    // box is shown while the Guid lock is held, so LoopShow, Hidden and
                    // CloseTaskBar wait until the user answers.
                    if (!mCommand.IsCancel && !mCommand.IsComplate)
                    {
                        if (MessageDialog.Show("确定要取消吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            mCommand.Cancel();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.CancelEvent", ex);
            }
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        private void Hidden()
        {
            try
            {
                lock (Guid)
                {
                    // Only a shown dialog is hidden. Setting mIsShow to false rather than null
                    // lets LoopShow show the dialog again and keeps Content and RunReport updating
                    // it.
                    if (mIsShow == true)
                    {
                        mIsShow = false;
                        mProgressBar.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.Hidden", ex);
            }
        }

        /// <summary>
        /// 显示内容
        /// </summary>
        /// <param name="a"></param>
        private void Content(object a)
        {
            try
            {
                // Messages are dropped after cancel or completion, before the dialog has ever been
                // shown (mIsShow null), and when the message is null.
                if (!mCommand.IsCancel && !mCommand.IsComplate)
                {
                    if (mIsShow != null
                        && a != null)
                        mProgressBar.SetContent(a.ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.TaskBar_ReportMessageEvent", ex);
            }
        }

        /// <summary>
        /// 报告显示值
        /// </summary>
        private void RunReport()
        {
            try
            {
                // Values are drawn only after the dialog has been shown at least once. Values
                // reported before the first show stay pending against the hver_ pair, so a later
                // timer tick draws them.
                if (!mCommand.IsCancel && !mCommand.IsComplate)
                {
                    if (mIsShow != null)
                    {
                        mProgressBar.SetValue(CVal, MVal);
                        hver_CVal = CVal;
                        hver_MVal = MVal;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.ReportTo", ex);
            }
        }

        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="a"></param>
        private void LoopShow(object a)
        {
            try
            {
                lock (Guid)
                {
                    // mIsShow has three states: null means never shown, true means visible, and
                    // false means hidden after showing. The check and the set happen together
                    // under the lock, so concurrent requests from ShowDialog and ShowEvent open
                    // the dialog at most once until it is hidden.
                    if (mCommand.IsCancel || mCommand.IsComplate)
                        return;
                    if (mIsShow == null || mIsShow == false)
                        mIsShow = true;
                    else
                        return;
                }
                // Called after the lock is released, so the lock is not held while the helper
                // shows the dialog.
                mProgressBar.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskProgressBar.LoopShow", ex);
            }
        }

        /// <summary>
        /// 报告进度
        /// </summary>
        /// <param name="state"></param>
        private void Timer_Elapsed(object state)
        {
            try
            {
                // Example: if 3 of 10 was last drawn and later reports left 7 of 10, the pairs
                // differ and 7 of 10 is drawn. If nothing changed, the tick draws nothing.
                if (CVal != hver_CVal
                    || MVal != hver_MVal)
                {
                    RunReport();
                }

                // The return still runs the finally block, which re-arms the timer for another
                // mReportDelay ms unless the command is cancelled or complete. After that the
                // timer stays idle.
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TaskBar.LoopTask", ex);
            }
            finally
            {
                if (!mCommand.IsCancel && !mCommand.IsComplate && mReportTimer != null)
                {
                    mReportTimer.Change(mReportDelay, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// 执行完成
        /// </summary>
        /// <param name="a"></param>
        /// <param name="result"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void TaskBar_CompleteEvent(TaskCommand a, bool? result, string b, object c)
        {
            // Completion always closes the bar, whatever result and message it carries.
            CloseTaskBar();
        }
    }
}
