/*
 * Runs a two-step import dialog: a selection panel collects an ImportSelectResult, then a work
 * panel shows progress while a TaskCommand runs the import in the background. When the selection
 * is confirmed, the status is set to Run and the command is started. Its Work delegate picks an
 * importer by import type and platform, stores the ImportResult and sets the status to End.
 * Progress and per-data-type counts arrive through the command's report events and are tallied in
 * a shared dictionary. They are pushed to the work panel either at once or by a self-rearming
 * timer. Every close of the window goes through one handler, which completes the command, cancels
 * it or refuses the close depending on mTaskStatus.
 */
using Pro.ExControls.Windows;
using System;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;
using Editor.Domain.CommEnum;
using System.Collections.Generic;
using Editor.Application.Manager;
using System.Collections.Concurrent;
using Pro.Common;
using Editor.BLL.ImportExport.Import;
using Editor.Domain.Config;


using wc=System.Windows.Controls;
using System.Runtime.CompilerServices;using System.Threading;using System.Windows;using System.Diagnostics;

namespace Editor.Application.ImportExport.Import
{
    public partial class ImportWindow : PopupWindow
    {
        /// <summary>
        /// Database key this import targets; it is passed to the command, the error windows and the
        /// view refresh after a successful import.
        /// </summary>
        DBKey mKey;
        /// <summary>
        /// Created once in Initialize with Work as its body; every task event handled below comes
        /// from it.
        /// </summary>
        TaskCommand mCommand;
        /// <summary>
        /// Moves from None to Run when the selection is confirmed, and to End when Work finishes or
        /// fails; Window_Closing branches on it.
        /// </summary>
        public ETaskStatus mTaskStatus;
        /// <summary>
        /// Starts with Result true; Work replaces it with the importer's result, and the stored
        /// value is what Complate receives when the window closes.
        /// </summary>
        public ImportResult mTaskResult = new ImportResult() { Result = true };


        /// <summary>
        /// InitializeComponent must run before Initialize, because Initialize hooks events on the
        /// named controls MyImportWork and MyImportSelect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportWindow(Editor.Domain.Common.DBKey aKey)
        {
            mKey = aKey;
            this.InitializeComponent();
            this.Initialize();
        }

        /// <summary>
        /// Milliseconds between timer-driven UI refreshes; 0 means the panel is refreshed on every
        /// progress report instead.
        /// </summary>
        int progressBarReportDelay = EditorConfig.ProgressBarReportDelay;
        /// <summary>
        /// Created on the first progress report when the delay is nonzero; it fires once per Change
        /// call and OnTimer re-arms it.
        /// </summary>
        Timer mTimer;

        /// <summary>
        /// Latest reported position and total, written by the report handler and read by
        /// SetProgress; the current* pair records what was last pushed.
        /// </summary>
        double mProgressValue;double currentProgressValue = -1;double mProgressCount;double currentProgressCount = -1;

