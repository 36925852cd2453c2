/*
 * Connects the CenterHighlight grid control to a DataGridHelper, an action-panel helper and an
 * edit-panel helper. It routes menu clicks, configured hotkeys, header filter popups, text search
 * and the select-all checkbox to those helpers. Display requests arrive through ToDisplayCenter,
 * ToClearDisplayCenter or ToClearCenter; the first two queue a task on a LIFOTaskTimer, whose
 * callback CenterDataLoad picks between rebuilding the row index and refreshing the bound rows. It
 * decides by comparing the requested DBKey, report filter, sort and SQL filter with the values the
 * last load used. Filter changes go through FilterManager and then MainManager.ToDisplayCenter,
 * and the grid helper calls back here for row loading, selection, copying and counts, all sharing
 * the current key in mDataKey.
 */
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.AttachedProperty;
using Pro.ExControls.UserControls.Filter;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Application.Manager;
using Editor.Application.Center.Convert;
using Editor.Application.AppSystem;
using System.Linq;

namespace Editor.Application.Center
{
    /// <summary>
    /// Created with the CenterHighlight control it serves; the constructor does all wiring through
    /// InitControl, and every later handler uses the helpers created there.
    /// </summary>
    public class CenterHighlightHelper
    {
        /// <summary>
        /// Built from the grid, its scrollbar and busy indicator; holds the row-id index, the
        /// selection and the BindingComplate state that the load and select-all logic query.
        /// </summary>
        private DataGridHelper gridHelper;
        /// <summary>
        /// Action panel helper; copy, cut, paste, delete, restore, upload and record counts all go
        /// through it, reading selection and key through delegates set in InitControl.
        /// </summary>
        private HighlightActionHelper actionHelper;
        /// <summary>
        /// Edit panel helper; reloaded with mDataKey after each load and selection change, or with
        /// null to empty it.
        /// </summary>
        private HighlightEditHelper editHelper;
        /// <summary>
        /// The control whose children (grid, menus, filter label, search box, key gestures) are
        /// wired in InitControl.
        /// </summary>
        private CenterHighlight parentControl;
        /// <summary>
        /// Forces the next keyed CenterDataLoad to rebuild the index even if nothing compared has
        /// changed; set by SetNeedReload and ClearDisplayCenter and reset as soon as CenterDataLoad
        /// consumes it.
        /// </summary>
        private bool needLoadData
        {
            get { return _NeedLoadData; }
            set { _NeedLoadData = value; }
        }
        private bool _NeedLoadData = false;

        /// <summary>
        /// 上次的筛选条件
        /// </summary>
        private List<SqlWhere> _lastFilter;

        /// <summary>
        /// 点击左侧树，触发的加载事件
        /// </summary>
        private LIFOTaskTimer centerDataLoad;

        #region 命令
        /// <summary>
        /// One RoutedCommand per hotkey action; InitControl attaches each to the matching command
        /// binding and key gesture on the control only when HotkeyManager returns a hotkey for that
        /// action.
        /// </summary>
        private RoutedCommand cmd_Copy = new RoutedCommand();
        private RoutedCommand cmd_Cut = new RoutedCommand();
        private RoutedCommand cmd_Paste = new RoutedCommand();
        private RoutedCommand cmd_Delete = new RoutedCommand();
        private RoutedCommand cmd_Restore = new RoutedCommand();
        private RoutedCommand cmd_Upload = new RoutedCommand();
        private RoutedCommand cmd_SelectAll = new RoutedCommand();
        #endregion

        #region 条件
        /// <summary>
        /// The control is stored before InitControl because every wiring step reads its children.
        /// </summary>
        public CenterHighlightHelper(CenterHighlight aControl)
        {
            parentControl = aControl;
            InitControl();
        }
        #endregion

