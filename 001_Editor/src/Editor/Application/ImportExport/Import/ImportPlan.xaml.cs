/*
 * Hosts a WPF control where the user picks an account, searches its plans, ticks plans in a grid
 * and can set an import name for each selected plan. The grid work is done by DataGridHelper,
 * which calls back into this control through the delegates wired in InitControl: it asks for the
 * index query, loads row view models for batches of UUIDs, sets selection flags and reports
 * counts. Account changes, search typing and external calls all enqueue tasks on a LIFOTaskQueue,
 * whose handler BackDisplayCenter rebuilds the grid index or clears it. Two UUID-keyed maps hold
 * the state: mSearchMap caches plan names for the current account, and mSelectMap holds the chosen
 * import name per selected plan, which GetSelectPlans finally returns.
 */
namespace Editor.Application.ImportExport.Import {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Editor.Application.CustomControls.CustomDataGrid;
    using Editor.Application.Manager;
    using Editor.BLL.EditorDB;
    using Editor.BLL.Factory;
    using Editor.Domain;
    using Editor.Domain.Common;
    using Editor.Domain.Common.Import;
    using Editor.Domain.Common.Report;
    using Editor.Domain.Common.TaskQueue;
    using Editor.Domain.Config;
    using Editor.Domain.EditorDB;
    using Editor.Domain.SQL.Enum;
    using Editor.Domain.SQL.Model;
    using Privonex.MainSDK.Models;

    /// <summary>
    /// 计划导入
    /// </summary>
    public partial class ImportPlan : UserControl {
        //表格帮助类
        private DataGridHelper mGridHelper;
        //选择数据Map
        private ConcurrentDictionary<long, string> mSelectMap;
        //刷新队列
        private LIFOTaskQueue mDisplayQueue;

        //当前Key
        private DBKey mKey;
        //当前搜索值
        private string mSearch;

        /// <summary>
        /// 弹出窗体所有用
        /// </summary>
        public Window mOwnerWindow;

        //返回的计划缓存
        private ConcurrentDictionary<long, string> mSearchMap;

        //搜索消息记时器
        private System.Windows.Threading.DispatcherTimer mTextTimer;

        /// <summary>
        /// 据源变化中，临时标记
        /// </summary>
        private bool mIsChangingIsChecked = false;

        /// <summary>
        /// 全选按钮快捷键命令
        /// </summary>
        private RoutedCommand mKeyCommand_SelectAll = new RoutedCommand();

        /// <summary>
        /// GridReport显示列
        /// </summary>
        public List<SqlColumn> GridShowColumns;

        /// <summary>
        /// GridReport当排序列
        /// </summary>
        public SqlColumn IndexColumn;

        /// <summary>
        /// 构造: the plan grid's columns, then the controls
        /// </summary>
        public ImportPlan() {
            // InitializeComponent must run first so the named XAML elements exist before
            // InitControl attaches handlers and builds the grid helper on them.
            this.InitializeComponent();
            this.mSelectMap = new ConcurrentDictionary<long, string>();
            this.mSearchMap = new ConcurrentDictionary<long, string>();
            // The column list and index column are set before InitControl because it copies both
            // into the grid helper; GetPlans also queries with GridShowColumns.
            this.GridShowColumns = DataGridConfig.Plan.GridShowColumns;
            this.IndexColumn = DataGridConfig.Plan.IndexColumn;
            this.InitControl();
        }

