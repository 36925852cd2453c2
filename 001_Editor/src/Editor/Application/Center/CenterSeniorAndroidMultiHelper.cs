/*
 * Drives one grid of multi-app records. Header filter popups, the search box and the filter label
 * bar write conditions into FilterManager, and header sort clicks write mSqlSorts; after either, a
 * redisplay is requested. A redisplay is queued as an LIFOTaskState on mLIFOTaskTimer, whose
 * callback TaskAsync compares the key, report dates, sort and filter SQL with the snapshots from
 * the last load and then either rebuilds the row index or only refreshes rows. DataGridHelper
 * calls back here to load rows, build the index query, set selection and report counts. The action
 * and edit helpers pull the selection and key through delegates, and both menu items and command
 * bindings end in the action helper.
 */
using Editor.BLL;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.Config;
using Editor.Domain.SQL.Model;
using Pro.ExControls.AttachedProperty;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Pro.ExControls.UserControls.Filter;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Common.Filter;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using System.Threading;
using Editor.Application.CustomControls.CustomDataGrid;
using Pro.Common;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using System.Windows.Threading;
using Editor.Application.AppSystem;
using Editor.Application.Center.Convert;
using Editor.Application.Manager;

namespace Editor.Application.Center
{
    /// <summary>
    /// The senior Android multi-app grid: loads, filters, sorts and operates on its rows as the
    /// senior iOS multi-app grid's helper does (that grid's control has no cancel-import hotkey).
    /// </summary>
    public class CenterSeniorAndroidMultiHelper
    {
        /// <summary>
        /// Owns the grid, its scroll bar and its busy sign; it learns about this record type only
        /// through the Grid* callbacks set in Init.
        /// </summary>
        private DataGridHelper mDataGridHelper;
        private SeniorAndroidMultiActionHelper mActionHelper;
        private SeniorAndroidMultiEditHelper mEditHelper;
        private CenterSeniorAndroidMulti mControl;
        /// <summary>
        /// Set by ClearControl and SetNeedReload and consumed by TaskAsync, where it forces a full
        /// index rebuild even when nothing else has changed.
        /// </summary>
        private bool mNeedReload = false;
        /// <summary>
        /// One popup shared by every header button; its delegate and its item or sign source are
        /// set before each Popup call.
        /// </summary>
        private PopupFilter mPopupFilter = new PopupFilter();
        /// <summary>
        /// The requested sort, written by GridSortBindingDataIndex. It starts as the same list
        /// object as mDefaultSort.
        /// </summary>
        private List<SqlSort> mSqlSorts = DataGridConfig.SeniorAndroidMulti.DefaultSort;
        /// <summary>
        /// The sort used by the last load. TaskAsync compares it with mSqlSorts to detect a sort
        /// change and then assigns mSqlSorts to it, so after a task both fields refer to one list.
        /// </summary>
        private List<SqlSort> mDefaultSort = DataGridConfig.SeniorAndroidMulti.DefaultSort;
        /// <summary>
        /// Static, so every instance of this helper shares one snapshot of the report dates.
        /// TaskAsync copies FilterManager.ReportFilter into it, and the row and index queries read
        /// this snapshot rather than the live filter.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();
        /// <summary>
        /// The filter SQL of the last load; it is null until the first display task and is compared
        /// with FilterManager's current conditions in TaskAsync.
        /// </summary>
        private List<SqlWhere> mSqlWheres;
        /// <summary>
        /// The current record key. ClearControl and TaskAsync write it under lock(this); the
        /// getters and filter actions read it without the lock.
        /// </summary>
        private DBKey mKey;
        /// <summary>
        /// True only while SetSelectAllCheck changes the header check box, so the Checked and
        /// Unchecked handlers raised by that change return without touching the selection.
        /// </summary>
        private bool mIsChanging = false;
        /// <summary>
        /// Takes display requests and hands the queued states to TaskAsync; a state whose
        /// TaskCancel is set is skipped there.
        /// </summary>
        private LIFOTaskTimer mLIFOTaskTimer;

        public CenterSeniorAndroidMultiHelper(CenterSeniorAndroidMulti aControl)
        {
            this.mControl = aControl;
            this.Init();
        }

