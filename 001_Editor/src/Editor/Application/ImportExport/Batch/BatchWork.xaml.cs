/*
 * Runs a batch value change as a background task and shows its progress in a window, with a bar
 * and percentage label plus a grid row for each batch data type. InitControl must run first: it
 * stores the parent key, data type and owner window, and wires the buttons and the window's
 * Closing event. InitLabel then builds the rows from the check result, creates the TaskCommand,
 * subscribes its events and starts it. Progress events write shared fields and per-type counters,
 * which are pushed to the UI either at once or by a self-rescheduling one-shot timer. The
 * completion event moves the status to End, and the Closing handler uses that status to complete,
 * cancel or keep the task.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Editor.Domain.Common;
using Editor.Domain.Common.Batch;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Application.Manager;
using Editor.BLL.Factory;
using Editor.BLL.ImportExport.Batch;
using Pro.Common;
using Pro.ExControls.Windows;
using Timer = System.Threading.Timer;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using UserControl = System.Windows.Controls.UserControl;

namespace Editor.Application.ImportExport.Batch
{
    /// <summary>
    /// BatchWork.xaml 的交互逻辑
    /// </summary>
    public partial class BatchWork : UserControl
    {
        /// <summary>
        /// Check result set by InitLabel and read by WorkTask. Each DicCheckItem key becomes a grid
        /// row, and the Count of its value becomes that row's total.
        /// </summary>
        BatchEditCheckResult _WorkResult;
        /// <summary>
        /// Created only in InitLabel, so every handler that touches it depends on InitLabel having
        /// run.
        /// </summary>
        TaskCommand m_WorkTask;

        EDataType m_DataType;
        /// <summary>
        /// Becomes the task key, and its Key is compared with the current user's account id after
        /// the work succeeds.
        /// </summary>
        DBKey m_ParentKey;

        BatchWindow m_OwnerWindow;
        /// <summary>
        /// Stays None until InitLabel sets Run, and the completion event sets End. It is read from
        /// both the UI and the reporting threads.
        /// </summary>
        public ETaskStatus mTaskStatus;

        #region 对应进度条的值
        /// <summary>
        /// Last current and maximum values from the task. The report event writes them and
        /// ToReportValue turns them into a percentage.
        /// </summary>
        private double m_TaskValue = 0;
        private double m_TaskMaxValue = 0;

        //进度调用延迟
        private int m_ReportDelaySec = 0;
        //定时器
        private Timer m_ReportTimer;
        #endregion

        /// <summary>
        /// Items processed per data type, raised by one for each tagged progress event. Reads and
        /// writes are done under a lock on this dictionary.
        /// </summary>
        ConcurrentDictionary<EBatchDataType, int> m_Report_Work = new ConcurrentDictionary<EBatchDataType, int>(); //相应数据进度

        /// <summary>
        /// Bound to MyDataGrid and kept in ascending DataType order by InitLabel's insert loop.
        /// </summary>
        ObservableCollection<BatchEditWorkView> m_LWorks = new ObservableCollection<BatchEditWorkView>(); //界面显示列表

        #region 定义方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public BatchWork()
        {
            InitializeComponent();
            m_ReportDelaySec = EditorConfig.ProgressBarReportDelay;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        public void InitControl(DBKey aKey, EDataType aDataType, BatchWindow aOwnerWindow)
        {
            try
            {
                // The key, type and window must be set before InitLabel, which builds the task
                // from m_ParentKey and relies on m_OwnerWindow.
                m_ParentKey = aKey;
                m_DataType = aDataType;
                m_OwnerWindow = aOwnerWindow;
                // Hooking Closing lets this control choose between completing and cancelling the
                // task, or veto the close.
                m_OwnerWindow.Closing += m_OwnerWindow_Closing;

                // Handlers are added in code, so each extra call to InitControl adds another
                // subscription.
                button_Work_Change.Click += button_Work_Change_Click;
                button_Work_Complate.Click += button_Work_Complate_Click;
                button_Work_Cancel.Click += button_Work_Cancel_Click;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("BatchWork.InitControl", ex);
            }
        }


        private void button_Work_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only closes the window. Whether the task is cancelled is decided in
                // m_OwnerWindow_Closing.
                m_OwnerWindow.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("BatchWork.button_Work_Cancel_Click", ex);
            }
        }

        private void button_Work_Change_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the background-task permission check fails, nothing is hidden or handed off.
                bool tResult = CheckManager.Permission_BackgroundTask(null, true);

                if (!tResult)
                {
                    return;
                }

                long lAccID = 0;
                // When the account window returns false, the batch window stays open and the task
                // is untouched.
                if (MainManager.ToShowAccountWindow(out lAccID))
                {
                    // The window is hidden, not closed, so Closing does not run and the task keeps
                    // going as a background task.
                    ToHideMain();

                    //添加操作任务
                    MainManager.AddBackTask(m_WorkTask);

                    // The account key is built from the chosen account id with the account database
                    // type, and that account's task is returned to the foreground if one exists.
                    TaskCommand tAccountTask = CommandManager.GetCommand(new DBKey() { Key = lAccID.ToString(), DBType = EDBType.AccountDB });
                    if (tAccountTask != null)
                    {
                        MainManager.ReturenBackTask(tAccountTask);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("BatchWork.button_Work_Change_Click", ex);
            }
        }

        private void button_Work_Complate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With the status at End, the Closing handler reports the task as completed
                // successfully.
                m_OwnerWindow.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("BatchWork.button_Work_Complate_Click", ex);
            }
        }

        private void m_OwnerWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Only the Work step has a task to settle; at any other step the window closes
                // without touching m_WorkTask.
                if (m_OwnerWindow.m_ECurrentBatchStep == EBatchStep.Work)
                {
                    switch (mTaskStatus)
                    {
                        case ETaskStatus.None:
                            {
                                // None means the task was never started, so it is closed as a
                                // failure.
                                m_WorkTask.Complate(false);
                            }
                            break;
                        case ETaskStatus.Run:
                            {
                                // If a cancel is already under way, the close is vetoed until the
                                // task finishes cancelling.
                                if (!m_WorkTask.IsCancel)
                                {
                                    bool tResult = MessageDialog.Show("任务正在执行中，关闭任务可能会造成数据丢失或者未知错误，是否要关闭任务？", "关闭任务", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                                    if (tResult)
                                    {
                                        // The task can finish while the dialog is open and the
                                        // completion event can switch the status to End, so it is
                                        // checked again before choosing complete over cancel.
                                        if (mTaskStatus == ETaskStatus.End)
                                        {
                                            m_WorkTask.Complate(true);
                                        }
                                        else
                                        {
                                            m_WorkTask.Cancel();
                                        }
                                    }
                                    else
                                    {
                                        // Choosing No keeps the window open and the task running.
                                        e.Cancel = true;
                                    }
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                            }
                            break;
                        case ETaskStatus.End:
                            {
                                m_WorkTask.Complate(true);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("BatchWork.m_OwnerWindow_Closing", ex);
            }
        }

        /// <summary>
        /// 初始化标签
        /// </summary>
        internal void InitLabel(BatchEditCheckResult aResult)
        {
            try
            {
                // Stores the result, builds one row per data type, then creates and starts the
                // task. Calling it again would add more rows and start another task.
                _WorkResult = aResult;

                #region 添加类型
                if (_WorkResult.DicCheckItem != null && _WorkResult.DicCheckItem.Count > 0)
                {
                    foreach (var tItem in _WorkResult.DicCheckItem)
                    {
                        // The None key never gets a row or a counter.
                        if (tItem.Key != EBatchDataType.None)
                        {
                            BatchEditWorkView tView = new BatchEditWorkView();
                            tView.DataType = tItem.Key;
                            tView.Count = 0;
                            tView.TotalCount = _WorkResult.DicCheckItem[tItem.Key].Count;
                            tView.DataTypeName = tItem.Key.GetAttachBinderData();
                            tView.Progress = string.Format("{0}/{1}", tView.Count, tView.TotalCount);

                            // Finds the first row whose type is not below the new one and inserts
                            // there, keeping the list ascending. For example, with rows of values
                            // 1 and 3 and a new type 2, the loop stops at 3 with index 1, which
                            // gives 1, 2, 3.
                            int tRealIndex = 0;
                            foreach (var tIndex in m_LWorks)
                            {
                                if (tIndex.DataType >= tView.DataType)
                                {
                                    break;
                                }
                                tRealIndex++;
                            }
                            // Seeds a zero counter for every row so the dictionary indexer in
                            // ReportListProgress finds each row's key.
                            m_Report_Work[tItem.Key] = tView.Count;
                            m_LWorks.Insert(tRealIndex, tView);
                        }
                    }
                }

                #endregion
                MyDataGrid.ItemsSource = m_LWorks;

                #region 创建操作任务
                // The status is set to Run before the task starts, because progress and completion
                // handlers ignore events unless the status is Run.
                mTaskStatus = ETaskStatus.Run;

                m_WorkTask = new TaskCommand(m_ParentKey, "批量改值", WorkTask, ETaskType.ImportExport_Batch, true);
                // All events are subscribed before AsynExcute, so early reports and completion are
                // not missed.
                m_WorkTask.CancelEvent += WorkTask_CancelEvent;
                m_WorkTask.CompleteEvent += WorkTask_CompleteEvent;
                m_WorkTask.HiddenEvent += WorkTask_HiddenEvent;
                m_WorkTask.ShowEvent += WorkTask_ShowEvent;
                m_WorkTask.ReportValueEvent += WorkTask_ReportValueEvent;

                //开始批量导入
                m_WorkTask.AsynExcute();
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("BatchWork.InitLabel", ex);
            }
        }

        private void WorkTask(TaskCommand arg1, object[] arg2)
        {
            try
            {
                // The worker gets the task object and the check result, and BatchWork returns
                // whether the whole batch succeeded.
                BatchWorkData tWork = new BatchWorkData(arg1, _WorkResult);

                bool tComplate = tWork.BatchWork();
                if (tComplate)
                {
                    // In Replace mode the view is reloaded only when the edited account is the
                    // current user's. The cache is cleared, the selected tree indexes are kept,
                    // everything is marked for reload and the account is selected again. Otherwise
                    // only the center and tree views for the parent key are refreshed.
                    if (_WorkResult.SelectInfo.Replace)
                    {
                        if (MainManager.CurrentUser != null && MainManager.CurrentUser.AccID.ToString() == m_ParentKey.Key)
                        {
                            CacheManager.ClearCache(m_WorkTask.Key);//清除缓存

                            List<long> tIndex = MainManager.GetTreeSelectAllIndex();
                            MainManager.SetNeedReloadAll();
                            MainManager.ToSelectAccount(m_ParentKey.Key.ToLong(), tIndex);
                        }
                    }
                    else
                    {
                        MainManager.ToDisplayCenter(m_ParentKey);
                        MainManager.ToDisplayTree(m_ParentKey);
                    }
                }
                // The task is closed with the success flag, an empty message and a delay of 200.
                arg1.Complate(tComplate, aWorkMsg: string.Empty, aDelay: 200);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("BatchWork.WorkTask", ex);
                // On an exception the task is still closed as failed, so it does not stay open.
                arg1.Complate(false);
            }

        }


        #region 进度条回调事件
        /// <summary>
        /// 设置进度条标签
        /// </summary>
        /// <param name="aValue"></param>
        public void SetLableProgress(int aValue)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(textBlock_progress, delegate ()
                {
                    // A percentage uses size 25 and a message uses size 17, and the size is only
                    // reassigned when it differs.
                    if (textBlock_progress.FontSize != 25)
                    {
                        textBlock_progress.FontSize = 25;
                    }
                    textBlock_progress.Text = aValue + "%";
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置进度条标签
        /// </summary>
        /// <param name="aMessage"></param>
        public void SetLableMessage(string aMessage)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(textBlock_progress, delegate ()
                {
                    if (textBlock_progress.FontSize != 17)
                    {
                        textBlock_progress.FontSize = 17;
                    }
                    textBlock_progress.Text = aMessage;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        private void ToReportValue()
        {
            try
            {
                int vBarValue = 0;
                // This guard avoids dividing by zero; a current value of zero also gives 0.
                if (m_TaskMaxValue == 0 || m_TaskValue == 0)
                {
                    vBarValue = 0;
                }
                else
                {
                    // For example, 37 of 200 gives 0.185 × 100 = 18.5, and the cast truncates it
                    // to 18.
                    vBarValue = (int)((m_TaskValue / m_TaskMaxValue) * 100);
                }

                // RangeBase.Value is a double, so the int is cast before SetValue.
                // Dispatcher.Invoke waits until the UI thread has applied the value.
                pbBar.Dispatcher.Invoke(new Action<DependencyProperty, object>(pbBar.SetValue), System.Windows.Threading.DispatcherPriority.Background, RangeBase.ValueProperty, (double)(vBarValue + 0));

                SetLableProgress(vBarValue);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示列表进度
        /// </summary>
        private void ReportListProgress()
        {
            try
            {
                // The list refresh is queued at Background priority, below the bar and label
                // updates.
                InvokeHelper.Invoke(textBlock_progress, delegate ()
                {
                    // This lock matches the one in the report handler, so a count is never read in
                    // the middle of its read-increment-write.
                    lock (m_Report_Work)
                    {
                        for (int i = 0; i < m_LWorks.Count; i++)
                        {
                            // The indexer throws if a row's type has no counter. InitLabel seeds
                            // one for every row.
                            var tCount = m_Report_Work[m_LWorks[i].DataType];
                            // For example, 3 done of 10 shows "3/10".
                            m_LWorks[i].Progress = string.Format("{0}/{1}", tCount, m_LWorks[i].TotalCount);
                        }
                    }
                }, System.Windows.Threading.DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 修改按钮是否为可执行
        /// </summary>
        /// <param name="b">确定是否可用</param>
        private void SetButtonEnable(bool b)
        {
            try
            {
                // All three buttons share the same enabled state. Only the completion handler
                // calls this, with true.
                InvokeHelper.InvokeOnCheck(textBlock_progress, delegate ()
                   {
                       button_Work_Change.IsEnabled = b;
                       button_Work_Complate.IsEnabled = b;
                       button_Work_Cancel.IsEnabled = b;
                   }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("修改按钮标签失败", ex);
            }
        }


        /// <summary>
        /// 显示完成按钮，隐藏取消按钮
        /// </summary>
        private void SetEX()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(textBlock_progress, delegate ()
                {
                    // After completion the Complete button replaces Cancel, so closing the window
                    // settles the task as done.
                    button_Work_Complate.Visibility = Visibility.Visible;
                    button_Work_Cancel.Visibility = Visibility.Collapsed;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("修改完成按钮是否可见失败", ex);
            }
        }

        /// <summary>
        /// 定时器触发
        /// </summary>
        /// <param name="state"></param>
        private void TimerCallBack(object state)
        {
            try
            {
                // Once the task is cancelled or complete, the tick does nothing.
                if (m_WorkTask.IsCancel || m_WorkTask.IsComplate)
                {
                    return;
                }

                if (mTaskStatus == ETaskStatus.None)
                {
                    return;
                }

                ToReportValue();

                ReportListProgress();
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return;
            }
            finally
            {
                // Runs after the early returns too, and schedules a single next tick after the
                // delay unless the task is over. Ticks therefore never overlap; with a delay of
                // 500 the next one starts 500 ms after this one ends.
                if (!m_WorkTask.IsCancel && !m_WorkTask.IsComplate)
                {
                    m_ReportTimer.Change(m_ReportDelaySec, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        private void ToShow(object state)
        {
            try
            {
                // ShowDialog is modal. It runs from a thread-pool item, so the code raising
                // ShowEvent returns without waiting for the dialog to close.
                InvokeHelper.InvokeOnCheck(this, delegate ()
                {
                    m_OwnerWindow.ShowDialog();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ToHideMain()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, delegate ()
                {
                    // Hide keeps the window and task alive, unlike Close, which would run the
                    // Closing handler.
                    m_OwnerWindow.Hide();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消时触发
        /// </summary>
        /// <param name="obj"></param>
        private void WorkTask_CancelEvent(TaskCommand obj)
        {
            // Only the label changes here. The bar, buttons and status are left to the completion
            // handler.
            SetLableMessage("正在取消......");
        }

        /// <summary>
        /// 完成时触发
        /// </summary>
        /// <param name="arg1"></param>
        private void WorkTask_CompleteEvent(TaskCommand arg1, bool? result, string message, object aTag)
        {
            try
            {
                // The Run check makes this body run once. Removing the cancel, complete and report
                // handlers stops later events from changing the finished display, while the hide
                // and show handlers stay so the window can still be brought back.
                if (mTaskStatus == ETaskStatus.Run)
                {
                    m_WorkTask.CancelEvent -= WorkTask_CancelEvent;
                    m_WorkTask.CompleteEvent -= WorkTask_CompleteEvent;
                    m_WorkTask.ReportValueEvent -= WorkTask_ReportValueEvent;

                    // Setting the value to the maximum shows 100%, unless the maximum is 0, which
                    // shows 0.
                    m_TaskValue = m_TaskMaxValue;
                    ToReportValue();

                    ReportListProgress();

                    SetButtonEnable(true);

                    SetEX();

                    // End is set last. From then on, closing the window calls Complate(true).
                    mTaskStatus = ETaskStatus.End;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 进度发生改变时触发
        /// </summary>
        /// <param name="arg1">任务对象</param>
        /// <param name="CurrentValue">当前进度</param>
        /// <param name="MaxValue">最大进度</param>
        /// <param name="aTag">附加数据</param>
        private void WorkTask_ReportValueEvent(TaskCommand arg1, double CurrentValue, double MaxValue, object aTag)
        {
            try
            {
                // Reports that arrive after cancel or completion, or while the status is not Run,
                // are dropped.
                if (arg1.IsCancel
                    || arg1.IsComplate)
                {
                    return;
                }
                if (mTaskStatus == ETaskStatus.Run)
                {
                    if (aTag != null)
                    {
                        // A tag of any other type makes this cast throw, which is caught and
                        // logged. Each tagged event counts one item of that type; a type with no
                        // counter starts from 0 and becomes 1.
                        EBatchDataType mData = (EBatchDataType)aTag;
                        lock (m_Report_Work)
                        {
                            int tCout = 0;
                            m_Report_Work.TryGetValue(mData, out tCout);
                            tCout++;
                            m_Report_Work[mData] = tCout;
                        }
                    }

                    // These fields are written without a lock, and the timer reads whatever pair
                    // was stored last.
                    m_TaskValue = CurrentValue;
                    m_TaskMaxValue = MaxValue;

                    // With no delay the bar and list are refreshed on the reporting thread for
                    // every event.
                    if (m_ReportDelaySec == 0)
                    {
                        ToReportValue();

                        ReportListProgress();
                    }
                    else if (m_ReportTimer == null)
                    {
                        // The double check under the lock creates exactly one timer even if
                        // reports arrive at the same time. After that, reports only update the
                        // fields and counters for the timer to pick up.
                        lock (this)
                        {
                            if (m_ReportTimer == null)
                            {
                                // The timer is stored before it is started with due time 0 and period
                                // Infinite, so it fires once right away. Later firings come only from the Change call in
                                // TimerCallBack's finally block.
                                m_ReportTimer = new Timer(TimerCallBack, null, Timeout.Infinite, Timeout.Infinite);
                                m_ReportTimer.Change(0, Timeout.Infinite);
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

        /// <summary>
        /// 主线程被释放时触发
        /// </summary>
        /// <param name="arg1"></param>
        private void WorkTask_HiddenEvent(TaskCommand arg1)
        {
            try
            {
                ToHideMain();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 主线程激活时触发
        /// </summary>
        /// <param name="arg1"></param>
        private void WorkTask_ShowEvent(TaskCommand arg1)
        {
            // QueueUserWorkItem returns immediately, so the thread raising ShowEvent is not held
            // by the modal ShowDialog in ToShow.
            ThreadPool.QueueUserWorkItem(ToShow);
        }

        #endregion
        #endregion
    }
}
