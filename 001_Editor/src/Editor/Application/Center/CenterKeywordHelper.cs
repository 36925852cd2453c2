/*
 * Runs the keyword grid panel. Init wires the grid, action panel, edit panel, filter bar, header
 * popups, context menu and hotkeys to helper objects and delegates. Display and clear requests are
 * queued on a LIFO task timer whose callback, LoadDateGrid, compares the requested key, report
 * filter, sort list and filter SQL against the values kept from the last load. It then either
 * rebuilds the grid index or only refreshes the bound rows, and reloads the edit panel. Filter-bar
 * closes, header popups and text search change the shared FilterManager state and then ask
 * MainManager to display the current key again. The grid helper reports selection changes back
 * through delegates, which update the selection counts and the three-state select-all check box.
 */
using Editor.Application.AppSystem;
using Editor.Application.Command;
using Editor.Application.Center.Convert;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.ExControls.UserControls.Filter;
using Editor.Application.Manager;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Setting;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.UserControls.Filter;
using Pro.ExControls.Windows;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Editor.Application.Center
{
    /// <summary>
    /// Coordinates one CenterKeyword control. It holds the helpers that do the work (grid binding,
    /// action panel, edit panel, duplicate-keyword filter) and the last-used key, sorts and filters
    /// that decide whether a load must rebuild the grid index.
    /// </summary>
    public class CenterKeywordHelper
    {
        #region 变量

        /// <summary>
        /// Owns grid binding, selection and index loading. Most calls in this class end here, and
        /// it calls back into this class through the delegates assigned in Init.
        /// </summary>
        private DataGridHelper _dataGridHelper;
        /// <summary>
        /// Performs copy, cut, paste, delete, restore, upload and export on the selected rows, and
        /// shows the selection counts.
        /// </summary>
        private KeywordActionHelper _actionHelper;
        /// <summary>
        /// Fills the edit panel from the current selection. Every change of selection or data ends
        /// with a ToLoadData call on it.
        /// </summary>
        private KeywordEditHelper _editHelper;
        private CenterKeyword _control;
        /// <summary>
        /// Drives the duplicate-keyword delete popup. Its CloseFilter and DelFilter events are
        /// routed back to this class in Init.
        /// </summary>
        private DelReportKeywordFilterHelper _delFilterHelper;
        /// <summary>
        /// A single popup instance reused for every column-header filter. Sure_Delegate is set just
        /// before each non-tip popup, so a confirmed filter reaches PopupClosed.
        /// </summary>
        private PopupFilter pf;
        /// <summary>
        /// Static, so every instance of this class shares it. LoadDateGrid copies the report
        /// filter's show flag and date range into it after comparing. BKeyword queries and the
        /// filtered delete then read these copied values, not FilterManager's live ones.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();
        /// <summary>
        /// Sort list used by the last load. LoadDateGrid compares it with searchSorts to detect a
        /// sort change and then takes over the searchSorts reference.
        /// </summary>
        private List<SqlSort> oldSorts;
        /// <summary>
        /// Key applied by the last load. It is replaced or reset under lock(this), and it is the
        /// key that filter closes, sorting and GetKey reuse.
        /// </summary>
        private DBKey oldKey;
        /// <summary>
        /// Filter SQL produced by the last load. It is compared with freshly generated SQL on each
        /// load and is passed to the filtered delete.
        /// </summary>
        private List<SqlWhere> oldWheres;
        /// <summary>
        /// When true, the next LoadDateGrid rebuilds the grid index even if key, filters and sorts
        /// are unchanged. LoadDateGrid clears it when it consumes it.
        /// </summary>
        private bool isNeedReload = false;

        /// <summary>
        /// 查询帮助类
        /// </summary>
        private LIFOTaskTimer _searchTimer;

        /// <summary>
        /// Sort requested by the grid header. It takes effect only when the next LoadDateGrid
        /// copies it into oldSorts.
        /// </summary>
        private List<SqlSort> searchSorts = null;

        #endregion 变量

        #region 构造函数

        /// <summary>
        /// Both sort fields start out pointing at the same DefaultSort list. _control must be
        /// assigned before Init, because Init reads the control's parts.
        /// </summary>
        public CenterKeywordHelper(CenterKeyword aControl)
        {
            // The header filter popup is created before Init so CenterKeywordGrid_Checked can use
            // it as soon as the grid handlers are attached.
            pf = new PopupFilter();
            this.searchSorts = DataGridConfig.Keyword.DefaultSort;
            this.oldSorts = DataGridConfig.Keyword.DefaultSort;

            this._control = aControl;
            this.Init();
        }

        #region 命令
        /// <summary>
        /// These RoutedCommand instances are attached to the control's command bindings in Init
        /// only when a matching hotkey is configured. Otherwise they stay unused.
        /// </summary>
        private RoutedCommand CopyCommand = new RoutedCommand();
        private RoutedCommand CutCommand = new RoutedCommand();
        private RoutedCommand DeleteCommand = new RoutedCommand();
        private RoutedCommand DeleteAndReAddCommand = new RoutedCommand();
        private RoutedCommand PasteCommand = new RoutedCommand();
        private RoutedCommand RestoreCommand = new RoutedCommand();
        private RoutedCommand ContinueSelectCommand = new RoutedCommand();
        #endregion 命令

        /// <summary>
        /// Used after external data changes so that the next queued load runs
        /// ToLoadBindingDataIndex rather than a plain row update.
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                isNeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 刷新过滤按钮状态
        /// </summary>
        public void SetButtonDelKeywordVisibilityByFilterTemplate()
        {
            try
            {
                // The check reads properties of the label control, so it is marshalled through
                // InvokeHelper to that control.
                InvokeHelper.Invoke(_control.Filter_LabelControl, new Action(delegate ()
                {
                    // The duplicate-delete button is shown only when a filter template is set, the
                    // template text contains both substrings and the filter label is visible. In
                    // every other case the button is collapsed.
                    if (_control.Filter_LabelControl.FilterTemplate != null && _control.Filter_LabelControl.FilterTemplateContext.Contains("ID") && _control.Filter_LabelControl.FilterTemplateContext.Contains("别称") && _control.Filter_LabelControl.Visibility == Visibility.Visible)
                    {
                        this.SetButtonDelKeywordVisibility(Visibility.Visible);
                    }
                    else
                    {
                        this.SetButtonDelKeywordVisibility(Visibility.Collapsed);
                    }
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置删选按钮的是否显示
        /// </summary>
        /// <param name="aVisibility"></param>
        private void SetButtonDelKeywordVisibility(Visibility aVisibility)
        {
            try
            {
                // Marshalled to the button's thread so callers on any thread can change its
                // visibility.
                InvokeHelper.Invoke(_control.FilterDelKeyword, new Action(delegate ()
                {
                    _control.FilterDelKeyword.Visibility = aVisibility;
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空显示，不加载
        /// </summary>
        public void ToClearDisplayCenter()
        {
            // A task with a null parameter tells LoadDateGrid to clear the grid instead of loading
            // it.
            try
            {
                if (this._control != null)
                {
                    // The clear goes through the same task timer as loads, so it is handled in the
                    // same order as pending display requests.
                    LIFOTaskState task = new LIFOTaskState(null);
                    this._searchTimer.AddTask(task);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载翻译表格的数据
        /// 重新加载
        /// </summary>
        /// <param name="akey"></param>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {

                // Requests are only queued once a control is attached. Otherwise the call does
                // nothing.
                if (this._control != null)
                {
                    //如果关键词是null
                    if (akey == null)
                    {
                        //加入任务队列
                        LIFOTaskState task = new LIFOTaskState(null);
                        // A null key is handled like ToClearDisplayCenter: the null parameter
                        // makes LoadDateGrid run ClearCenter.
                        this._searchTimer.AddTask(task);
                    }
                    else
                    {
                        // The key is wrapped in an object array because LoadDateGrid reads the
                        // first element of TaskParam as the DBKey.
                        LIFOTaskState task = new LIFOTaskState(new object[] { akey });
                        this._searchTimer.AddTask(task);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 同步清空列表
        /// </summary>
        public void ToClearCenter()
        {
            // Clears synchronously, unlike ToClearDisplayCenter. After starting the clear, it
            // blocks the calling thread until the grid helper reports that binding is complete.
            try
            {
                ClearCenter();
                // Polls every 10 ms with no timeout, so this returns only after BindingComplate
                // becomes true.
                while (!_dataGridHelper.BindingComplate)
                {
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Resets the remembered key and raises the reload flag. Together these make the next load
        /// with any key rebuild the index instead of doing a row update.
        /// </summary>
        private void ClearCenter()
        {
            try
            {
                // The same lock guards every write to oldKey in LoadDateGrid, so a clear and a
                // load do not interleave their updates to it.
                lock (this)
                {
                    oldKey = null;
                }
                SetNeedReload();
                _dataGridHelper.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载表格数据
        /// </summary>
        private void LoadDateGrid(LIFOTaskState aTaskState)
        {
            // Called by the task timer. It decides between a full index reload and a cheap row
            // refresh by comparing the requested state with the state of the previous load, one
            // aspect at a time.
            try
            {
                // A parameter means a load request from ToDisplayCenter. A missing parameter means
                // a clear request.
                if (aTaskState != null && aTaskState.TaskParam != null)
                {
                    //如果任务取消了
                    if (aTaskState.TaskCancel)
                        return;
                    //获取最后一个参数的账户数据
                    DBKey key = ((object[])aTaskState.TaskParam)[0] as DBKey;
                    //账户是否改变了
                    bool isKeyChanged = false;

                    // The reload flag is consumed here, so a single SetNeedReload forces exactly
                    // one rebuild.
                    if (this.IsNeedReload)
                    {
                        this.IsNeedReload = false;
                        isKeyChanged = true;
                    }

                    if (!isKeyChanged)
                    {
                        // The key is compared against the previous one only when a rebuild is not
                        // already forced.
                        if (!DataGridCompare.CompareDBKey(key, oldKey))
                            isKeyChanged = true;//需要加载
                    }

                    // oldKey is changed in place under the lock, not replaced. When the requested
                    // key is null, the previous or newly created empty key is kept.
                    lock (this)
                    {
                        if (oldKey == null)
                        {
                            oldKey = new DBKey();
                        }

                        if (key != null)
                        {
                            // oldKey gets the type and key of the request, so the next comparison
                            // sees this load's key as the previous one.
                            oldKey.DBType = key.GetDBType();
                            oldKey.Key = key.Key;
                        }
                    }
                    //如果账户没有改变了 
                    if (!isKeyChanged)
                    {
                        //查询条件没有取消
                        if (!DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                            isKeyChanged = true;
                    }
                    //汇报筛选条件改变了
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    if (!isKeyChanged)
                    {
                        // Example: the user sorts by another column, so searchSorts holds a new
                        // list, CompareSqlSort fails and the index is rebuilt with the new order.
                        if (!DataGridCompare.CompareSqlSort(oldSorts, searchSorts))
                            isKeyChanged = true;//需要加载
                    }
                    //交换数据源，设置为当前排序
                    oldSorts = searchSorts;

                    // Filter SQL is rebuilt from FilterManager on every load, so any header, text
                    // or template filter change shows up here as different SQL.
                    List<SqlWhere> newWheres = FilterManager.GetFilterSql(EDataType.Keyword);
                    if (!isKeyChanged)
                    {
                        if (!DataGridCompare.CompareSqlWhere(this.oldWheres, newWheres))
                            isKeyChanged = true;
                    }
                    // Stored unconditionally, like the sorts and report filter, so the next load
                    // compares against this load's filter.
                    this.oldWheres = newWheres;

                    // Example: only the selection changed, so key, report filter, sorts and SQL
                    // all match and just the bound rows are refreshed. Any single difference
                    // triggers a full index load with the stored key, filter and sorts.
                    if (isKeyChanged) //如果标记需要重新加载
                    {
                        _dataGridHelper.ToLoadBindingDataIndex(this.oldKey, this.oldWheres, this.oldSorts);
                    }
                    else
                    {
                        _dataGridHelper.ToBindingDataUpdate(this.oldKey);
                    }
                    //更新编辑区数据
                    _editHelper.ToLoadData(this.oldKey);
                }
                else
                {
                    //如果任务取消了
                    if (aTaskState.TaskCancel)
                        return;
                    //清空操作
                    this.ClearCenter();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Passes added and deleted identifiers straight to the grid helper, letting it patch the
        /// current index without a queued reload.
        /// </summary>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            _dataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }


        /// <summary>
        /// 显示居中报表数据
        /// </summary>
        /// <param name="aShow"></param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // InvokeOnCheck marshals the column changes to the control, because callers may
                // not be on its thread.
                InvokeHelper.InvokeOnCheck(this._control, new Action(delegate ()
                {
                    Visibility aShowColumn = Visibility.Collapsed;
                    if (aShow)
                    {
                        aShowColumn = Visibility.Visible;
                    }
                    else
                    {
                        // Hiding the report columns also removes sorts and header filters on them,
                        // so no hidden column keeps shaping the list.
                        aShowColumn = Visibility.Collapsed;
                        this.ClearReportSortAndHeader();
                    }
                    // Each column's visibility is written only when it differs, which avoids
                    // redundant layout changes for the six report columns.
                    if (this._control.RCost.Visibility != aShowColumn)
                    {
                        this._control.RCost.Visibility = aShowColumn;
                    }
                    if (this._control.RClick.Visibility != aShowColumn)
                    {
                        this._control.RClick.Visibility = aShowColumn;
                    }
                    if (this._control.RImpression.Visibility != aShowColumn)
                    {
                        this._control.RImpression.Visibility = aShowColumn;
                    }
                    if (this._control.RCtr.Visibility != aShowColumn)
                    {
                        this._control.RCtr.Visibility = aShowColumn;
                    }
                    if (this._control.RCpc.Visibility != aShowColumn)
                    {
                        this._control.RCpc.Visibility = aShowColumn;
                    }
                    if (this._control.RAvgPosition.Visibility != aShowColumn)
                    {
                        this._control.RAvgPosition.Visibility = aShowColumn;
                    }
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void ShowRepeatKeywordFilter(bool aShow)
        {
            try
            {
                // Forwards to the duplicate-keyword filter helper, which decides how the repeat
                // filter area is shown.
                this._delFilterHelper.ShowRpt(aShow);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消报表排序
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                if (oldSorts != null)
                {
                    // Example: oldSorts holds one descending sort on a report column. After this
                    // removal it is empty, and the fallback below restores DefaultSort.
                    oldSorts.RemoveAll(s => DataGridConfig.Keyword.ReportColumns.Contains(s.ColumnName));
                }
                // An empty or missing sort list falls back to DefaultSort. searchSorts gets the
                // same list only if it is empty too, which keeps the next load's comparison
                // consistent.
                if (oldSorts == null || oldSorts.Count == 0)
                {
                    oldSorts = DataGridConfig.Keyword.DefaultSort;
                    if (searchSorts == null || searchSorts.Count == 0) searchSorts = oldSorts;
                }
                // Header filters are keyed by column name. Every report column that has an open
                // header filter for keywords is closed here.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Keyword) && FilterManager.MainFilter.HeaderSearch[EDataType.Keyword] != null)
                {
                    foreach (string reportColumn in DataGridConfig.Keyword.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.Keyword].ContainsKey(reportColumn))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.Keyword, reportColumn);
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
        /// Loads the grid directly, bypassing the task timer and the change tracking. It uses the
        /// given key and filter with the current sort, and oldKey and oldWheres stay unchanged.
        /// </summary>
        public void DisplayDataByUuids(DBKey aKey, List<SqlWhere> aWheres)
        {
            try
            {
                _dataGridHelper.ToLoadBindingDataIndex(aKey, aWheres, this.oldSorts);
                _editHelper.ToLoadData(aKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion 构造函数

        #region Action操作

        #region 右键

        /// <summary>
        /// Each context-menu handler below only forwards to its underscore method and logs any
        /// exception, so menu items and hotkeys share the same action code.
        /// </summary>
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_Copy_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_Cut_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_Delete_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_DeleteReAdd_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Export forwards to _Menu_Export_Click, which is internal and can also be called from
        /// outside this class.
        /// </summary>
        private void Menu_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_Export_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_Paste_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_Restore_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Select All from the menu runs the same logic as checking the select-all box.
        /// </summary>
        private void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_SelectAll_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Menu_Upload_Click();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion 右键

        /// <summary>
        /// 删除所有排序和过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterClear(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 关闭过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterHeaderClose(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's string form is used as the header key to close, so the label
                // control must raise the event with that key as sender.
                _FilterHeaderClose(sender.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        void FilterTemplateClose(object sender, RoutedEventArgs e)
        {
            try
            {
                _FilterTemplateClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void FilterTextClose(object sender, RoutedEventArgs e)
        {
            try
            {
                _FilterTextClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 按表头进行排序和过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterKeywordGrid_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                ToggleButton button = e.OriginalSource as ToggleButton;
                if (button != null)
                {
                    if (button.Name == "h_filter_search")
                    {
                        // The header filter button carries its column header in Tag. Without a
                        // header or a column there is nothing to filter, so the method returns.
                        DataGridColumnHeader tag = button.Tag as DataGridColumnHeader;
                        if (tag == null)
                        {
                            return;
                        }
                        DataGridColumn column = tag.Column;
                        if (column == null)
                        {
                            return;
                        }
                        string field = column.SortMemberPath.ToLower();
                        string head = column.Header.ToString();
                        //看看有没有报表超额
                        ConcurrentDictionary<string, MHeaderSearch> headers = new ConcurrentDictionary<string, MHeaderSearch>();
                        // When four or more header filters are already active for keywords, a tip
                        // popup is shown instead of a new filter. With three active filters, a
                        // fourth can still be added.
                        if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Keyword, out headers)
                            && headers != null && headers.Count >= 4)
                        {
                            pf.Popup("", head, button, FilterEnum.TipFilter, 2);
                        }
                        else
                        {
                            // Set before the switch so that confirming any filter popup below ends
                            // in PopupClosed.
                            pf.Sure_Delegate = new FilterDelegate(this.PopupClosed);
                            // The popup type depends on the header text. Text filters get a sign
                            // source first, enum filters get their item source, and headers not
                            // listed open no popup.
                            switch (head)
                            {
                                case "关键词ID":
                                    pf.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    pf.Popup(nameof(JW_Keyword.ID), head, button, FilterEnum.TextFilter, 2);
                                    break;
                                case "最高出价":
                                    pf.Popup(nameof(JW_Keyword.Price), head, button, FilterEnum.DigitFilter, 2);
                                    break;
                                case "建议出价":
                                    pf.Popup("", head, button, FilterEnum.DigitFilter, 2);
                                    break;
                                case "在线状态":
                                    pf.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.KeywordOnlineStatus);
                                    pf.Popup(nameof(JW_Keyword.OnlineStatus), head, button, FilterEnum.EnumFilter, 2);
                                    break;
                                case "状态原因":
                                    pf.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    pf.Popup("", head, button, FilterEnum.TextFilter, 2);
                                    break;
                                case "质量等级":
                                    pf.Popup("", head, button, FilterEnum.QualityFilter, 2);
                                    break;
                                case "匹配模式":
                                    pf.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.MatchTypeSource);
                                    pf.Popup(nameof(JW_Keyword.MatchType), head, button, FilterEnum.EnumFilter, 2);
                                    break;
                                case "日限额":
                                    pf.Popup("", head, button, FilterEnum.DigitFilter, 2);
                                    break;
                                case "组ID":
                                    pf.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    pf.Popup(nameof(JW_Keyword.GroupID), head, button, FilterEnum.TextFilter, 2);
                                    break;
                                case "最高oCPC出价":
                                    pf.Popup("", head, button, FilterEnum.DigitFilter, 0);
                                    break;
                                case "搜索量":
                                    pf.Popup("", head, button, FilterEnum.DigitFilter, 0);
                                    break;
                                case "竞争热度":
                                    pf.Popup("", head, button, FilterEnum.DigitFilter, 0);
                                    break;
                                case "五百推荐":
                                    pf.Popup("", head, button, FilterEnum.DigitFilter, 0);
                                    break;
                                case "关键词标签":
                                    pf.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                                    // The tag column uses the edit-state filter with item sources
                                    // from the tag list and passes an extra true flag to Popup.
                                    pf.Popup(nameof(JW_Keyword.LocalStatus), head, button, FilterEnum.EditStateFilter, 0, true);
                                    break;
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
        ///全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                _selectAllCheck_Checked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                _selectAllCheck_Unchecked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 是否全选
        /// </summary>
        private bool isSelectAllLock = false;

        /// <summary>
        /// 重载数据
        /// </summary>
        private bool IsNeedReload
        {
            get
            {
                return isNeedReload;
            }
            set
            {
                isNeedReload = value;
            }
        }

        /// <summary>
        /// 设置全选的状态
        /// </summary>
        /// <param name="value"></param>
        private void SetSelect_State(bool? value)
        {
            if (this._control != null)
            {
                // The change runs on the control's thread, and the lock flag wraps only the
                // assignment, so only the events it raises are suppressed.
                InvokeHelper.Invoke(_control, new Action(delegate ()
                {
                    //全选状态中状态设置为真的
                    isSelectAllLock = true;
                    this._control.SelectAllCheck.IsChecked = value;
                    isSelectAllLock = false;
                }), DispatcherPriority.Normal);
            }
        }


        /// <summary>
        /// 全选的处理逻辑
        /// </summary>
        private void _selectAllCheck_Checked()
        {
            try
            {
                if (isSelectAllLock)
                    return;
                //强制所有元素
                var tBindingReset = _dataGridHelper.BindingComplate;
                // The selection is cleared first and then rebuilt from the full index, so the
                // result is exactly the indexed rows.
                _dataGridHelper.ToClearSelect();
                var idxs = _dataGridHelper.ToGetIndexAll();
                if (idxs != null && idxs.Count > 0)
                {
                    foreach (var i in idxs)
                    {
                        _dataGridHelper.ToSetSelect(i);
                    }
                }

                // Rows are refreshed without rebuilding the index, and the edit panel is reloaded
                // for the new selection.
                _dataGridHelper.ToBindingDataUpdate(this.oldKey);
                //更新编辑区数据
                _editHelper.ToLoadData(this.oldKey);

                if (tBindingReset == true)
                {
                    SetSelect_State(true);
                }
                else
                {
                    SetSelect_State(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void _selectAllCheck_Unchecked()
        {
            try
            {
                if (isSelectAllLock)
                    return;
                //强制所有元素
                if (_dataGridHelper.ToGetSelectCount() != 0)
                {
                    _dataGridHelper.ToClearSelect();
                    _dataGridHelper.ToBindingDataUpdate(this.oldKey);
                    //更新编辑区数据
                    _editHelper.ToLoadData(this.oldKey);
                    SetSelect_State(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删选栏的清除条件触发
        /// </summary>
        private void FilterClear()
        {
            FilterManager.CloseAll(EDataType.Keyword);
            MainManager.ToDisplayCenter(oldKey);
        }

        /// <summary>
        /// 头筛选器的关闭触发
        /// </summary>
        /// <param name="aHead"></param>
        private void _FilterHeaderClose(string aHead)
        {
            // Closing one header filter changes the filter SQL, so the following display rebuilds
            // the index.
            FilterManager.CloseHeaderSearch(EDataType.Keyword, aHead);
            MainManager.ToDisplayCenter(oldKey);
        }

        /// <summary>
        /// 简单筛选的关闭触发
        /// </summary>
        private void _FilterTextClose()
        {
            FilterManager.CloseTextSearch(EDataType.Keyword);
            MainManager.ToDisplayCenter(oldKey);
        }

        /// <summary>
        /// 模板筛选的关闭触发
        /// </summary>
        private void _FilterTemplateClose()
        {
            // The delete button depends on a template filter (see
            // SetButtonDelKeywordVisibilityByFilterTemplate), so closing the template hides the
            // button too.
            FilterManager.CloseTemplateSearch(EDataType.Keyword);
            //如果是可见状态调整为不可见状态
            if (_control.FilterDelKeyword.Visibility == Visibility.Visible)
            {
                _control.FilterDelKeyword.Visibility = Visibility.Collapsed;
            }
            MainManager.ToDisplayCenter(this.oldKey);
        }

        /// <summary>
        /// 筛选器数值改变的事件
        /// </summary>
        /// <param name="aHead"></param>
        /// <param name="aFilterSign"></param>
        /// <param name="values"></param>
        /// <param name="aFilterResult"></param>
        /// <param name="aDataTypeString"></param>
        private void PopupClosed(string aHead, FilterSign aFilterSign, List<FilterItem> values, FilterEnum aFilterResult, string aDataTypeString)
        {
            // Converts the popup items to control items and the popup sign to a search sign before
            // building the header filter.
            List<CommonControlItem> cItems = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            //获取搜索的关系表达式
            ESqlSearchSign searchSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(aFilterSign);
            MHeaderSearchItem headerItem = new MHeaderSearchItem();
            //关键词ID字段在关键词表
            if (DataGridConfig.Keyword.UnionColumns.Contains(aHead) || DataGridConfig.Keyword.ReportColumns.Contains(aHead) || aHead == "竞争热度" || aHead == "五百推荐")
            {
                headerItem.TableName = "";
            }
            else
            {
                headerItem.TableName = JW_Keyword.TableName;
            }
            headerItem.SearchName = aHead;
            headerItem.SearchType = EDataType.Keyword;
            headerItem.SearchSign = searchSign;
            headerItem.ValueList = new List<object>();
            headerItem.TextList = new List<string>();

            // Items without a value are skipped. Values and texts are added in pairs, so index i
            // in both lists belongs to the same item.
            for (int i = 0; i < cItems.Count; i++)
            {
                if (cItems[i] != null && cItems[i].Value != null)
                {
                    headerItem.ValueList.Add(cItems[i].Value);
                    headerItem.TextList.Add(cItems[i].Text.ToString());
                }
            }
            string name = "";
            // Builds the label shown in the filter bar. Example: Between with texts 1 and 5 gives
            // the type string followed by <1><5>. Other signs join every text with 、 after the
            // sign's binder text.
            switch (searchSign)
            {
                case ESqlSearchSign.Max:
                    if (headerItem.ValueList.Count >= 1)
                    {
                        name = aDataTypeString + "最大值<" + headerItem.TextList[0] + ">";
                    }
                    break;
                case ESqlSearchSign.Min:
                    if (headerItem.ValueList.Count >= 1)
                    {
                        name = aDataTypeString + "最小值<" + headerItem.TextList[0] + ">";
                    }
                    break;
                case ESqlSearchSign.Between:
                    // Between needs at least two values. With fewer, and for Max or Min with none,
                    // the name stays empty.
                    if (headerItem.ValueList.Count > 1)
                    {
                        name = aDataTypeString + "在<" + headerItem.TextList[0] + "><" + headerItem.TextList[1] + ">之间";
                    }
                    break;
                default:
                    if (headerItem.ValueList.Count > 0)
                    {
                        string itemString = string.Join("、", headerItem.TextList.ToArray());
                        name = string.Format("{0}{1}<{2}>", aDataTypeString, searchSign.GetAttachBinderData(), itemString);
                    }
                    break;
            }
            MHeaderSearch headerSearch = new MHeaderSearch();
            headerSearch = new MHeaderSearch();
            headerSearch.Name = name;
            headerSearch.SearchItems = new List<MHeaderSearchItem>() { headerItem };
            // The header name is both the filter's identifier and the key passed to
            // SetHeaderSearch.
            headerSearch.Uuid = aHead;
            FilterManager.SetHeaderSearch(EDataType.Keyword, headerSearch, aHead, name);
            // Shows the remembered key again. The new header filter changes the SQL, so the grid
            // index is rebuilt.
            MainManager.ToDisplayCenter(oldKey);
        }


        /// <summary>
        /// 简单筛选触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                bool isExact;
                if (_control.TextBox_Search.IsExact)
                {
                    isExact = true;
                }
                else
                {
                    isExact = false;
                }
                // Each line of the search box is one search term. No lines closes the text search
                // instead of setting an empty one.
                var datas = _control.TextBox_Search.GetLines();
                if (datas != null && datas.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.Keyword, datas, isExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.Keyword);
                }
                DBKey key = this.GetKey();
                // Nothing is displayed until a key has been loaded, but the filter state is stored
                // either way and applies to the next load.
                if (key != null)
                {
                    MainManager.ToDisplayCenter(key);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删选触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterDelKeyword_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsOpen is set false and then true, so a click while the popup is already open
                // still leaves it open.
                _control.pop.IsOpen = false;
                _control.pop.IsOpen = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删选区域关闭按钮的触发
        /// </summary>
        private void CloseFilter()
        {
            try
            {
                // Closing is marshalled to the popup's thread, because the delete filter helper
                // raises this event.
                InvokeHelper.Invoke(_control.pop, new Action(delegate ()
                {
                    this._control.pop.IsOpen = false;
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 执行删词
        /// </summary>
        /// <param name="aDelType"></param>
        private void DelFilter(EDelRepeatKeywordType aDelType)
        {
            try
            {
                // Without permission to delete duplicate keywords the method stops before any
                // prompt.
                if (!CheckManager.Permission_RepeatKeyword(null, true))
                    return;
                // Deletion runs only after the user confirms the Yes/No dialog.
                if (MessageDialog.Show("删词会影响其他界面显示，是否继续操作？", "重复关键词", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The action panel may choose a target type. If it returns null, the saved or
                    // default target stays.
                    var targetType = _actionHelper.ReturnEDataType();

                    //删除设置获取
                    DelRepeatKeywordSetting setting = EditorSettingManager.LoadDelRepeatKeywordSetting();
                    // When no setting is saved, defaults with keyword as target and all options
                    // off are used.
                    if (setting == null)
                    {
                        setting = new DelRepeatKeywordSetting();
                        setting.IsSameMode = false;
                        setting.IsSamePhrash = false;
                        setting.TargetType = EDataType.Keyword;
                        setting.IsUnShowDeleatedKeyword = false;
                        setting.IsUnShowPausedKeyword = false;
                    }
                    //设置对象
                    if (targetType != null)
                    {
                        setting.TargetType = targetType.Value;
                    }
                    // The delete uses the key, report filter and filter SQL of the last completed
                    // load, not filter changes that have not been loaded yet.
                    Editor.Application.Command.DeleteCommand.FilterDeleteKeyword(this.oldKey, mRecordReportFilter, this.oldWheres, aDelType, setting);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空账户选中
        /// </summary>
        private void ClearMateInfo()
        {
            // Called through the grid helper. It empties the edit panel, shows zero of zero
            // selected and unchecks select-all.
            try
            {
                _editHelper.ToLoadData(null);
                _actionHelper.UpdateSelectedCount(0, 0);
                SetSelect_State(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制一个对象的值
        /// </summary>
        /// <param name="aTarget"></param>
        /// <param name="aSource"></param>
        private void CopyKeyword(object aTarget, object aSource)
        {
            // Used as the grid helper's copy delegate. Both arguments are expected to be MKeyword,
            // and Copy moves the source's values into the target.
            try
            {
                MKeyword m = aTarget as MKeyword;
                MKeyword src = aSource as MKeyword;
                m.Copy(src);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 翻译区
        /// 双击行的行为
        /// </summary>
        /// <param name="aItem"></param>
        private void GridDoubleClick(object aItem)
        {
            try
            {
                // Double-clicking a keyword row selects its group in the tree. Rows that are not
                // MKeyword are ignored.
                var mSelectMKeyword = aItem as MKeyword;
                if (mSelectMKeyword != null)
                    MainManager.ToSelectTreeItem(((JW_Keyword)mSelectMKeyword).GroupUUID);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 表格完成数据加载后处理
        /// </summary>
        private void GridEditorLoad()
        {
            LoadEditData();
        }

        /// <summary>
        /// 表格数据加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="aUUIDs"></param>
        /// <param name="SqlColumn"></param>
        /// <returns></returns>
        private List<object> GridLoadData(DBKey sender, List<long> aUUIDs, SqlColumn[] SqlColumn)
        {
            // Rows are fetched with the shared report filter, so report values match the date
            // range of the last load.
            return BKeyword.GridLoadData(sender,aUUIDs, mRecordReportFilter, SqlColumn);
        }

        /// <summary>
        /// 选中数据加载
        /// </summary>
        /// <param name="aSelectCount"></param>
        /// <param name="aTotalCount"></param>
        private void GridSelectCountChanged(int aSelectCount, int aTotalCount)
        {
            // Example: 0 of 10 selected unchecks the box, 10 of 10 checks it, and 3 of 10 makes it
            // indeterminate. A total of 0 always unchecks it.
            try
            {
                _actionHelper.UpdateSelectedCount(aSelectCount, aTotalCount);
                if (aTotalCount == 0 || aSelectCount == 0)
                {
                    SetSelect_State(false);
                }
                else if (aSelectCount == aTotalCount)
                {
                    SetSelect_State(true);
                }
                else
                {
                    SetSelect_State(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取关键词基础数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="aWheres"></param>
        /// <param name="aSorts"></param>
        /// <param name="SqlColumn"></param>
        /// <returns></returns>
        private DbCommand GridSelectIndexCommand(DBKey sender, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn SqlColumn)
        {
            // The index query also receives the shared report filter, so report-based filtering
            // and sorting use the same dates as the row data.
            return BKeyword.GridSelectIndexCommand(sender, mRecordReportFilter, aWheres, aSorts, SqlColumn);
        }

        /// <summary>
        /// 设置选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        private void GridSetSelectValue(object sender, bool value)
        {
            // Writes the grid helper's selection into the row object's ProSelected flag.
            try
            {
                (sender as MKeyword).ProSelected = value;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 触发排序
        /// </summary>
        /// <param name="sortMemberPath"></param>
        /// <param name="sortDirection"></param>
        private void GridSortBindingDataIndex(string sortMemberPath, ListSortDirection? sortDirection)
        {
            try
            {
                // A missing column or direction, such as a cleared header sort, reverts to
                // DefaultSort.
                if (string.IsNullOrEmpty(sortMemberPath) || sortDirection == null)
                {
                    this.searchSorts = DataGridConfig.Keyword.DefaultSort;
                }
                else
                {
                    this.searchSorts = new List<SqlSort>();
                    ESqlOrder order = ESqlOrder.Asc;
                    // A null direction never gets here, so the default case only covers unexpected
                    // enum values and falls back to ascending.
                    switch (sortDirection)
                    {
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
                    // Sorting by keyword phrase sorts by the keyword table's match type, then by
                    // its word, in the same direction.
                    if (sortMemberPath == JW_Keyword.TableName + "." + nameof(JW_Keyword.Word))
                    {
                        //还有匹配类型的排序
                        SqlSort match = new SqlSort();
                        match.ColumnName = nameof(JW_Keyword.MatchType);
                        match.Order = order;
                        match.TableName = JW_Keyword.TableName;
                        this.searchSorts.Add(match);

                        SqlSort matchTarget = new SqlSort();
                        matchTarget.ColumnName = nameof(JW_Keyword.Word);
                        matchTarget.Order = order;
                        matchTarget.TableName = JW_Keyword.TableName;
                        this.searchSorts.Add(matchTarget);
                    }

                    else
                    {
                        SqlSort amin = new SqlSort();
                        amin.ColumnName = sortMemberPath;
                        amin.Order = order;
                        //状态原因字段在关键词表
                        if (DataGridConfig.Keyword.UnionColumns.Contains(sortMemberPath) || DataGridConfig.Keyword.ReportColumns.Contains(sortMemberPath) || sortMemberPath == "EDataType" || sortMemberPath == "Tag")
                        {
                            amin.TableName = "";

                        }
                        else
                        {
                            amin.TableName = JW_Keyword.TableName;
                        }
                        this.searchSorts.Add(amin);
                    }
                }
                // Queues a display of the remembered key. LoadDateGrid then sees that searchSorts
                // differs from oldSorts and rebuilds the index in the new order.
                this.ToDisplayCenter(oldKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置选中数量变化
        /// </summary>
        private void GridUpdateRecordCount()
        {
            try
            {
                // Shows the selected count against the total number of indexed rows.
                _actionHelper.UpdateSelectedCount(_dataGridHelper.ToGetSelectCount(), _dataGridHelper.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置选中数据的绑定
        /// </summary>
        private void GridUpdateEditData()
        {
            try
            {
                // The edit panel is emptied only when nothing is selected. With a selection it
                // keeps its current data.
                if (_dataGridHelper.ToGetSelectCount() == 0)
                {
                    _editHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置编辑区的数据
        /// </summary>
        private void LoadEditData()
        {
            try
            {
                _editHelper.ToLoadData(this.oldKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion Action操作

        /// <summary>
        /// 左侧树上选中数据
        /// </summary>
        /// <returns></returns>
        private DBKey GetKey()
        {
            // Returns the key of the last load, not a request still waiting in the task timer. It
            // is null before any load and after a clear.
            return this.oldKey;
        }

        #region 按钮事件

        /// <summary>
        /// 复制按钮
        /// </summary>
        private void _Menu_Copy_Click()
        {
            try
            {
                _actionHelper.Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪贴按钮
        /// </summary>
        private void _Menu_Cut_Click()
        {
            try
            {
                _actionHelper.Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        private void _Menu_Delete_Click()
        {
            try
            {
                _actionHelper.Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void _Menu_DeleteReAdd_Click()
        {
            try
            {
                _actionHelper.DeleteReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        internal void _Menu_Export_Click()
        {
            try
            {
                _actionHelper.Export();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void _Menu_Paste_Click()
        {
            try
            {
                _actionHelper.Pasted();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 还原按钮
        /// </summary>
        private void _Menu_Restore_Click()
        {
            try
            {
                _actionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void _Menu_SelectAll_Click()
        {
            // Select All from the menu shares the select-all check logic, including its
            // binding-state check.
            try
            {
                _selectAllCheck_Checked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 上传关键词
        /// </summary>
        private void _Menu_Upload_Click()
        {
            try
            {
                _actionHelper.Upload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion 按钮事件

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            try
            {
                // Freezes the first four columns and caps each at 600 wide.
                this._control.CenterKeywordGrid.FrozenColumnCount = 4;
                for (int i = 0; i < _control.CenterKeywordGrid.FrozenColumnCount; i++)
                {
                    this._control.CenterKeywordGrid.Columns[i].MaxWidth = 600;
                }

                // The timer is created before the helpers, but LoadDateGrid needs both the grid
                // and edit helpers, so they must exist before any task is queued.
                _searchTimer = new LIFOTaskTimer(this.LoadDateGrid);
                _actionHelper = new KeywordActionHelper(this._control.ActionPanel_Keyword);
                _editHelper = new KeywordEditHelper(this._control.Edit_Keyword);
                _dataGridHelper = new DataGridHelper(this._control, this._control.CenterKeywordGrid, this._control.MyScrollBar, this._control.BusySign);
                _delFilterHelper = new DelReportKeywordFilterHelper(this._control.DelKeywordFilter);
                this._control.SelectAllCheck.Checked += this.SelectAllCheck_Checked;
                this._control.SelectAllCheck.Unchecked += this.SelectAllCheck_Unchecked;
                // All grid callbacks are assigned before InitControl, so the helper has its
                // loaders and notifications from its first use.
                _dataGridHelper.GridCopyItem = CopyKeyword;
                _dataGridHelper.GridDoubleClick = GridDoubleClick;
                _dataGridHelper.GridEditorLoad = GridEditorLoad;
                _dataGridHelper.GridLoadData = GridLoadData;
                _dataGridHelper.GridSelectCountChanged = GridSelectCountChanged;
                _dataGridHelper.GridSelectIndexCommand = GridSelectIndexCommand;
                _dataGridHelper.GridSetSelectValue = GridSetSelectValue;
                _dataGridHelper.GridSortBindingDataIndex = GridSortBindingDataIndex;
                _dataGridHelper.GridUpdateEditData = GridUpdateEditData;
                _dataGridHelper.GridUpdateRecordCount = GridUpdateRecordCount;
                _dataGridHelper.GridClearMateInfo = ClearMateInfo;
                // The grid helper's default sort shares the same list reference as oldSorts at
                // this point.
                _dataGridHelper.DefaultSorts = this.oldSorts;
                _dataGridHelper.ShowColumns = DataGridConfig.Keyword.GridShowColumns.ToArray();
                _dataGridHelper.IndexColumn = DataGridConfig.Keyword.IndexColumn;
                _dataGridHelper.InitControl();

                // Filter bar events each close one kind of keyword filter and then display the
                // data again.
                this._control.Filter_LabelControl.FilterClearEvent += this.FilterClear;
                this._control.Filter_LabelControl.FilterHeaderCloseEvent += this.FilterHeaderClose;
                this._control.Filter_LabelControl.FilterTextCloseEvent += this.FilterTextClose;
                this._control.Filter_LabelControl.FilterTemplateCloseEvent += this.FilterTemplateClose;

                // AddHandler on the grid catches Checked events raised by header toggle buttons.
                this._control.CenterKeywordGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(this.CenterKeywordGrid_Checked));
                this._control.TextBox_Search.Search += this.TextBox_Search_Search;
                this._control.FilterDelKeyword.Click += this.FilterDelKeyword_Click;
                this._control.Menu_Copy.Click += this.Menu_Copy_Click;
                this._control.Menu_Cut.Click += this.Menu_Cut_Click;
                this._control.Menu_Paste.Click += this.Menu_Paste_Click;
                this._control.Menu_Delete.Click += this.Menu_Delete_Click;
                this._control.Menu_DeleteReAdd.Click += this.Menu_DeleteReAdd_Click;
                this._control.Menu_Restore.Click += this.Menu_Restore_Click;
                this._control.Menu_Upload.Click += this.Menu_Upload_Click;
                this._control.Menu_Export.Click += this.Menu_Export_Click;
                this._control.Menu_SelectAll.Click += this.Menu_SelectAll_Click;
                // The column settings button opens the column options dialog.
                this._control.h_Column_Config.Click += new RoutedEventHandler(h_Column_Config_Click);

                //----------------------------------------------------
                //按键注册
                Editor.Application.Manager.HotkeyModel h = null;

                //复制
                h = HotkeyManager.GetHotkey("Center_Copy");
                if (h != null)
                {
                    this._control.CopyCommand.Command = CopyCommand;
                    this._control.CopyCommand.Executed += _Copy_Exec;
                    this._control.KeyBinding_Copy.Key = h.Key;
                    this._control.KeyBinding_Copy.Modifiers = h.Modifier;
                    this._control.KeyBinding_Copy.Command = this._control.CopyCommand.Command;
                }
                //剪贴
                h = HotkeyManager.GetHotkey("Center_Cut");
                if (h != null)
                {
                    this._control.CutCommand.Command = CutCommand;
                    this._control.CutCommand.Executed += _Cut_Exec;
                    this._control.KeyBinding_Cut.Key = h.Key;
                    this._control.KeyBinding_Cut.Modifiers = h.Modifier;
                    this._control.KeyBinding_Cut.Command = this._control.CutCommand.Command;
                }
                //粘贴
                h = HotkeyManager.GetHotkey("Center_Past");
                if (h != null)
                {
                    this._control.PasteCommand.Command = PasteCommand;
                    this._control.PasteCommand.Executed += _Past_Exec;
                    this._control.KeyBinding_Past.Key = h.Key;
                    this._control.KeyBinding_Past.Modifiers = h.Modifier;
                    this._control.KeyBinding_Past.Command = this._control.PasteCommand.Command;
                }
                //删除
                h = HotkeyManager.GetHotkey("Center_Delete");
                if (h != null)
                {
                    this._control.DeleteCommand.Command = DeleteCommand;
                    this._control.DeleteCommand.Executed += _Delete_Exec;
                    this._control.KeyBinding_Delete.Key = h.Key;
                    this._control.KeyBinding_Delete.Modifiers = h.Modifier;
                    this._control.KeyBinding_Delete.Command = this._control.DeleteCommand.Command;
                }
                h = HotkeyManager.GetHotkey("Center_DeleteAndReAdd");
                if (h != null)
                {
                    this._control.DeleteAndReAddCommand.Command = DeleteAndReAddCommand;
                    this._control.DeleteAndReAddCommand.Executed += _DeleteAndReAdd_Exec;
                    this._control.KeyBinding_DeleteAndReAdd.Key = h.Key;
                    this._control.KeyBinding_DeleteAndReAdd.Modifiers = h.Modifier;
                    this._control.KeyBinding_DeleteAndReAdd.Command = this._control.DeleteAndReAddCommand.Command;
                }
                //还原
                h = HotkeyManager.GetHotkey("Center_Restore");
                if (h != null)
                {
                    this._control.RestoreCommand.Command = RestoreCommand;
                    this._control.RestoreCommand.Executed += _Restore_Exec;

                    this._control.KeyBinding_Restore.Key = h.Key;
                    this._control.KeyBinding_Restore.Modifiers = h.Modifier;
                    this._control.KeyBinding_Restore.Command = this._control.RestoreCommand.Command;
                }
                //全选
                h = HotkeyManager.GetHotkey("Center_SelectAll");
                if (h != null)
                {
                    this._control.ContinueSelectCommand.Command = ContinueSelectCommand;
                    this._control.ContinueSelectCommand.Executed += _ContinueSelect_Exec;

                    this._control.KeyBinding_SelectAll.Key = h.Key;
                    this._control.KeyBinding_SelectAll.Modifiers = h.Modifier;
                    this._control.KeyBinding_SelectAll.Command = this._control.ContinueSelectCommand.Command;
                }

                // The edit and action helpers read the selection and the full index through these
                // delegates, so they always see the grid helper's current state.
                _editHelper.GetSelectedUuid = this.GetSelectedUuids;
                _actionHelper.GetSelectedUuid = this.GetSelectedUuids;
                _actionHelper.GetAllUuid = this.GetAllUuids;

                this._actionHelper.GetKey = GetKey;
                // The delete popup opens to the right of its button and is moved by the given
                // horizontal and vertical offsets.
                this._control.pop.PlacementTarget = this._control.FilterDelKeyword;
                this._control.pop.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                this._control.pop.HorizontalOffset = -110;
                this._control.pop.VerticalOffset = 28;

                // The delete filter helper asks this class to close the popup or to run the
                // filtered delete.
                this._delFilterHelper.CloseFilter += this.CloseFilter;
                this._delFilterHelper.DelFilter += this.DelFilter;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 标记全选
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void _ContinueSelect_Exec(object Sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _selectAllCheck_Checked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 单元格式的复制
        /// 通过操作类实现代码复用
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void _Copy_Exec(object Sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _actionHelper.Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切命令
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void _Cut_Exec(object Sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _actionHelper.Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void _Delete_Exec(object Sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _actionHelper.Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        private void _DeleteAndReAdd_Exec(object Sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _actionHelper.DeleteReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 还原命令
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void _Restore_Exec(object Sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _actionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void _Past_Exec(object Sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _actionHelper.Pasted();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Identifiers of the selected rows, as tracked by the grid helper.
        /// </summary>
        private List<long> GetSelectedUuids()
        {
            return _dataGridHelper.ToGetSelected();
        }

        /// <summary>
        /// 获取所有关键词的Uuid
        /// </summary>
        /// <returns></returns>
        private List<long> GetAllUuids()
        {
            return _dataGridHelper.ToGetIndexAll();
        }

        private void h_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //看看有哪些需要设置的
                int i = 0;
                List<ColumnItem> cmbs = new List<ColumnItem>();
                // Only columns with a non-empty string header are collected. Columns whose header
                // is not a string are skipped.
                foreach (DataGridColumn col in this._control.CenterKeywordGrid.Columns)
                {
                    i++;
                    if (col.Header.GetType() == typeof(System.String))
                    {
                        string aCol = col.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(aCol))
                        {
                            ColumnItem item = new ColumnItem();
                            item.IsShow = col.Visibility == Visibility.Visible ? true : false;
                            // CanEdit comes from the column's ExColumn attached value, and only
                            // columns where it is true are offered in the dialog.
                            item.CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(col);
                            item.ColumnName = col.SortMemberPath;
                            item.DisplayName = aCol;
                            item.ColumnWidth = col.ActualWidth;
                            item.Column = col;
                            item.Index = col.DisplayIndex;
                            cmbs.Add(item);
                        }
                    }
                }
                //排序
                List<ColumnItem> newItems = cmbs.OrderBy(a => a.Index).ToList();

                ObservableCollection<ColumnItem> resultItems = new ObservableCollection<ColumnItem>();
                foreach (var c in newItems)
                {
                    if (c.CanEdit)
                    {
                        resultItems.Add(c);
                    }
                }



                SystemColumnOption sc = new SystemColumnOption(ref resultItems);
                sc.Owner = System.Windows.Application.Current.MainWindow;
                sc.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Changes apply only when the dialog returns true. Example: an item with Index 0
                // is placed at DisplayIndex 2.
                if (sc.ShowDialog().Value == true)
                {
                    foreach (var col in resultItems)
                    {
                        col.Column.Visibility = col.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        col.Column.DisplayIndex = col.Index + 2;
                        col.Column.Width = col.ColumnWidth;
                        col.Column.Header = col.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with a fixed message. The grid columns keep whatever
                // changes were applied before the failure.
                LogHelper.Log.Print.Error("打印", ex);
            }
        }
    }
}