        /// <summary>
        /// 初始控件
        /// </summary>
        private void InitControl() {
            // All wiring below runs only when this Check call returns true; an exception part-way
            // through is logged and leaves the remaining handlers and callbacks unattached.
            if (Obfuscator.Hidden.Check(3112)) {
                try {
                    //表格显示队列
                    this.mDisplayQueue = new LIFOTaskQueue(this.BackDisplayCenter);

                    //表格集体初始化
                    this.mGridHelper = new DataGridHelper(this, this.ImportGrid, this.MyScrollBar);

                    //账套选择
                    this.comboBox_Account.SelectionChanged += this.comboBox_Account_SelectionChanged;

                    //延时执行
                    this.mTextTimer = new System.Windows.Threading.DispatcherTimer();
                    //执行时间
                    this.mTextTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                    // The tick handler stops the timer and TextChanged restarts it, so a burst of
                    // typing yields a single refresh TextSearchDelay milliseconds after the last
                    // keystroke; with 300 ms and two keys 100 ms apart, one refresh fires 300 ms
                    // after the second.
                    this.mTextTimer.Tick += this.TextTimer_Tick;
                    //搜索框
                    this.textBox_Search.TextChanged += this.TextBox_Search_TextChanged;

                    //全选按钮事件
                    this.SelectAllCheck.Checked += this.SelectAllCheck_Checked;
                    //不全选按钮事件
                    this.SelectAllCheck.Unchecked += this.SelectAllCheck_Unchecked;

                    //格显示
                    this.mGridHelper.GridCopyItem = this.MGrid_CopyItem;
                    // The helper pulls row view models through this delegate, so every row it
                    // shows is built by MGrid_LoadData from the name cache and the selection map.
                    this.mGridHelper.GridLoadData = this.MGrid_LoadData;
                    this.mGridHelper.GridSelectCountChanged = this.MGrid_SelectCountChanged;
                    this.mGridHelper.GridSelectIndexCommand = this.MGrid_SelectIndexCommand;
                    this.mGridHelper.GridSetSelectValue = this.MGrid_SetSelectValue;
                    this.mGridHelper.GridUpdateRecordCount = this.MGrid_UpdateRecordCount;

                    //表格中选择变化后
                    this.mGridHelper.GridClearMateInfo = this.MGrid_ClearMateInfo;
                    //表格中选择按钮
                    this.mGridHelper.GridButtonClick = this.MGrid_ButtonClick;
                    //单击选中事件
                    this.mGridHelper.GridSelectAdd = this.MGrid_SelectAdd;

                    //显示计划列
                    this.mGridHelper.ShowColumns = this.GridShowColumns.ToArray();
                    //初始化排序列
                    this.mGridHelper.IndexColumn = this.IndexColumn;

                    //初始化控件
                    this.mGridHelper.InitControl();

                    //快捷键
                    HotkeyModel lSelectAllkey = null;
                    // The select-all shortcut is bound only when the hotkey lookup returns a
                    // model; when it returns null, the checkbox is the only way to select all.
                    lSelectAllkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(102936));
                    if (lSelectAllkey != null) {
                        this.CommandB_SelectAll.Command = this.mKeyCommand_SelectAll;
                        this.CommandB_SelectAll.Executed += this.SelectAll_Executed;

                        // The KeyBinding reuses the same RoutedCommand as the CommandBinding,
                        // which is what routes the configured key gesture to SelectAll_Executed.
                        this.KeyB_SelectAll.Key = lSelectAllkey.Key;
                        this.KeyB_SelectAll.Modifiers = lSelectAllkey.Modifier;
                        this.KeyB_SelectAll.Command = this.CommandB_SelectAll.Command;
                    }
                } catch (Exception ex) {
                    //写日志 
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 获取返回的计划描述
        /// </summary>
        /// <param name="aUuids"></param>
        private void GetPlans(List<long> aUuids) {
            if (Obfuscator.Hidden.Check(3116)) {
                try {
                    // An empty or null list, or no current account key, returns without querying,
                    // so nothing is cached before an account is chosen.
                    if (aUuids == null || aUuids.Count == 0 || this.mKey == null) {
                        return;
                    }

                    // The lock keeps the whole check-then-fetch-then-fill sequence atomic against
                    // ClearDesp, which locks the same map; single ConcurrentDictionary operations
                    // alone would not stop a clear from landing between the check and the fill.
                    lock (this.mSearchMap) {
                        List<long> lUuids = new List<long>();
                        //检查已缓存的
                        foreach (long lUuid in aUuids) {
                            // Only uncached UUIDs are queried; for input {1, 2, 3} with 2 already
                            // cached, BPlan.GetList is asked for {1, 3} only.
                            if (!this.mSearchMap.ContainsKey(lUuid)) {
                                lUuids.Add(lUuid);
                            }
                        }
                        //查询未缓存的
                        if (lUuids.Count > 0) {
                            // UUIDs that the query does not return stay uncached, so a later
                            // GetPlanDesp for them queries again.
                            List<MPlan> lResults = BPlan.GetList(this.mKey, lUuids, this.GridShowColumns.ToArray());
                            if (lResults != null && lResults.Count > 0) {
                                foreach (MPlan lRe in lResults) {
                                    //添加缓存
                                    this.mSearchMap[lRe.UUID] = lRe.Name;
                                }
                            }
                        }
                    }

                } catch (Exception ex) {
                    //写日志   
                    LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(102958), ex);
                }
            }
        }

        /// <summary>
        /// 获取UUID对应的计划描述
        /// </summary>
        /// <param name="aUuid"></param>
        /// <returns></returns>
        private string GetPlanDesp(long aUuid) {
            try {
                // Lookup order is cache first, then a single-UUID GetPlans call, then the cache
                // again; an unknown plan or any exception yields an empty string, so callers get
                // "" instead of an exception.
                if (this.mSearchMap.ContainsKey(aUuid)) {
                    return this.mSearchMap[aUuid];
                } else {
                    GetPlans(new List<long>() { aUuid });
                    if (this.mSearchMap.ContainsKey(aUuid)) {
                        return this.mSearchMap[aUuid];
                    }
                    LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(102986));
                    return "";
                }
            } catch (Exception ex) {
                //写日志  
                LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(103022), ex);
                return "";
            }
        }