        /// <summary>
        /// Does nothing in the designer. Wires the grid, the helpers and all events once; an
        /// exception stops the wiring midway and is only logged, so any handler after that point
        /// stays unattached.
        /// </summary>
        private void Init()
        {
            if (ExInterface.IsDesigner)
            {
                return;
            }
            try
            {
                // The first four columns stay in place while scrolling horizontally, and each of
                // them is capped at a width of 600 device-independent units.
                mControl.CenterSeniorAndroidMultiGrid.FrozenColumnCount = 4;

                for (int i = 0; i < mControl.CenterSeniorAndroidMultiGrid.FrozenColumnCount; i++)
                {
                    mControl.CenterSeniorAndroidMultiGrid.Columns[i].MaxWidth = 600;
                }

                // Display requests go through this timer to TaskAsync instead of running directly
                // in the caller.
                mLIFOTaskTimer = new LIFOTaskTimer(TaskAsync);

                // The action panel and the edit panel get their own helpers; both read the grid's
                // state only through the delegates assigned at the end of Init.
                mActionHelper = new SeniorAndroidMultiActionHelper(this.mControl.ActionPanel_SeniorAndroidMulti);
                mEditHelper = new SeniorAndroidMultiEditHelper(this.mControl.Edit_SeniorAndroidMulti);
                mDataGridHelper = new DataGridHelper(this.mControl, this.mControl.CenterSeniorAndroidMultiGrid, this.mControl.MyScrollBar, this.mControl.BusySign);

                // Checking the header box selects every indexed row, and unchecking it clears the
                // selection.
                this.mControl.SelectAllCheck.Checked += SelectAll_CheckedEvent;
                this.mControl.SelectAllCheck.Unchecked += SelectAll_UnCheckedEvent;

                // These callbacks give the generic grid helper what it cannot know on its own: how
                // to copy and select an item, load rows, build the index query, sort, and report
                // counts and clearing.
                mDataGridHelper.GridCopyItem = GridCopyItem;
                mDataGridHelper.GridDoubleClick = GridDoubleClick;
                mDataGridHelper.GridEditorLoad = GridEditorLoad;
                mDataGridHelper.GridLoadData = this.GridLoadData;
                mDataGridHelper.GridSelectCountChanged = this.GridSelectCountChanged;
                mDataGridHelper.GridSelectIndexCommand = this.GridResultIndeCommand;
                mDataGridHelper.GridSetSelectValue = this.GridSetSelectValue;
                mDataGridHelper.GridSortBindingDataIndex = this.GridSortBindingDataIndex;
                mDataGridHelper.GridUpdateEditData = this.GridUpdateEditData;
                mDataGridHelper.GridUpdateRecordCount = this.GridUpdateRecordCount;
                mDataGridHelper.GridClearMateInfo = GridClearMateInfo;

                mDataGridHelper.DefaultSorts = mDefaultSort;
                mDataGridHelper.ShowColumns = DataGridConfig.SeniorAndroidMulti.GridShowColumns.ToArray();
                mDataGridHelper.IndexColumn = DataGridConfig.SeniorAndroidMulti.IndexColumn;
                mDataGridHelper.InitControl();

                // The filter label bar can remove all filters, one header filter, the text search
                // or the template filter; each removal ends in a redisplay.
                this.mControl.Filter_LabelControl.FilterClearEvent += FilterClear_MouseEvent;
                this.mControl.Filter_LabelControl.FilterHeaderCloseEvent += FilterHeaderClose_MouseEvent;
                this.mControl.Filter_LabelControl.FilterTextCloseEvent += FilterTextClose_MouseEvent;
                this.mControl.Filter_LabelControl.FilterTemplateCloseEvent += FilterTemplateClose_MouseEvent;

                // Handles the routed Checked event of any toggle button in the grid, but acts only
                // for a header button named ColumnButton whose Tag is the column's header.
                mControl.CenterSeniorAndroidMultiGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler((object sender, RoutedEventArgs e) =>
                {
                    if (ExInterface.IsDesigner)
                    {
                        return;
                    }
                    try
                    {
                        if (e.OriginalSource is ToggleButton tbtn && tbtn.Name == "ColumnButton")
                        {
                            var item = tbtn.Tag as DataGridColumnHeader;
                            if (item == null)
                            {
                                return;
                            }
                            var column = item.Column;
                            if (column == null)
                            {
                                return;
                            }
                            // The sort path, as written, is the column name used as the filter key and
                            // later as SearchName in FilterSure_Delegate.
                            var columnName = column.SortMemberPath;
                            var header = column.Header.ToString();

                            // When four or more header filters already exist for this grid, only a
                            // tip popup opens and no filter can be added. Example: with filters on
                            // four columns, a click on a fifth column's button shows just the tip.
                            ConcurrentDictionary<string, MHeaderSearch> dic = new ConcurrentDictionary<string, MHeaderSearch>();
                            if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorAndroidMulti, out dic))
                            {
                                if (dic != null && dic.Count >= 4)
                                {
                                    mPopupFilter.Popup("", header, tbtn, FilterEnum.TipFilter, DecimalDigits: 2);
                                    return;
                                }
                            }

                            // Every case below shares this delegate. A header not listed in the
                            // switch opens no popup.
                            mPopupFilter.Sure_Delegate = this.FilterSure_Delegate;
                            switch (header)
                            {
                                case "是否在线":
                                    // Choice columns fill the popup with fixed items, text columns
                                    // give it the search signs, and the date and number columns
                                    // need neither.
                                    mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.EnumFilter, DecimalDigits: 2);
                                    break;
                                case "推广状态":
                                    mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.EnumFilter, DecimalDigits: 2);
                                    break;
                                case "计划名称":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "推广组名称":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "生效日期":
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.DateFilter, DecimalDigits: 2);
                                    break;
                                // The cost filter keeps two decimal places; the count and rate
                                // columns after it use 0.
                                case "花费":
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.DigitFilter, DecimalDigits: 2);
                                    break;
                                case "点击":
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.DigitFilter, 0);
                                    break;
                                case "展现":
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.DigitFilter, 0);
                                    break;
                                case "点击率":
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.DigitFilter, 0);
                                    break;
                                case "转化":
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.DigitFilter, 0);
                                    break;
                                case "关键词":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "匹配方式":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "链接地址":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "标题":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "描述行一":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "描述行二":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                case "备注":
                                    mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.TextFilter, DecimalDigits: 2);
                                    break;
                                // The tag column opens the edit-state filter with its items,
                                // aligned to the right through IsRight.
                                case "标签":
                                    mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                                    mPopupFilter.Popup(columnName, header, tbtn, FilterEnum.EditStateFilter, DecimalDigits: 0, IsRight: true);
                                    break;
                            }
                        }
                    }
                    catch (Exception aex)
                    {
                        LogHelper.Log.Print.Error(aex);
                    }
                }));

                // A search runs when the box raises Search; see Search_MouseEvent.
                this.mControl.TextBox_Search.Search += Search_MouseEvent;

                // Each menu item has its own handler; delete-and-re-add and export are available
                // only here.
                mControl.Menu_Copy.Click += OperatorCopy_MouseDown;
                mControl.Menu_Cut.Click += OperatorCut_MouseDown;
                mControl.Menu_Paste.Click += OperatorPaste_MouseDown;
                mControl.Menu_Delete.Click += OperatorDelete_MouseDown;
                mControl.Menu_DeleteReAdd.Click += OperatorDeleteReAdd_MouseDown;
                mControl.Menu_Restore.Click += OperatorRestore_MouseDown;
                mControl.Menu_Upload.Click += Upload_MouseDown;
                mControl.Menu_SelectAll.Click += SelectAll_MouseDown;
                mControl.Menu_Export.Click += OperatorExport_MouseDown;

                // Opens the column chooser dialog; see Column_ConfigAsync.
                mControl.h_Column_Config.Click += Column_ConfigAsync;

                // This grid's control binds its keys to the application commands itself; the
                // commands run the same actions as the menu.
                mControl.CopyCommandBinding.Executed += OperatorCopy_KeyDown;
                mControl.CutCommandBinding.Executed += OperatorCut_KeyDown;
                mControl.PasteCommandBinding.Executed += OperatorPaste_KeyDown;
                mControl.DeleteCommandBinding.Executed += OperatorDelete_Keydown;
                mControl.RestoreCommandBinding.Executed += OperatorRestore_KeyDown;
                // Upload has no key handler of its own. The lambda reuses the menu handler, which
                // accepts ExecutedRoutedEventArgs because that type derives from RoutedEventArgs.
                mControl.UploadCommandBinding.Executed += (sender, e) => Upload_MouseDown(sender, e);
                mControl.SelectAllCommandBinding.Executed += TopSelectAll_Keydown;

                // The helpers call these delegates when they act, so they get the selection, the
                // index and the key as they are at that moment.
                mEditHelper.GetSelectedUuid = GetSelectUuid;
                mActionHelper.GetSelectedUuid = GetSelectUuid;
                mActionHelper.GetAllUuid = GetIndexUuid;
                mActionHelper.GetKey = GetCenterKey;
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// UUIDs of the selected rows, as DataGridHelper tracks them.
        /// </summary>
        private List<long> GetSelectUuid()
        {
            return this.mDataGridHelper.ToGetSelected();
        }
        /// <summary>
        /// UUIDs of every row in the loaded index, whether selected or not.
        /// </summary>
        private List<long> GetIndexUuid()
        {
            return this.mDataGridHelper.ToGetIndexAll();
        }
        private DBKey GetCenterKey()
        {
            return this.mKey;
        }

        #region 表格操作事件
        /// <summary>
        /// Each menu handler forwards to a matching Operator method. Both layers catch and log, so
        /// a failing action ends in the log rather than in WPF's event dispatch.
        /// </summary>
        private void OperatorCopy_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorCopy();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }


        private void OperatorCut_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorCut();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorDelete_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorDelete();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorDeleteReAdd_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorDeleteReAdd();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }

        }

        private void OperatorPaste_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorPaste();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorRestore_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorRestore();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void SelectAll_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorSelectAll();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void Upload_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorUpload();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorExport_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OperatorExport();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        #endregion
        #region 筛选状态
        private void FilterClear_MouseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FilterClear();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }


        /// <summary>
        /// The sender's string form serves as the header filter's key; FilterHeaderClose closes the
        /// filter stored under that key.
        /// </summary>
        private void FilterHeaderClose_MouseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FilterHeaderClose(sender.ToString());
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }

        }
        private void FilterTextClose_MouseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FilterTextClose();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void FilterTemplateClose_MouseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FilterTemplateClose();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        #endregion
        #region 全选/全不选
        /// <summary>
        /// Both box handlers return at once while mIsChanging is set, which keeps programmatic
        /// changes to the box from changing the selection.
        /// </summary>
        private void SelectAll_CheckedEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SelectAll_Event();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }


        private void SelectAll_UnCheckedEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SelectAll_UnEvent();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        #endregion

        #region 外部方法
        /// <summary>
        /// Only marks the next display as a full rebuild. Nothing is queued here, so the effect
        /// waits for the next ToDisplayCenter.
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                this.mNeedReload = true;
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        /// <summary>
        /// Queues a keyless state instead of clearing directly, so the clear goes through the same
        /// timer as display requests and ends in ClearControl, called from TaskAsync.
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (this.mControl != null)
                {
                    LIFOTaskState taskState = new LIFOTaskState(null);
                    mLIFOTaskTimer.AddTask(taskState);
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// A null key queues the same keyless state as ToClearDisplayCenter. Otherwise the key is
        /// handed to the state, and TaskAsync reads it back as TaskParam[0].
        /// </summary>
        public void ToDisplayCenter(DBKey akey)
        {


            try
            {
                if (this.mControl != null)
                {
                    if (akey == null)
                    {
                        LIFOTaskState taskState = new LIFOTaskState(null);
                        mLIFOTaskTimer.AddTask(taskState);
                    }
                    else
                    {
                        LIFOTaskState taskState = new LIFOTaskState(akey);
                        mLIFOTaskTimer.AddTask(taskState);
                    }
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }


        }
        /// <summary>
        /// Unlike ToClearDisplayCenter, this clears at once and then polls every 10 ms until
        /// DataGridHelper reports BindingComplate. The calling thread stays blocked for that whole
        /// time, with no time limit.
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                this.ClearControl();

                while (!this.mDataGridHelper.BindingComplate)
                {
                    Thread.Sleep(10);
                }

            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }

        }

        /// <summary>
        /// Drops the key and forces the next task to rebuild the index. The grid has just been
        /// emptied, so the next load must rebuild whatever the comparisons in TaskAsync find.
        /// </summary>
        private void ClearControl()
        {
            try
            {
                lock (this)
                {
                    mKey = null;
                }
                // Set after the key is dropped, so the next TaskAsync takes the rebuild path even
                // for the key it had before.
                this.mNeedReload = true;
                this.mDataGridHelper.ToBindingDataClear();

            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Runs for each state the timer hands over. A state with parameters displays the key in
        /// TaskParam[0], a state without them clears the grid, and a cancelled state does neither.
        /// </summary>
        private void TaskAsync(LIFOTaskState taskState)
        {
            if (ExInterface.IsDesigner)
            {
                return;
            }
            try
            {
                if (taskState != null && taskState.TaskParam != null)
                {
                    if (taskState.TaskCancel)
                    {
                        return;
                    }
                    // Anything other than a DBKey in the first slot makes tempKey null; the
                    // display then runs with the key already held.
                    DBKey tempKey = taskState.TaskParam[0] as DBKey;

                    // Chooses between rebuilding the row index and only refreshing rows. A pending
                    // reload flag, or a change in key, report dates, sort or filter SQL since the
                    // last load, means a rebuild; once isChange is true the later comparisons are
                    // skipped, but every snapshot below is still updated.
                    bool isChange = false;
                    if (this.mNeedReload)
                    {
                        this.mNeedReload = false;
                        isChange = true;
                    }
                    // Example: the same key with a new header sort passes the key and report
                    // checks, then CompareSqlSort(mDefaultSort, mSqlSorts) sees the difference,
                    // and the index is rebuilt with mSqlSorts.
                    if (!isChange && !DataGridCompare.CompareDBKey(tempKey, this.mKey))
                    {
                        isChange = true;
                    }
                    // The key was compared before this copy. mKey is changed in place, so a caller
                    // still holding the object from GetCenterKey sees the new type and key. A null
                    // tempKey keeps the old values, or an empty DBKey after ClearControl.
                    lock (this)
                    {
                        if (this.mKey == null)
                        {
                            this.mKey = new DBKey();
                        }
                        if (tempKey != null)
                        {
                            this.mKey.DBType = tempKey.GetDBType();
                            this.mKey.Key = tempKey.Key;
                        }
                    }
                    //判断报表日期区间是否变化
                    if (!isChange && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        isChange = true;
                    }
                    // Copied field by field into the shared static snapshot, so GridLoadData and
                    // GridResultIndeCommand use these dates for this load and for every later row
                    // fetch until the next task.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    if (!isChange && !DataGridCompare.CompareSqlSort(this.mDefaultSort, this.mSqlSorts))
                    {
                        isChange = true;
                    }
                    // From here mDefaultSort and mSqlSorts are one list until
                    // GridSortBindingDataIndex replaces mSqlSorts.
                    this.mDefaultSort = this.mSqlSorts;
                    // The filter SQL is read fresh from FilterManager on every task, so filter
                    // edits elsewhere take effect at the next display.
                    var searchs = FilterManager.GetFilterSql(EDataType.SeniorAndroidMulti);
                    if (!isChange && !DataGridCompare.CompareSqlWhere(this.mSqlWheres, searchs))
                    {
                        isChange = true;
                    }

                    // Stored whether or not it changed, so the next task compares against the
                    // conditions of this load.
                    this.mSqlWheres = searchs;
                    if (isChange)
                    {

                        // Full path: rebuild the row index from the current key, filters and sort.
                        this.mDataGridHelper.ToLoadBindingDataIndex(mKey, this.mSqlWheres, this.mDefaultSort);

                    }
                    else
                    {
                        // Nothing that shapes the index changed: keep the index and only refresh
                        // the bound rows.
                        this.mDataGridHelper.ToBindingDataUpdate(mKey);

                    }
                    // The edit panel reloads on both paths, so it matches the rows as they now
                    // stand.
                    this.mEditHelper.ToLoadData(mKey);
                }
                else
                {
                    // A cancelled keyless state leaves the grid as it is.
                    if (taskState.TaskCancel)
                    {
                        return;
                    }
                    ClearControl();
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }


        /// <summary>
        /// Hands added and removed UUIDs straight to DataGridHelper for an incremental update,
        /// without going through the timer.
        /// </summary>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            this.mDataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        #endregion
        #region 右击

        /// <summary>
        /// Shows or hides the five report columns through InvokeHelper.InvokeOnCheck on the
        /// control. Hiding also removes report sorts and report header filters, but this method
        /// queues no redisplay itself.
        /// </summary>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this.mControl, () =>
                {
                    Visibility visibility = System.Windows.Visibility.Collapsed;
                    if (aShow)
                    {
                        visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        visibility = System.Windows.Visibility.Collapsed;
                        //清掉报表排序
                        ClearReportSortAndHeader();
                    }
                    // Each column is set only when its state differs, so an unchanged column
                    // triggers no layout pass.
                    if (this.mControl.RCost.Visibility != visibility)
                    {
                        this.mControl.RCost.Visibility = visibility;
                    }
                    if (this.mControl.RClick.Visibility != visibility)
                    {
                        this.mControl.RClick.Visibility = visibility;

                    }
                    if (this.mControl.RImpression.Visibility != visibility)
                    {
                        this.mControl.RImpression.Visibility = visibility;

                    }
                    if (this.mControl.RCtr.Visibility != visibility)
                    {
                        this.mControl.RCtr.Visibility = visibility;

                    }
                    if (this.mControl.RCpc.Visibility != visibility)
                    {
                        this.mControl.RCpc.Visibility = visibility;

                    }
                });
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        #region 清掉报表排序
        /// <summary>
        /// Removes report-column entries from the applied sort and closes header filters on report
        /// columns. After a task and before the next sort click, mDefaultSort is the same list as
        /// mSqlSorts, so the removal is seen through both. Example: when sorting only by a report
        /// column, the list becomes empty, mDefaultSort falls back to the config default, and the
        /// now-empty mSqlSorts follows it.
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            if (ExInterface.IsDesigner)
            {
                return;
            }
            try
            {
                if (this.mDefaultSort != null)
                {
                    this.mDefaultSort.RemoveAll(s => DataGridConfig.SeniorAndroidMulti.ReportColumns.Contains(s.ColumnName));
                }
                if (this.mDefaultSort == null || mDefaultSort.Count == 0)
                {
                    // mSqlSorts is replaced only when null or empty, so a requested sort on other
                    // columns survives.
                    this.mDefaultSort = DataGridConfig.SeniorAndroidMulti.DefaultSort;
                    if (this.mSqlSorts == null || this.mSqlSorts.Count == 0) this.mSqlSorts = this.mDefaultSort;
                }

                // Checks ContainsKey and null before indexing, since the header dictionary may
                // hold nothing for this grid.
                if (Editor.Application.Manager.FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorAndroidMulti) &&
                    Editor.Application.Manager.FilterManager.MainFilter.HeaderSearch[EDataType.SeniorAndroidMulti] != null)
                {
                    foreach (var s in DataGridConfig.SeniorAndroidMulti.ReportColumns)
                    {
                        if (Editor.Application.Manager.FilterManager.MainFilter.HeaderSearch[EDataType.SeniorAndroidMulti].ContainsKey(s))
                        {
                            Editor.Application.Manager.FilterManager.CloseHeaderSearch(EDataType.SeniorAndroidMulti, s);
                        }
                    }
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        #endregion
        #endregion
        #region 快捷键
        /// <summary>
        /// Key handlers call the action helper directly instead of going through the Operator
        /// wrappers; the action run is the same.
        /// </summary>
        private void TopSelectAll_Keydown(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.SelectAll_Event();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorCopy_KeyDown(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Copy();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorCut_KeyDown(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Cut();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorDelete_Keydown(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Delete();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorPaste_KeyDown(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Paste();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        private void OperatorRestore_KeyDown(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Restore();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        #endregion
        #region 快捷菜单操作
        #region 全选
        /// <summary>
        /// Ignored while SetSelectAllCheck is changing the box. Clears the selection and reselects
        /// every indexed UUID, then refreshes the rows and the edit panel.
        /// </summary>
        private void SelectAll_Event()
        {
            if (ExInterface.IsDesigner)
            {
                return;
            }
            try
            {
                if (mIsChanging)
                {
                    return;
                }
                // Read before the work. If binding had not completed, the box ends in its null
                // third state instead of checked.
                bool isLoad = this.mDataGridHelper.BindingComplate;
                this.mDataGridHelper.ToClearSelect();
                List<long> indexDatas = this.mDataGridHelper.ToGetIndexAll();
                if (indexDatas != null && indexDatas.Count > 0)
                {
                    foreach (var item in indexDatas)
                    {
                        this.mDataGridHelper.ToSetSelect(item);
                    }
                }
                this.mDataGridHelper.ToBindingDataUpdate(this.mKey);
                this.mEditHelper.ToLoadData(mKey);
                if (isLoad)
                {
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// mIsChanging brackets the assignment so the Checked and Unchecked events it raises return
        /// at once instead of changing the selection again. A value of null gives the box's third
        /// state.
        /// </summary>
        private void SetSelectAllCheck(bool? value)
        {
            if (this.mControl != null)
            {
                InvokeHelper.Invoke(this.mControl, () =>
                {
                    mIsChanging = true;
                    this.mControl.SelectAllCheck.IsChecked = value;
                    mIsChanging = false;
                });
            }
        }

        /// <summary>
        /// Acts only when rows are selected, so unchecking with nothing selected causes no refresh.
        /// </summary>
        private void SelectAll_UnEvent()
        {
            try
            {
                if (mIsChanging)
                {
                    return;
                }
                if (this.mDataGridHelper.ToGetSelectCount() != 0)
                {
                    this.mDataGridHelper.ToClearSelect();
                    this.mDataGridHelper.ToBindingDataUpdate(this.mKey);
                    this.mEditHelper.ToLoadData(mKey);
                    SetSelectAllCheck(false);
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }


        #endregion
        #region 筛选
        /// <summary>
        /// Each filter-removal action updates FilterManager first and then asks MainManager to
        /// redisplay the current key, so the next TaskAsync reads the changed filter SQL.
        /// </summary>
        private void FilterClear()
        {
            FilterManager.CloseAll(EDataType.SeniorAndroidMulti);
            Editor.Application.Manager.MainManager.ToDisplayCenter(this.mKey);
        }

        private void FilterHeaderClose(string headerName)
        {
            FilterManager.CloseHeaderSearch(EDataType.SeniorAndroidMulti, headerName);
            Editor.Application.Manager.MainManager.ToDisplayCenter(this.mKey);
        }
        private void FilterTextClose()
        {
            FilterManager.CloseTextSearch(EDataType.SeniorAndroidMulti);
            Editor.Application.Manager.MainManager.ToDisplayCenter(this.mKey);
        }

        private void FilterTemplateClose()
        {
            FilterManager.CloseTemplateSearch(EDataType.SeniorAndroidMulti);
            Editor.Application.Manager.MainManager.ToDisplayCenter(this.mKey);
        }
        /// <summary>
        /// Turns a popup result into one header search stored under the column name aName. Union
        /// and report columns get an empty table name and other columns this grid's table name, the
        /// same rule GridSortBindingDataIndex uses for sorts.
        /// </summary>
        private void FilterSure_Delegate(string aName, FilterSign eFilterSign, List<FilterItem> values, FilterEnum eFilterEnum, string aHeaderName)
        {
            if (ExInterface.IsDesigner)
            {
                return;
            }
            List<CommonControlItem> commonControlItems = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign sqlSearch = HeaderSearchFilterConvert.HeaderSignToSearchSign(eFilterSign);
            MHeaderSearchItem searchItem = new MHeaderSearchItem();

            if (DataGridConfig.SeniorAndroidMulti.UnionColumns.Contains(aName) || DataGridConfig.SeniorAndroidMulti.ReportColumns.Contains(aName))
            {
                searchItem.TableName = "";
            }
            else
            {
                searchItem.TableName = Editor.Domain.EditorDB.JW_SeniorAndroidMulti.TableName;
            }
            searchItem.SearchName = aName;
            searchItem.SearchType = EDataType.SeniorAndroidMulti;
            searchItem.SearchSign = sqlSearch;
            searchItem.ValueList = new List<object>();
            searchItem.TextList = new List<string>();
            foreach (var item in commonControlItems)
            {
                // Items with a null Value are skipped, so ValueList and TextList stay paired by
                // index.
                if (item != null && item.Value != null)
                {
                    searchItem.ValueList.Add(item.Value);
                    searchItem.TextList.Add(item.Text.ToString());
                }
            }
            // Builds the label shown in the filter bar. Example: Between with texts 10 and 20 on
            // header H gives H, the between wording, [10] and [20]; with only one value, Between
            // leaves the label empty. Other signs join all texts with the or-word and insert the
            // sign's attached text.
            string tipStr = "";
            switch (sqlSearch)
            {
                case ESqlSearchSign.Like:
                    if (searchItem.ValueList.Count >= 1)
                    {
                        tipStr = string.Format("{0}包含[{1}]", aHeaderName, searchItem.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.NotLike:
                    if (searchItem.ValueList.Count >= 1)
                    {
                        tipStr = string.Format("{0}不包含[{1}]", aHeaderName, searchItem.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    if (searchItem.ValueList.Count > 1)
                    {
                        tipStr = string.Format("{0}在[{1}]与[{2}]之间", aHeaderName, searchItem.TextList[0], searchItem.TextList[1]);
                    }
                    break;
                default:
                    if (searchItem.ValueList.Count > 0)
                    {
                        var str = string.Join(" 或 ", searchItem.TextList.ToArray());
                        tipStr = string.Format("{0}{1}[{2}]", aHeaderName, sqlSearch.GetAttachBinderData(), str);
                    }
                    break;
            }
            MHeaderSearch headerSearch = new MHeaderSearch();
            headerSearch = new MHeaderSearch();
            // Uuid is the column name, the same key passed to SetHeaderSearch, so
            // FilterHeaderClose can find the filter by that name.
            headerSearch.Name = tipStr;
            headerSearch.SearchItems = new List<MHeaderSearchItem>() { searchItem };
            headerSearch.Uuid = aName;
            FilterManager.SetHeaderSearch(EDataType.SeniorAndroidMulti, headerSearch, aName, tipStr);
            Editor.Application.Manager.MainManager.ToDisplayCenter(this.mKey);

        }
        /// <summary>
        /// Non-empty search lines set a text search, exact when the box says so; no lines remove
        /// it. A redisplay is requested only when a key is loaded, so a search on an empty grid
        /// just stores the filter.
        /// </summary>
        private void Search_MouseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                bool isExact;
                if (this.mControl.TextBox_Search.IsExact)
                {
                    isExact = true;
                }
                else
                {
                    isExact = false;
                }
                List<string> lines = this.mControl.TextBox_Search.GetLines();

                if (lines != null && lines.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorAndroidMulti, lines, isExact);

                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorAndroidMulti);
                }

                var key = this.GetCenterKey();
                if (key != null)
                {
                    Editor.Application.Manager.MainManager.ToDisplayCenter(key);
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        #endregion

        /// <summary>
        /// Resets the edit panel, the action panel's counts and the header box when DataGridHelper
        /// clears its data.
        /// </summary>
        private void GridClearMateInfo()
        {
            try
            {
                this.mEditHelper.ToLoadData(null);
                this.mActionHelper.UpdateRecordCount(0, 0);
                SetSelectAllCheck(false);

            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Calls Copy on the first item with the second. An item of any other type makes the cast
        /// null, and the resulting exception is logged.
        /// </summary>
        private void GridCopyItem(object orignal, object copy)
        {
            try
            {
                MSeniorAndroidMulti c = orignal as MSeniorAndroidMulti;
                MSeniorAndroidMulti m = copy as MSeniorAndroidMulti;
                c.Copy(m);
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Selects the row's group in the tree; the item is cast to JW_SeniorAndroidMulti to reach
        /// GroupUUID.
        /// </summary>
        private void GridDoubleClick(object aItem)
        {
            try
            {
                var item = aItem as MSeniorAndroidMulti;
                if (item != null)
                {
                    Editor.Application.Manager.MainManager.ToSelectTreeItem(((Editor.Domain.EditorDB.JW_SeniorAndroidMulti)item).GroupUUID);
                }

            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }

        }

        private void GridEditorLoad()
        {
            this.GridSelect();
        }

        /// <summary>
        /// Loads rows for the given UUIDs and columns, with report figures taken for the dates in
        /// the mRecordReportFilter snapshot.
        /// </summary>
        private List<object> GridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumns)
        {
            return Editor.BLL.EditorDB.BSeniorAndroidMulti.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns);
        }

        /// <summary>
        /// Example: 3 of 10 rows selected gives the third state, 10 of 10 a checked box, and none
        /// selected or an empty index an unchecked box. The counts also go to the action panel.
        /// </summary>
        private void GridSelectCountChanged(int aSelectCount, int aIndexCount)
        {
            try
            {
                this.mActionHelper.UpdateRecordCount(aSelectCount, aIndexCount);
                if (aIndexCount == 0 || aSelectCount == 0)
                {
                    SetSelectAllCheck(false);
                }
                else if (aSelectCount == aIndexCount)
                {
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }

            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Builds the index query from the same report snapshot as GridLoadData, so the index and
        /// the row data use the same date range.
        /// </summary>
        private DbCommand GridResultIndeCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumns)
        {
            return Editor.BLL.EditorDB.BSeniorAndroidMulti.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumns);
        }

        /// <summary>
        /// Sets the item's selected flag for display; an item of another type throws, and the
        /// exception is logged.
        /// </summary>
        private void GridSetSelectValue(object aItem, bool value)
        {
            try
            {
                (aItem as MSeniorAndroidMulti).ProSelected = value;
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Builds the requested sort from a header click and then queues a display, in which
        /// TaskAsync sees mSqlSorts differ from mDefaultSort and rebuilds the index. An empty name
        /// or no direction restores the config default.
        /// </summary>
        private void GridSortBindingDataIndex(string headerName, ListSortDirection? sortDirection)
        {
            if (ExInterface.IsDesigner)
            {
                return;
            }
            try
            {
                if (string.IsNullOrEmpty(headerName) || !sortDirection.HasValue)
                {
                    this.mSqlSorts = DataGridConfig.SeniorAndroidMulti.DefaultSort;
                }
                else
                {
                    this.mSqlSorts = new List<SqlSort>();


                    // Starts as Asc, so only Descending changes the order.
                    ESqlOrder order = ESqlOrder.Asc;
                    if (sortDirection != null)
                    {
                        switch (sortDirection)
                        {
                            case ListSortDirection.Ascending:
                                order = ESqlOrder.Asc;
                                break;
                            case ListSortDirection.Descending:
                                order = ESqlOrder.Desc;
                                break;
                            default:
                                break;
                        }
                    }

                    // This header has no single column to sort on: it sorts by cost_real_350 and
                    // then cost_last_350, both in the same direction and both on this grid's
                    // table. Example: Descending gives two Desc entries.
                    if (headerName == "总消费")
                    {
                        SqlSort ss = new SqlSort();
                        ss.ColumnName = "cost_real_350";
                        ss.Order = order;
                        ss.TableName = Editor.Domain.EditorDB.JW_SeniorAndroidMulti.TableName;
                        this.mSqlSorts.Add(ss);
                        SqlSort sss = new SqlSort();
                        sss.ColumnName = "cost_last_350";
                        sss.Order = order;
                        sss.TableName = Editor.Domain.EditorDB.JW_SeniorAndroidMulti.TableName;
                        this.mSqlSorts.Add(sss);
                    }
                    else
                    {
                        // Any other header name is used as the column name itself; union and
                        // report columns get no table name.
                        SqlSort s = new SqlSort();
                        s.ColumnName = headerName;
                        s.Order = order;
                        if (DataGridConfig.SeniorAndroidMulti.UnionColumns.Contains(headerName) || DataGridConfig.SeniorAndroidMulti.ReportColumns.Contains(headerName))
                        {
                            s.TableName = "";
                        }
                        else
                        {
                            s.TableName = Editor.Domain.EditorDB.JW_SeniorAndroidMulti.TableName;
                        }
                        this.mSqlSorts.Add(s);
                    }


                }
                // Uses the key held now, so a sort click before any load queues a keyless state
                // and clears the grid.
                ToDisplayCenter(this.mKey);
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Empties the edit panel when nothing is selected; with a selection the panel is left as
        /// it is.
        /// </summary>
        private void GridUpdateEditData()
        {
            try
            {
                if (this.mDataGridHelper.ToGetSelectCount() == 0)
                {
                    this.mEditHelper.ToLoadData(null);
                }
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Sends the current selected and indexed counts to the action panel.
        /// </summary>
        private void GridUpdateRecordCount()
        {
            try
            {
                this.mActionHelper.UpdateRecordCount(this.mDataGridHelper.ToGetSelectCount(), this.mDataGridHelper.ToGetIndexCount());
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }

        /// <summary>
        /// Reloads the edit panel for the current key after a selection change.
        /// </summary>
        private void GridSelect()
        {
            try
            {
                this.mEditHelper.ToLoadData(this.mKey);
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }


        #endregion

        private void OperatorCopy()
        {
            try
            {
                mActionHelper.Copy();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorCut()
        {
            try
            {
                mActionHelper.Cut();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorDelete()
        {
            try
            {
                mActionHelper.Delete();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorDeleteReAdd()
        {
            try
            {
                mActionHelper.DeleteReAdd();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorPaste()
        {
            try
            {
                mActionHelper.Paste();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorRestore()
        {
            try
            {
                mActionHelper.Restore();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorSelectAll()
        {
            try
            {
                this.SelectAll_Event();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        private void OperatorUpload()
        {
            try
            {
                mActionHelper.Upload();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }
        /// <summary>
        /// Internal, so other classes of this assembly can start an export without going through
        /// the menu.
        /// </summary>
        internal void OperatorExport()
        {
            try
            {
                mActionHelper.Export();
            }
            catch (Exception aex)
            {
                LogHelper.Log.Print.Error(aex);
            }
        }



        /// <summary>
        /// Lists the columns with a non-empty string header in display order and passes only those
        /// marked by ExColumn.GetVisible to the dialog. On OK each returned item is applied to its
        /// column, with display index set to the item's Index plus 2. Example: an item left at
        /// Index 4 moves its column to DisplayIndex 6; columns not passed keep their settings.
        /// </summary>
        private void Column_ConfigAsync(object sender, RoutedEventArgs e)
        {
            if (!ExInterface.IsDesigner)
            {
                try
                {
                    int i = 0;
                    List<ColumnItem> columnItems = new List<ColumnItem>();
                    foreach (var column in mControl.CenterSeniorAndroidMultiGrid.Columns)
                    {
                        i++;
                        // Columns whose header is not a plain string are left out of the chooser.
                        if (column.Header.GetType() == typeof(string))
                        {
                            string headerName = column.Header.ToString().Trim();
                            if (!string.IsNullOrEmpty(headerName))
                            {
                                ColumnItem item = new ColumnItem
                                {
                                    IsShow = column.Visibility == Visibility.Visible ? true : false,
                                    CanEdit = ExColumn.GetVisible(column),
                                    ColumnName = column.SortMemberPath,
                                    DisplayName = headerName,
                                    ColumnWidth = column.ActualWidth,
                                    Column = column,
                                    Index = column.DisplayIndex,
                                };
                                columnItems.Add(item);
                            }
                        }
                    }
                    var allColumns = columnItems.OrderBy(a => a.Index).ToList();

                    ObservableCollection<ColumnItem> notFrozen = new ObservableCollection<ColumnItem>();
                    foreach (var notfrozeen in allColumns)
                    {
                        if (notfrozeen.CanEdit)
                        {
                            notFrozen.Add(notfrozeen);
                        }
                    }
                    // The collection is passed by ref, so the dialog can change or replace it
                    // before the loop below reads it.
                    SystemColumnOption staffSelectorWindow = new SystemColumnOption(ref notFrozen)
                    {
                        Owner = System.Windows.Application.Current.MainWindow,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    };
                    var value = staffSelectorWindow.ShowDialog();
                    // Changes apply only when the dialog returns true; cancelling or closing it
                    // leaves every column as it was.
                    if (value == true)
                    {
                        foreach (var item in notFrozen)
                        {
                            item.Column.Visibility = item.IsShow ? Visibility.Visible : Visibility.Collapsed;
                            item.Column.DisplayIndex = (item.Index + 2);
                            item.Column.Width = item.ColumnWidth;
                            item.Column.Header = item.DisplayName;
                        }
                    }
                }
                catch (Exception aex)
                {
                    LogHelper.Log.Print.Error("Column_Config", aex);
                }
            }
        }
    }
}
