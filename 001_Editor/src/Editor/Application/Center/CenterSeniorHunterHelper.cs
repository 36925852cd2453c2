/*
 * Drives the senior-hunter grid screen and decides how it is refreshed. It wires a
 * CenterSeniorHunter control's grid, action panel, edit panel, filter label, search box, menus and
 * hotkeys to shared helpers. Refresh requests from ToDisplayCenter, sort changes and filter
 * changes are queued on a LIFOTaskTimer whose work function, ExcuteDisplayCenter, compares the
 * current key, report filter, sort list and filter SQL with the values it recorded last time. It
 * then either reloads the grid index or only updates the bound rows. Selection changes flow back
 * through DataGridHelper callbacks into the select-all checkbox, the count text and the edit
 * panel, with _Key, the two sort lists and the static report-filter snapshot as the shared state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Application.AppSystem;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Config;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
using Pro.Common;
using Pro.ExControls.UserControls.Filter;
using MControl = Editor.Domain.EditorDB.MSeniorHunter;
using DControl = Editor.Domain.EditorDB.JW_SeniorHunter;
using BControl = Editor.BLL.EditorDB.BSeniorHunter;
using CenterControl = Editor.Application.Center.CenterSeniorHunter;
namespace Editor.Application.Center {
    /// <summary>
    /// Built once per control, and the constructor runs Init, so handlers and callbacks are in
    /// place as soon as the object exists. Most handlers wrap their work in try/catch and log the
    /// exception, so a failing action does not escape to WPF.
    /// </summary>
    public class CenterSeniorHunterHelper {
        //数据表格助手
        private DataGridHelper _DataGridHelper;
        //操作区助手
        private SeniorHunterActionHelper _ActionHelper;
        //编辑区助手
        private SeniorHunterEditHelper _EditHelper;
        //界面
        private CenterControl _Control;
        //弹出过滤器
        private PopupFilter _PopupFilter = new PopupFilter();
        //排序条件
        private List<SqlSort> mNewSqlSorts = DataGridConfig.SeniorHunter.DefaultSort;
        //关键数据库
        private DBKey _Key;
        //统计报告过滤器
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();
        //排序条件
        private List<SqlSort> _SqlSorts = DataGridConfig.SeniorHunter.DefaultSort;
        //查询条件
        private List<SqlWhere> _SqlWheres = null;
        //需求重载
        private bool _NeedReload;
        //任务队列工作组
        private LIFOTaskTimer _WorkerTimer;
        //复制
        private RoutedCommand Command_Copy = new RoutedCommand();
        //剪切
        private RoutedCommand Command_Cut = new RoutedCommand();
        //粘贴
        private RoutedCommand Command_Paste = new RoutedCommand();
        //删除
        private RoutedCommand Command_Delete = new RoutedCommand();
        //删除重添加
        private RoutedCommand Command_DeleteReAdd = new RoutedCommand();
        //还原
        private RoutedCommand Command_Restore = new RoutedCommand();
        //全选
        private RoutedCommand Command_SelectAll = new RoutedCommand();
        //控制界面构造体
        public CenterSeniorHunterHelper(CenterControl aControl) {
            // _Control must be set before Init runs, because every step of Init reads the
            // control's children.
            _Control = aControl;
            Init();
        }
        //初始化
        private void Init() {
            // An exception anywhere here is logged and ends Init, so every handler, callback and
            // hotkey after the failing step is left unwired.
            try {
                //> 固定列数
                _Control.CenterSeniorHunterGrid.FrozenColumnCount = 4;
                //> 调整最大宽度
                for (int i = 0; i < _Control.CenterSeniorHunterGrid.FrozenColumnCount; i++) {
                    // Only the frozen columns are capped: with FrozenColumnCount 4, columns 0
                    // through 3 get a MaxWidth of 600 and later columns keep their own limits.
                    _Control.CenterSeniorHunterGrid.Columns[i].MaxWidth = 600;
                }
                //> 工作组
                _WorkerTimer = new LIFOTaskTimer(ExcuteDisplayCenter);
                //> 连接操作区助手
                _ActionHelper = new SeniorHunterActionHelper(_Control.ActionPanel_SeniorHunter);
                //> 连接编辑区助手
                _EditHelper = new SeniorHunterEditHelper(_Control.Edit_SeniorHunter);
                //> 连接数据表格助手
                _DataGridHelper = new DataGridHelper(_Control, _Control.CenterSeniorHunterGrid, _Control.MyScrollBar, _Control.BusySign);
                //> 全选
                _Control.SelectAllCheck.Checked += SelectAllCheck_Checked;
                //> 全不选
                _Control.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
                //> 设置拷贝内容
                _DataGridHelper.GridCopyItem = ToCopyMSeniorHunter;
                //> 设置双击事件
                _DataGridHelper.GridDoubleClick = GridDoubleClick;
                //> 设置编辑器加载事件
                _DataGridHelper.GridEditorLoad = GridEditorLoad;
                //> 设置加载数据指令
                _DataGridHelper.GridLoadData = GridLoadData;
                //> 设置选中的数量
                _DataGridHelper.GridSelectCountChanged = GridSelectCountChanged;
                //> 设置索引指令
                _DataGridHelper.GridSelectIndexCommand = GridSelectIndexCommand;
                //> 设置选中是指令
                _DataGridHelper.GridSetSelectValue = GridSetSelectValue;
                //> 设置排序变更时
                _DataGridHelper.GridSortBindingDataIndex = GridSortBindingDataIndex;
                //> 设置更新数据
                _DataGridHelper.GridUpdateEditData = GridUpdateEditData;
                //> 设置更新记录数
                _DataGridHelper.GridUpdateRecordCount = GridUpdateRecordCount;
                //> 设置清空同栏信息
                _DataGridHelper.GridClearMateInfo = GridClearMateInfo;
                //> 设置默认排序数组
                _DataGridHelper.DefaultSorts = mNewSqlSorts;
                //> 设置显示列
                _DataGridHelper.ShowColumns = DataGridConfig.SeniorHunter.GridShowColumns.ToArray();
                //> 设置索引列
                _DataGridHelper.IndexColumn = DataGridConfig.SeniorHunter.IndexColumn;
                //> 初始化数据表格控件
                _DataGridHelper.InitControl();
                //> 设置过滤器清除事件
                _Control.Filter_LabelControl.FilterClearEvent += Filter_ClearEvent;
                //> 设置过滤器关闭头搜索
                _Control.Filter_LabelControl.FilterHeaderCloseEvent += Filter_FilterHeaderCloseEvent;
                //> 设置过滤器关闭文本搜索
                _Control.Filter_LabelControl.FilterTextCloseEvent += Filter_FilterTextCloseEvent;
                // Each filter-close handler removes one kind of search from FilterManager and then
                // asks MainManager to redisplay with the current key, so the next display task
                // sees the changed filter SQL.
                _Control.Filter_LabelControl.FilterTemplateCloseEvent += Filter_TemplateCloseEvent;
                //> 设置click事件
                _Control.CenterSeniorHunterGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ButtonPopup_Click));
                //> 设置文本查找
                _Control.TextBox_Search.Search += TextBox_Search_Search;
                //菜单事件
                _Control.Menu_Copy.Click += Operate_Copy_Click;
                _Control.Menu_Cut.Click += Operate_Cut_Click;
                _Control.Menu_Paste.Click += Operate_Paste_Click;
                _Control.Menu_Delete.Click += Operate_Delete_Click;
                _Control.Menu_DeleteReAdd.Click += Operate_DeleteAdd_Click;
                _Control.Menu_Restore.Click += Operate_Restore_Click;
                // Upload and Export are reachable from the menu only; no hotkey block below binds
                // them.
                _Control.Menu_Upload.Click += Operate_Upload_Click;
                _Control.Menu_SelectAll.Click += Operate_SelectAll_Click;
                _Control.Menu_Export.Click += Operate_Export_Click;
                // h_Column_Config opens the column option dialog handled by h_Column_Config_Click.
                _Control.h_Column_Config.Click += h_Column_Config_Click;
                //> 获取刷新界面的快捷键
                HotkeyModel aModel = null;
                // Each hotkey block runs only when HotkeyManager returns a model for its key; with
                // no model that command binding is left as it was and only the menu item triggers
                // the action.
                aModel = HotkeyManager.GetHotkey(Consts.MainWindow_HotKey_Refresh_Center);
                if (aModel != null) {
                    // The refresh hotkey is bound to Command_SelectAll and
                    // Operate_SelectAll_Executed, so pressing it runs SelectAll, which re-selects
                    // every indexed row and updates the bound data.
                    _Control.Command_Refresh.Command = Command_SelectAll;
                    _Control.Command_Refresh.Executed += Operate_SelectAll_Executed;
                    _Control.CommandBinding_Refresh.Key = aModel.Key;
                    _Control.CommandBinding_Refresh.Modifiers = aModel.Modifier;
                    // The binding's command is read back from the control's command object after
                    // it has been assigned, so key, modifiers and executed handler all point at
                    // the same RoutedCommand.
                    _Control.CommandBinding_Refresh.Command = _Control.Command_Refresh.Command;
                }
                //获取复制的快捷键
                aModel = HotkeyManager.GetHotkey(Consts.MainWindow_HotKey_Copy_Center);
                if (aModel != null) {
                    _Control.Command_Copy.Command = Command_Copy;
                    _Control.Command_Copy.Executed += Operate_Copy_Executed;
                    _Control.CommandBinding_Copy.Key = aModel.Key;
                    _Control.CommandBinding_Copy.Modifiers = aModel.Modifier;
                    _Control.CommandBinding_Copy.Command = _Control.Command_Copy.Command;
                }
                //获取剪切的快捷键
                aModel = HotkeyManager.GetHotkey(Consts.MainWindow_HotKey_Cut_Center);
                if (aModel != null) {
                    _Control.Command_Cut.Command = Command_Cut;
                    _Control.Command_Cut.Executed += Operate_Cut_Executed;
                    _Control.CommandBinding_Cut.Key = aModel.Key;
                    _Control.CommandBinding_Cut.Modifiers = aModel.Modifier;
                    _Control.CommandBinding_Cut.Command = _Control.Command_Cut.Command;
                }
                //获取粘贴的快捷键
                aModel = HotkeyManager.GetHotkey(Consts.MainWindow_HotKey_Paste_Center);
                if (aModel != null) {
                    _Control.Command_Paste.Command = Command_Paste;
                    _Control.Command_Paste.Executed += Operate_Paste_Executed;
                    _Control.CommandBinding_Paste.Key = aModel.Key;
                    _Control.CommandBinding_Paste.Modifiers = aModel.Modifier;
                    _Control.CommandBinding_Paste.Command = _Control.Command_Paste.Command;
                }
                //获取删除的快捷键
                aModel = HotkeyManager.GetHotkey(Consts.MainWindow_HotKey_Delete_Center);
                if (aModel != null) {
                    _Control.Command_Delete.Command = Command_Delete;
                    _Control.Command_Delete.Executed += Operate_Delete_Executed;
                    _Control.CommandBinding_Delete.Key = aModel.Key;
                    _Control.CommandBinding_Delete.Modifiers = aModel.Modifier;
                    _Control.CommandBinding_Delete.Command = _Control.Command_Delete.Command;
                }
                //获取删除重添加的快捷键
                aModel = HotkeyManager.GetHotkey(Consts.MainWindow_HotKey_DeleteReAdd_Center);
                if (aModel != null) {
                    _Control.Command_DeleteReAdd.Command = Command_DeleteReAdd;
                    _Control.Command_DeleteReAdd.Executed += Operate_DeleteAdd_Executed;
                    _Control.CommandBinding_DeleteReAdd.Key = aModel.Key;
                    _Control.CommandBinding_DeleteReAdd.Modifiers = aModel.Modifier;
                    _Control.CommandBinding_DeleteReAdd.Command = _Control.Command_DeleteReAdd.Command;
                }
                //获取还原的快捷键
                aModel = HotkeyManager.GetHotkey(Consts.MainWindow_HotKey_Restore_Center);
                if (aModel != null) {
                    _Control.Command_Restore.Command = Command_Restore;
                    _Control.Command_Restore.Executed += Operate_Restore_Executed;
                    _Control.CommandBinding_Restore.Key = aModel.Key;
                    _Control.CommandBinding_Restore.Modifiers = aModel.Modifier;
                    _Control.CommandBinding_Restore.Command = _Control.Command_Restore.Command;
                }
                //设置编辑区的取值事件
                _EditHelper.GetSelectedUuid = GetSelectedUuid;
                //设置操作区的取值事件
                _ActionHelper.GetSelectedUuid = GetSelectedUuid;
                // GetAllUuid returns every uuid in the grid's current index, while GetSelectedUuid
                // returns only the selected ones.
                _ActionHelper.GetAllUuid = () => {
                    return _DataGridHelper.ToGetIndexAll();
                };
                // GetKey hands out the live _Key object, which ExcuteDisplayCenter updates in
                // place under lock.
                _ActionHelper.GetKey = GetKey;
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //获取选中
        private List<long> GetSelectedUuid() {
            // Used by both the edit and action panels, so each sees the grid's selection as it is
            // at the moment they ask.
            return _DataGridHelper.ToGetSelected();
        }

        //菜单 复制
        private void Operate_Copy_Click(object sender, RoutedEventArgs e) {
            // Menu handlers forward straight to the action helper; the hotkey handlers further
            // down call the same methods, so menu and keyboard behave alike.
            try { _ActionHelper.Copy(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //菜单 剪切
        private void Operate_Cut_Click(object sender, RoutedEventArgs e) {
            try { _ActionHelper.Cut(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //菜单 删除
        private void Operate_Delete_Click(object sender, RoutedEventArgs e) {
            try { _ActionHelper.Delete(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //菜单 删除添加
        private void Operate_DeleteAdd_Click(object sender, RoutedEventArgs e) {
            try { _ActionHelper.DeleteReAdd(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //菜单 粘贴
        private void Operate_Paste_Click(object sender, RoutedEventArgs e) {
            try { _ActionHelper.Paste(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //菜单 还原
        private void Operate_Restore_Click(object sender, RoutedEventArgs e) {
            try { _ActionHelper.Restore(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //菜单 全选
        private void Operate_SelectAll_Click(object sender, RoutedEventArgs e) {
            // Select-all stays in this class because SelectAll changes the grid selection, the
            // edit panel and the checkbox state together.
            try { SelectAll(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //菜单 上传
        private void Operate_Upload_Click(object sender, RoutedEventArgs e) {
            try { _ActionHelper.Upload(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //菜单 导出
        private void Operate_Export_Click(object sender, RoutedEventArgs e) {
            // The menu goes through Export, the same internal method other callers in the assembly
            // can use.
            try { Export(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //导出
        internal void Export() {
            try { _ActionHelper.Export(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //过滤器 清除
        private void Filter_ClearEvent(object sender, RoutedEventArgs e) {
            try { FilterClear(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //过滤器 关闭头搜索
        private void Filter_FilterHeaderCloseEvent(object sender, RoutedEventArgs e) {
            // The header-close event carries the header name as its sender; its ToString value is
            // the key passed to FilterManager.CloseHeaderSearch.
            try { FilterHeaderClose(sender.ToString()); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //过滤器 关闭文本搜索
        private void Filter_FilterTextCloseEvent(object sender, RoutedEventArgs e) {
            try { FilterTextClose(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //过滤器 关闭模板搜索
        private void Filter_TemplateCloseEvent(object sender, RoutedEventArgs e) {
            try { FilterTemplateClose(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 信息条过滤器
        /// </summary>
        private void ButtonPopup_Click(object sender, RoutedEventArgs e) {
            // Registered for every ToggleButton Checked event bubbling through the grid, so it
            // first discards anything that is not a header filter button.
            try {
                //得到控件
                ToggleButton btn = e.OriginalSource as ToggleButton;
                // Only a button named HeaderFilterButton whose Tag holds a DataGridColumnHeader
                // with a column goes on; anything else returns quietly.
                if (btn == null || btn.Name != "HeaderFilterButton") { return; }
                DataGridColumnHeader gridHeader = btn.Tag as DataGridColumnHeader;
                if (gridHeader == null) { return; }
                DataGridColumn gridColumn = gridHeader.Column;
                if (gridColumn == null) { return; }
                string aMemberPath = gridColumn.SortMemberPath.ToLower();
                // The header text, not the member path, picks the case below, so a header renamed
                // without updating these cases opens no filter.
                string aHeader = gridColumn.Header.ToString();
                //检查是否可以启动过滤
                ConcurrentDictionary<string, MHeaderSearch> dics = new ConcurrentDictionary<string, MHeaderSearch>();
                // When the shared header searches for this data type already hold four or more
                // entries, a tip popup is shown instead. For example, with four active column
                // filters a click on a fifth header only shows the tip.
                if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorHunter, out dics)) {
                    if (dics != null) {
                        if (dics.Count >= 4) {
                            _PopupFilter.Popup("", aHeader, btn, FilterEnum.TipFilter, 2);
                            return;
                        }
                    }
                }
                //配置回调
                _PopupFilter.Sure_Delegate = Sure_Delegate;
                // Sure_Delegate is attached before each popup so a confirmed choice becomes a
                // header search. Each case picks the filter kind; list filters get an item source
                // and text filters a search-sign source before Popup is called. Headers without a
                // case open nothing.
                switch (aHeader) {
                    case "使用情况":
                        _PopupFilter.FilterItemSource = Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                        _PopupFilter.Popup(nameof(JW_SeniorHunter.OnlineStatus), aHeader, btn, FilterEnum.EnumFilter, 2);
                        break;
                    case "推广暂停":
                        _PopupFilter.FilterItemSource = Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                        _PopupFilter.Popup(nameof(JW_SeniorHunter.Pause), aHeader, btn, FilterEnum.EnumFilter, 2);
                        break;
                    case "账户分组名":
                        _PopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        _PopupFilter.Popup("账户分组", aHeader, btn, FilterEnum.TextFilter, 2);
                        break;
                    case "计划分组名":
                        _PopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        _PopupFilter.Popup("计划分组", aHeader, btn, FilterEnum.TextFilter, 2);
                        break;
                    case "关键词":
                        _PopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        _PopupFilter.Popup("关键词", aHeader, btn, FilterEnum.TextFilter, 2);
                        break;
                    case "组状态":
                        _PopupFilter.Popup("进度", aHeader, btn, FilterEnum.DigitFilter, 2);
                        break;
                    case "关键词数":
                        _PopupFilter.Popup("关键词数", aHeader, btn, FilterEnum.DigitFilter, 0);
                        break;
                    case "投放网址数":
                        _PopupFilter.Popup("投放网址", aHeader, btn, FilterEnum.DigitFilter, 0);
                        break;
                    case "平均出价":
                        _PopupFilter.Popup("Cpc", aHeader, btn, FilterEnum.DigitFilter, 0);
                        break;
                    case "账户数":
                        _PopupFilter.Popup("账户数", aHeader, btn, FilterEnum.DigitFilter, 0);
                        break;
                    case "计划分组":
                        _PopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        _PopupFilter.Popup("计划分组", aHeader, btn, FilterEnum.TextFilter, 2);
                        break;
                    case "计划名":
                        _PopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        _PopupFilter.Popup("PlanName", aHeader, btn, FilterEnum.TextFilter, 2);
                        break;
                    case "组名称":
                        _PopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        _PopupFilter.Popup("GroupName", aHeader, btn, FilterEnum.TextFilter, 2);
                        break;
                    case "标签":
                        _PopupFilter.FilterItemSource = Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                        // The tag header uses its own filter kind, takes its name from a constant
                        // rather than a literal, and passes an extra true argument.
                        _PopupFilter.Popup(Consts.MainWindow_Filter_TuiGuangBiaoQian, aHeader, btn, FilterEnum.EditStateFilter, 0, true);
                        break;
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }



        //全选
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e) {
            // SelectAll and SelectAllUnchecked return at once while _SetSelected is true, so
            // IsChecked changes made from code do not re-enter them.
            try { SelectAll(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //全不选
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e) {
            try { SelectAllUnchecked(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //正在设置全选框
        private bool _SetSelected;
        //需要重载
        private bool NeedReload {
            // Read and cleared by ExcuteDisplayCenter; SetNeedReload and ToClearDisplayCenterInner
            // write the field directly.
            get { return _NeedReload; }
            set { _NeedReload = value; }
        }
        public void SetNeedReload() {
            try {
                // Only marks the flag; nothing reloads until the next display task consumes it and
                // forces a full index load.
                _NeedReload = true;
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //触发界面重载
        public void ToClearDisplayCenter() {
            try {
                if (_Control != null) {
                    // Queues a task built from null; ExcuteDisplayCenter sends a state without a
                    // TaskParam down its clear branch.
                    LIFOTaskState aState = new LIFOTaskState(null);
                    _WorkerTimer.AddTask(aState);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //触发界面重载
        public void ToDisplayCenter(DBKey akey) {
            try {
                if (_Control != null) {
                    // Both branches queue a task built from the given key, so a null key is passed
                    // on unchanged as the task parameter.
                    if (akey == null) {
                        LIFOTaskState aState = new LIFOTaskState(null);
                        _WorkerTimer.AddTask(aState);
                    } else {
                        LIFOTaskState aState = new LIFOTaskState(akey);
                        _WorkerTimer.AddTask(aState);
                    }
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //界面清空
        public void ToClearCenter() {
            try {
                // Clears on the calling thread, then polls every 10 ms until DataGridHelper
                // reports binding complete, so this returns only after the grid has finished the
                // clear.
                ToClearDisplayCenterInner();
                while (_DataGridHelper.BindingComplate == false) {
                    System.Threading.Thread.Sleep(10);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //界面清空内部
        private void ToClearDisplayCenterInner() {
            try {
                // _Key is nulled under the same lock ExcuteDisplayCenter holds while it rebuilds
                // the key, so the two do not interleave on it.
                lock (this) {
                    _Key = null;
                }
                // Setting the flag makes the next display task do a full index reload even if key,
                // filters and sorts match the recorded ones.
                _NeedReload = true;
                _DataGridHelper.ToBindingDataClear();
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //工作组工作函数
        private void ExcuteDisplayCenter(LIFOTaskState aState) {
            try {
                // A state with a parameter takes the refresh path; otherwise the else branch
                // clears the grid.
                if (aState != null && aState.TaskParam != null) {
                    // A task cancelled before it runs does nothing.
                    if (aState.TaskCancel) { return; }
                    // The parameter is read as an object array whose first element is the key; an
                    // element that is not a DBKey gives a null aKey.
                    DBKey aKey = ((object[])aState.TaskParam)[0] as DBKey;
                    bool aNeedReload = false;
                    // The flag is consumed here, so one SetNeedReload forces one full reload and
                    // later tasks go back to comparing.
                    if (NeedReload) {
                        NeedReload = false;
                        aNeedReload = true;
                    }
                    // Each later check runs only if no earlier reason has already forced a reload.
                    // The snapshots below are still refreshed on every task, so the next task
                    // compares against current values.
                    if (aNeedReload == false && !DataGridCompare.CompareDBKey(aKey, _Key)) {
                        aNeedReload = true;
                    }
                    // _Key is reused and changed in place rather than replaced, so anyone holding
                    // the reference from GetKey sees the new type and key.
                    lock (this) {
                        if (_Key == null) {
                            _Key = new DBKey();
                        }
                        if (aKey != null) {
                            _Key.DBType = aKey.GetDBType();
                            _Key.Key = aKey.Key;
                        }
                    }
                    // mRecordReportFilter is the snapshot that GridLoadData and
                    // GridSelectIndexCommand send to the queries. A change in
                    // FilterManager.ReportFilter's show flag or dates forces a reload and is
                    // copied here before the grid queries run.
                    if (aNeedReload == false && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter)) {
                        aNeedReload = true;
                    }
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    // mNewSqlSorts holds the sort last applied, and _SqlSorts holds the one
                    // requested by GridSortBindingDataIndex or ClearReportSortAndHeader. A
                    // difference forces a reload, after which both refer to the same list.
                    if (aNeedReload == false && !DataGridCompare.CompareSqlSort(mNewSqlSorts, _SqlSorts)) {
                        aNeedReload = true;
                    }
                    mNewSqlSorts = _SqlSorts;
                    // The filter SQL is rebuilt from FilterManager on every task, so header, text
                    // and template searches changed elsewhere are picked up here.
                    List<SqlWhere> aNewSqlWhere = FilterManager.GetFilterSql(EDataType.SeniorHunter);
                    if (aNeedReload == false && !DataGridCompare.CompareSqlWhere(_SqlWheres, aNewSqlWhere)) {
                        aNeedReload = true;
                    }
                    _SqlWheres = aNewSqlWhere;
                    // A full reload rebuilds the index from key, filters and sorts; otherwise only
                    // rows already indexed are refreshed. For example, a sort click changes
                    // _SqlSorts, the sort comparison fails, and ToLoadBindingDataIndex runs. The
                    // edit panel reloads in both cases.
                    if (aNeedReload) {
                        _DataGridHelper.ToLoadBindingDataIndex(_Key, _SqlWheres, mNewSqlSorts);
                    } else {
                        _DataGridHelper.ToBindingDataUpdate(_Key);
                    }
                    _EditHelper.ToLoadData(_Key);
                } else {
                    // Clear branch: a cancelled task skips the clear.
                    if (aState.TaskCancel) { return; }
                    ToClearDisplayCenterInner();
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //添加删除操作
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids) {
            // Forwards row additions and deletions straight to the grid helper without a catch, so
            // its exceptions reach the caller.
            _DataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        //显示统报告
        public void ShowReportColumn(bool aShow) {
            try {
                // The visibility changes are handed to InvokeHelper.InvokeOnCheck with the control
                // at Normal priority instead of being set directly.
                InvokeHelper.InvokeOnCheck(_Control, new Action(() => {
                    Visibility aVisibility = Visibility.Collapsed;
                    if (aShow) {
                        aVisibility = Visibility.Visible;
                    } else {
                        aVisibility = Visibility.Collapsed;
                        // Hiding the report columns first drops any sort or header filter on them,
                        // so the grid is not left sorted or filtered by a column that is no longer
                        // shown.
                        ClearReportSortAndHeader();
                    }
                    // Each of the five report columns is assigned only when its visibility
                    // actually differs.
                    if (_Control.RCost.Visibility != aVisibility) {
                        _Control.RCost.Visibility = aVisibility;
                    }
                    if (_Control.RClick.Visibility != aVisibility) {
                        _Control.RClick.Visibility = aVisibility;
                    }
                    if (_Control.RImpression.Visibility != aVisibility) {
                        _Control.RImpression.Visibility = aVisibility;
                    }
                    if (_Control.RCtr.Visibility != aVisibility) {
                        _Control.RCtr.Visibility = aVisibility;
                    }
                    if (_Control.RCpc.Visibility != aVisibility) {
                        _Control.RCpc.Visibility = aVisibility;
                    }
                }), DispatcherPriority.Normal);
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //清除报告相关的排序和表头搜索
        public void ClearReportSortAndHeader() {
            try {
                // Sorts on report columns are removed from the applied list. For example, a list
                // holding only a report-column sort becomes empty and falls back to DefaultSort
                // below.
                if (mNewSqlSorts != null) {
                    mNewSqlSorts.RemoveAll(s => DataGridConfig.SeniorHunter.ReportColumns.Contains(s.ColumnName));
                }
                if (mNewSqlSorts == null || mNewSqlSorts.Count == 0) {
                    mNewSqlSorts = DataGridConfig.SeniorHunter.DefaultSort;
                    // _SqlSorts is replaced only when it is null or empty, so a non-empty
                    // requested sort stays as it is.
                    if (_SqlSorts == null || _SqlSorts.Count == 0) _SqlSorts = mNewSqlSorts;
                }
                // Header searches are closed only for report columns that currently have one, and
                // this method does not redisplay the grid itself.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorHunter) && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorHunter] != null) {
                    foreach (string aColumn in DataGridConfig.SeniorHunter.ReportColumns) {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorHunter].ContainsKey(aColumn)) {
                            FilterManager.CloseHeaderSearch(EDataType.SeniorHunter, aColumn);
                        }
                    }
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        #region 快捷键
        /// <summary>
        /// These hotkey handlers mirror the menu handlers and call the same action-helper methods.
        /// </summary>
        void Operate_Copy_Executed(object sender, ExecutedRoutedEventArgs e) {
            try {
                _ActionHelper.Copy();
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        void Operate_Cut_Executed(object sender, ExecutedRoutedEventArgs e) {
            try {
                _ActionHelper.Cut();
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        void Operate_Paste_Executed(object sender, ExecutedRoutedEventArgs e) {
            try {
                _ActionHelper.Paste();
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        void Operate_Delete_Executed(object sender, ExecutedRoutedEventArgs e) {
            try {
                _ActionHelper.Delete();
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        void Operate_DeleteAdd_Executed(object sender, ExecutedRoutedEventArgs e) {
            try {
                _ActionHelper.DeleteReAdd();
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        void Operate_Restore_Executed(object sender, ExecutedRoutedEventArgs e) {
            try {
                _ActionHelper.Restore();
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        void Operate_SelectAll_Executed(object sender, ExecutedRoutedEventArgs e) {
            try { SelectAll(); } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        #endregion

        //为全选设置值
        private void SetSelectedAllVaule(bool? value) {
            if (_Control != null) {
                // _SetSelected is true only while IsChecked is assigned inside the invoked action,
                // which lets the checkbox handlers tell code changes from user clicks.
                InvokeHelper.Invoke(_Control, new Action(() => {
                    _SetSelected = true;
                    // A null value shows the checkbox as indeterminate, which is what
                    // GridSelectCountChanged uses for a partial selection.
                    _Control.SelectAllCheck.IsChecked = value;
                    _SetSelected = false;
                }), DispatcherPriority.Normal);
            }
        }
        //全选
        private void SelectAll() {
            // Skipped while the checkbox is being set from code, so a programmatic check does not
            // run a second full select.
            if (_SetSelected) { return; }
            try {
                // Binding state is read before selecting; if binding was not complete at the
                // start, the box ends indeterminate rather than checked.
                bool abindingData = _DataGridHelper.BindingComplate;
                // The selection is cleared first and then every uuid in the current index is
                // selected, so the result is exactly the indexed rows.
                _DataGridHelper.ToClearSelect();
                List<long> mLongs = _DataGridHelper.ToGetIndexAll();
                if (mLongs != null && mLongs.Count > 0) {
                    foreach (long aUuid in mLongs) {
                        _DataGridHelper.ToSetSelect(aUuid);
                    }
                }
                // Rows are refreshed and the edit panel reloaded with the current key so both
                // reflect the new selection.
                _DataGridHelper.ToBindingDataUpdate(_Key);
                _EditHelper.ToLoadData(_Key);
                if (abindingData) {
                    SetSelectedAllVaule(true);
                } else {
                    SetSelectedAllVaule(null);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        //全不选
        private void SelectAllUnchecked() {
            if (_SetSelected) { return; }
            try {
                // Does nothing when no row is selected, which also avoids an edit-panel reload and
                // a checkbox write.
                if (_DataGridHelper.ToGetSelectCount() != 0) {
                    _DataGridHelper.ToClearSelect();
                    _DataGridHelper.ToBindingDataUpdate(_Key);
                    _EditHelper.ToLoadData(_Key);
                    SetSelectedAllVaule(false);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //清除过滤器
        private void FilterClear() {
            // Each close removes search state in FilterManager and then goes through MainManager
            // with the current key, so the refresh follows the usual display path.
            FilterManager.CloseAll(EDataType.SeniorHunter);
            MainManager.ToDisplayCenter(_Key);
        }
        //清除关系过滤器
        private void FilterHeaderClose(string aHeader) {
            FilterManager.CloseHeaderSearch(EDataType.SeniorHunter, aHeader);
            MainManager.ToDisplayCenter(_Key);
        }
        //清除文本过滤器
        private void FilterTextClose() {
            FilterManager.CloseTextSearch(EDataType.SeniorHunter);
            MainManager.ToDisplayCenter(_Key);
        }
        //清除模板过滤器
        private void FilterTemplateClose() {
            FilterManager.CloseTemplateSearch(EDataType.SeniorHunter);
            MainManager.ToDisplayCenter(_Key);
        }
        //设置弹出过滤器确认事件
        private void Sure_Delegate(string aHeader, FilterSign sign, List<FilterItem> values, FilterEnum aEnumFilter, string aCNName) {
            // Turns the popup's confirmed values and sign into one header search item for this
            // data type.
            var commongData = Convert.HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign SQLSearchSign = Convert.HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);
            MHeaderSearchItem mSearchFilter = new MHeaderSearchItem();
            // Union and report columns get an empty table name and other columns get the senior
            // hunter table's name; GridSortBindingDataIndex applies the same rule to sorts.
            if (DataGridConfig.SeniorHunter.UnionColumns.Contains(aHeader) || DataGridConfig.SeniorHunter.ReportColumns.Contains(aHeader)) {
                mSearchFilter.TableName = "";
            } else {
                mSearchFilter.TableName = DControl.TableName;
            }
            mSearchFilter.SearchName = aHeader;
            mSearchFilter.SearchType = EDataType.SeniorHunter;
            mSearchFilter.SearchSign = SQLSearchSign;
            mSearchFilter.ValueList = new List<object>();
            mSearchFilter.TextList = new List<string>();
            // Items with a null value are skipped for both lists, so ValueList and TextList keep
            // the same length and stay aligned by index.
            foreach (var item in commongData) {
                if (item != null && item.Value != null) {
                    mSearchFilter.ValueList.Add(item.Value);
                    mSearchFilter.TextList.Add(item.Text.ToString());
                }
            }
            string aName = "";
            // The label depends on the sign: Less and Greater need one value and use the first
            // text, Between needs two and uses the first two, and other signs join all texts with
            // the configured separator. With too few values the label stays empty. For example,
            // Between with texts 1 and 5 formats HeadNameFormat2 with the column name, 1 and 5.
            switch (SQLSearchSign) {
                case ESqlSearchSign.Less:
                    if (mSearchFilter.ValueList.Count >= 1) {
                        aName = string.Format(Consts.MainWindow_Filter_HeadNameFormat, aCNName, mSearchFilter.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Greater:
                    if (mSearchFilter.ValueList.Count >= 1) {
                        aName = string.Format(Consts.MainWindow_Filter_HeadNameFormat, aCNName, mSearchFilter.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    if (mSearchFilter.ValueList.Count > 1) {
                        aName = string.Format(Consts.MainWindow_Filter_HeadNameFormat2, aCNName, mSearchFilter.TextList[0], mSearchFilter.TextList[1]);
                    }
                    break;
                default:
                    if (mSearchFilter.ValueList.Count > 0) {
                        string aTip = string.Join(Consts.MainWindow_Filter_FilterSeperator, mSearchFilter.TextList.ToArray());
                        aName = string.Format(Consts.MainWindow_Filter_HeadFormat, aCNName, SQLSearchSign.GetAttachBinderData(), aTip);
                    }
                    break;
            }
            // aHeader serves as the search's Uuid and as the key handed to SetHeaderSearch.
            MHeaderSearch mheaderSearch = new MHeaderSearch();
            mheaderSearch = new MHeaderSearch();
            mheaderSearch.Name = aName;
            mheaderSearch.SearchItems = new List<MHeaderSearchItem> { mSearchFilter };
            mheaderSearch.Uuid = aHeader;
            FilterManager.SetHeaderSearch(EDataType.SeniorHunter, mheaderSearch, aHeader, aName);
            // Redisplays with the current key so the new filter SQL is picked up by the next
            // display task.
            MainManager.ToDisplayCenter(_Key);
        }

        //文本搜索
        private void TextBox_Search_Search(object sender, RoutedEventArgs e) {
            try {
                bool aIsExact;
                if (_Control.TextBox_Search.IsExact) {
                    aIsExact = true;
                } else {
                    aIsExact = false;
                }
                // A non-empty list of lines sets the text search, with exact matching taken from
                // the box; an empty or null list removes it.
                List<string> aTexts = _Control.TextBox_Search.GetLines();
                if (aTexts != null && aTexts.Count > 0) {
                    FilterManager.SetTextSearch(EDataType.SeniorHunter, aTexts, aIsExact);
                } else {
                    FilterManager.CloseTextSearch(EDataType.SeniorHunter);
                }
                // No redisplay happens while no key has been set, for example before the first
                // display task.
                DBKey aKey = GetKey();
                if (aKey != null) {
                    MainManager.ToDisplayCenter(aKey);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// Returns the _Key reference itself, so the caller sees later in-place updates.
        /// </summary>
        private DBKey GetKey() {
            return _Key;
        }

        //清空表格联动信息
        private void GridClearMateInfo() {
            // Resets everything tied to the grid selection: an empty edit panel, counts of 0 and
            // 0, and an unchecked select-all box.
            try {
                _EditHelper.ToLoadData(null);
                _ActionHelper.SetCountTextStr(0, 0);
                SetSelectedAllVaule(false);
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }


        //设置拷贝事件
        private void ToCopyMSeniorHunter(object aTarget, object aSource) {
            try {
                // Copies the source row model into the target with MSeniorHunter.Copy; a target
                // that is not an MSeniorHunter ends in the catch and is logged.
                MControl moldInformation = aTarget as MControl;
                MControl mnewInformation = aSource as MControl;
                moldInformation.Copy(mnewInformation);
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //设置双击事件
        private void GridDoubleClick(object data) {
            try {
                // Double-clicking a row selects the tree item for that row's GroupUUID; data of
                // any other type is ignored.
                MSeniorHunter aInformation = data as MSeniorHunter;
                if (aInformation != null) {
                    MainManager.ToSelectTreeItem(aInformation.GroupUUID);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 设置编辑器加载时间
        /// </summary>
        private void GridEditorLoad() {
            GridEditLoadData();
        }

        //加载表格数据
        private List<object> GridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumns) {
            // Both data queries use the recorded report-filter snapshot, so row data and index
            // follow the report settings captured by the last display task.
            return BControl.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns);
        }

        //获取索引指令
        private DbCommand GridSelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn) {
            return BControl.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumn);
        }


        //设置排序事件
        private void GridSortBindingDataIndex(string sortBy, ListSortDirection? sortDirection) {
            try {
                // A missing column or direction resets the requested sort to the default.
                if (string.IsNullOrEmpty(sortBy) || !sortDirection.HasValue) {
                    _SqlSorts = DataGridConfig.SeniorHunter.DefaultSort;
                } else {
                    _SqlSorts = new List<SqlSort>();
                    ESqlOrder order = ESqlOrder.Asc;
                    // Ascending maps to Asc and Descending to Desc; any other value falls back to
                    // Asc.
                    switch (sortDirection) {
                        case ListSortDirection.Ascending:
                            order = ESqlOrder.Asc;
                            break;
                        case ListSortDirection.Descending:
                            order = ESqlOrder.Desc;
                            break;
                        default:
                            order = ESqlOrder.Asc;
                            break;
                    }
                    // BehaviorOpt becomes two sorts on the senior hunter table, EditBehavior and
                    // then DeleteBehavior, in the chosen direction. For example, descending on
                    // BehaviorOpt yields EditBehavior Desc followed by DeleteBehavior Desc.
                    if (sortBy == "BehaviorOpt") {
                        SqlSort aEditSqlSort = new SqlSort();
                        aEditSqlSort.ColumnName = "EditBehavior";
                        aEditSqlSort.Order = order;
                        aEditSqlSort.TableName = DControl.TableName;
                        _SqlSorts.Add(aEditSqlSort);
                        SqlSort aDeleteSqlSort = new SqlSort();
                        aDeleteSqlSort.ColumnName = "DeleteBehavior";
                        aDeleteSqlSort.Order = order;
                        aDeleteSqlSort.TableName = DControl.TableName;
                        _SqlSorts.Add(aDeleteSqlSort);
                    } else {
                        SqlSort aEditSqlSort = new SqlSort();
                        aEditSqlSort.ColumnName = sortBy;
                        aEditSqlSort.Order = order;
                        // Any other column becomes a single sort, and union and report columns are
                        // left without a table name.
                        if (DataGridConfig.SeniorHunter.UnionColumns.Contains(sortBy) || DataGridConfig.SeniorHunter.ReportColumns.Contains(sortBy)) {
                            aEditSqlSort.TableName = "";
                        } else {
                            aEditSqlSort.TableName = DControl.TableName;
                        }
                        _SqlSorts.Add(aEditSqlSort);
                    }
                }
                // Only _SqlSorts changes here; the queued display task then finds it differs from
                // mNewSqlSorts and reloads the index.
                ToDisplayCenter(_Key);
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //设置更新数据
        private void GridUpdateEditData() {
            try {
                // The edit panel is cleared only when the selection is empty; otherwise it is left
                // as it is.
                if (_DataGridHelper.ToGetSelectCount() == 0) {
                    _EditHelper.ToLoadData(null);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //设置更新记录数
        private void GridUpdateRecordCount() {
            try {
                // Counts are read from the helper at call time: selected rows first, then indexed
                // rows.
                _ActionHelper.SetCountTextStr(_DataGridHelper.ToGetSelectCount(), _DataGridHelper.ToGetIndexCount());
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //加载数据
        private void GridEditLoadData() {
            try {
                _EditHelper.ToLoadData(_Key);
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //获取选中条数
        private void GridSelectCountChanged(int selectCount, int indexCount) {
            try {
                _ActionHelper.SetCountTextStr(selectCount, indexCount);
                // The checkbox follows the counts: 0 selected or 0 rows gives unchecked, all
                // selected gives checked, and anything in between gives indeterminate. For
                // example, 3 of 10 selected sets null and 10 of 10 sets true.
                if (indexCount == 0 || selectCount == 0) {
                    SetSelectedAllVaule(false);
                } else if (selectCount == indexCount) {
                    SetSelectedAllVaule(true);
                } else {
                    SetSelectedAllVaule(null);
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //设置选中值
        private void GridSetSelectValue(object data, bool selectedValue) {
            // Writes the selection flag onto the row model; data that is not an MSeniorHunter ends
            // in the catch.
            try {
                (data as MControl).ProSelected = selectedValue;
            } catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        //菜单 还原列宽
        private void h_Column_Config_Click(object sender, RoutedEventArgs e) {
            // Collects the grid columns whose header is a non-blank string, orders them by display
            // index, and passes only those ExColumn marks as visible to the column dialog.
            try {
                //选出列头
                int ind = 0;
                var itemList = new List<ColumnItem>();
                foreach (var column in _Control.CenterSeniorHunterGrid.Columns) {
                    ind = ind + 1;
                    // Columns whose header is not a plain string are left out of the dialog
                    // entirely.
                    if (column.Header.GetType() == typeof(String)) {
                        string name = column.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(name)) {
                            ColumnItem item = new ColumnItem() {
                                IsShow = column.Visibility == Visibility.Visible,
                                CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(column),
                                ColumnName = column.SortMemberPath,
                                DisplayName = name,
                                ColumnWidth = column.ActualWidth,
                                Column = column,
                                Index = column.DisplayIndex,
                            };
                            itemList.Add(item);
                        }
                    }
                }
                // Sorted by current DisplayIndex, so the dialog lists columns in the order they
                // appear on screen.
                var orLostItemList = itemList.OrderBy(m => m.Index).ToList();
                //筛选出可编辑类，显示
                var itemListEdit = new ObservableCollection<ColumnItem>();
                foreach (var item in orLostItemList) {
                    if (item.CanEdit) {
                        itemListEdit.Add(item);
                    }
                }
                //显示
                if (new SystemColumnOption(ref itemListEdit) {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                }.ShowDialog().Value) {
                    // Changes are applied only when the dialog returns true; each listed column
                    // then takes its visibility, order, width and header from its edited item.
                    foreach (var control in itemListEdit) {
                        control.Column.Visibility = control.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // DisplayIndex is written as Index plus 2, so an item with Index 3 lands
                        // at display position 5.
                        control.Column.DisplayIndex = control.Index + 2;
                        control.Column.Width = control.ColumnWidth;//赋值时会导致自动列宽失效
                        control.Column.Header = control.DisplayName;
                    }
                }
            } catch (Exception ex) { LogHelper.Log.Print.Error(Consts.Commom_Fomat_UserControlFailed, ex); }
        }
    }
}