        #region 初始化
        private void InitControl()
        {
            try
            {
                // The first four columns are frozen and each capped at a MaxWidth of 600; the loop
                // indexes Columns directly, so the grid must already define at least four columns
                // when this runs.
                parentControl.CenterHighlightGrid.FrozenColumnCount = 4;

                for (int i = 0; i < parentControl.CenterHighlightGrid.FrozenColumnCount; i++)
                {
                    parentControl.CenterHighlightGrid.Columns[i].MaxWidth = 600;
                }


                // Every display request becomes a task for this timer, which hands it to
                // CenterDataLoad.
                centerDataLoad = new LIFOTaskTimer(CenterDataLoad);
                actionHelper = new HighlightActionHelper(parentControl.ActionPanel_Highlight);
                editHelper = new HighlightEditHelper(parentControl.Edit_Highlight);
                // The grid helper needs the control, grid, scrollbar and busy sign; its callbacks
                // below must be set before gridHelper.InitControl is called at the end of this
                // block.
                gridHelper = new DataGridHelper(parentControl, parentControl.CenterHighlightGrid, parentControl.MyScrollBar, parentControl.BusySign);
                //左上角全选按钮
                parentControl.SelectAllCheck.Checked += new RoutedEventHandler(SelectAllCheck_Checked);
                parentControl.SelectAllCheck.Unchecked += new RoutedEventHandler(SelectAllCheck_Unchecked);
                // These delegates are how DataGridHelper reaches back into this class: loading
                // rows, building the index query, copying items, marking selection, sorting and
                // reporting counts all use the code below.
                gridHelper.GridCopyItem = GridCopyItem;
                gridHelper.GridDoubleClick = GridDoubleClick;
                gridHelper.GridEditorLoad = GridEditorLoad;
                gridHelper.GridLoadData = GridLoadData;
                gridHelper.GridSelectCountChanged = GridSelectCountChanged;
                gridHelper.GridSelectIndexCommand = GridSelectIndexCommand;
                gridHelper.GridSetSelectValue = GridSetSelectValue;
                gridHelper.GridSortBindingDataIndex = GridSortBindingDataIndex;
                gridHelper.GridUpdateEditData = GridUpdateEditData;
                gridHelper.GridUpdateRecordCount = GridUpdateRecordCount;
                gridHelper.GridClearMateInfo = GridClearMateInfo;
                // Reassigning _reportDefaultOrder later does not reassign this property; changed
                // sorts reach the grid as the argument to ToLoadBindingDataIndex in
                // CenterDataLoad.
                gridHelper.DefaultSorts = _reportDefaultOrder;
                // Visible columns and the index column come from the Highlight grid configuration.
                gridHelper.ShowColumns = DataGridConfig.Highlight.GridShowColumns.ToArray();
                gridHelper.IndexColumn = DataGridConfig.Highlight.IndexColumn;
                gridHelper.InitControl();

                //头部筛选事件
                parentControl.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(FilterClearClickEvent);
                parentControl.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(FilterHeaderCloseEvent);
                parentControl.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(FilterTextCloseEvent);
                parentControl.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(FilterTemplateCloseEvent);
                // Handled at grid level, so every ToggleButton Checked event bubbling up from
                // inside the grid arrives here; HeaderSearch_ButtonClick picks out the header
                // filter buttons by name.
                parentControl.CenterHighlightGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(HeaderSearch_ButtonClick));

                // Text search reads the search box lines when its Search event fires.
                parentControl.TextBox_Search.Search += new RoutedEventHandler(SearchButton_Click);

                parentControl.Menu_Copy.Click += new RoutedEventHandler(MenuCopy_Click);
                parentControl.Menu_Cut.Click += new RoutedEventHandler(MenuCut_Click);
                parentControl.Menu_Paste.Click += new RoutedEventHandler(MenuPaste_Click);
                parentControl.Menu_Delete.Click += new RoutedEventHandler(MenuDelete_Click);
                parentControl.Menu_DeleteReAdd.Click += new RoutedEventHandler(MenuDeleteReAdd_Click);
                parentControl.Menu_Restore.Click += new RoutedEventHandler(MenuRestore_Click);
                parentControl.Menu_Upload.Click += new RoutedEventHandler(MenuUpload_Click);

                parentControl.Menu_SelectAll.Click += new RoutedEventHandler(MenuSelectAll_Click);

                // Opens the column configuration dialog handled by H_Column_Config_Click.
                parentControl.h_Column_Config.Click += new RoutedEventHandler(H_Column_Config_Click);


                // Each hotkey block runs only when HotkeyManager returns a model for that action
                // name, so an action with no configured hotkey leaves its command binding and key
                // gesture unset; the gesture is given the same command as the binding, so pressing
                // the keys runs the binding's Executed handler.
                HotkeyModel model = null;
                model = HotkeyManager.GetHotkey("复制");
                if (model != null)
                {
                    parentControl.cmd_Copy.Command = cmd_Copy;
                    parentControl.cmd_Copy.Executed += new ExecutedRoutedEventHandler(Gridhelper_Copy);
                    parentControl.keyGesture_Copy.Key = model.Key;
                    parentControl.keyGesture_Copy.Modifiers = model.Modifier;
                    parentControl.keyGesture_Copy.Command = parentControl.cmd_Copy.Command;
                }
                model = HotkeyManager.GetHotkey("粘贴");
                if (model != null)
                {
                    parentControl.cmd_Paste.Command = cmd_Paste;
                    parentControl.cmd_Paste.Executed += new ExecutedRoutedEventHandler(Gridhelper_Paste);
                    parentControl.keyGesture_Paste.Key = model.Key;
                    parentControl.keyGesture_Paste.Modifiers = model.Modifier;
                    parentControl.keyGesture_Paste.Command = parentControl.cmd_Paste.Command;       //触发
                }
                model = HotkeyManager.GetHotkey("剪切");
                if (model != null)
                {
                    parentControl.cmd_Cut.Command = cmd_Cut;
                    parentControl.cmd_Cut.Executed += new ExecutedRoutedEventHandler(Gridhelper_Cut);
                    parentControl.keyGesture_Cut.Key = model.Key;
                    parentControl.keyGesture_Cut.Modifiers = model.Modifier;
                    parentControl.keyGesture_Cut.Command = parentControl.cmd_Cut.Command;
                }
                model = HotkeyManager.GetHotkey("还原");
                if (model != null)
                {
                    parentControl.cmd_Restore.Command = cmd_Restore;
                    parentControl.cmd_Restore.Executed += new ExecutedRoutedEventHandler(Gridhelper_Restore);
                    parentControl.keyGesture_Restore.Key = model.Key;
                    parentControl.keyGesture_Restore.Modifiers = model.Modifier;
                    parentControl.keyGesture_Restore.Command = parentControl.cmd_Restore.Command;
                }
                // The re-upload hotkey runs Gridhelper_Update, which calls actionHelper.Upload.
                model = HotkeyManager.GetHotkey("重新上传");
                if (model != null)
                {
                    parentControl.cmd_Upload.Command = cmd_Upload;
                    parentControl.cmd_Upload.Executed += new ExecutedRoutedEventHandler(Gridhelper_Update);
                    parentControl.keyGesture_Upload.Key = model.Key;
                    parentControl.keyGesture_Upload.Modifiers = model.Modifier;
                    parentControl.keyGesture_Upload.Command = parentControl.cmd_Upload.Command;
                }
                // The delete hotkey runs Gridhelper_Delete, the same actionHelper.Delete that the
                // delete menu item reaches.
                model = HotkeyManager.GetHotkey("删除");
                if (model != null)
                {
                    parentControl.cmd_Delete.Command = cmd_Delete;
                    parentControl.cmd_Delete.Executed += new ExecutedRoutedEventHandler(Gridhelper_Delete);
                    parentControl.keyGesture_Delete.Key = model.Key;
                    parentControl.keyGesture_Delete.Modifiers = model.Modifier;
                    parentControl.keyGesture_Delete.Command = parentControl.cmd_Delete.Command;
                }
                // The select-all hotkey runs the same selection routine as the menu item and the
                // header checkbox.
                model = HotkeyManager.GetHotkey("全选");
                if (model != null)
                {
                    parentControl.cmd_SelectAll.Command = cmd_SelectAll;
                    parentControl.cmd_SelectAll.Executed += new ExecutedRoutedEventHandler(cmd_SelectAll_Executed);
                    parentControl.keyGesture_SelectAll.Key = model.Key;
                    parentControl.keyGesture_SelectAll.Modifiers = model.Modifier;
                    parentControl.keyGesture_SelectAll.Command = parentControl.cmd_SelectAll.Command;
                }

                // Both panel helpers read the selection, index and key through these delegates, so
                // they see the grid's state at call time rather than a copy taken now.
                editHelper.GetSelectedUuid = GetCenterSelectedUuid;
                actionHelper.GetSelectedUuid = GetCenterSelectedUuid;
                actionHelper.GetAllUuid = GetCenterIndexUuid;
                actionHelper.GetKey = GetDBKey;
            }
            catch (Exception exp)
            {
                // A failure is logged and the constructor still returns, with only the wiring done
                // before the failing step in place.
                LogHelper.Log.Print.Error(exp);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Row ids currently selected in the grid helper.
        /// </summary>
        private List<long> GetCenterSelectedUuid()
        {
            return gridHelper.ToGetSelected();
        }
        /// <summary>
        /// Every row id held in the grid helper's index, selected or not.
        /// </summary>
        private List<long> GetCenterIndexUuid()
        {
            return gridHelper.ToGetIndexAll();
        }
        /// <summary>
        /// Current key; null before the first keyed load and after a clear.
        /// </summary>
        private DBKey GetDBKey()
        {
            return mDataKey;
        }
        #endregion


        #region 头列配置
        /// <summary>
        /// Collects columns with non-empty string headers, shows those that ExColumn.GetVisible
        /// marks editable in SystemColumnOption ordered by DisplayIndex, and on confirmation writes
        /// visibility, position, width and header text back to the columns.
        /// </summary>
        void H_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int showIndex = 0;
                List<ColumnItem> showlist = new List<ColumnItem>();
                foreach (var dc in parentControl.CenterHighlightGrid.Columns)
                {
                    showIndex++;
                    // Columns whose header is not a string object are left out of the dialog
                    // entirely.
                    if (dc.Header.GetType() == typeof(string))
                    {
                        string colName = dc.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(colName))
                        {
                            ColumnItem item = new ColumnItem()
                            {
                                IsShow = dc.Visibility == System.Windows.Visibility.Visible,
                                CanEdit = ExColumn.GetVisible(dc),
                                ColumnName = dc.SortMemberPath,
                                DisplayName = colName,
                                ColumnWidth = dc.ActualWidth,
                                Column = dc,
                                Index = dc.DisplayIndex,
                            };
                            showlist.Add(item);
                        }
                    }
                }
                // Ordered by current DisplayIndex so the dialog lists columns in their on-screen
                // order.
                var ordered = showlist.OrderBy(a => a.Index).ToList();