        /// <summary>
        /// 清空返回制描述
        /// </summary>
        private void ClearDesp() {
            // Taking the map's lock keeps a clear from interleaving with a batch fill running in
            // GetPlans.
            lock (this.mSearchMap) {
                this.mSearchMap.Clear();
            }
        }

        /// <summary>
        /// 选择全部按钮选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e) {
            try {
                this.SelectAll();
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 选择全部按钮取消选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e) {
            try {
                this.UnselectAll();
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 切换状态
        /// </summary>
        /// <param name="value"></param>
        private void SetSelectAllCheck(bool? value) {
            // lMethod raises mIsChangingIsChecked around the assignment so any Checked or
            // Unchecked event the assignment fires reaches SelectAll or UnselectAll and returns at
            // once instead of changing the selection again.
            void lMethod() {
                this.mIsChangingIsChecked = true;

                // A null value puts the checkbox in its indeterminate state, used when only part
                // of the rows are selected.
                this.SelectAllCheck.IsChecked = value;

                this.mIsChangingIsChecked = false;
            }

            // The change is handed to InvokeOnCheck with the checkbox itself, so callers on other
            // threads can use this method.
            InvokeHelper.InvokeOnCheck(this.SelectAllCheck, lMethod);
        }

        /// <summary>
        /// 按“全选”按钮执行的方法
        /// </summary>
        private void SelectAll() {
            if (Obfuscator.Hidden.Check(3120)) {
                try {
                    // This returns early when the Checked event was raised by SetSelectAllCheck
                    // rather than by the user.
                    if (this.mIsChangingIsChecked) {
                        return;
                    }
                    // BindingComplate is read before the selection changes: if binding had
                    // finished the checkbox ends up checked, otherwise indeterminate, since the
                    // index may not yet hold every row.
                    bool lIsSearchDesp = this.mGridHelper.BindingComplate;
                    // Clearing first makes the final selection equal exactly the UUIDs in the
                    // current index, with nothing left over from earlier clicks.
                    this.mGridHelper.ToClearSelect();

                    List<long> lUUIDs = this.mGridHelper.ToGetIndexAll();
                    if (lUUIDs != null && lUUIDs.Count > 0) {
                        foreach (long lUuid in lUUIDs) {
                            this.mGridHelper.ToSetSelect(lUuid);
                        }
                    }

                    // Rebinding with the current key refreshes the shown rows so they reflect the
                    // new selection state.
                    this.mGridHelper.ToBindingDataUpdate(this.mKey);

                    if (lIsSearchDesp) {
                        this.SetSelectAllCheck(true);
                    } else {
                        this.SetSelectAllCheck(null);
                    }
                } catch (Exception ex) {
                    //写日志 
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 按“不全选”按钮执行的方法
        /// </summary>
        private void UnselectAll() {
            try {
                if (this.mIsChangingIsChecked) {
                    return;
                }
                // With nothing selected, the method neither clears, rebinds nor resets the
                // checkbox.
                if (this.mGridHelper.ToGetSelectCount() != 0) {
                    this.mGridHelper.ToClearSelect();

                    this.mGridHelper.ToBindingDataUpdate(this.mKey);

                    this.SetSelectAllCheck(false);
                }
            } catch (Exception ex) {
                //写日志                     
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 按“全选”快捷键按钮执行的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs e) {
            try {
                this.SelectAll();
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 添加刷新队列
        /// </summary>
        /// <param name="akey"></param>
        public void ToDisplayCenter(DBKey akey) {
            try {
                // A null key enqueues a task with no parameter, which BackDisplayCenter treats as
                // a request to clear the grid; a real key travels as the single element objs[0].
                if (akey == null) {
                    LIFOTaskState obj = new LIFOTaskState(null);
                    this.mDisplayQueue.AddTask(obj);
                } else {
                    LIFOTaskState obj = new LIFOTaskState(new object[] { akey });
                    this.mDisplayQueue.AddTask(obj);
                }
            } catch (Exception ex) {
                //写日志      
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清理界面显示
        /// </summary>
        public void ToClearDisplayCenter() {
            try {
                // This enqueues the same parameterless task as ToDisplayCenter(null), which
                // BackDisplayCenter handles by clearing the account data.
                LIFOTaskState obj = new LIFOTaskState(null);
                this.mDisplayQueue.AddTask(obj);
            } catch (Exception ex) {
                //写日志                               
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 选择按钮被按下
        /// </summary>
        /// <param name="aUuid"></param>
        private void MGrid_ButtonClick(long aUuid) {
            try {
                // The plan name comes from the cache or a fresh query; the current import name is
                // read from mSelectMap, filled for selected rows by MGrid_SelectAdd, and only
                // selected rows show this button.
                string lName = this.GetPlanDesp(aUuid);
                string lImport = this.mSelectMap[aUuid];

                // The dialog is modal, so the map update below runs only after the user closes it.
                ImportPlanEdit lWindow = new ImportPlanEdit(lName, lImport);

                lWindow.Owner = this.mOwnerWindow;
                lWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                lWindow.ShowDialog();

                // The map changes only when the dialog reports success; a cancel keeps the
                // previous import name.
                if (lWindow.ReturnResult) {
                    this.mSelectMap[aUuid] = lWindow.ReturnData;
                }

                // Rebinding lets MGrid_SetSelectValue show the edited name in the row.
                this.mGridHelper.ToBindingDataUpdate(this.mKey);
            } catch (Exception ex) {
                //写日志    
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空此次显示的数据
        /// </summary>
        private void MGrid_ClearMateInfo() {
            try {
                // Both counters are reset from stored texts that SetRecordCount and SetSelectCount
                // parse as integers.
                this.SetRecordCount(Obfuscator.Hidden.Text(103048));
                this.SetSelectCount(Obfuscator.Hidden.Text(103054));
                this.SetSelectAllCheck(false);
                // Dropping both maps means neither names nor import edits from the previous data
                // set are reused for the next one.
                this.mSelectMap.Clear();

                this.ClearDesp();
            } catch (Exception ex) {
                //写日志                        
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制数据项
        /// </summary>
        /// <param name="aCurrent"></param>
        /// <param name="aTarget"></param>
        private void MGrid_CopyItem(object aCurrent, object aTarget) {
            try {
                // Both arguments are cast with as, so anything other than an ImportPlanViewModel
                // makes the Copy call throw, which is caught and logged.
                ImportPlanViewModel lCurrent = aCurrent as ImportPlanViewModel;
                ImportPlanViewModel lTarget = aTarget as ImportPlanViewModel;

                lCurrent.Copy(lTarget);
            } catch (Exception ex) {
                //写日志   
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 数据加载器
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aUUIDs"></param>
        /// <param name="aShowCols"></param>
        /// <returns></returns>
        private List<object> MGrid_LoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aShowCols) {
            List<object> lReturn = new List<object>();
            try {
                // An empty or null batch returns an empty list without touching the cache.
                if (aUUIDs == null || aUUIDs.Count == 0) {
                    return lReturn;
                }
                // One batch query fills the cache so the per-row GetPlanDesp calls below usually
                // hit it; with 50 UUIDs and 48 returned, only the two misses trigger single-UUID
                // queries.
                this.GetPlans(aUUIDs);
                foreach (long lUuid in aUUIDs) {
                    ImportPlanViewModel lResultView = new ImportPlanViewModel();
                    lResultView.Name = this.GetPlanDesp(lUuid);
                    lResultView.UUID = lUuid;
                    // ImportName is taken only for UUIDs already in mSelectMap; other rows keep
                    // the view model's default until MGrid_SetSelectValue sets them.
                    if (this.mSelectMap.ContainsKey(lResultView.UUID)) {
                        lResultView.ImportName = this.mSelectMap[lResultView.UUID];
                    }

                    lReturn.Add(lResultView);
                }
            } catch (Exception ex) {
                //写日志  
                LogHelper.Log.Print.Error(ex);
            }
            // On an exception the rows built before it are still returned.
            return lReturn;
        }

        /// <summary>
        /// 把UUID放入索引
        /// </summary>
        /// <param name="aUuid"></param>
        private void MGrid_SelectAdd(long aUuid) {
            try {
                // The first selection stores the plan name as the default import name; an existing
                // entry, possibly edited through the dialog, is kept.
                if (!this.mSelectMap.ContainsKey(aUuid)) {
                    this.mSelectMap[aUuid] = this.GetPlanDesp(aUuid);
                }
            } catch (Exception ex) {
                //写日志                     
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 选中总数变化
        /// </summary>
        /// <param name="aCount"></param>
        private void MGrid_SelectCountChanged(int aCount, int aTotalCount) {
            try {
                this.SetSelectCount(aCount.ToString());

                // Count 0 or total 0 clears the checkbox, equal counts check it, and anything in
                // between sets it indeterminate; 3 of 10 selected gives null.
                if (aTotalCount == 0 || aCount == 0) {
                    this.SetSelectAllCheck(false);
                } else if (aCount == aTotalCount) {
                    this.SetSelectAllCheck(true);
                } else {
                    this.SetSelectAllCheck(null);
                }
            } catch (Exception ex) {
                //写日志                        
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 表格索引命令
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aWheres"></param>
        /// <param name="aSorts"></param>
        /// <returns></returns>
        private DbCommand MGrid_SelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres,
            List<SqlSort> aSorts, SqlColumn keyColumn) {
            // The index query is built with IsShowReport off; wheres, sorts and key column from
            // the helper pass through to BPlan unchanged.
            GridReportFilter lFilter = new GridReportFilter();
            lFilter.IsShowReport = false;
            return BPlan.GridSelectIndexCommand(aKey, lFilter, aWheres, aSorts, keyColumn);
        }

        /// <summary>
        /// 设置选中值
        /// </summary>
        /// <param name="aData"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private void MGrid_SetSelectValue(object aData, bool b) {
            if (Obfuscator.Hidden.Check(3124)) {
                try {
                    ImportPlanViewModel lResultView = aData as ImportPlanViewModel;
                    lResultView.ProSelected = b;
                    // A selected row gets a status text, a visible edit button and an import name;
                    // an unselected row has all three cleared.
                    if (b) {
                        lResultView.SelectStatus = Obfuscator.Hidden.Text(103060);
                        lResultView.ButtonVisibility = Visibility.Visible;
                        // If the UUID has no entry in mSelectMap, ImportName keeps whatever value
                        // it had.
                        if (this.mSelectMap.ContainsKey(lResultView.UUID)) {
                            string lImport = this.mSelectMap[lResultView.UUID];
                            // An empty stored import name falls back to the plan name, so a
                            // selected row never shows a blank import name when its plan name is
                            // known.
                            if (string.IsNullOrEmpty(lImport)) {
                                lResultView.ImportName = lResultView.Name;
                            } else {
                                lResultView.ImportName = lImport;
                            }
                        }
                    } else {
                        lResultView.SelectStatus = "";
                        lResultView.ButtonVisibility = Visibility.Collapsed;
                        lResultView.ImportName = "";
                    }
                } catch (Exception ex) {
                    //写日志                        
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 更新记录总数参数
        /// </summary>
        private void MGrid_UpdateRecordCount() {
            try {
                //调整过滤条数数值
                this.SetRecordCount(this.mGridHelper.ToGetIndexCount().ToString());
            } catch (Exception ex) {
                //写日志                        
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 数据总数
        /// </summary>
        /// <param name="value"></param>
        internal void SetRecordCount(string value) {
            void lMethod() {
                // The value must be an integer string: callers pass counts turned to text or
                // stored texts.
                this.RecordCount.Total = int.Parse(value);
            }

            //检查UI线程
            try {
                InvokeHelper.InvokeOnCheck(this.RecordCount, lMethod);
            } catch (Exception ex) {
                //写日志 
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置选中计数
        /// </summary>
        /// <param name="value"></param>
        internal void SetSelectCount(string value) {
            void lMethod() {
                // Number holds the selected count, next to Total set by SetRecordCount on the same
                // counter control.
                this.RecordCount.Number = int.Parse(value);
            }

            //检查UI线程
            try {
                InvokeHelper.InvokeOnCheck(this.RecordCount, lMethod);
            } catch (Exception ex) {
                //写日志 
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 定时器的到期事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextTimer_Tick(object sender, EventArgs e) {
            //cs系统事件，不需要：检查入口参数
            try {
                // The refresh uses the current account key; BackDisplayCenter reads mSearch itself
                // when it runs, so the latest typed text is applied.
                this.ToDisplayCenter(this.mKey);
            } catch (Exception ex) {
                //写日志   
                LogHelper.Log.Print.Error(ex);
            } finally {
                // Stopping in finally makes each burst of typing produce one tick even if queuing
                // fails.
                this.mTextTimer.Stop();
            }
        }

        /// <summary>
        /// 搜索框内容变化的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                // The text is trimmed, so whitespace-only input counts as empty and removes the
                // search filter.
                this.mSearch = this.textBox_Search.Text.Trim();

                //如果正在计时，就停止
                if (this.mTextTimer.IsEnabled) {
                    // Restarting the timer makes the delay count from the most recent keystroke
                    // rather than the first.
                    this.mTextTimer.Stop();
                }

                //开始新计时
                this.mTextTimer.Start();
            } catch (Exception ex) {
                //写日志 
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 账套变化
        /// </summary>
        /// <param name="value"></param>
        private void comboBox_Account_SelectionChanged(long value) {
            try {
                if (this.comboBox_Account.SelectedItem != null) {
                    MAccountSelect lAccount = this.comboBox_Account.SelectedItem;
                    // The key carries DBType 0 and the account ID as a string; GetPlans and the
                    // index load both depend on it.
                    this.mKey = new DBKey() {
                        DBType = 0,
                        Key = lAccount.AccountID.ToString()
                    };

                    this.SetTextBlock_Message("");
                } else {
                    // Without a selection the key becomes null, GetPlans stops querying and the
                    // message label is shown.
                    this.mKey = null;
                    this.SetTextBlock_Message(Obfuscator.Hidden.Text(103068));
                }

                // Plan names are account-specific, so the cache is emptied before the refresh is
                // queued.
                this.ClearDesp();
                // A null key here queues a clear task instead of an index rebuild.
                this.ToDisplayCenter(this.mKey);
            } catch (Exception ex) {
                //写日志  
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清理账套
        /// </summary>
        private void ClearCustomer() {
            try {
                // The cache and key are cleared before the grid binding, so nothing reloads names
                // for the old account.
                this.ClearDesp();
                this.mKey = null;
                this.mGridHelper.ToBindingDataClear();
            } catch (Exception ex) {
                //写日志    
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 生成账套列表
        /// </summary>
        /// <returns></returns>
        private List<MAccountSelect> GetAccountList(Editor.Domain.CommEnum.EPlatformType aType) {
            try {
                // Only one platform type yields accounts; any other type returns null, which
                // SetAccountList treats like an empty list.
                if (aType != Editor.Domain.CommEnum.EPlatformType.Shenma) {
                    return null;
                }
                //取账套列表
                var lGetAccResult = AccountManager.GetAccountList();
                //判断为空
                if (lGetAccResult == null || lGetAccResult.Count == 0) {
                    return null;
                }

                //检查权限
                bool lCheckPermission = CheckManager.Permission_LocalAccount();

                List<MAccountSelect> lAccountList = new List<MAccountSelect>();
                foreach (var lAcc in lGetAccResult) {
                    // The current user's own account is never offered as an import source.
                    if (lAcc.AccID != MainManager.CurrentUser.AccID) {
                        // Local-library accounts appear only when the local-account permission
                        // check passes; other accounts always appear, and IsCloud records which
                        // kind each is.
                        if (lCheckPermission || lAcc.ShenmaData.IsCloud != EAccountLib.Local) {
                            lAccountList.Add(new MAccountSelect() { AccountName = lAcc.AccName, AccountID = lAcc.AccID, IsCloud = lAcc.ShenmaData.IsCloud != EAccountLib.Local });
                        }
                    }
                }
                return lAccountList;
            } catch (Exception ex) {
                //写日志
                LogHelper.Log.Print.Error(ex);
                // Errors return null, which callers handle the same as no accounts.
                return null;
            }
        }

        /// <summary>
        /// 刷新表格
        /// </summary>
        /// <param name="value"></param>
        private void BackDisplayCenter(LIFOTaskState value) {
            if (Obfuscator.Hidden.Check(3128)) {
                try {
                    // A task with parameters rebuilds the grid index; a task without any clears
                    // the account data.
                    if (value != null && value.TaskParam != null) {
                        // Cancelled tasks are skipped without touching the grid.
                        if (value.TaskCancel) {
                            return;
                        }

                        object[] objs = value.TaskParam;
                        DBKey lKey = objs[0] as DBKey;

                        List<SqlWhere> lExternalWheres = new List<SqlWhere>();
                        // An empty search passes null wheres, so the index covers every plan of
                        // the account.
                        if (string.IsNullOrEmpty(this.mSearch)) {
                            lExternalWheres = null;
                        } else {
                            SqlWhere lWhereMain = new SqlWhere();
                            lWhereMain.ColumnName = Obfuscator.Hidden.Text(103090);
                            lWhereMain.Connection = ESqlConnectionSign.And;
                            lWhereMain.Search = ESqlSearchSign.Like;
                            lWhereMain.TableName = ImportPlanViewModel.TableName;
                            // The LIKE value wraps the trimmed search text between two stored
                            // texts, and the where is added to one column of the plan table.
                            lWhereMain.Value = Obfuscator.Hidden.Text(103102) + this.mSearch + Obfuscator.Hidden.Text(103108);
                            lExternalWheres.Add(lWhereMain);
                        }

                        //初始化排序表达式，生成默认索引
                        this.mGridHelper.ToLoadBindingDataIndex(this.mKey, lExternalWheres, null);
                    } else {
                        if (value.TaskCancel) {
                            return;
                        }

                        //清空账套数据
                        this.ClearCustomer();
                    }
                } catch (Exception ex) {
                    //写日志   
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 提示信息标签
        /// </summary>
        /// <param name="aMessage"></param>
        private void SetTextBlock_Message(string aMessage) {
            void lMethod() {
                // An empty message both hides the label and clears its text, so no stale text
                // shows if it is made visible elsewhere.
                if (string.IsNullOrEmpty(aMessage)) {
                    this.TextBlock_Message.Visibility = Visibility.Collapsed;
                    this.TextBlock_Message.Text = "";
                } else {
                    this.TextBlock_Message.Visibility = Visibility.Visible;
                    this.TextBlock_Message.Text = aMessage;
                }
            }

            try {
                InvokeHelper.Invoke(this, lMethod);
            } catch (Exception ex) {
                //写日志    
                LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(103114), ex);
            }
        }

        /// <summary>
        /// 设置弹出窗口
        /// </summary>
        /// <param name="aWindow"></param>
        public void SetOwnerWindow(Window aWindow) {
            void lMethod() {
                // The stored window becomes the owner of the ImportPlanEdit dialog opened in
                // MGrid_ButtonClick, which is centered on it.
                this.mOwnerWindow = aWindow;
            }
            try {
                InvokeHelper.Invoke(this, lMethod);
            } catch (Exception ex) {
                //写日志   
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置账套列表
        /// </summary>
        /// <param name="aType"></param>
        internal void SetAccountList(Editor.Domain.CommEnum.EPlatformType aType) {
            void lMethod() {
                List<MAccountSelect> lAccounts = this.GetAccountList(aType);
                if (lAccounts != null && lAccounts.Count > 0) {
                    // Accounts are loaded and the first is selected by default; with none, the
                    // combo is cleared and a clear task is queued so the grid empties.
                    this.comboBox_Account.LoadData(lAccounts);
                    this.comboBox_Account.ToSelect(lAccounts[0]);
                } else {
                    this.comboBox_Account.ToClear();
                    this.ToClearDisplayCenter();
                }
            }
            try {
                InvokeHelper.InvokeOnCheck(this.comboBox_Account, lMethod);
            } catch (Exception ex) {
                //写日志   
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 返回当前选择的Plan
        /// </summary>
        /// <returns></returns>
        internal ImportPlanSelectModel GetSelectPlans() {
            try {
                ImportPlanSelectModel lReturn = new ImportPlanSelectModel();
                // The result pairs the current account key with a fresh map of selected UUIDs to
                // import names.
                lReturn.Key = this.mKey;
                lReturn.DicSelectPlans = new ConcurrentDictionary<long, string>();

                List<long> lUUIDs = this.mGridHelper.ToGetSelected();
                if (lUUIDs != null && lUUIDs.Count > 0) {
                    foreach (long lId in lUUIDs) {
                        // The edited or default import name from mSelectMap wins; a selected UUID
                        // without an entry falls back to its plan name, so UUID 7 named "A" and
                        // never edited maps to "A".
                        if (this.mSelectMap.ContainsKey(lId)) {
                            lReturn.DicSelectPlans[lId] = this.mSelectMap[lId];
                        } else {
                            lReturn.DicSelectPlans[lId] = this.GetPlanDesp(lId);
                        }
                    }
                }
                return lReturn;
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
                // Any error returns null rather than a partial selection.
                return null;
            }
        }
    }
}
