/*
 * A WPF step control that runs the batch-edit check as a background task and shows its progress,
 * per-type counts and final result. Check stores the selection, resets state, creates a fresh
 * TaskCommand running Work_Check and subscribes to its cancel, complete and report events.
 * Progress reports add up per-type counts in mCountPool and push percentage and grid rows to the
 * UI, either on each report or from a self-rescheduling timer. mTaskStatus moves from None to Run
 * to End and controls what the Previous button and closing the owner window do. When the check
 * finishes, Next hands mCheckResult to the owner's work step.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Batch;
using Editor.Domain.Common.StringCache;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Editor.BLL.ImportExport.Batch;

using System.Collections.ObjectModel;
using Editor.Domain.Config;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
namespace Editor.Application.ImportExport.Batch
{
    /// <summary>
    /// BatchCheck.xaml 的交互逻辑
    /// </summary>
    public partial class BatchCheck : UserControl
    {
        /// <summary>
        /// Set by Work_Check on the task thread; stays null when the check fails or the selection
        /// type is not handled. Next and the details dialog read it.
        /// </summary>
        public BatchEditCheckResult mCheckResult;
        TaskCommand mCheckCommand;
        EDataType mDataType;
        DBKey mKey;

        BatchWindow OwnerWindow;
        StringReference mSameString;

        BatchEditSelectInfo mSelectInfo;
        /// <summary>
        /// Moves None, then Run (Check), then End (completion or leaving the step); ClearData puts
        /// it back to None.
        /// </summary>
        public ETaskStatus mTaskStatus;

        /// <summary>
        /// Last completed and total values from the task's report events; SetReportProgress turns
        /// their ratio into a percentage.
        /// </summary>
        double mCompleteProgress = 0;
        /// <summary>
        /// Number of reported items per data type, added to from report events and copied into the
        /// grid rows by SetReportData.
        /// </summary>
        ConcurrentDictionary<EBatchDataType, int> mCountPool;
        double mTotalProgress = 0;

        /// <summary>
        /// Milliseconds between timer-driven UI refreshes; zero makes each report update the UI
        /// directly.
        /// </summary>
        int progressDelay;
        public BatchCheck()
        {
            // The collections are created before InitializeComponent so they exist before any
            // handler or binding can touch them.
            mCountPool = new ConcurrentDictionary<EBatchDataType, int>();
            this.progressDelay = EditorConfig.ProgressBarReportDelay;
            mCountDataView = new ObservableCollection<BatchEditCheckView>();
            mCountDataViewPool = new ConcurrentDictionary<EBatchDataType, BatchEditCheckView>();


            InitializeComponent();

        }
        /// <summary>
        /// One-shot timer created on the first report when progressDelay is non-zero;
        /// ReportDataInTypeDelay re-arms it.
        /// </summary>
        Timer progressTimer;
        /// <summary>
        /// Grid rows kept in ascending DataType order by SetReportData.
        /// </summary>
        ObservableCollection<BatchEditCheckView> mCountDataView;
        /// <summary>
        /// Maps each data type to the same row object held in mCountDataView, so a count can be
        /// updated without searching the list.
        /// </summary>
        ConcurrentDictionary<EBatchDataType, BatchEditCheckView> mCountDataViewPool;
        /// <summary>
        /// Must run before Check: it stores the key, string reference and owner used by the task
        /// and dialogs, wires the buttons and the owner's Closing event, and binds the grid.
        /// </summary>
        public void InitControl(DBKey aKey, EDataType aDataType, StringReference aSameString, BatchWindow aOwnerWindow)
        {
            // Returns without doing anything when the license control's isVaild reports false; the
            // same guard appears in several methods below.
            if (Pro.ExControls.Windows.LicenseControl.GetInstance().ControlManger.isVaild() == false) return;

            try
            {
                this.mKey = aKey;
                this.mDataType = aDataType;
                this.mSameString = aSameString;
                this.OwnerWindow = aOwnerWindow;

                // Closing the owner during the check step goes through OwnerWindow_Closing, which
                // can cancel the close.
                this.OwnerWindow.Closing += OwnerWindow_Closing;
                this.Button_Check_Previous.Click += Button_Check_Previous_Click;
                this.Button_Check_Next.Click += Button_Check_Next_Click;
                this.Button_Check_Cancel.Click += Button_Check_Cancel_Click;

                // Later changes to mCountDataView reach the grid through the
                // ObservableCollection's change notifications.
                this.MyDataGrid.ItemsSource = this.mCountDataView;


            }
            catch (System.Exception e)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e);
            }
        }


        /// <summary>
        /// Closing the owner window raises Closing, so a running check is confirmed or cancelled
        /// there, not here.
        /// </summary>
        private void Button_Check_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OwnerWindow.Close();
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
            }
        }
        /// <summary>
        /// Opens a modal detail dialog for the row whose button was clicked, found through the
        /// button's DataContext.
        /// </summary>
        private void Button_Details_Click(object sender, RoutedEventArgs e)
        {
            try
            {


                var aView = (sender as FrameworkElement).DataContext as BatchEditCheckView;
                if (aView != null)
                {
                    // Passes the whole check result together with the row's data type and the
                    // selection's batch type.
                    BatchCheckView aCheckView = new BatchCheckView(this.mKey, this.mSelectInfo.BatchType, aView.DataType,
                                                                        this.mCheckResult);
                    aCheckView.Owner = this.OwnerWindow;
                    aCheckView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    aCheckView.ShowDialog();
                }
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
            }
        }
        /// <summary>
        /// Moves the owner to the work step and gives it the finished check result.
        /// </summary>
        private void Button_Check_Next_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OwnerWindow.SetStep(EBatchStep.Work);

                this.OwnerWindow.MyBatchWork.InitLabel(this.mCheckResult);
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
            }
        }
        /// <summary>
        /// Returns to the edit step; while a check is running the user must confirm first, and a
        /// "No" leaves the task running.
        /// </summary>
        private void Button_Check_Previous_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.mTaskStatus == ETaskStatus.Run)
                {
                    if (Pro.ExControls.Windows.MessageDialog.Show(LanguagePack.BatchNew_Message_1,
                        LanguagePack.SLID_MessageTip, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        this.mCheckCommand.Cancel();
                        // ClearData sets the status to None, so End is set afterward to mark the
                        // step as left.
                        this.ClearData();

                        this.mTaskStatus = ETaskStatus.End;
                        this.OwnerWindow.SetStep(EBatchStep.Edit);
                    }
                }
                else
                {
                    this.ClearData();

                    this.mTaskStatus = ETaskStatus.End;
                    this.OwnerWindow.SetStep(EBatchStep.Edit);
                }
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
            }
        }

        /// <summary>
        /// Only acts while the owner is on the check step; elsewhere the close goes ahead
        /// untouched.
        /// </summary>
        private void OwnerWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Pro.ExControls.Windows.LicenseControl.GetInstance().ControlManger.isVaild() == false) return;

            try
            {
                if (this.OwnerWindow.m_ECurrentBatchStep == EBatchStep.Check)
                {
                    switch (this.mTaskStatus)
                    {
                        // No check running, so the command is closed with a false result.
                        case ETaskStatus.None:
                            {
                                this.mCheckCommand.Complate(false, null);
                            }
                            break;
                        // A running check needs confirmation; if the command is already
                        // cancelling, the close is refused until it ends.
                        case ETaskStatus.Run:
                            {
                                if (this.mCheckCommand.IsCancel == false)
                                {
                                    if (Pro.ExControls.Windows.MessageDialog.Show(LanguagePack.BatchNew_Message_2,
                                                                                    LanguagePack.SLID_MessageTip,
                                                                                    MessageBoxButton.YesNo) ==
                                                                                    MessageBoxResult.Yes)
                                    {
                                        // The status is read again because the task may have
                                        // completed while the dialog was open; then it is closed
                                        // as finished, not cancelled.
                                        if (mTaskStatus == ETaskStatus.End)
                                        {
                                            this.mCheckCommand.Complate(true, null);
                                        }
                                        else
                                        {
                                            this.mCheckCommand.Cancel();
                                        }
                                    }
                                    else
                                    {
                                        // The user chose No, so the window stays open and the
                                        // check keeps running.
                                        e.Cancel = true;
                                    }
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                            }
                            break;
                        // A finished check is closed with a true result.
                        case ETaskStatus.End:
                            {
                                this.mCheckCommand.Complate(true, null);
                            }
                            break;
                    }
                }
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
            }
        }

        /// <summary>
        /// Starts a new check for the given selection; calling it again replaces the previous
        /// command and its handlers.
        /// </summary>
        internal void Check(BatchEditSelectInfo aInfo)
        {
            if (Pro.ExControls.Windows.LicenseControl.GetInstance().ControlManger.isVaild())
            {

                try
                {
                    this.mSelectInfo = aInfo;

                    // Clears counts, rows and progress from any earlier run before the new task
                    // starts reporting.
                    this.ClearData();
                    this.SetCheckStart();
                    this.mTaskStatus = ETaskStatus.Run;

                    //检查
                    if (this.mCheckCommand != null)
                    {
                        // Handlers are removed from the old command so its late events cannot
                        // update this control.
                        this.mCheckCommand.CancelEvent -= mCheckCommand_CancelEvent;
                        this.mCheckCommand.CompleteEvent -= mCheckCommand_CompleteEvent;
                        this.mCheckCommand.ReportValueEvent -= mCheckCommand_ReportValueEvent;
                    }
                    // Work_Check is the task body; the trailing true and the task type are passed
                    // to TaskCommand unchanged.
                    this.mCheckCommand = new TaskCommand(this.mKey, "BatchEditCheck", Work_Check, ETaskType.DataBatchCheck, true);
                    this.mCheckCommand.CancelEvent += mCheckCommand_CancelEvent;
                    this.mCheckCommand.CompleteEvent += mCheckCommand_CompleteEvent;
                    this.mCheckCommand.ReportValueEvent += mCheckCommand_ReportValueEvent;
                    // The command's events fire on whichever thread raises them, so every handler
                    // below marshals its UI work.
                    this.mCheckCommand.AsynExcute();
                }
                catch (System.Exception e1)
                {
                    LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
                }


            }
        }
        /// <summary>
        /// Picks the checker from the selection's batch type, runs it and reports its Result
        /// through the command.
        /// </summary>
        void Work_Check(TaskCommand aCommand, params object[] aParams)
        {
            if (Pro.ExControls.Windows.LicenseControl.GetInstance().ControlManger.isVaild() == false) return;
            try
            {
                // Only the two listed selection types set mCheckResult; any other leaves it null
                // and the completion call below fails into the catch.
                this.mCheckResult = null;
                // All runs BatchCheckSelect and Copy runs BatchCheckContain; both get the command
                // so they can send progress reports.
                switch (this.mSelectInfo.BatchType)
                {
                    case EBatchEditSelectType.All:
                        {
                            BatchCheckSelect aWorkCore = new BatchCheckSelect(aCommand, this.mSameString, this.mSelectInfo);
                            this.mCheckResult = aWorkCore.Check();
                        }
                        break;
                    case EBatchEditSelectType.Copy:
                        {
                            BatchCheckContain aWorkCore = new BatchCheckContain(aCommand, this.mSameString, this.mSelectInfo);
                            this.mCheckResult = aWorkCore.Check();
                        }
                        break;
                }

                //检查完再统一填充
                aCommand.Complate(this.mCheckResult.Result, null, "", 200);

            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
                // Marks the command as cancelled before completing it with false, so pending timer
                // and report callbacks stop.
                aCommand.IsCancel = true;
                aCommand.Complate(false, null);
            }
        }

        /// <summary>
        /// Resets status, progress and counts and empties the grid; the collection clears run on
        /// the UI thread through InvokeHelper.
        /// </summary>
        public void ClearData()
        {
            try
            {
                this.mTaskStatus = ETaskStatus.None;

                this.mCompleteProgress = 0;
                this.mTotalProgress = 0;
                // With both progress values at zero this shows 0% on the bar and label.
                this.SetReportProgress();

                this.mCountPool.Clear();

                // Dropping the reference lets the next report create a new timer and makes a
                // pending ReportDataInTypeDelay stop re-arming, because it finds the field null.
                this.progressTimer = null;
                InvokeHelper.Invoke(this, () =>
                {
                    this.mCountDataView.Clear();
                    this.mCountDataViewPool.Clear();
                }, DispatcherPriority.Normal);
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// Fills the bar to 100, shows the finished message and enables all three buttons,
        /// including Next.
        /// </summary>
        public void SetCheckComplate()
        {
            try
            {
                // Dispatcher.Invoke runs SetValue on the bar's UI thread at Background priority.
                this.pbBar.Dispatcher.Invoke(
                                    (Action<DependencyProperty, Object>)this.pbBar.SetValue,
                                    DispatcherPriority.Background,
                                    RangeBase.ValueProperty, 100.00);

                this.SetLableMessage(LanguagePack.BatchNew_Message_5);

                InvokeHelper.Invoke(this, () =>
                {
                    Button_Check_Next.IsEnabled = true;
                    Button_Check_Previous.IsEnabled = true;
                    Button_Check_Cancel.IsEnabled = true;
                }, DispatcherPriority.Normal);
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        /// <summary>
        /// Empties the bar and disables Next until the check completes; Previous and Cancel stay
        /// enabled.
        /// </summary>
        public void SetCheckStart()
        {
            try
            {
                this.pbBar.Dispatcher.Invoke(
                                    (Action<DependencyProperty, Object>)this.pbBar.SetValue,
                                    DispatcherPriority.Background,
                                    RangeBase.ValueProperty, 0.00);

                this.SetLableProgress(0);

                InvokeHelper.Invoke(this, () =>
                {
                    Button_Check_Next.IsEnabled = false;
                    Button_Check_Previous.IsEnabled = true;
                    Button_Check_Cancel.IsEnabled = true;
                }, DispatcherPriority.Normal);

            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        /// <summary>
        /// The same text block shows either a percentage at font size 25 or a message at 17; the
        /// size is set only when it differs.
        /// </summary>
        public void SetLableProgress(int aValue)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this.textBlock_progress, () =>
                {
                    if (this.textBlock_progress.FontSize != 25)
                    {
                        this.textBlock_progress.FontSize = 25;
                    }
                    this.textBlock_progress.Text = aValue.ToString() + @"%";
                }, DispatcherPriority.Normal);
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        /// <summary>
        /// Message form of the progress text block, using the smaller font size 17.
        /// </summary>
        public void SetLableMessage(string aMessage)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this.textBlock_progress, () =>
                {
                    if (this.textBlock_progress.FontSize != 17)
                    {
                        this.textBlock_progress.FontSize = 17;
                    }
                    this.textBlock_progress.Text = aMessage;
                }, DispatcherPriority.Normal);
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        /// <summary>
        /// Copies counts from mCountPool into the grid, adding a row for a new data type and
        /// updating the count of an existing one.
        /// </summary>
        public void SetReportData()
        {
            try
            {
                InvokeHelper.Invoke(this.textBlock_progress, () =>
                {
                    // Runs on the UI thread at Background priority; the lock guards against
                    // SetButtonVisible iterating the same collections.
                    lock (this.mCountDataViewPool)
                    {
                        foreach (var item in this.mCountPool.Keys)
                        {
                            // Counts are read without the mCountPool lock, so a value may lag by a
                            // report and is refreshed on the next pass.
                            var aCount = this.mCountPool[item];
                            if (!this.mCountDataViewPool.ContainsKey(item))
                            {
                                var aView = new BatchEditCheckView();
                                aView.DataType = item;
                                aView.DataTypeName = item.GetAttachBinderData();
                                aView.Count = aCount;

                                this.mCountDataViewPool[item] = aView;

                                // Finds the first row with DataType greater than or equal to the
                                // new one; with rows of types 1 and 3, a new type 2 stops at index
                                // 1 and lands between them.
                                int aIndex = 0;
                                foreach (var item2 in this.mCountDataView)
                                {
                                    if (item2.DataType >= aView.DataType)
                                    {
                                        break;
                                    }
                                    aIndex++;
                                }

                                this.mCountDataView.Insert(aIndex, aView);
                            }
                            else
                            {
                                // Only the count changes, so the row keeps its place and its
                                // details button state.
                                this.mCountDataViewPool[item].Count = aCount;
                            }
                        }
                    }
                }, DispatcherPriority.Background);
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        /// <summary>
        /// Shows the details button on each row that has at least one item; rows with a zero count
        /// keep their default visibility.
        /// </summary>
        public void SetButtonVisible()
        {
            try
            {
                InvokeHelper.Invoke(this.textBlock_progress, () =>
                {
                    lock (this.mCountDataViewPool)
                    {
                        foreach (var item in this.mCountDataView)
                        {
                            if (item.Count > 0)
                            {
                                item.ButtonVisibility = Visibility.Visible;
                                // The pool holds the same object as the row, so this sets the same
                                // property a second time.
                                this.mCountDataViewPool[item.DataType].ButtonVisibility = Visibility.Visible;
                            }
                        }
                    }
                }, DispatcherPriority.Background);

            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
            }
        }

        /// <summary>
        /// Computes the percentage from the reported values and writes it to both the progress bar
        /// and the label.
        /// </summary>
        public void SetReportProgress()
        {
            if (Pro.ExControls.Windows.LicenseControl.GetInstance().ControlManger.isVaild() == false) return;

            try
            {
                int aProgress = 0;
                // A zero total or zero completed value gives 0%, which also avoids dividing by
                // zero.
                if (this.mTotalProgress == 0 || this.mCompleteProgress == 0)
                {
                    aProgress = 0;
                }
                else
                {
                    // Truncates toward zero: 37 completed out of 120 gives 30.83, shown as 30.
                    aProgress = (int)((this.mCompleteProgress / this.mTotalProgress) * 100);
                }
                this.pbBar.Dispatcher.Invoke(
                                        (Action<DependencyProperty, Object>)this.pbBar.SetValue,
                                        DispatcherPriority.Background,
                                        RangeBase.ValueProperty, aProgress + 0.00);


                this.SetLableProgress(aProgress);
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(LanguagePack.SLID_AppError, e1);
            }
        }

        /// <summary>
        /// Timer callback that refreshes progress and rows once, then re-arms itself in finally for
        /// another progressDelay while the command is neither cancelled nor complete.
        /// </summary>
        void ReportDataInTypeDelay(object aData)
        {
            try
            {
                if (mCheckCommand.IsCancel || mCheckCommand.IsComplate)
                { return; }

                // After ClearData the status is None, so no stale data is pushed into the emptied
                // grid.
                if (this.mTaskStatus == ETaskStatus.None)
                {
                    return;
                }

                this.SetReportProgress();
                this.SetReportData();

                return;
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
                return;
            }
            finally
            {
                // The field is copied first because ClearData can set it to null at any time; the
                // timer is one-shot, so each firing must set the next due time.
                var aTimer = progressTimer;
                if (aTimer != null && mCheckCommand.IsCancel == false && mCheckCommand.IsComplate == false)
                {
                    aTimer.Change(this.progressDelay, Timeout.Infinite);
                }

            }
        }


        /// <summary>
        /// Shows the cancelled message; the grid keeps whatever rows were already shown.
        /// </summary>
        void mCheckCommand_CancelEvent(TaskCommand aCommand)
        {
            this.SetLableMessage(LanguagePack.BatchNew_Message_3);
        }
        /// <summary>
        /// Final UI update, run once per check: the Run test skips completions arriving after the
        /// user left the step.
        /// </summary>
        void mCheckCommand_CompleteEvent(TaskCommand aCommand, bool? result, string message, object tag)
        {
            try
            {
                if (this.mTaskStatus == ETaskStatus.Run)
                {
                    // Handlers are removed so no late report can overwrite the finished state.
                    this.mCheckCommand.CancelEvent -= mCheckCommand_CancelEvent;
                    this.mCheckCommand.CompleteEvent -= mCheckCommand_CompleteEvent;
                    this.mCheckCommand.ReportValueEvent -= mCheckCommand_ReportValueEvent;

                    if (this.mCheckResult != null)
                    {
                        // Sets completed equal to total so the last refresh shows 100% even if the
                        // final report was below it.
                        this.mCompleteProgress = this.mTotalProgress;
                        this.SetReportProgress();
                        this.SetReportData();
                        this.SetButtonVisible();
                        this.SetCheckComplate();
                    }
                    else
                    {
                        this.SetLableMessage(LanguagePack.BatchNew_Message_3);
                    }
                    // End lets Previous and window closing treat the check as finished.
                    this.mTaskStatus = ETaskStatus.End;
                }
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        /// <summary>
        /// Receives progress values and, optionally, a list of data types, one entry per item found
        /// since the last report.
        /// </summary>
        void mCheckCommand_ReportValueEvent(TaskCommand aCommand, double aReportValue, double aTotalValue, object aData)
        {

            if (Pro.ExControls.Windows.LicenseControl.GetInstance().ControlManger.isVaild() == false) return;

            try
            {
                // Reports arriving after cancel or completion are ignored so they cannot change
                // the final display.
                if (aCommand.IsCancel || aCommand.IsComplate)
                { return; }
                if (this.mTaskStatus == ETaskStatus.Run)
                {
                    this.mCompleteProgress = aReportValue;
                    this.mTotalProgress = aTotalValue;
                    List<EBatchDataType> aCount = (aData as List<EBatchDataType>);
                    if (aCount != null)
                    {
                        // Read, add and write is not atomic even on a ConcurrentDictionary, so the
                        // lock keeps parallel reports from losing counts; a list of X, X, Y adds 2
                        // to X and 1 to Y.
                        lock (this.mCountPool)
                        {
                            foreach (var item in aCount)
                            {
                                int aItemValue = 0;
                                this.mCountPool.TryGetValue(item, out aItemValue);

                                aItemValue++;

                                this.mCountPool[item] = aItemValue;
                            }
                        }
                    }


                    // With no delay, each report refreshes the UI at once; otherwise only the
                    // timer refreshes it.
                    if (this.progressDelay == 0)
                    {
                        this.SetReportProgress();
                        this.SetReportData();
                    }
                    else
                    {
                        // Double-checked locking so that reports arriving at the same time create
                        // only one timer.
                        if (this.progressTimer == null)
                        {
                            lock (this)
                            {
                                if (this.progressTimer == null)
                                {
                                    // Created disarmed and then started with due time 0, so the
                                    // first refresh runs at once and later ones follow every
                                    // progressDelay.
                                    this.progressTimer = new System.Threading.Timer(ReportDataInTypeDelay, null, Timeout.Infinite, Timeout.Infinite);
                                    this.progressTimer.Change(0, Timeout.Infinite);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
    }
}