        /// <summary>
        /// Per-data-type success and fail counts plus error rows; filled by Task_ReportValueEvent
        /// and read by SetDic2 and both error windows.
        /// </summary>
        ConcurrentDictionary<EDataType, ImportDataTypeResultModel> dirList = new ConcurrentDictionary<EDataType, ImportDataTypeResultModel>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            try
            {
                this.Closing += Window_Closing;
                this.MyImportWork.Visibility = Visibility.Hidden;
                this.MyImportWork.button_Change.Click += Button_Change_Click;
                this.MyImportWork.button_CsvFailMessage.Click += BtnCsvFailMessage_Click;
                this.MyImportWork.button_Complate.Click += Button_Complate_Click;
                this.MyImportWork.button_Cancel.Click += Button_Cancel_Click;
                this.MyImportWork.ErrorMessageFun = MyImportWork_ErrorMessageFun;
                this.MyImportSelect.Visibility = Visibility.Visible;
                this.MyImportSelect.SetOwnerWindow(this);
                this.MyImportSelect.ReturnFun = MyImportSelect_ReturnFun;
                mCommand = CommandManager.CreateCommand(this.mKey, "", Work, Editor.Domain.CommEnum.ETaskType.Import, false);
                mCommand.CancelEvent += Task_CancelEvent;
                mCommand.CompleteEvent += Task_CompleteEvent;
                mCommand.HiddenEvent += Task_HiddenEvent;
                mCommand.ShowEvent += Task_ShowEvent;
                mCommand.ReportValueEvent += Task_ReportValueEvent;
                mCommand.ReportMessageEvent += Task_ReportMessageEvent;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                switch (this.mTaskStatus)
                {
                    // None means the import never started, so closing completes the command as
                    // failed.
                    case ETaskStatus.None: this.mCommand.Complate(false); break;
                    case ETaskStatus.Run:
                        // If a cancel is already underway the close is refused; Work closes the
                        // window itself once the importer returns.
                        if (!this.mCommand.IsCancel)
                        {
                            // Asks whether to stop the import now.
                            if (MessageDialog.Show("提示", "否立即停止导入操作？", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                            {
                                // The status is checked again because Work may set End on its
                                // worker thread while the modal question is open; in that case the
                                // close goes ahead with the stored result.
                                if (mTaskStatus == ETaskStatus.End)
                                {
                                    if (!this.mCommand.IsComplate)
                                    {
                                        this.mCommand.Complate(this.mTaskResult.Result);
                                    }
                                }
                                else
                                {
                                    // The close is held off while the cancel takes effect, and
                                    // both buttons are disabled so neither finishing nor moving to
                                    // the background can start meanwhile.
                                    e.Cancel = true;
                                    this.mCommand.Cancel();
                                    this.MyImportWork.button_Complate.IsEnabled = false;
                                    this.MyImportWork.button_Change.IsEnabled = false;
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
                    // The IsComplate check keeps the command from being completed twice, for
                    // example after Work already called Complate.
                    case ETaskStatus.End: if (!this.mCommand.IsComplate) { this.mCommand.Complate(this.mTaskResult.Result); } break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Cancel and Done both only close the window; Window_Closing decides the outcome
                // from the status.
                InvokeHelper.InvokeOnCheck(this, Cancel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Complate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, Done);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnCsvFailMessage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Merges the error rows of every data type into one list for a single window; if
                // no data type has reported yet, nothing opens.
                if (this.dirList.Count > 0)
                {
                    List<ImportErrorModel> vs = new List<ImportErrorModel>();
                    foreach (ImportDataTypeResultModel item in this.dirList.Values)
                    {
                        if (item.Errors != null && item.Errors.Count > 0)
                        {
                            vs.AddRange(item.Errors);
                        }
                    }

                    ImportErrorWindow window = new ImportErrorWindow(this.mKey, "", vs);
                    window.Owner = this;
                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    window.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Change_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Records the click with the tracking service before the permission check runs.
                Privonex.Tracking.TrackingManager.Click((Privonex.Tracking.model.EModuleCode)201, 150L, "", Privonex.Tracking.EDepth.First, "");
                // Moving the import to the background needs the background-task permission; if it
                // is refused, the window stays as it is.
                if (!Editor.Application.Manager.CheckManager.Permission_BackgroundTask(null, true))
                {
                    return;
                }

                long windowID;
                // The import moves to the background only when an account window is shown. This
                // window is hidden rather than closed, so Window_Closing does not run. The command
                // joins the background tasks, and any command tied to that account window's key is
                // taken back from them.
                if (MainManager.ToShowAccountWindow(out windowID))
                {
                    this.ToShow();

                    MainManager.AddBackTask(this.mCommand);

                    TaskCommand command = CommandManager.GetCommand(new DBKey()
                    {
                        Key = windowID.ToString(),
                        DBType = EDBType.AccountDB,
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToShow()
        {
            try
            {
                // Hides the window on its UI thread; the command keeps running.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.Hide();
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimer(object state)
        {
            try
            {
                // Each tick pushes the latest stored values, so reports that arrive between ticks
                // are coalesced.
                SetProgress();
                SetDic2();
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return;
            }
            finally
            {
                // Re-arming in finally, after the work is done, means ticks never overlap; the
                // chain stops once the command is cancelled or completed.
                if (!this.mCommand.IsCancel && !this.mCommand.IsComplate)
                {
                    this.mTimer.Change(progressBarReportDelay, Timeout.Infinite);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProgress()
        {
            try
            {
                // Only the latest pair is shown: reports of 40/100 and then 55/100 within one
                // delay display as 55 of 100.
                this.MyImportWork.SetProgressValue(mProgressValue, mProgressCount);
                currentProgressValue = mProgressValue;
                currentProgressCount = mProgressCount;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDic2()
        {
            try
            {
                // Enumerating a ConcurrentDictionary while reports add entries does not throw; the
                // counts shown are whatever has been tallied at that moment.
                foreach (var item in this.dirList.Values)
                {
                    if (item != null)
                    {
                        this.MyImportWork.SetProgressData(item.DataType, item.SuccessCount, item.FailCount);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Work(TaskCommand comm, params object[] ps)
        {
            try
            {
                // Work expects the ImportSelectResult passed to AsynExcute as its first argument.
                ImportSelectResult info = ps[0] as ImportSelectResult;
                // File imports use the Csv importers and Account imports use the Account
                // importers, each given the command and the selection; combinations not listed
                // leave mTaskResult unchanged.
                switch (info.ImportType)
                {
                    case EImportType.File:
                        switch (info.PlatformType)
                        {
                            case EPlatformType.QH360:
                                CsvImportQH360 bllqh360 = new CsvImportQH360(comm, info);
                                this.mTaskResult = bllqh360.Import();
                                break;
                            case EPlatformType.Baidu:
                                CsvImportBaidu blldb = new CsvImportBaidu(comm, info);
                                this.mTaskResult = blldb.Import();
                                break;
                            case EPlatformType.Shenma:
                                CsvImportShenma bllsm = new CsvImportShenma(comm, info);
                                this.mTaskResult = bllsm.Import();
                                break;
                            case EPlatformType.Sogou:
                                CsvImportSogou bllsg = new CsvImportSogou(comm, info);
                                this.mTaskResult = bllsg.Import();
                                break;
                        };
                        break;
                    case EImportType.Account:
                        switch (info.PlatformType)
                        {
                            case EPlatformType.QH360:
                                AccountImportQH360 a360 = new AccountImportQH360(comm, info);
                                this.mTaskResult = a360.Import();
                                break;
                            case EPlatformType.Baidu:
                                AccountImportBaidu adb = new AccountImportBaidu(comm, info);
                                this.mTaskResult = adb.Import();
                                break;
                            case EPlatformType.Shenma:
                                AccountImportShenma asm = new AccountImportShenma(comm, info);
                                this.mTaskResult = asm.Import();
                                break;
                            case EPlatformType.Sogou:
                                AccountImportSogou asg = new AccountImportSogou(comm, info);
                                this.mTaskResult = asg.Import();
                                break;
                        }; break;
                }

                // With timer refresh the last tick may lag behind or be stopped, so the bar is set
                // to its total and the final counts are pushed once; a last report of 98/100 ends
                // as 100/100.
                if (progressBarReportDelay != 0)
                {
                    this.mProgressValue = this.mProgressCount;
                    SetProgress();
                    SetDic2();
                }

                // On success the center and tree views for mKey are refreshed; on failure a
                // non-empty message is shown on the UI thread.
                if (this.mTaskResult.Result)
                {
                   Editor.Application.Manager.MainManager.ToDisplayCenter(this.mKey);
                   Editor.Application.Manager.MainManager.ToDisplayTree(this.mKey);
                }
                else if (!string.IsNullOrEmpty(this.mTaskResult.Message))
                {
                    InvokeHelper.InvokeOnCheck(this, () =>
                    {
                        MessageDialog.Show(this.mTaskResult.Message);
                    });
                }

                // End is set before the final UI step, so any later close takes the End branch of
                // Window_Closing.
                this.mTaskStatus = ETaskStatus.End;
                this.MyImportWork.SetComplate();
                // Runs on the UI thread. After a cancel, Work closes the window, since
                // Window_Closing held it open. Otherwise it completes the command with the import
                // result here.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    if (this.mCommand.IsCancel)
                    {
                        this.Close();
                    }
                    else
                    {
                        comm.Complate(this.mTaskResult.Result, null);
                    }
                });
            }
            catch (Exception ex)
            {
                // Any exception, including a null or non-ImportSelectResult first argument, marks
                // the command cancelled and ended and completes it as failed; the window is not
                // closed here.
                LogHelper.Log.Print.Error(ex);
                comm.IsCancel = true;
                this.mTaskStatus = ETaskStatus.End;
                comm.Complate(false, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_CancelEvent(TaskCommand comm)
        {
            // Clears the status text on the work panel when the command is cancelled.
            this.MyImportWork.SetContentLable("");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_CompleteEvent(TaskCommand comm, bool? result, string value, object arg1)
        {
            try
            {
                // After completion the progress, message and cancel handlers detach from the
                // command; HiddenEvent and ShowEvent stay attached.
                this.mCommand.CancelEvent -= Task_CancelEvent;
                this.mCommand.CompleteEvent -= Task_CompleteEvent;
                this.mCommand.ReportValueEvent -= Task_ReportValueEvent;
                this.mCommand.ReportMessageEvent -= Task_ReportMessageEvent;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_HiddenEvent(TaskCommand comm)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.Hide();
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_ReportValueEvent(TaskCommand comm, double mProgressValue, double mProgressCount, object arg2)
        {
            try
            {
                // Reports after a cancel are dropped, so the bar and counts freeze where they were
                // when cancelled.
                if (comm.IsCancel) { return; }
                if (arg2 != null)
                {
                    var vs = this.dirList;
                    // The lock makes creating an entry and updating its counters one step with
                    // respect to other reports; the dictionary by itself only guards each single
                    // call.
                    lock (vs)
                    {
                        ImportReportModel p = arg2 as ImportReportModel;
                        if (!this.dirList.ContainsKey(p.DataType))
                        {
                            this.dirList[p.DataType] = new ImportDataTypeResultModel();
                            this.dirList[p.DataType].DataType = p.DataType;
                        }

                        // Example: three reports for one data type, one of them with isError set,
                        // give SuccessCount 2, FailCount 1 and one error row.
                        if (!p.isError)
                        {
                            this.dirList[p.DataType].SuccessCount++;
                        }
                        else
                        {
                            this.dirList[p.DataType].FailCount++;
                            this.dirList[p.DataType].Errors.Add(p.ErrorData);
                        }
                    }
                }
                   
                // The parameters shadow the fields of the same name; each report overwrites the
                // stored pair.
                this.mProgressValue = mProgressValue;
                this.mProgressCount = mProgressCount;
                   
                // With a delay of 0 the panel is refreshed synchronously on the reporting thread.
                if (progressBarReportDelay == 0)
                {
                    SetProgress();
                    SetDic2();
                }
                else if (this.mTimer == null)
                {
                    // The null check is repeated inside the lock so concurrent first reports
                    // create only one timer; due time 0 makes the first tick fire at once.
                    lock (this)
                    {
                        if (this.mTimer == null)
                        {
                            this.mTimer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
                            this.mTimer.Change(0, Timeout.Infinite);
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
        private void Task_ReportMessageEvent(TaskCommand comm, object value)
        {
            try
            {
                // Status messages after a cancel are ignored; a null message leaves the label
                // unchanged.
                if (comm.IsCancel) { return; }
                if (value != null)
                {
                    this.MyImportWork.SetContentLable(value.ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Task_ShowEvent(TaskCommand comm)
        {
            // The modal ShowDialog is started from a thread-pool work item rather than from the
            // thread that raises ShowEvent.
            System.Threading.ThreadPool.QueueUserWorkItem(delegate (object arg2) { try { InvokeHelper.InvokeOnCheck(this, () => { this.ShowDialog(); }); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); } });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MyImportSelect_ReturnFun(bool isOk, ImportSelectResult info)
        {
            try
            {
                if (isOk)
                {
                    // Marks both step labels checked, sets the step bar to 2 and swaps the
                    // selection panel for the work panel.
                    this.Label_N1.IsChecked = true;
                    this.Label_N2.IsChecked = true;
                    this.aProgressBar.Value = 2;
                    this.MyImportWork.Visibility = Visibility.Visible;
                    this.MyImportSelect.Visibility = Visibility.Hidden;
                    // Run is set before the command starts, so a close during the import goes
                    // through the confirmation path.
                    this.mTaskStatus = Editor.Domain.CommEnum.ETaskStatus.Run;
                    this.mCommand.AsynExcute(info);
                }
                else
                {
                    // A cancelled selection closes with status None, which completes the command
                    // as failed.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MyImportWork_ErrorMessageFun(ImportViewModel value)
        {
            try
            {
                // Opens the error window for one data type, using the description from
                // GetAttachBinderData; nothing opens if that type has had no reports.
                if (this.dirList.ContainsKey(value.DataType))
                {
                    string desc = value.DataType.GetAttachBinderData() + "";
                    // The window receives the live Errors list of that data type.
                    ImportErrorWindow window = new ImportErrorWindow(this.mKey, desc, this.dirList[value.DataType].Errors);
                    window.Owner = this;
                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    window.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Closing triggers Window_Closing, which applies the status rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Cancel()
        {
            this.Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Done()
        {
            this.Close();
        }
    }
}
