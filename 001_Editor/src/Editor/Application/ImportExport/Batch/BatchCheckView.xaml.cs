/*
 * Shows the rows flagged by a batch edit check in a popup window and lets the user save them as a
 * CSV file. The constructor stores the check result, the data type and the select type, shows the
 * matching list view, starts a self-rearming progress timer and queues Async_QueryData on the
 * thread pool. That loader calls one GetData method chosen by data type. Each GetData method
 * splits the original document line of every flagged item into cells, reads fields through the
 * Get...String helpers, binds the row list to its list view on the UI thread and keeps the list in
 * mCreateLock. The CSV button runs Task_OutputCsv as a task command, which writes that same list
 * with a header that matches the data type. mFinished, mTotal and mTaskStatus are written by the
 * loader thread and read by the timer callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.ImportExport.Batch;
using Editor.Domain.Common;
using Editor.Domain.Common.Batch;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Pro.Common;
using Pro.ExControls.Windows;
using CsvHelper;

namespace Editor.Application.ImportExport.Batch
{
    /// <summary>
    /// BatchCheckView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchCheckView : PopupWindow
    {
        /// <summary>
        /// Key
        /// </summary>
        private DBKey mKey;

        /// <summary>
        /// 助手
        /// </summary>
        private BatchCheckHelper mBatchCheckHelper;
        /// <summary>
        /// 检查结果
        /// </summary>
        private BatchEditCheckResult mCheckResult;
        /// <summary>
        /// 数据类型
        /// </summary>
        private EBatchDataType mDataType;
        /// <summary>
        /// 批量编辑的选择类型
        /// </summary>
        private EBatchEditSelectType mBatchEditSelectType;
        /// <summary>
        /// 当前数据源
        /// </summary>
        private object mCreateLock = null;
        /// <summary>
        /// 任务状态
        /// </summary>
        public ETaskStatus mTaskStatus;
        /// <summary>
        /// 已完成
        /// </summary>
        private int mFinished = 0;
        /// <summary>
        /// 总数
        /// </summary>
        private int mTotal = 0;
        /// <summary>
        /// 检测进度条更新
        /// </summary>
        private int mDelayCount = EditorConfig.ProgressBarReportDelay;
        /// <summary>
        /// 心跳检测
        /// </summary>
        private Timer mOnTimer1S = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aKey">Key</param>
        /// <param name="aBatchEditSelectType">批量编辑的选择类型</param>
        /// <param name="aDataType">数据类型</param>
        /// <param name="aCheckResult">检查结果</param>
        public BatchCheckView(DBKey aKey, EBatchEditSelectType aBatchEditSelectType, EBatchDataType aDataType, BatchEditCheckResult aCheckResult)
        {
            // The fields are assigned before InitializeComponent and ConStructor because
            // ConStructor reads mDataType at once and queues background work that reads
            // mCheckResult and mBatchEditSelectType. mKey is used later, when the export command
            // and its progress dialog are created.
            mKey = aKey;
            mBatchEditSelectType = aBatchEditSelectType;
            mDataType = aDataType;
            mCheckResult = aCheckResult;
            InitializeComponent();
            ConStructor();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private void ConStructor()
        {
            // Any failure during setup is logged and swallowed, so the window still opens,
            // possibly with no list bound and no loader queued.
            try
            {
                //事件
                button_Csv.Click += EventHandler_Button_Csv;//Csv按钮按下

                //初始化内容
                mBatchCheckHelper = new BatchCheckHelper();
                // The status starts as None. The timer callback skips label updates while it is
                // None, and only Cancel stops the timer from re-arming itself.
                mTaskStatus = ETaskStatus.None;
                // Closing sets the status to Cancel so the heartbeat timer stops scheduling
                // further ticks once the window goes away.
                this.Closing += Closing_Func;
                //初始化ListView
                switch (mDataType)
                {
                    // Shows the one list view whose columns fit the data type. The same grouping
                    // of types selects the loader in Async_QueryData and the column layout in
                    // Task_OutputCsv, so a new type has to be added to all three switches.
                    case EBatchDataType.PlanAll:
                        ListView_Plan.Visibility = Visibility.Visible;
                        break;
                    // Both types use group rows. The NoneId variant differs only in passing true
                    // for ignore-empty, which Async_QueryData decides. The keyword and idea pairs
                    // below follow the same pattern.
                    case EBatchDataType.PlanIdAll:
                    case EBatchDataType.PlanNoneId:
                        ListView_Group.Visibility = Visibility.Visible;
                        break;
                    case EBatchDataType.PlanIdKeyword:
                    case EBatchDataType.PlanNoneIdKeyword:
                        ListView_Keyword.Visibility = Visibility.Visible;
                        break;
                    case EBatchDataType.PlanIdIdea:
                    case EBatchDataType.PlanNoneIdIdea:
                        ListView_Idea.Visibility = Visibility.Visible;
                        break;
                    case EBatchDataType.IgnoreAll:
                        ListView_Ignore.Visibility = Visibility.Visible;
                        break;
                    // For any other data type, no list view is changed here and no loader runs
                    // later.
                    default:
                        break;
                }
                //提示
                Label_Loading_Show(true);
                //心跳
                mOnTimer1S = new System.Threading.Timer((sender) =>
                {
                    // Runs on a thread-pool thread. It reads the counters that the loader thread
                    // updates and shows them through Label_Loading_Update, which marshals the text
                    // onto the label's dispatcher.
                    try
                    {
                        #region 判断并发状态，并退出
                        // While the status is still None, the tick does nothing. The finally block
                        // still re-arms the timer, so the chain keeps polling.
                        if (mTaskStatus == ETaskStatus.None)
                        {
                            return;
                        }
                        #endregion
                        //进度条
                        Label_Loading_Update(mFinished, mTotal);
                    }
                    catch (Exception ex)
                    {
                        // A failing tick is only logged. The finally block below still schedules
                        // the next tick.
                        LogHelper.Log.Print.Error(ex);
                    }
                    finally
                    {
                        // The timer is one-shot. Each tick schedules the next one with
                        // Change(mDelayCount, -1), where -1 turns off periodic signalling, so
                        // ticks never overlap. The chain ends at the first tick that sees Cancel.
                        // mDelayCount is a delay in milliseconds.
                        if (mTaskStatus != ETaskStatus.Cancel)
                        {
                            mOnTimer1S.Change(mDelayCount, -1);
                        }
                    }
                }, null, Timeout.Infinite, -1);
                // The timer is created with due time Timeout.Infinite, so it cannot fire before
                // mOnTimer1S is assigned. The callback re-arms itself through that field. Starting
                // it here with due time 0 fires the first tick immediately.
                mOnTimer1S.Change(0, -1);
                //异步操作统计项目
                System.Threading.ThreadPool.QueueUserWorkItem((sender) =>
                {
                    // Row building runs off the UI thread, so a large check result does not freeze
                    // the window. The loaders marshal their results back to the controls
                    // themselves.
                    Async_QueryData();
                });
            }
            catch (Exception ex)
            {
                // A setup failure is logged with the startup-failure text.
                LogHelper.Log.Print.Error(EResourceText.FunctionStartupFailure, ex);
            }
        }

        /// <summary>
        /// 异步查询数据
        /// </summary>
        private void Async_QueryData()
        {
            // Like the other guarded methods here, it returns at once when DebugWatch.GetFunIsRun
            // reports false. This happens before the try block, so no loader runs.
            if (!DebugWatch.GetFunIsRun(EResourceText.MethodBegin))
            {
                return;
            }
            try
            {
                // Loader choice: PlanAll and the Id variants pass false for ignore-empty, so empty
                // cells are returned as read. The NoneId variants pass true, so empty cells are
                // rewritten by UpdateIgnoreCheck. IgnoreAll reads no document cells at all.
                switch (mDataType)
                {
                    case EBatchDataType.PlanAll:
                        GetDataPlan(mDataType, false);
                        break;
                    case EBatchDataType.PlanIdAll://计划创意
                        GetDataGroup(mDataType, false);
                        break;
                    case EBatchDataType.PlanNoneId:
                        GetDataGroup(mDataType, true);
                        break;
                    case EBatchDataType.PlanIdKeyword://计划关键词
                        GetDataKeyword(mDataType, false);
                        break;
                    case EBatchDataType.PlanNoneIdKeyword:
                        GetDataKeyword(mDataType, true);
                        break;
                    case EBatchDataType.PlanIdIdea:
                        GetDataIdea(mDataType, false);
                        break;
                    case EBatchDataType.PlanNoneIdIdea:
                        GetDataIdea(mDataType, true);
                        break;
                    case EBatchDataType.IgnoreAll:
                        GetDataIngore();
                        break;
                    default:
                        break;
                }
                // Hides the loading label once the rows have been handed to the list view.
                Label_Loading_Show(false);
                return;
            }
            catch (Exception ex)
            {
                // A loader that throws past its own catch is logged here. The finally block still
                // runs.
                LogHelper.Log.Print.Error(EResourceText.MethodFailure, ex);
            }
            finally
            {
                // Runs after success and after failure alike. It hides the label and sets Cancel,
                // which stops the timer at its next tick, so the progress text stops changing once
                // loading is over.
                Label_Loading_Show(false);
                mTaskStatus = ETaskStatus.Cancel;
            }
        }

        /// <summary>
        /// 获取忽略的列表
        /// </summary>
        private void GetDataIngore()
        {
            if (!DebugWatch.GetFunIsRun(EResourceText.MethodBegin))
            {
                return;
            }
            try
            {
                // The counters are reset before the presence check. If no entry is found, progress
                // stays at 0 of 0.
                mFinished = 0;
                mTotal = 0;
                //检测是否存在
                EBatchDataType xDataType = EBatchDataType.IgnoreAll;
                // Without a DicCheckItem entry for IgnoreAll, nothing is bound and mCreateLock
                // stays null. A later CSV export then writes only the header row.
                if (
                    mCheckResult.DicCheckItem == null
                    ||
                    !mCheckResult.DicCheckItem.ContainsKey(xDataType)
                    )
                {
                    return;
                }
                //数据
                List<BatchEditCheckItem> xListCheck = mCheckResult.DicCheckItem[xDataType];
                // The total is set before the loop, so the timer can show built rows against the
                // total while the loop runs.
                mTotal = xListCheck.Count;

                #region ListView
                var sourceList = new List<BatchEditCheckView_Ignore>();
                foreach (var item in xListCheck)
                {
                    var obj = new BatchEditCheckView_Ignore();
                    obj.Line = item.Line + 1;
                    obj.Message = item.Message;

                    sourceList.Add(obj);
                    // Counted once per row, for the heartbeat label only.
                    MyTools.CountIncrement(ref mFinished);
                }

                // Kept as an object because the element type varies by data type. Task_OutputCsv
                // casts it back to the list type that matches mDataType.
                mCreateLock = sourceList;
                //加载到界面控件
                InvokeHelper.Invoke(this.ListView_Ignore, () =>
                {
                    // Assigned through InvokeHelper on the list view's dispatcher, because this
                    // method runs on a thread-pool thread and WPF controls may only be touched on
                    // their own thread.
                    ListView_Ignore.ItemsSource = sourceList;
                }, DispatcherPriority.Normal);
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged. If the failure happened mid-loop, nothing is bound and the
                // counters keep what they reached.
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 获取带关键词的创意
        /// </summary>
        private void GetDataIdea(EBatchDataType InDataType, bool InIgnoreEmpty)
        {
            if (!DebugWatch.GetFunIsRun(EResourceText.MethodBegin))
            {
                return;
            }
            try
            {
                // The same reset, presence check and total setup as the ignore loader, but keyed
                // by the data type passed in.
                mFinished = 0;
                mTotal = 0;
                //检测是否存在
                EBatchDataType xDataType = InDataType;
                if (
                    mCheckResult.DicCheckItem == null
                    ||
                    !mCheckResult.DicCheckItem.ContainsKey(xDataType)
                    )
                {
                    return;
                }
                //数据
                List<BatchEditCheckItem> xListCheck = mCheckResult.DicCheckItem[xDataType];
                mTotal = xListCheck.Count;

                #region ListView
                var sourceList = new List<BatchEditCheckView_Idea>();
                foreach (var item in xListCheck)
                {
                    var obj = new BatchEditCheckView_Idea();
                    obj.Line = item.Line + 1;
                    // Looks up the flagged item's original line by its zero-based index and splits
                    // it into cells with GetBatchLine. item.Line must be a valid index into
                    // SelectInfo.Document.
                    string xDocument = mCheckResult.SelectInfo.Document[item.Line];
                    string[] xTitle = mBatchCheckHelper.GetBatchLine(xDocument);
                    // xIndex walks the cells from left to right, and every field read advances it
                    // by one. The order of reads below must therefore match the column order of
                    // the batch document.
                    int xIndex = 0;

                    #region 名称部分

                    //计划名称
                    if (mBatchEditSelectType == EBatchEditSelectType.All)
                    {
                        // With select type All, the line starts with the plan and group names in
                        // cells 0 and 1, and the idea fields follow: title 2, description 3, visit
                        // URL 4, display URL 5, pause 6. For other select types, the names are
                        // looked up and the title is cell 0, with pause at cell 4.
                        obj.PlanName = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                        xIndex++;
                    }
                    else
                    {
                        // The line carries no plan name here. It is looked up in DicPlanName by
                        // the item's PlanUuid, and xIndex is not advanced.
                        string xPlanName = "";
                        mCheckResult.DicPlanName.TryGetValue(item.PlanUuid, out xPlanName);
                        obj.PlanName = xPlanName;
                    }
                    // 推广组名称
                    if (mBatchEditSelectType == EBatchEditSelectType.All)
                    {
                        obj.GroupName = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                        xIndex++;
                    }
                    else
                    {
                        // The group name is looked up the same way in DicGroupName by GroupUuid,
                        // so the idea fields start at cell 0.
                        string xGroupName = "";
                        mCheckResult.DicGroupName.TryGetValue(item.GroupUuid, out xGroupName);
                        obj.GroupName = xGroupName;
                    }
                    //创意
                    obj.Title = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    obj.Desc1 = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    // The visit URL goes through HttpCheck and the display URL through
                    // ShowUrlCheck. Both run only on non-empty text.
                    obj.VisitUrl = this.GetHttpString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    obj.ShowUrl = this.GetShowUrlString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    obj.Pause = this.GetPauseString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;

                    #endregion 名称部分

                    // Counted once per row, for the heartbeat label.
                    sourceList.Add(obj);
                    MyTools.CountIncrement(ref mFinished);
                }

                // Stored for Task_OutputCsv, which casts it back to a list of idea rows for both
                // idea data types.
                mCreateLock = sourceList;
                //加载到界面控件
                InvokeHelper.Invoke(this.ListView_Idea, () =>
                {
                    // Bound on the list view's own dispatcher, because this runs on the loader
                    // thread.
                    ListView_Idea.ItemsSource = sourceList;
                }, DispatcherPriority.Normal);
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged. A failure in mid-loop leaves the list unbound and mCreateLock
                // unchanged.
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 获取带关键词
        /// </summary>
        private void GetDataKeyword(EBatchDataType InDataType, bool InIgnoreEmpty)
        {
            if (!DebugWatch.GetFunIsRun(EResourceText.MethodBegin))
            {
                return;
            }
            try
            {
                mFinished = 0;
                mTotal = 0;
                //检测是否存在
                EBatchDataType xDataType = InDataType;
                if (
                    mCheckResult.DicCheckItem == null
                    ||
                    !mCheckResult.DicCheckItem.ContainsKey(xDataType)
                    )
                {
                    return;
                }
                //数据
                List<BatchEditCheckItem> xListCheck = mCheckResult.DicCheckItem[xDataType];
                mTotal = xListCheck.Count;

                #region ListView
                var sourceList = new List<BatchEditCheckView_Keyword>();
                foreach (var item in xListCheck)
                {
                    var obj = new BatchEditCheckView_Keyword();
                    obj.Line = item.Line + 1;
                    // Reads the flagged line by its zero-based index and splits it into cells, as
                    // in the idea loader.
                    string xDocument = mCheckResult.SelectInfo.Document[item.Line];
                    string[] xTitle = mBatchCheckHelper.GetBatchLine(xDocument);

                    // Keyword layout with select type All: plan 0, group 1, word 2, match type 3,
                    // price 4, visit URL 5, pause 6. With other select types, the names come from
                    // lookups and the word starts at cell 0, with pause at cell 4.
                    int xIndex = 0;
                    #region 名称部分
                    //计划名称
                    if (mBatchEditSelectType == EBatchEditSelectType.All)
                    {
                        obj.PlanName = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                        xIndex++;
                    }
                    else
                    {
                        // Without select type All, the plan name is looked up by PlanUuid and
                        // takes no cell.
                        string xPlanName = "";
                        mCheckResult.DicPlanName.TryGetValue(item.PlanUuid, out xPlanName);
                        obj.PlanName = xPlanName;
                    }
                    // 推广组名称
                    if (mBatchEditSelectType == EBatchEditSelectType.All)
                    {
                        obj.GroupName = GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                        xIndex++;
                    }
                    else
                    {
                        // The group name is looked up by GroupUuid and likewise takes no cell.
                        string xGroupName = "";
                        mCheckResult.DicGroupName.TryGetValue(item.GroupUuid, out xGroupName);
                        obj.GroupName = xGroupName;
                    }
                    //关键词
                    obj.Word = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    // The match type cell is translated by GetMatchType.
                    obj.MatchType = this.GetMatchTypeString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    // GetPrice receives the keyword price label, where the group loader passes the
                    // group price label, so one price helper serves both row kinds.
                    obj.Price = this.GetKeywordPriceString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    // The visit URL is validated by HttpCheck when it is not empty.
                    obj.VisitUrl = this.GetHttpString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    obj.Pause = this.GetPauseString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;

                    #endregion 名称部分

                    // Counted once per row, for the heartbeat label.
                    sourceList.Add(obj);
                    MyTools.CountIncrement(ref mFinished);
                }

                // Stored for export as a list of keyword rows.
                mCreateLock = sourceList;
                //加载到界面控件
                InvokeHelper.Invoke(this.ListView_Keyword, () =>
                {
                    // Bound on the list view's dispatcher, because this runs off the UI thread.
                    ListView_Keyword.ItemsSource = sourceList;
                }, DispatcherPriority.Normal);
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged and the list stays unbound.
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 获取推广组列表
        /// </summary>
        private void GetDataGroup(EBatchDataType InDataType, bool InIgnoreEmpty)
        {
            if (!DebugWatch.GetFunIsRun(EResourceText.MethodBegin))
            {
                return;
            }
            try
            {
                mFinished = 0;
                mTotal = 0;
                //检测是否存在
                EBatchDataType xDataType = InDataType;
                if (
                    mCheckResult.DicCheckItem == null
                    ||
                    !mCheckResult.DicCheckItem.ContainsKey(xDataType)
                    )
                {
                    return;
                }
                //数据
                List<BatchEditCheckItem> xListCheck = mCheckResult.DicCheckItem[xDataType];
                mTotal = xListCheck.Count;

                #region ListView
                var sourceList = new List<BatchEditCheckView_Group>();
                foreach (var item in xListCheck)
                {
                    var obj = new BatchEditCheckView_Group();
                    obj.Line = item.Line + 1;
                    // Looks up and splits the flagged line, as in the other row loaders.
                    string xDocument = mCheckResult.SelectInfo.Document[item.Line];
                    string[] xTitle = mBatchCheckHelper.GetBatchLine(xDocument);

                    // In group rows, only the plan name depends on select type. The group name is
                    // always read from the line. With All: plan 0, group 1, price 2, platform 3,
                    // pause 4. Otherwise: group 0, price 1, platform 2, pause 3.
                    int xIndex = 0;
                    #region 名称部分

                    //计划名称
                    if (mBatchEditSelectType == EBatchEditSelectType.All)
                    {
                        obj.PlanName = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                        xIndex++;
                    }
                    else
                    {
                        // The plan name is looked up by PlanUuid, so the group name becomes cell
                        // 0.
                        string xPlanName = "";
                        mCheckResult.DicPlanName.TryGetValue(item.PlanUuid, out xPlanName);
                        obj.PlanName = xPlanName;
                    }
                    //推广组名称
                    obj.GroupName = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    //推广组数据
                    obj.Price = this.GetGroupPriceString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    // GetAdPlatformOS turns the platform cell into its display text.
                    obj.AdPlatformOS = this.GetGroupAdPlatformOSString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    obj.Pause = this.GetPauseString(xTitle, xIndex, InIgnoreEmpty);
                    xIndex++;
                    #endregion 名称部分

                    // Counted once per row, for the heartbeat label.
                    sourceList.Add(obj);
                    MyTools.CountIncrement(ref mFinished);
                }

                // Stored for export as a list of group rows, shared by PlanIdAll and PlanNoneId.
                mCreateLock = sourceList;
                //加载到界面控件
                InvokeHelper.Invoke(this.ListView_Group, () =>
                {
                    // Bound on the group list view's dispatcher.
                    ListView_Group.ItemsSource = sourceList;
                }, DispatcherPriority.Normal);
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged and the list stays unbound.
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 获取计划列表
        /// </summary>
        private void GetDataPlan(EBatchDataType InDataType, bool InIgnoreEmpty)
        {
            if (!DebugWatch.GetFunIsRun(EResourceText.MethodBegin))
            {
                return;
            }
            try
            {
                mFinished = 0;
                mTotal = 0;
                //检测是否存在
                EBatchDataType xDataType = InDataType;
                if (
                    mCheckResult.DicCheckItem == null
                    ||
                    !mCheckResult.DicCheckItem.ContainsKey(xDataType)
                    )
                {
                    return;
                }
                //数据
                List<BatchEditCheckItem> xListCheck = mCheckResult.DicCheckItem[xDataType];
                mTotal = xListCheck.Count;

                #region ListView
                var sourceList = new List<BatchEditCheckView_Plan>();
                foreach (var item in xListCheck)
                {
                    var obj = new BatchEditCheckView_Plan();
                    obj.Line = item.Line + 1;
                    // Looks up and splits the flagged line, as the other loaders do.
                    string xDocument = mCheckResult.SelectInfo.Document[item.Line];
                    string[] xTitle = mBatchCheckHelper.GetBatchLine(xDocument);
                    // Plan rows take only the plan name, from cell 0, whatever the select type is.
                    int xIndex = 0;

                    #region 名称部分

                    //计划名称
                    obj.PlanName = this.GetDefaultString(xTitle, xIndex, InIgnoreEmpty);

                    #endregion 名称部分

                    // Counted once per row, for the heartbeat label.
                    sourceList.Add(obj);
                    MyTools.CountIncrement(ref mFinished);
                }

                // Stored for export as a list of plan rows.
                mCreateLock = sourceList;
                //加载到界面控件
                InvokeHelper.Invoke(this.ListView_Plan, () =>
                {
                    // Bound on the plan list view's dispatcher.
                    ListView_Plan.ItemsSource = sourceList;
                }, DispatcherPriority.Normal);
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged and the list stays unbound.
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        private void Closing_Func(object sender, CancelEventArgs e)
        {
            // Does not cancel the close. It only flags the status so the timer chain ends. The
            // loader thread does not read this flag.
            mTaskStatus = ETaskStatus.Cancel;
        }

        /// <summary>
        /// 在Label上Show一些信息
        /// </summary>
        private void Label_Loading_Show(string aContent)
        {
            try
            {
                // Marshals the text onto the label's dispatcher, so both the timer and the loader
                // threads may call this.
                InvokeHelper.Invoke(this.Label_Loading, () =>
                {
                    this.Label_Loading.Content = aContent;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.LoadingDataFailure, ex);
            }
        }
        /// <summary>
        /// 转换字符串
        /// </summary>
        /// <param name="InDone"></param>
        /// <param name="InTotal"></param>
        private void Label_Loading_Update(int InDone, int InTotal)
        {
            try
            {
                // Passes done and total as the two format arguments of the BatchCheckInfo text,
                // for example 3 and 10 when three of ten rows have been built.
                string xContent = string.Format(EResourceText.BatchCheckInfo, InDone, InTotal);
                Label_Loading_Show(xContent);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.LoadingDataNotExistFailure, ex);
            }
        }

        /// <summary>
        /// 用于状态显示
        /// </summary>
        /// <param name="aIsShow"></param>
        private void Label_Loading_Show(bool aIsShow)
        {
            try
            {
                // Collapsed rather than Hidden, so the hidden label gives up its layout space.
                InvokeHelper.Invoke(this.Label_Loading, () =>
                {
                    if (aIsShow)
                    {
                        this.Label_Loading.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.Label_Loading.Visibility = Visibility.Collapsed;
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.LoadingPageFailure, ex);
            }
        }

        /// <summary>
        /// 如果为空信息，那么直接返回
        /// </summary>
        public string GetDefaultString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                // GetText reads cell aIndex of the split line. Every Get...String helper below
                // starts this way.
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                // An empty cell is rewritten by UpdateIgnoreCheck only when aIgnoreEmpty is set.
                // Otherwise the value is returned as read, even when it is empty.
                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                }

                return xString;
            }
            catch (Exception ex)
            {
                // Any failure yields an empty string, so one bad cell does not abort the loop that
                // builds rows.
                LogHelper.Log.Print.Error(EResourceText.ObtainFailure, ex);
                return "";
            }
        }

        /// <summary>
        /// 进行检验网址的存在性 和 格式是否正确
        /// </summary>
        public string GetHttpString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                // With ignore-empty set, an empty cell returns the rewritten value and skips URL
                // checking.
                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                    return xString;
                }
                // Without ignore-empty, an empty cell is returned as read. Only non-empty text
                // goes to HttpCheck, which may replace xString through ref.
                if (!string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.HttpCheck(ref xString);
                }

                return xString;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.ObtainAccessAddressFailure, ex);
                return "";
            }
        }

        /// <summary>
        /// 进行检验网址的存在性 和 格式是否正确
        /// </summary>
        public string GetShowUrlString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                // The same flow as GetHttpString, except that non-empty text goes to ShowUrlCheck.
                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                    return xString;
                }
                if (!string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.ShowUrlCheck(ref xString);
                }

                return xString;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.ObtainDisplayUrlFailure, ex);
                return "";
            }
        }

        /// <summary>
        /// 获取暂停
        /// </summary>
        public string GetPauseString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                // With ignore-empty set, an empty pause cell returns the rewritten value.
                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                    return xString;
                }

                // Unlike the URL helpers, a non-ignored cell goes to GetPause even when it is
                // empty, so GetPause decides what an empty pause cell shows.
                return mBatchCheckHelper.GetPause(xString);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.GetPauseIdentifyingFailure, ex);
                return "";
            }
        }

        /// <summary>
        /// 获取匹配方式
        /// </summary>
        public string GetMatchTypeString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                    return xString;
                }
                // As with the pause cell, a non-ignored empty cell still reaches GetMatchType.
                return mBatchCheckHelper.GetMatchType(xString);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.GetMatchTypeIdentifyingFailure, ex);
                return "";
            }
        }

        /// <summary>
        /// 获取关键词出价
        /// </summary>
        public string GetKeywordPriceString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                    return xString;
                }

                // The keyword price label is passed so GetPrice can tell which price it is
                // reading.
                return mBatchCheckHelper.GetPrice(xString, EResourceText.KeywordPrice);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.GetKeywordPriceIdentifyingFailure, ex);
                return "";
            }
        }

        /// <summary>
        /// 获取推广组出价
        /// </summary>
        public string GetGroupPriceString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                    return xString;
                }

                // The same price helper, given the group price label instead.
                return mBatchCheckHelper.GetPrice(xString, EResourceText.GroupPrice);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.GetGroupPriceIdentifyingFailure, ex);
                return "";
            }
        }

        /// <summary>
        /// 获取推广组的适用平台
        /// </summary>
        public string GetGroupAdPlatformOSString(string[] aSource, int aIndex, bool aIgnoreEmpty)
        {
            try
            {
                string xString = mBatchCheckHelper.GetText(aSource, aIndex);

                if (aIgnoreEmpty && string.IsNullOrEmpty(xString))
                {
                    mBatchCheckHelper.UpdateIgnoreCheck(ref xString);
                    return xString;
                }

                // A non-ignored cell, even an empty one, is handed to GetAdPlatformOS.
                return mBatchCheckHelper.GetAdPlatformOS(xString);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.GetGroupSuitableIdentifyingFailure, ex);
                return "";
            }
        }

        private void EventHandler_Button_Csv(object sender, RoutedEventArgs e)
        {
            // The button handler returns at once when DebugWatch.GetFunIsRun reports false.
            if (!DebugWatch.GetFunIsRun(EResourceText.FunctionBegin))
            {
                return;
            }
            try
            {
                //初始化
                SaveFileDialog xDialog = new SaveFileDialog();
                // The dialog starts on the desktop. The default file name is DefaultNameCsv
                // followed by the current time in DateTimeFormatCsv, so exports made at different
                // times get different names.
                xDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                xDialog.FileName = EResourceText.DefaultNameCsv + DateTime.Now.ToString(EResourceText.DateTimeFormatCsv);
                xDialog.DefaultExt = @".csv";
                // The filter is label text, then a bar, then the pattern *.csv, so only CSV files
                // are listed.
                xDialog.Filter = "Csv (逗号分隔)(" + @".csv" + ")|*" + @".csv";
                // RestoreDirectory makes the dialog put the process's current directory back after
                // it closes.
                xDialog.RestoreDirectory = true;
                //显示对话框
                if (xDialog.ShowDialog() == true)
                {
                    // Wraps Task_OutputCsv as a task command for this key. A null result means no
                    // task was created, and nothing is exported or reported.
                    TaskCommand xTask = CommandManager.CreateCommand(mKey, EResourceText.CsvFileOutput, Task_OutputCsv, ETaskType.OutputCsv, true);
                    //开始异步任务
                    if (xTask != null)
                    {
                        TaskProgressBar xTaskProData = new TaskProgressBar(xTask, true, false, false);
                        xTaskProData.ShowDialog(mKey, xDialog.FileName);
                        // ShowDialog blocks until the task ends, and this message is shown only
                        // when the task ended without cancel or error.
                        if (!xTask.IsCancel)
                        {
                            MessageDialog.Show(EResourceText.ExportCsvSuccess);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EResourceText.GenerateCsvFailure, ex);
            }
        }
        /// <summary>
        /// 输出CSV
        /// </summary>
        /// <param name="aTask"></param>
        /// <param name="aParam"></param>
        private void Task_OutputCsv(TaskCommand aTask, object[] aParam)
        {
            if (!DebugWatch.GetFunIsRun(EResourceText.MethodBegin))
            {
                return;
            }
            try
            {
                // A task that is already cancelled completes with the UserCancels message and
                // writes no file.
                if (aTask.IsCancel)
                {
                    aTask.Complate(null, null, EResourceText.UserCancels);
                    return;
                }
                // aParam[0] must be a DBKey, because the hard cast throws otherwise. aParam[1] is
                // the target path; if it is not a string, the as cast gives null and the
                // FileStream constructor throws into the catch below.
                DBKey xKey = (DBKey)aParam[0];
                string xPath = aParam[1] as string;
                int xDone = 0;
                int xTotal = 0;
                // Reports 0 of 0 first, because the row count is known only after the matching
                // list is found.
                aTask.ReportValue(xDone, xTotal, null);

                // FileMode.Create creates the file or truncates an existing one. The nested using
                // blocks flush and close the CSV writer, text writer and stream in reverse order,
                // even when an exception is thrown.
                using (FileStream xStream = new FileStream(xPath, FileMode.Create))
                {
                    #region 文件写入
                    // Encoding.Default writes in the system's default encoding.
                    using (StreamWriter xWriter = new StreamWriter(xStream, Encoding.Default))
                    {
                        using (CsvWriter xCsvWriter = new CsvWriter(xWriter))
                        {
                            // Exports whatever the loader stored. If loading has not finished or
                            // found no entry, mCreateLock is still null, and only the header row
                            // is written.
                            EBatchDataType xType = mDataType;
                            switch (xType)
                            {
                                case EBatchDataType.PlanAll:
                                    {
                                        // The cast matches this case's row type. It gives null if
                                        // no list was stored, and then the total is 0.
                                        var source = mCreateLock as List<BatchEditCheckView_Plan>;

                                        xTotal = source == null ? 0 : source.Count;
                                        //设置第一行字符串
                                        xCsvWriter.WriteField(EResourceText.TitleLine);
                                        // Writes the header first: the line column, then the plan
                                        // name. Each data row writes the same columns in the same
                                        // order, and NextRecord ends each row.
                                        xCsvWriter.WriteField(EResourceText.TitlePlanName);
                                        xCsvWriter.NextRecord();

                                        if (source != null && source.Count > 0)
                                        {
                                            foreach (var item in source)
                                            {
                                                // item.Line is already one-based, from the loader.
                                                xCsvWriter.WriteField(item.Line);
                                                xCsvWriter.WriteField(item.PlanName);
                                                xCsvWriter.NextRecord();
                                            }
                                            //更新进度
                                            MyTools.CountIncrement(ref xDone);
                                            aTask.ReportValue(xDone, xTotal, null);
                                        }
                                        break;
                                    }
                                case EBatchDataType.PlanIdAll:
                                case EBatchDataType.PlanNoneId:
                                    {
                                        // Group rows have six columns: line, plan, group, price,
                                        // platform, pause. These are shared by PlanIdAll and
                                        // PlanNoneId.
                                        var source = mCreateLock as List<BatchEditCheckView_Group>;

                                        xTotal = source == null ? 0 : source.Count;
                                        //设置第一行字符串
                                        xCsvWriter.WriteField(EResourceText.TitleLine);
                                        xCsvWriter.WriteField(EResourceText.TitlePlanName);
                                        xCsvWriter.WriteField(EResourceText.TitleGroupName);
                                        xCsvWriter.WriteField(EResourceText.TitleGroupPrice);
                                        xCsvWriter.WriteField(EResourceText.TitleGroupApp);
                                        xCsvWriter.WriteField(EResourceText.TitlePause);
                                        xCsvWriter.NextRecord();

                                        if (source != null && source.Count > 0)
                                        {
                                            foreach (var item in source)
                                            {
                                                // The fields are written in header order. Changing
                                                // one list without the other shifts the columns.
                                                xCsvWriter.WriteField(item.Line);
                                                xCsvWriter.WriteField(item.PlanName);
                                                xCsvWriter.WriteField(item.GroupName);
                                                xCsvWriter.WriteField(item.Price);
                                                xCsvWriter.WriteField(item.AdPlatformOS);
                                                xCsvWriter.WriteField(item.Pause);
                                                xCsvWriter.NextRecord();
                                            }
                                            //更新进度
                                            MyTools.CountIncrement(ref xDone);
                                            aTask.ReportValue(xDone, xTotal, null);
                                        }
                                        break;
                                    }
                                case EBatchDataType.PlanIdKeyword:
                                case EBatchDataType.PlanNoneIdKeyword:
                                    {
                                        // Keyword rows have eight columns: line, plan, group,
                                        // word, match type, price, visit URL, pause.
                                        var source = mCreateLock as List<BatchEditCheckView_Keyword>;

                                        xTotal = source == null ? 0 : source.Count;
                                        //设置第一行字符串
                                        xCsvWriter.WriteField(EResourceText.TitleLine);
                                        xCsvWriter.WriteField(EResourceText.TitlePlanName);
                                        xCsvWriter.WriteField(EResourceText.TitleGroupName);
                                        xCsvWriter.WriteField(EResourceText.TitleWord);
                                        xCsvWriter.WriteField(EResourceText.TitleMatchType);
                                        xCsvWriter.WriteField(EResourceText.TitlePrice);
                                        xCsvWriter.WriteField(EResourceText.TitleRealVisitUrl);
                                        xCsvWriter.WriteField(EResourceText.TitlePause);
                                        xCsvWriter.NextRecord();

                                        if (source != null && source.Count > 0)
                                        {
                                            foreach (var item in source)
                                            {
                                                // The fields are written in the same order as the
                                                // keyword header above.
                                                xCsvWriter.WriteField(item.Line);
                                                xCsvWriter.WriteField(item.PlanName);
                                                xCsvWriter.WriteField(item.GroupName);
                                                xCsvWriter.WriteField(item.Word);
                                                xCsvWriter.WriteField(item.MatchType);
                                                xCsvWriter.WriteField(item.Price);
                                                xCsvWriter.WriteField(item.VisitUrl);
                                                xCsvWriter.WriteField(item.Pause);
                                                xCsvWriter.NextRecord();
                                            }
                                            //更新进度
                                            MyTools.CountIncrement(ref xDone);
                                            aTask.ReportValue(xDone, xTotal, null);
                                        }
                                        break;
                                    }
                                case EBatchDataType.PlanIdIdea:
                                case EBatchDataType.PlanNoneIdIdea:
                                    {
                                        // Idea rows have eight columns: line, plan, group, title,
                                        // description, visit URL, display URL, pause.
                                        var source = mCreateLock as List<BatchEditCheckView_Idea>;

                                        xTotal = source == null ? 0 : source.Count;
                                        //设置第一行字符串
                                        xCsvWriter.WriteField(EResourceText.TitleLine);
                                        xCsvWriter.WriteField(EResourceText.TitlePlanName);
                                        xCsvWriter.WriteField(EResourceText.TitleGroupName);
                                        xCsvWriter.WriteField(EResourceText.TitleTitle);
                                        xCsvWriter.WriteField(EResourceText.TitleDescription);
                                        xCsvWriter.WriteField(EResourceText.TitleRealVisitUrl);
                                        xCsvWriter.WriteField(EResourceText.TitleShowUrl);
                                        xCsvWriter.WriteField(EResourceText.TitlePause);
                                        xCsvWriter.NextRecord();

                                        if (source != null && source.Count > 0)
                                        {
                                            foreach (var item in source)
                                            {
                                                // The fields are written in the same order as the
                                                // idea header above.
                                                xCsvWriter.WriteField(item.Line);
                                                xCsvWriter.WriteField(item.PlanName);
                                                xCsvWriter.WriteField(item.GroupName);
                                                xCsvWriter.WriteField(item.Title);
                                                xCsvWriter.WriteField(item.Desc1);
                                                xCsvWriter.WriteField(item.VisitUrl);
                                                xCsvWriter.WriteField(item.ShowUrl);
                                                xCsvWriter.WriteField(item.Pause);
                                                xCsvWriter.NextRecord();
                                            }
                                            //更新进度
                                            MyTools.CountIncrement(ref xDone);
                                            aTask.ReportValue(xDone, xTotal, null);
                                        }
                                        break;
                                    }
                                case EBatchDataType.IgnoreAll:
                                    {
                                        // Ignore rows have two columns: the one-based line and its
                                        // message.
                                        var source = mCreateLock as List<BatchEditCheckView_Ignore>;

                                        xTotal = source == null ? 0 : source.Count;
                                        //设置第一行字符串
                                        xCsvWriter.WriteField(EResourceText.TitleLine);
                                        xCsvWriter.WriteField(EResourceText.TitleMessage);
                                        xCsvWriter.NextRecord();

                                        if (source != null && source.Count > 0)
                                        {
                                            foreach (var item in source)
                                            {
                                                xCsvWriter.WriteField(item.Line);
                                                xCsvWriter.WriteField(item.Message);
                                                xCsvWriter.NextRecord();
                                            }
                                            //更新进度
                                            MyTools.CountIncrement(ref xDone);
                                            aTask.ReportValue(xDone, xTotal, null);
                                        }
                                        break;
                                    }
                                // For other data types the file is still created, but it has no
                                // content.
                                default:
                                    break;
                            }
                        }
                    }
                    #endregion 文件写入
                }
                return;
            }
            catch (Exception ex)
            {
                // Logs the error and marks the task cancelled, so the finally block reports it as
                // not completed.
                LogHelper.Log.Print.Error(EResourceText.TaskFailure, ex);
                aTask.IsCancel = true;
                return;
            }
            finally
            {
                // Reports success only when the task was neither cancelled nor failed. A failure
                // was already turned into IsCancel by the catch above.
                if (aTask.IsCancel)
                {
                    aTask.Complate(false, null, "");
                }
                else
                {
                    aTask.Complate(true, null, "");
                }
            }
        }
    }
}
