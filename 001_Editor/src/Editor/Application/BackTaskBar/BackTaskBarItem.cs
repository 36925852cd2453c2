/*
 * Shows one background task as a small bar: a type icon, the account name, a progress bar and a
 * tooltip with the percent done, and it lets the user cancel the task by clicking. The task
 * object's progress events store the latest values. With a zero report delay each report goes
 * straight to the UI. Otherwise a one-shot timer, created on the first report, pushes changed
 * values every REPORTER_DELAY milliseconds and stops rescheduling once the task is cancelled or
 * complete. The completion event flushes any last values the timer has not shown.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Pro.ExControls.Windows;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System.Windows.Threading;
using Editor.Domain.Config;
using System.Threading;

namespace Editor.Application.BackTaskBar
{
    /// <summary>
    /// BackTaskBarItem.xaml 的交互逻辑
    /// </summary>
    public partial class BackTaskBarItem : UserControl
    {
        /// <summary>
        /// Called with the task after the user confirms cancelling, so the owner can handle the
        /// cancelled task.
        /// </summary>
        public Action<TaskCommand> ReturenTask;

        public string mAccountName { get; set; }
        public string mTaskName { get; set; }
        public TaskCommand mCommand { get; set; }
        public ETaskType mTaskType { get; set; }
        private int REPORTER_DELAY;   //延迟缓冲时间
        private Timer mReporter;
        private double CurrrentValue;
        /// <summary>
        /// The last values sent to the UI; the -1 start means the first comparison always sees a
        /// change.
        /// </summary>
        private double mReporterValue=-1;
        private double MaxValue;
        private double mReportMaxValue=-1;

        public BackTaskBarItem(string aAccounName,ETaskType aTaskType,string aTaskName, TaskCommand aComm)
        {
            // A delay of 0 turns throttling off, and every progress report updates the bar right
            // away.
            REPORTER_DELAY = EditorConfig.ProgressBarReportDelay;

            mAccountName = aAccounName;
            mTaskType = aTaskType;
            mTaskName = aTaskName;
            mCommand = aComm;
            InitializeComponent();
            UpDateForm();

        }
        private void UpDateForm()
        {
            try
            {
                this.MaxWidth = EditorConfig.BackTaskWidth;
                switch (mTaskType)
                {
                    case ETaskType.TYPE_CLICK_TASK:
                        this.Image_Type.Source = FindResource("Img_Click") as BitmapImage;
                        break;
                    case ETaskType.TYPE_KEYWORDQUERY_TASK:
                        this.Image_Type.Source = FindResource("Img_KeywordQuery") as BitmapImage;
                        break;
                    case ETaskType.TYPE_DATA_QUERY:
                        this.Image_Type.Source = FindResource("Img_ExporData") as BitmapImage;
                        break;
                    case ETaskType.TYPE_KEYWORD_EXPORT:
                        this.Image_Type.Source = FindResource("Img_KeywordExport") as BitmapImage;
                        break;
                }
                label_Account.Content = mAccountName;
                // Starting values come from the task before the handlers are attached, so the bar
                // is correct even before the first report.
                CurrrentValue = mCommand.CurrrentValue;
                MaxValue = mCommand.MaxValue;
                AsyncUpDate();
                mCommand.ReportValueEvent += Task_ReporterValue;
                mCommand.CompleteEvent += mCommand_logMessage;
                this.MouseLeftButtonDown += new MouseButtonEventHandler(BackTaskBarItem_MouseLeftButtonDown);
                CreateTip();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// On completion in throttled mode, the timer may have stopped before showing the final
        /// values, so any change still pending is pushed here.
        /// </summary>
        void mCommand_logMessage(TaskCommand Task, bool? result, string logMsg, object UserData)
        {
            try
            {
                if (REPORTER_DELAY != 0)
                {
                    if (CurrrentValue != mReporterValue || MaxValue != mReportMaxValue)
                    {
                        AsyncUpDate();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        private void Task_ReporterValue(TaskCommand Task, double currrentValue, double maxValue, object UserData)
        {
            try
            {
                CurrrentValue = currrentValue;
                MaxValue = maxValue;
                if (REPORTER_DELAY == 0)
                {
                    AsyncUpDate();
                }
                else
                {
                    // Double-checked lock so that reports from several threads create just one
                    // timer.
                    if (mReporter == null)
                    {
                        lock (this)
                        {
                            if (mReporter == null)
                            {
                                // The timer is created idle, then armed as a one-shot timer that
                                // fires immediately. Reporter reschedules it each time.
                                mReporter = new Timer(new TimerCallback(Reporter), null, Timeout.Infinite, -1);
                                mReporter.Change(0, -1);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        private void CreateTip()
        {
            // Zero guards keep the percent at 0 instead of dividing by a zero maximum. Example: 25
            // of 200 gives 12.5, shown as "12.5%".
            var sum = 0.0;
            if (CurrrentValue == 0 || MaxValue == 0)
            {
                sum = 0;
            }
            else
            {
                sum = CurrrentValue / MaxValue * 100;
            }

            string tip = string.Format("帐号：{0}\n{1}：{2}", mAccountName, mTaskName, sum.ToString("0.0") + "%");
            InvokeHelper.Invoke(this, new Action(() =>
            {
                this.TextBlock_Tip.Text = tip;
            }), DispatcherPriority.Normal);
        }
        private void AsyncUpDate()
        {
            try
            {
                // Progress may be reported off the UI thread, so control updates go through
                // InvokeHelper.
                InvokeHelper.Invoke(this, new Action(() =>
                {
                    ProgressBar_Task.Value = CurrrentValue;
                    ProgressBar_Task.Maximum = MaxValue;
                }), DispatcherPriority.Normal);
                // Remembers what was sent, so Reporter and the completion handler can skip updates
                // when nothing changed.
                mReporterValue = CurrrentValue;
                mReportMaxValue = MaxValue;
                CreateTip();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Timer callback: updates only on change, then re-arms itself as a one-shot after
        /// REPORTER_DELAY milliseconds. Once the task is cancelled or complete it is not re-armed,
        /// so the timer falls idle.
        /// </summary>
        private void Reporter(object UserData)
        {
            try
            {
                if (CurrrentValue != mReporterValue || MaxValue != mReportMaxValue)
                {
                    AsyncUpDate();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                if (!mCommand.IsCancel && !mCommand.IsComplate)
                {
                    mReporter.Change(REPORTER_DELAY, -1);
                }
            }
        }


        private void BackTaskBarItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click asks for confirmation; only Yes cancels the task and hands it back
                // through ReturenTask.
                if (Pro.ExControls.Windows.MessageDialog.Show(string.Format("帐号：{0}\n任务：{1}\n是否取消该任务？", mAccountName, mTaskName), "取消任务", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    mCommand.Cancel();
                    ReturenTask(mCommand);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