                var orders = new ObservableCollection<ColumnItem>();
                foreach (var r in ordered)
                {
                    // Only columns flagged by ExColumn.GetVisible reach the dialog, so all others
                    // keep their current settings.
                    if (r.CanEdit) orders.Add(r);
                }
                // Passed by ref, so the dialog can modify or replace the collection that the apply
                // loop below reads.
                var dialog = new SystemColumnOption(ref orders);
                dialog.Owner = System.Windows.Application.Current.MainWindow;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                bool? isSure = dialog.ShowDialog();
                // Changes are applied only when the dialog result is true.
                if (isSure.Value)
                {
                    foreach (var r in orders)
                    {
                        r.Column.Visibility = r.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // The dialog's Index is shifted by 2 when written back; for example an
                        // item with Index 0 is placed at DisplayIndex 2 and Index 3 at
                        // DisplayIndex 5.
                        r.Column.DisplayIndex = r.Index + 2;
                        r.Column.Width = r.ColumnWidth;
                        r.Column.Header = r.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("配置失败", ex);
            }


        } 
        #endregion
        #region 属性

        /// <summary>
        /// 当前描述的数据库对象信息
        /// </summary>
        private DBKey mDataKey = null;

        /// <summary>
        /// Static, so all instances share this report filter snapshot; CenterDataLoad compares it
        /// with FilterManager.ReportFilter and then copies IsShowReport, StartDate and EndDate into
        /// it, and GridLoadData and GridSelectIndexCommand pass it to BHighlight queries.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        public void SetNeedReload()
        {
            try
            {
                // Only sets the flag; the reload happens when the next keyed task runs in
                // CenterDataLoad.
                needLoadData = true;
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        #endregion

        #region Public方法
        /// <summary>
        /// 显示记录
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (parentControl != null)
                {
                    // A task with a null parameter makes CenterDataLoad take its clearing branch.
                    LIFOTaskState state = new LIFOTaskState(null);
                    centerDataLoad.AddTask(state);
                }
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 显示记录
        /// </summary>
        /// <param name="aKey"></param>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (parentControl != null)
                {
                    // A null key is queued as a clear; otherwise the key is wrapped in an object
                    // array because CenterDataLoad casts TaskParam to object[] and reads element
                    // 0.
                    if (akey == null)
                    {
                        LIFOTaskState state = new LIFOTaskState(null);
                        centerDataLoad.AddTask(state);
                    }
                    else
                    {
                        LIFOTaskState state = new LIFOTaskState(new object[] { akey });
                        centerDataLoad.AddTask(state);
                    }
                }
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 同步清空显示
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Clears on the calling thread, not through the timer, then waits in 10 ms sleeps
                // until the grid helper reports BindingComplate, so this returns only after the
                // clear has been bound.
                ClearDisplayCenter();
                while (gridHelper.BindingComplate == false)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 清空显示
        /// </summary>
        private void ClearDisplayCenter()
        {
            try
            {
                // Uses the same lock as the key update in CenterDataLoad, so the key is not nulled
                // while that block is copying into it.
                lock (this)
                {
                    mDataKey = null;
                }
                // Guarantees the next keyed load rebuilds the index instead of only refreshing
                // rows.
                needLoadData = true;

                gridHelper.ToBindingDataClear();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// Runs each queued display request. For a keyed task, needLoadCount is decided by checking
        /// in order the reload flag, the key, the report filter, the sort and the SQL filter; the
        /// first difference sets it and later comparisons are skipped, though every stored value is
        /// still updated. True rebuilds the index with ToLoadBindingDataIndex, false refreshes the
        /// rows of the same index with ToBindingDataUpdate, and both then reload the edit panel.
        /// </summary>
        private void CenterDataLoad(LIFOTaskState a)
        {
            try
            {
                if (a != null && a.TaskParam != null)
                {
                    // A task cancelled before it runs does nothing.
                    if (a.TaskCancel == true) return;

                    // TaskParam must be an object array whose element 0 is a DBKey; any other
                    // element type yields a null key through the as cast.
                    DBKey aKey = ((object[])a.TaskParam)[0] as DBKey;
                    bool needLoadCount = false;
                    //判断是否需要重新查询数据
                    if (needLoadData)
                    {
                        needLoadData = false;
                        needLoadCount = true;
                    }
                    // The requested key is compared with the previous key before the lock block
                    // below overwrites it.
                    if (false == needLoadCount
                        && false == DataGridCompare.CompareDBKey(aKey, mDataKey))
                    {
                        needLoadCount = true;
                    }
                    //记录查询对象
                    lock (this)
                    {
                        // mDataKey is created on first use and then updated field by field, so the
                        // same object persists across loads; a null aKey leaves its previous
                        // DBType and Key in place.
                        if (mDataKey == null)
                        {
                            mDataKey = new DBKey();
                        }
                        if (aKey != null)
                        {
                            mDataKey.DBType = aKey.GetDBType();
                            mDataKey.Key = aKey.Key;
                        }
                    }
                    //报表筛选器
                    if (false == needLoadCount
                        && false == DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        needLoadCount = true;
                    }
                    // The report filter fields are copied every time, so the next load compares
                    // against the values this load used.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    //是否需要加载排序
                    if (false == needLoadCount
                        && false == DataGridCompare.CompareSqlSort(_reportDefaultOrder, _currentOrder))
                    {
                        needLoadCount = true;
                    }
                    // The current sort becomes the applied sort after comparison and is the list
                    // passed to ToLoadBindingDataIndex. Example: a header click for ascending on a
                    // column puts one Asc entry in _currentOrder; if CompareSqlSort finds it
                    // different from the last applied order, the index is rebuilt and the entry
                    // becomes _reportDefaultOrder.
                    _reportDefaultOrder = _currentOrder;

                    //需要加载
                    List<SqlWhere> mFilter_sql_where = FilterManager.GetFilterSql(EDataType.Highlight);
                    // The Highlight filter is fetched fresh from FilterManager on every load and
                    // compared with the previous load's filter.
                    if (false == needLoadCount
                        && false == DataGridCompare.CompareSqlWhere(_lastFilter, mFilter_sql_where))
                    {
                        needLoadCount = true;
                    }
                    // Stored after comparison so the next load compares against this one.
                    _lastFilter = mFilter_sql_where;
                    // A rebuild re-queries the row index with the key, filter and sort; otherwise
                    // only the bound rows for the same index are refreshed.
                    if (needLoadCount)
                    {
                        gridHelper.ToLoadBindingDataIndex(mDataKey, _lastFilter, _reportDefaultOrder);
                    }
                    else
                    {
                        gridHelper.ToBindingDataUpdate(mDataKey);
                    }
                    // The edit panel is reloaded with the current key on both paths.
                    editHelper.ToLoadData(mDataKey);
                }
                else
                {
                    // Tasks without a parameter, queued by ToClearDisplayCenter or
                    // ToDisplayCenter(null), clear the display unless cancelled.
                    if (a.TaskCancel == true) return;

                    ClearDisplayCenter();
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 来自于小计表格
        /// </summary>
        /// <param name="aDatas"></param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes added row ids and deleted uuids for the given key straight to the grid
            // helper.
            gridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }
        /// <summary>
        /// show Report column or not
        /// </summary>
        /// <param name="aShow"></param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // Runs through InvokeHelper.InvokeOnCheck on the control's dispatcher at Normal
                // priority. Hiding first calls ClearReportSortAndHeader, so report-column sorts
                // and header filters are removed whenever the report columns are hidden.
                InvokeHelper.InvokeOnCheck(this.parentControl, () =>
                {
                    Visibility state = Visibility.Collapsed;
                    if (aShow)
                    {
                        state = Visibility.Visible;
                    }
                    else
                    {
                        state = Visibility.Collapsed;
                        ClearReportSortAndHeader();
                    }

                    // Each of the five report columns (RCost, RClick, RImpression, RCtr, RCpc) has
                    // its Visibility written only when it differs from the target state.
                    if (this.parentControl.RCost.Visibility != state)
                        this.parentControl.RCost.Visibility = state;
                    if (this.parentControl.RClick.Visibility != state)
                        this.parentControl.RClick.Visibility = state;
                    if (this.parentControl.RImpression.Visibility != state)
                        this.parentControl.RImpression.Visibility = state;
                    if (this.parentControl.RCtr.Visibility != state)
                        this.parentControl.RCtr.Visibility = state;
                    if (this.parentControl.RCpc.Visibility != state)
                        this.parentControl.RCpc.Visibility = state;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清理报表的筛选和排序
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            if (true)
            {
                try
                {
                    //remove report filter sort
                    if (_reportDefaultOrder != null)
                    {
                        // Removes sort entries on report columns from the list in place; for
                        // example, one report-column sort plus one other sort leaves just the
                        // other, while only report-column sorts leave an empty list that falls
                        // back below.
                        _reportDefaultOrder.RemoveAll(a => DataGridConfig.Highlight.ReportColumns.Contains(a.ColumnName));
                    }
                    if (_reportDefaultOrder == null || _reportDefaultOrder.Count == 0)
                    {
                        // An empty order falls back to the configured default; _currentOrder takes
                        // that default only when it has no entries of its own, so a non-empty
                        // _currentOrder is kept.
                        _reportDefaultOrder = DataGridConfig.Highlight.DefaultSort;
                        if (_currentOrder == null || _currentOrder.Count == 0) _currentOrder = _reportDefaultOrder;
                    }

                    //remove report filter header search
                    if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Highlight)
                        && FilterManager.MainFilter.HeaderSearch[EDataType.Highlight] != null)
                    {
                        // Closes the header search of each report column that currently has one in
                        // the Highlight header-search dictionary.
                        foreach (string r in DataGridConfig.Highlight.ReportColumns)
                        {
                            if (FilterManager.MainFilter.HeaderSearch[EDataType.Highlight].ContainsKey(r))
                            {
                                FilterManager.CloseHeaderSearch(EDataType.Highlight, r);
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    LogHelper.Log.Print.Error(exp);
                }
            }
        }

        #endregion

        #region 菜单项命令处理
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Gridhelper_Copy(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Hotkey path for copy; the menu path reaches the same actionHelper.Copy through
                // ToCopyData.
                actionHelper.Copy();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Gridhelper_Paste(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Hotkey path for paste; the menu path reaches actionHelper.Paste through
                // ToPasteData.
                actionHelper.Paste();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Gridhelper_Cut(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Hotkey path for cut; the menu path reaches actionHelper.Cut through ToCutData.
                actionHelper.Cut();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Gridhelper_Restore(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Hotkey path for restore; the menu path reaches actionHelper.Restore through
                // ToRestore.
                actionHelper.Restore();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 删除并屏蔽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Gridhelper_Delete(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Hotkey path for delete; the menu path reaches actionHelper.Delete through
                // ToDeleteData.
                actionHelper.Delete();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 重新上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Gridhelper_Update(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Hotkey path for re-upload; the upload menu item reaches the same
                // actionHelper.Upload through ToResume.
                actionHelper.Upload();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 菜单-复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuCopy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Menu copy goes through ToCopyData, which has its own try/catch around
                // actionHelper.Copy.
                ToCopyData();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 菜单-剪切
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuCut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ToCutData();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 删除并屏蔽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MenuDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The delete menu item reaches actionHelper.Delete through ToDeleteData.
                ToDeleteData();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 删除并重建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Delete-and-rebuild is wired only to the menu; InitControl sets up no hotkey for
                // it.
                ToReBuild();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuPaste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ToPasteData();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 还原记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuRestore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ToRestore();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 菜单-提交任务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuUpload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The upload menu item calls ToResume, which ends in actionHelper.Upload like the
                // re-upload hotkey.
                ToResume();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MenuSelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Menu select-all, the select-all hotkey and the header checkbox's Checked event
                // all end in SelectAllCheck_Checked_WithOverwrite.
                Gridhelper_SelectAll();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cmd_SelectAll_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The select-all hotkey goes straight to the same selection routine as the
                // checkbox.
                SelectAllCheck_Checked_WithOverwrite();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 筛选清除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterClearClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears every Highlight filter and requests a redisplay.
                FilterClear();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 筛选-表头筛选，关闭单个列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // sender.ToString() supplies the column name whose header search is closed.
                FilterHeaderClose(sender.ToString());
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 筛选-表头搜索关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTextClose();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 筛选-模板选择关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTemplateClose();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 清除全部筛选
        /// </summary>
        private void FilterClear()
        {
            // Each filter-close path changes FilterManager state and then asks
            // MainManager.ToDisplayCenter to show mDataKey again; mDataKey may be null here after
            // a clear.
            FilterManager.CloseAll(EDataType.Highlight);
            MainManager.ToDisplayCenter(mDataKey);
        }
        /// <summary>
        /// 关闭单个列的表头筛选
        /// </summary>
        /// <param name="colName"></param>
        private void FilterHeaderClose(string colName)
        {
            FilterManager.CloseHeaderSearch(EDataType.Highlight, colName);
            MainManager.ToDisplayCenter(mDataKey);
        }
        /// <summary>
        /// 关闭正文搜索
        /// </summary>
        private void FilterTextClose()
        {
            FilterManager.CloseTextSearch(EDataType.Highlight);
            MainManager.ToDisplayCenter(mDataKey);
        }
        /// <summary>
        /// 关闭模板筛选
        /// </summary>
        private void FilterTemplateClose()
        {
            FilterManager.CloseTemplateSearch(EDataType.Highlight);
            MainManager.ToDisplayCenter(mDataKey);
        }

        /// <summary>
        /// 头部筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private PopupFilter Fliter_Filter = new PopupFilter();
        /// <summary>
        /// Reacts only to Checked events from ToggleButtons named h_Column_Filter_Btn whose Tag
        /// holds a DataGridColumnHeader with a column; every other toggle inside the grid passes
        /// through untouched.
        /// </summary>
        private void HeaderSearch_ButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (e.OriginalSource is ToggleButton toggleButton)
                {
                    if (toggleButton.Name == "h_Column_Filter_Btn")
                    {
                        DataGridColumnHeader header = toggleButton.Tag as DataGridColumnHeader;
                        if (header == null)
                        {
                            return;
                        }

                        DataGridColumn col = header.Column;
                        if (col == null)
                        {
                            return;
                        }

                        string colSort = col.SortMemberPath.ToLower();
                        // The switch below matches on header text, so a column whose header text
                        // changes no longer opens its filter popup and falls to default.
                        string colName = col.Header.ToString();
                        ConcurrentDictionary<string, MHeaderSearch> ls = new ConcurrentDictionary<string, MHeaderSearch>();
                        // When the Highlight header-search dictionary already holds four or more
                        // entries, a tip popup opens instead of a filter, capping header filters
                        // at four columns.
                        if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Highlight, out ls) && ls != null && ls.Count >= 4)
                        {
                            Fliter_Filter.Popup("", colName, toggleButton, FilterEnum.TipFilter, 2, false);
                            return;
                        }
                        // The callback is set before any popup opens, so confirming a popup calls
                        // HanderSearchCallback with the name given as the first Popup argument.
                        Fliter_Filter.Sure_Delegate = HanderSearchCallback;
                        switch (colName)
                        {
                            case "在线状态":
                                // Enum-type columns get an item list from CommonDataSource before
                                // the popup opens.
                                Fliter_Filter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                                Fliter_Filter.Popup(nameof(JW_Highlight.OnlineStatus), colName, toggleButton, FilterEnum.EnumFilter, 2, false);
                                break;
                            case "暂停":
                                Fliter_Filter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                                Fliter_Filter.Popup(nameof(JW_Highlight.Pause), colName, toggleButton, FilterEnum.EnumFilter, 2, false);
                                break;
                            case "登录用户":
                                //加载检索规则和数据类型：日期-》时间组件；数字-》数值组件；文本-》文本输入；枚举、枚举组-》枚举
                                Fliter_Filter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                // Text-type columns get the search sign list so the popup can
                                // offer its comparison choices.
                                Fliter_Filter.Popup("LoginUserFilter", colName, toggleButton, FilterEnum.TextFilter, 2, false);
                                break;
                            case "备注":
                                //加载检索规则和数据类型：日期-》时间组件；数字-》数值组件；文本-》文本输入；枚举、枚举组-》枚举
                                Fliter_Filter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                Fliter_Filter.Popup("RemarkFilter", colName, toggleButton, FilterEnum.TextFilter, 2, false);
                                break;
                            case "开始时间":
                                // The date column opens a date filter with no item or sign source.
                                Fliter_Filter.Popup("StartTimeFilter", colName, toggleButton, FilterEnum.DateFilter, 2, false);
                                break;
                            case "消耗":
                                // Report columns use numeric filters keyed by the report field
                                // names, or by Ctr and Cpc for the rate columns.
                                Fliter_Filter.Popup(nameof(JW_HighlightRpt.Cost), colName, toggleButton, FilterEnum.DigitFilter, 2, false);
                                break;
                            case "点击":
                                Fliter_Filter.Popup(nameof(JW_HighlightRpt.Click), colName, toggleButton, FilterEnum.DigitFilter, 0, false);
                                break;
                            case "展现":
                                Fliter_Filter.Popup(nameof(JW_HighlightRpt.Impression), colName, toggleButton, FilterEnum.DigitFilter, 0, false);
                                break;
                            case "点击率":
                                Fliter_Filter.Popup("Ctr", colName, toggleButton, FilterEnum.DigitFilter, 0, false);
                                break;
                            case "平均点击价格":
                                Fliter_Filter.Popup("Cpc", colName, toggleButton, FilterEnum.DigitFilter, 0, false);
                                break;
                            case "高亮词":
                                // This column uses the tag source and the edit-state filter, the
                                // only case passing true as the last argument.
                                Fliter_Filter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                                //加载检索规则和数据类型：日期-》时间组件；数字-》数值组件；文本-》文本输入；枚举、枚举组-》枚举
                                Fliter_Filter.Popup(nameof(JW_Highlight.LocalStatus), colName, toggleButton, FilterEnum.EditStateFilter, 0, true); // 编辑状态过滤器（表格中为中文时的编辑状态过滤）
                                break;
                            default:
                                // Any other header text opens no popup.
                                break;
                        }
                    }
                }
            }

            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 头部筛选
        /// </summary>
        /// <param name="colName">标题索引</param>
        /// <param name="sign">内容的筛选方式</param>
        /// <param name="values">标题ID/内容值</param>
        private void HanderSearchCallback(string colName, FilterSign sign, List<FilterItem> values, FilterEnum v, string Text)
        {
            // Turns the popup result into one MHeaderSearchItem, builds the label shown in the
            // filter bar, stores the search under the column name and requests a redisplay.
            List<CommonControlItem> ls = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign searchSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);

            MHeaderSearchItem filterValue = new MHeaderSearchItem();
            // Union and report columns get an empty TableName and the rest are qualified with
            // JW_Highlight.TableName; GridSortBindingDataIndex applies the same rule to sorts.
            if (DataGridConfig.Highlight.UnionColumns.Contains(colName)
                || DataGridConfig.Highlight.ReportColumns.Contains(colName))
            {
                filterValue.TableName = "";
            }
            else
            {
                filterValue.TableName = JW_Highlight.TableName;
            }
            filterValue.SearchName = colName;
            filterValue.SearchType = EDataType.Highlight;
            filterValue.SearchSign = searchSign;
            filterValue.ValueList = new List<object>();
            filterValue.TextList = new List<string>();
            foreach (CommonControlItem r in ls)
            {
                // Null items and items with a null Value are skipped, so ValueList and TextList
                // stay the same length and aligned by index.
                if (r != null && r.Value != null)
                {
                    (filterValue.ValueList as List<object>).Add(r.Value);
                    filterValue.TextList.Add(r.Text.ToString());
                }
            }
            string Name = "";
            // Label examples with Text "X": Like with value abc gives "X 包含 abc"; Between with 1
            // and 5 gives "X 从 1 到 5", while Between with only one value leaves Name empty; other
            // signs join every text with commas after the sign's attached text.
            switch (searchSign)
            {
                case ESqlSearchSign.Like:
                    if ((filterValue.ValueList as List<object>).Count >= 1)
                    {
                        Name = string.Format("{0} 包含 {1}", Text, filterValue.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.NotLike:
                    if ((filterValue.ValueList as List<object>).Count >= 1)
                    {
                        Name = string.Format("{0} 不包含 {1}", Text, filterValue.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    if ((filterValue.ValueList as List<object>).Count > 1)
                    {
                        Name = string.Format("{0} 从 {1} 到 {2}", Text, filterValue.TextList[0], filterValue.TextList[1]);
                    }
                    break;
                default:
                    if ((filterValue.ValueList as List<object>).Count > 0)
                    {

                        string text = string.Join(",", filterValue.TextList.ToArray());
                        Name = string.Format("{0} {1} {2}", Text, searchSign.GetAttachBinderData(), text);
                    }
                    break;
            }
            MHeaderSearch search = new MHeaderSearch();
            search = new MHeaderSearch();
            search.Name = Name;
            search.SearchItems = new List<MHeaderSearchItem> { filterValue };
            // Both the search Uuid and the key passed to SetHeaderSearch are the column name.
            search.Uuid = colName;
            FilterManager.SetHeaderSearch(EDataType.Highlight, search, colName, Name);
            MainManager.ToDisplayCenter(mDataKey);
        }
        /// <summary>
        /// 正文搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool needExact;

                // The exact flag follows the search box's IsExact setting.
                if (parentControl.TextBox_Search.IsExact)
                    needExact = true;
                else
                    needExact = false;

                // Non-empty lines set a text search with that flag; an empty or null result closes
                // the text search instead.
                var requests = parentControl.TextBox_Search.GetLines();
                if (requests != null && requests.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.Highlight, requests, needExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.Highlight);
                }
                DBKey key =  GetDBKey();
                // A redisplay is requested only when a key exists, so searching before anything is
                // shown only updates FilterManager.
                if(key!= null) MainManager.ToDisplayCenter(key);
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 清空显示
        /// </summary>
        private void GridClearMateInfo()
        {
            // Grid helper callback that empties the edit panel, zeroes the action panel counts and
            // unchecks select-all.
            try
            {
                //清单个词数据 
                editHelper.ToLoadData(null);
                //清操作菜单
                actionHelper.UpdateRecordCount(0, 0);
                SetSelectAllCheck(false);
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 用于GridSetSelectValue时的标记，防止强制触发Checked或Unchecked的事件
        /// </summary>
        private bool m_SelectAllWithoutEvent = false;
        /// <summary>
        /// 拷贝，粘贴数据方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void GridCopyItem(object sender, object arg)
        {
            try
            {
                // Calls Copy on the sender item with arg as its argument; both must be MHighlight,
                // otherwise the resulting exception is caught and logged.
                MHighlight two = sender as MHighlight;
                MHighlight one = arg as MHighlight;
                two.Copy(one);
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 列表双击事件
        /// </summary>
        /// <param name="aItem"></param>
        private void GridDoubleClick(object aItem)
        {
            try
            {
                MHighlight rd = aItem as MHighlight;
                if (rd != null)
                {
                    // The row must also be castable to JW_Highlight so its GroupUUID can be passed
                    // to ToSelectTreeItem.
                    MainManager.ToSelectTreeItem(((JW_Highlight)rd).GroupUUID);//定位到左侧方案树（词组类型状态下）
                }


            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 编辑改变事件
        /// </summary>
        private void GridEditorLoad()
        {
            // Grid helper callback; reloads the edit panel for the current key.
            EditLoad();
        }

        /// <summary>
        /// 用于数据查询
        /// </summary>
        /// <param name="aSource"></param>
        /// <returns></returns>
        private List<object> GridLoadData(DBKey akey, List<long> aUUIDs, SqlColumn[] sqlColumns)
        {
            // Row loading for the given ids goes to BHighlight with the shared report filter
            // snapshot, so the query uses the report settings last copied by CenterDataLoad.
            return BHighlight.GridLoadData(akey, aUUIDs, mRecordReportFilter, sqlColumns);
        }

        /// <summary>
        /// 选中数量发生改变
        /// </summary>
        /// <param name="aCount">改变后选中的数量</param>
        /// <param name="aMaxCount">总数量</param>
        private void GridSelectCountChanged(int aCount, int aMaxCount)
        {
            try
            {
                // The action panel always gets the new counts; the checkbox follows, for example 0
                // of 10 or 0 of 0 gives unchecked, 10 of 10 gives checked, and 3 of 10 gives null
                // (indeterminate).
                actionHelper.UpdateRecordCount(aCount, aMaxCount);
                if (aMaxCount == 0 || aCount == 0)
                {
                    SetSelectAllCheck(false);
                }
                else if (aCount == aMaxCount)
                {
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 表格中点击全部数据中的需要数据
        /// </summary>
        /// <param name="ColumnName"></param>
        private DbCommand GridSelectIndexCommand(DBKey akey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn sqlColumn)
        {
            // The index query is built by BHighlight with the same report filter snapshot used for
            // row loading.
            return BHighlight.GridSelectIndexCommand(akey, mRecordReportFilter, aWheres, aSorts, sqlColumn);
        }
        /// <summary>
        /// 选中数据改变
        /// </summary>
        /// <param name="aItem"></param>
        /// <param name="value"></param>
        private void GridSetSelectValue(object aItem, bool value)
        {
            // Writes the grid helper's selection state onto the row item's ProSelected.
            try
            {
                (aItem as MHighlight).ProSelected = value;
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 默认排序
        /// </summary>
        private List<SqlSort> _reportDefaultOrder = DataGridConfig.Highlight.DefaultSort;
        /// <summary>
        /// 用于缓存排序方法
        /// </summary>
        private List<SqlSort> _currentOrder = DataGridConfig.Highlight.DefaultSort;
        /// <summary>
        /// 表格排序
        /// </summary>
        /// <param name="aIndex"></param>
        /// <param name="aOrder"></param>        
        private void GridSortBindingDataIndex(string aIndex, ListSortDirection? sortDirection)
        {
            if (true)
            {
                try
                {
                    // An empty column name or a null direction restores the configured default
                    // order.
                    if (string.IsNullOrEmpty(aIndex)
                        || sortDirection.HasValue == false)
                    {
                        _currentOrder = DataGridConfig.Highlight.DefaultSort;
                    }
                    else
                    {
                        _currentOrder = new List<SqlSort>();
                        ESqlOrder order = ESqlOrder.Desc;
                        // If there is no direction, order keeps its initial value of Desc.
                        switch (sortDirection)
                        {
                            case ListSortDirection.Ascending:
                                order = ESqlOrder.Asc;
                                break;
                            case ListSortDirection.Descending:
                                order = ESqlOrder.Desc;
                                break;
                        }
                        // The CTR column is sorted by two report columns, Impression then Click,
                        // both in the same direction and, as report columns, without a table name.
                        if (aIndex == "CTR")
                        {
                            SqlSort m1 = new SqlSort();
                            m1.ColumnName = nameof(JW_HighlightRpt.Impression);
                            m1.Order = order; m1.TableName = "";
                            _currentOrder.Add(m1);
                            SqlSort m2 = new SqlSort();
                            m2.ColumnName = nameof(JW_HighlightRpt.Click);
                            m2.Order = order;
                            m2.TableName = "";
                            _currentOrder.Add(m2);
                        }
                        else
                        {
                            SqlSort m = new SqlSort();
                            m.ColumnName = aIndex;
                            m.Order = order;
                            // Union and report columns are sorted without a table name; every
                            // other column is qualified with JW_Highlight.TableName.
                            if (DataGridConfig.Highlight.UnionColumns.Contains(aIndex)
                                || DataGridConfig.Highlight.ReportColumns.Contains(aIndex))
                            {
                                m.TableName = "";
                            }
                            else
                            {
                                m.TableName = JW_Highlight.TableName;
                            }
                            _currentOrder.Add(m);
                        }
                    }
                    // Queues a load through this class's ToDisplayCenter so CenterDataLoad
                    // compares _currentOrder with the last applied order; with a null mDataKey
                    // this queues a clear instead.
                    ToDisplayCenter(mDataKey);
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                }
            }
        }
        /// <summary>
        /// 新增词编辑处理
        /// </summary>
        private void GridUpdateEditData()
        {
            try
            {
                // Empties the edit panel only when the grid has no selected rows.
                if (gridHelper.ToGetSelectCount() == 0)
                {

                    editHelper.ToLoadData(null);
                }
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        /// <summary>
        /// 设置选中的数量
        /// </summary>
        private void GridUpdateRecordCount()
        {
            try
            {
                // Pushes the current selected count and total index count to the action panel.
                actionHelper.UpdateRecordCount(gridHelper.ToGetSelectCount(), gridHelper.ToGetIndexCount());
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        #endregion

        #region 组件调用
        /// <summary>
        /// 刷新显示编辑
        /// </summary>
        private void EditLoad()
        {
            try
            {
                // Reloads the edit panel for the current key, which may be null.
                editHelper.ToLoadData(mDataKey);
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 复制
        /// </summary>
        private void ToCopyData()
        {
            try
            {
                actionHelper.Copy();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        private void ToCutData()
        {
            try
            {
                actionHelper.Cut();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 删除并屏蔽
        /// </summary>
        private void ToDeleteData()
        {
            try
            {
                actionHelper.Delete();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 删除并重建
        /// </summary>
        private void ToReBuild()
        {
            try
            {
                // The only caller of actionHelper.DeleteReAdd in this class.
                actionHelper.DeleteReAdd();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void ToPasteData()
        {
            try
            {
                actionHelper.Paste();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 还原记录
        /// </summary>
        private void ToRestore()
        {
            try
            {
                actionHelper.Restore();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 提交任务
        /// </summary>
        private void ToResume()
        {
            try
            {
                // Same actionHelper.Upload call as the re-upload hotkey.
                actionHelper.Upload();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void Gridhelper_SelectAll()
        {
            try
            {
                SelectAllCheck_Checked_WithOverwrite();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        #endregion

        #region 菜单处理
        #region 界面事件
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // User-driven check; programmatic changes are filtered out inside the routine
                // through m_SelectAllWithoutEvent.
                SelectAllCheck_Checked_WithOverwrite();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // User-driven uncheck; programmatic changes are filtered out the same way.
                SelectAllCheck_Unchecked_WithOverwrite();
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        #endregion

        #region 全选逻辑
        /// <summary>
        /// 全选时勾选
        /// </summary>
        private void SelectAllCheck_Checked_WithOverwrite()
        {
            if (true)
            {
                try
                {
                    // Returns when the change came from SetSelectAllCheck, so programmatic
                    // check-state updates never select or clear rows.
                    if (m_SelectAllWithoutEvent)
                    {
                        return;
                    }

                    // BindingComplate is read before selecting: if binding had not finished at
                    // that point, the checkbox ends indeterminate instead of checked.
                    var isLoadComplate = gridHelper.BindingComplate;
                    // Selection is rebuilt from scratch: cleared, then every id in the index is
                    // selected, then bound rows and the edit panel are refreshed.
                    gridHelper.ToClearSelect();
                    List<long> uuids = gridHelper.ToGetIndexAll();
                    if (uuids != null && uuids.Count > 0)
                    {
                        foreach (long uuid in uuids)
                        {
                            gridHelper.ToSetSelect(uuid);
                        }
                    }
                    gridHelper.ToBindingDataUpdate(mDataKey);
                    editHelper.ToLoadData(mDataKey);

                    if (isLoadComplate)
                    {
                        SetSelectAllCheck(true);
                    }
                    else
                    {
                        SetSelectAllCheck();
                    }
                }
                catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
            }
        }
        /// <summary>
        /// 全选时不勾选
        /// </summary>
        private void SelectAllCheck_Unchecked_WithOverwrite()
        {
            try
            {
                if (m_SelectAllWithoutEvent)
                {
                    return;
                }

                // Nothing is done when no rows are selected, so unchecking an already empty
                // selection causes no refresh.
                if (gridHelper.ToGetSelectCount() != 0)
                {
                    gridHelper.ToClearSelect();
                    gridHelper.ToBindingDataUpdate(mDataKey);
                    editHelper.ToLoadData(mDataKey);
                    SetSelectAllCheck(false);
                }
            }
            catch (Exception exp) { LogHelper.Log.Print.Error(exp); }
        }
        #endregion

        #region 界面处理
        /// <summary>
        /// 设置全选按钮的显示状态
        /// </summary>
        /// <param name="value"></param>
        private void SetSelectAllCheck(bool? value = null)
        {
            // The default null sets the checkbox to indeterminate; false and true uncheck and
            // check it.
            if (parentControl != null)
            {
                InvokeHelper.Invoke(this.parentControl, () =>
                {
                    // The flag is raised around the IsChecked write so the Checked and Unchecked
                    // handlers, raised during that write on the dispatcher thread, return early;
                    // setting null raises neither of them.
                    m_SelectAllWithoutEvent = true;
                    parentControl.SelectAllCheck.IsChecked = value;
                    m_SelectAllWithoutEvent = false;
                }, DispatcherPriority.Normal);
            }
        }
        #endregion
        #endregion
    }
}
