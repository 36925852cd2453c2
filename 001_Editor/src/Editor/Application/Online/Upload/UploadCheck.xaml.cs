/*
 * Drives and displays the pre-upload check step: StartCheck resets state and runs
 * UploadCheckData.Check() on a TaskCommand, whose progress reports are tallied per data type and
 * pushed to a progress bar, a text block and a data grid. Reports arrive off the UI thread, so
 * shared counters sit in concurrent dictionaries and all UI changes go through a dispatcher. With
 * a nonzero ProgressBarReportDelay, a self-rearming one-shot timer throttles UI refreshes instead
 * of refreshing on every report. On completion the buttons are re-enabled, and Upload hands the
 * check result to the UploadCheck_Upload callback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.StringCache;
using Editor.Domain.Common.Upload;
using Editor.Domain.Config;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Online.Upload
{
    public partial class UploadCheck : UserControl
    {
        /// <summary>
        /// Owner given to the modal error windows so they open centered over it.
        /// </summary>
        public Window mOwner;

        /// <summary>
        /// Passed unchanged to UploadCheckData when the check runs.
        /// </summary>
        public StringReference mSameString;

        /// <summary>
        /// Key handed to the TaskCommand and to every UploadCheckErrorWindow.
        /// </summary>
        private DBKey mDbKey;

        private UploadSelectResult mSelectResult;

        private TaskCommand mTask;

        /// <summary>
        /// Replaced by the result of UploadCheckData.Check() on success; if the check throws, it
        /// keeps the instance whose Result ClearData emptied, so Upload shows a dialog instead of
        /// raising UploadCheck_Upload.
        /// </summary>
        public UploadCheckResult mCheckResult;

        /// <summary>
        /// Lookup from data type to its grid row, so RefreshCheckViews updates an existing row
        /// instead of adding a duplicate.
        /// </summary>
        private ConcurrentDictionary<EUploadDataType, UploadCheckView> mViewMap;

        /// <summary>
        /// Rows bound to MyDataGrid, kept ordered by ascending data type.
        /// </summary>
        private ObservableCollection<UploadCheckView> mViews;

        public Action<UploadCheckResult> UploadCheck_Upload;

        public Action UploadCheck_Previous;

        /// <summary>
        /// Last current and total values reported by the task; SetReportProgress turns them into a
        /// percentage.
        /// </summary>
        private double mCurrentValue;

        private double mTotalValue;

        /// <summary>
        /// Per-type success, fail and ignore counters plus error items, written from task reports
        /// and read when the grid is refreshed.
        /// </summary>
        private ConcurrentDictionary<EUploadDataType, UploadCheckProgressResult> mProgressResults;

        public ETaskStatus mTaskStatus;

        /// <summary>
        /// Milliseconds between throttled refreshes; 0 makes every report refresh the UI at once.
        /// </summary>
        private int mReportDelay;

        /// <summary>
        /// One-shot timer created on the first report of a run and re-armed by each tick.
        /// </summary>
        private System.Threading.Timer mReportTimer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UploadCheck()
        {
            // The collections must exist before InitEvents binds mViews to the grid.
            mCheckResult = new UploadCheckResult();
            mViewMap = new ConcurrentDictionary<EUploadDataType, UploadCheckView>();
            mViews = new ObservableCollection<UploadCheckView>();
            mProgressResults = new ConcurrentDictionary<EUploadDataType, UploadCheckProgressResult>();
            mReportDelay = EditorConfig.ProgressBarReportDelay;
            InitializeComponent();
            InitEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitEvents()
        {
            try
            {
                button_CsvFailMessage.Click += button_CsvFailMessage_Click;
                Button_Previous.Click += Button_Previous_Click;
                Button_Upload.Click += Button_Upload_Click;
                // Bound once here; later Clear and Insert calls on mViews update the grid
                // directly.
                MyDataGrid.ItemsSource = mViews;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLableProgress(int aValue)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(textBlock_progress, () =>
                {
                    // FontSize is written only when it differs, avoiding a redundant layout pass
                    // on every report.
                    if (textBlock_progress.FontSize != 25.0)
                    {
                        textBlock_progress.FontSize = 25.0;
                    }
                    // Shows the percentage followed by a fixed suffix in the same text block
                    // messages use, at 25 points against 17 for messages.
                    textBlock_progress.Text = aValue + Obfuscator.Hidden.Text(155588);
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLableMessage(string aMessage)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(textBlock_progress, () =>
                {
                    if (textBlock_progress.FontSize != 17.0)
                    {
                        textBlock_progress.FontSize = 17.0;
                    }
                    textBlock_progress.Text = aMessage;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportTimer_Tick(object state)
        {
            try
            {
                // Refreshes stop as soon as the task is cancelled or complete; Task_Complete then
                // does the final refresh itself.
                if (!mTask.IsCancel && !mTask.IsComplate)
                {
                    SetReportProgress();
                    SetReportData();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Re-arming from finally keeps the chain going after a failed refresh; period -1
                // makes each tick fire once, so ticks never overlap.
                if (!mTask.IsCancel && !mTask.IsComplate)
                {
                    mReportTimer.Change(mReportDelay, -1);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReportProgress()
        {
            try
            {
                int num = 0;
                // Guards the division: with no total yet the bar stays at 0. Example: current 30,
                // total 120 gives (int)(0.25 * 100) = 25.
                if (mTotalValue == 0.0 || mCurrentValue == 0.0)
                {
                    num = 0;
                }
                else
                {
                    num = (int)(mCurrentValue / mTotalValue * 100.0);
                }
                // Adding 0.0 boxes the value as a double, the type ValueProperty requires; a boxed
                // int would be rejected by SetValue.
                pbBar.Dispatcher.Invoke(new Action<DependencyProperty, object>(pbBar.SetValue), DispatcherPriority.Background, RangeBase.ValueProperty, num + 0.0);
                SetLableProgress(num);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReportData()
        {
            try
            {
                // Background priority lets the grid refresh yield to input and rendering while many
                // reports arrive.
                InvokeHelper.Invoke(textBlock_progress, RefreshCheckViews, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Puts the UI into its running state: 0 percent shown, CSV-failure button hidden, Previous
        /// and Upload disabled until SetCheckComplate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCheckStart()
        {
            try
            {
                SetLableProgress(0);
                InvokeHelper.Invoke(this, ApplyCheckStartState, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCheckComplate()
        {
            try
            {
                // Replaces the percentage with a fixed completion message before re-enabling the
                // buttons.
                SetLableMessage(Obfuscator.Hidden.Text(78352));
                InvokeHelper.Invoke(this, ApplyCheckCompleteState, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearData()
        {
            try
            {
                // Resets everything from the previous run; nulling the timer makes
                // Task_ReportValue create a new one on the first report of the next run.
                mTaskStatus = ETaskStatus.None;
                mCurrentValue = 0.0;
                mTotalValue = 0.0;
                mProgressResults.Clear();
                mCheckResult.Result.Clear();
                mReportTimer = null;
                InvokeHelper.Invoke(this, ClearViews, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartCheck(DBKey dbKey, StringReference sameString, UploadSelectResult selectResult)
        {
            try
            {
                // Inputs are stored first because CheckWork reads them from the task's thread.
                mDbKey = dbKey;
                mSameString = sameString;
                mSelectResult = selectResult;
                // State is cleared and the buttons disabled before the task exists, so no stale
                // counters or timer carry into the new run.
                ClearData();
                SetCheckStart();
                mTaskStatus = ETaskStatus.Run;
                mTask = new TaskCommand(dbKey, Obfuscator.Hidden.Text(78366), CheckWork, ETaskType.PreviousOfUpload, true);
                mTask.CancelEvent += Task_Cancel;
                mTask.CompleteEvent += Task_Complete;
                mTask.ReportValueEvent += Task_ReportValue;
                // Starts CheckWork asynchronously with no arguments; progress then arrives through
                // Task_ReportValue and the end through Task_Complete.
                mTask.AsynExcute(new object[0]);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CancelCheck()
        {
            try
            {
                // Only a running check is cancelled; repeated calls after it ends do nothing.
                if (mTaskStatus == ETaskStatus.Run)
                {
                    mTask.Cancel();
                    mTaskStatus = ETaskStatus.End;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            // An empty or missing result shows a dialog instead of raising the upload callback.
            if (mCheckResult == null || mCheckResult.Result.Count == 0)
            {
                MessageDialog.Show(Obfuscator.Hidden.Text(78386), Obfuscator.Hidden.Text(78408), MessageBoxButton.OK);
            }
            else if (UploadCheck_Upload != null)
            {
                UploadCheck_Upload(mCheckResult);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Previous_Click(object sender, RoutedEventArgs e)
        {
            if (UploadCheck_Previous != null)
            {
                UploadCheck_Previous();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button_CsvFailMessage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Collects the error items of every data type into one list and shows them in a
                // single modal window; nothing opens before any progress has been reported.
                if (mProgressResults.Count > 0)
                {
                    List<UploadCheckErrorItem> list = new List<UploadCheckErrorItem>();
                    foreach (UploadCheckProgressResult value in mProgressResults.Values)
                    {
                        if (value.Errors != null && value.Errors.Count > 0)
                        {
                            list.AddRange(value.Errors);
                        }
                    }
                    new UploadCheckErrorWindow(mDbKey, Obfuscator.Hidden.Text(78416), list)
                    {
                        Owner = mOwner,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    }.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonTypeErrors_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked element's DataContext is the grid row, whose DataType selects that
                // type's errors; the window title is the type's display name plus a fixed suffix.
                UploadCheckView uploadCheckView = (sender as FrameworkElement).DataContext as UploadCheckView;
                if (mProgressResults.ContainsKey(uploadCheckView.DataType))
                {
                    string title = uploadCheckView.DataType.GetAttachBinderData() + Obfuscator.Hidden.Text(78432);
                    new UploadCheckErrorWindow(mDbKey, title, mProgressResults[uploadCheckView.DataType].Errors)
                    {
                        Owner = mOwner,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    }.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckWork(TaskCommand task, object[] args)
        {
            try
            {
                // Runs on the task's thread; the check reports its progress through the task it
                // receives.
                mCheckResult = new Editor.BLL.Online.Upload.UploadCheckData(task, mSameString, mSelectResult).Check();
                task.Complate(true, null, "", 200);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // A failing check is marked cancelled and completed with false, so pending timer
                // ticks stop refreshing.
                task.IsCancel = true;
                task.Complate(false, null, "", 0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_Cancel(TaskCommand task)
        {
            SetLableMessage(Obfuscator.Hidden.Text(78444));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_Complete(TaskCommand task, bool? result, string message, object data)
        {
            try
            {
                // Handlers are removed first so late reports from this task cannot change counters
                // after the final refresh.
                mTask.CancelEvent -= Task_Cancel;
                mTask.CompleteEvent -= Task_Complete;
                mTask.ReportValueEvent -= Task_ReportValue;
                // Forcing current to total draws the bar at 100 percent at the end, unless no
                // total was ever reported, in which case it stays at 0.
                mCurrentValue = mTotalValue;
                SetReportProgress();
                SetReportData();
                SetCheckComplate();
                mTaskStatus = ETaskStatus.End;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_ReportValue(TaskCommand task, double current, double total, object data)
        {
            try
            {
                // Reports that arrive after cancel or completion are ignored.
                if (!task.IsCancel && !task.IsComplate)
                {
                    mCurrentValue = current;
                    mTotalValue = total;
                    if (data != null)
                    {
                        // The lock keeps the create-if-missing step and the counter updates of
                        // concurrent reports from interleaving.
                        lock (mProgressResults)
                        {
                            UploadCheckProgressItem uploadCheckProgressItem = data as UploadCheckProgressItem;
                            if (!mProgressResults.ContainsKey(uploadCheckProgressItem.DataType))
                            {
                                mProgressResults[uploadCheckProgressItem.DataType] = new UploadCheckProgressResult();
                                mProgressResults[uploadCheckProgressItem.DataType].DataType = uploadCheckProgressItem.DataType;
                            }
                            // isError selects the counter: false counts a success, true counts a
                            // failure and stores its ErrorData, and null counts an ignored item.
                            if (!uploadCheckProgressItem.isError.HasValue || uploadCheckProgressItem.isError != false)
                            {
                                if (uploadCheckProgressItem.isError.HasValue && uploadCheckProgressItem.isError == true)
                                {
                                    MyTools.CountIncrement(ref mProgressResults[uploadCheckProgressItem.DataType].FailCount);
                                    mProgressResults[uploadCheckProgressItem.DataType].Errors.Add(uploadCheckProgressItem.ErrorData);
                                }
                                else
                                {
                                    MyTools.CountIncrement(ref mProgressResults[uploadCheckProgressItem.DataType].IgnoreCount);
                                }
                            }
                            else
                            {
                                MyTools.CountIncrement(ref mProgressResults[uploadCheckProgressItem.DataType].SuccessCount);
                            }
                        }
                    }
                    // Without a delay every report refreshes the UI synchronously; otherwise only
                    // the first report starts the timer, whose ticks do the refreshing.
                    if (mReportDelay == 0)
                    {
                        SetReportProgress();
                        SetReportData();
                    }
                    else if (mReportTimer == null)
                    {
                        // Double-checked lock so concurrent first reports create only one timer;
                        // it is created with an infinite due time, then started with a zero delay.
                        lock (this)
                        {
                            if (mReportTimer == null)
                            {
                                mReportTimer = new System.Threading.Timer(ReportTimer_Tick, null, System.Threading.Timeout.Infinite, -1);
                                mReportTimer.Change(0, -1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshCheckViews()
        {
            // Runs on the dispatcher and copies each type's counters into its row, creating rows
            // for newly seen types.
            foreach (UploadCheckProgressResult value2 in mProgressResults.Values)
            {
                if (!mViewMap.ContainsKey(value2.DataType))
                {
                    UploadCheckView uploadCheckView = new UploadCheckView();
                    uploadCheckView.DataType = value2.DataType;
                    uploadCheckView.DataTypeName = value2.DataType.GetAttachBinderData();
                    uploadCheckView.Errors = new List<UploadCheckErrorItem>();
                    uploadCheckView.FailCount = 0L;
                    uploadCheckView.SuccessCount = 0L;
                    mViewMap[value2.DataType] = uploadCheckView;
                    int num = 0;
                    // Finds the first row whose type is not smaller than the new one. Example:
                    // rows for types 1 and 3 and a new type 2 give num 1, so it goes between them.
                    foreach (UploadCheckView item in mViews)
                    {
                        if (item.DataType >= uploadCheckView.DataType)
                        {
                            break;
                        }
                        num++;
                    }
                    mViews.Insert(num, uploadCheckView);
                }
                // The row's error button is visible only while the type has failures, and the
                // property is written only when it changes.
                if (value2.FailCount == 0)
                {
                    if (mViewMap[value2.DataType].ButtonVisibility != Visibility.Collapsed)
                    {
                        mViewMap[value2.DataType].ButtonVisibility = Visibility.Collapsed;
                    }
                }
                else if (mViewMap[value2.DataType].ButtonVisibility != Visibility.Visible)
                {
                    mViewMap[value2.DataType].ButtonVisibility = Visibility.Visible;
                }
                mViewMap[value2.DataType].FailCount = value2.FailCount;
                mViewMap[value2.DataType].SuccessCount = value2.SuccessCount;
                mViewMap[value2.DataType].IgnoreCount = value2.IgnoreCount;
                // The row shares the same error list as the progress result rather than holding a
                // copy.
                mViewMap[value2.DataType].Errors = value2.Errors;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCheckStartState()
        {
            button_CsvFailMessage.Visibility = Visibility.Collapsed;
            Button_Previous.IsEnabled = false;
            Button_Upload.IsEnabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCheckCompleteState()
        {
            // Reverses ApplyCheckStartState so the user can view failures, go back or upload.
            button_CsvFailMessage.Visibility = Visibility.Visible;
            Button_Previous.IsEnabled = true;
            Button_Upload.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearViews()
        {
            mViewMap.Clear();
            mViews.Clear();
        }
    }
}
