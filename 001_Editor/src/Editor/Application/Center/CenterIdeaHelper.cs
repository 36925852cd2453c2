/*
 * Ties the idea data grid on the CenterIdea control to loading, filtering, sorting, selection and
 * the action and edit panels. Every load or clear request becomes a task for mTimer, and
 * LoadDataTask then does the work. It compares the incoming key, report filter, sort and filter
 * conditions with the values applied last time, and chooses either a full index reload or an
 * in-place refresh. DataGridHelper gets its database calls and UI callbacks through delegates set
 * in InitControl before its own InitControl runs. Header filter popups, the search box and
 * filter-label close buttons update FilterManager and then ask MainManager to redisplay the
 * current key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Application.AppSystem;
using Editor.Application.Center.Convert;
using Editor.Application.CustomControls.CustomDataGrid;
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
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.UserControls.Filter;

namespace Editor.Application.Center
{
    /// <summary>
    /// Owns one DataGridHelper, one IdeaActionHelper and one IdeaEditHelper for the grid. It also
    /// keeps the key, sort, filter conditions and report filter that were last applied, so the next
    /// load request can be compared against them.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    [SuppressMessage("ReSharper", "UnusedMethodReturnValue.Local")]
    public class CenterIdeaHelper
    {
        DataGridHelper mDataGridHelper;
        IdeaActionHelper mActionHelper;
        IdeaEditHelper mEditHelper;
        CenterIdea mCenterIdea;
        /// <summary>
        /// A single popup instance is reused for every header filter, and its Sure_Delegate is
        /// assigned again each time a header filter button opens it.
        /// </summary>
        PopupFilter mFilter = new PopupFilter();
        /// <summary>
        /// The sort asked for by the latest header click. LoadDataTask promotes it to
        /// _sqlIndexSort, and a difference between the two forces a full reload.
        /// </summary>
        List<SqlSort> _sqlNowSort = DataGridConfig.Idea.DefaultSort;
        /// <summary>
        /// The key of the data now shown. It is this class's own instance: LoadDataTask copies
        /// DBType and Key into it under lock(this), ClearCenter sets it to null, and the action
        /// helper reads it through GetKey.
        /// </summary>
        DBKey mDBKey;
        /// <summary>
        /// Static, so every instance of this class shares it. LoadDataTask copies IsShowReport,
        /// StartDate and EndDate into it from FilterManager.ReportFilter, and both GridLoadData and
        /// GridSelectIndexCommand pass it to BIdea.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();
        /// <summary>
        /// The sort used for the last index load. It starts as DataGridConfig.Idea.DefaultSort and
        /// is handed to DataGridHelper as DefaultSorts.
        /// </summary>
        List<SqlSort> _sqlIndexSort = DataGridConfig.Idea.DefaultSort;
        /// <summary>
        /// The filter conditions used for the last index load. It stays null until the first
        /// LoadDataTask with a key assigns it.
        /// </summary>
        List<SqlWhere> _sqlIndexWhere;
        /// <summary>
        /// Backs NeedReload. It is a one-shot flag: the next LoadDataTask that has a key reads it,
        /// resets it and does a full index reload.
        /// </summary>
        bool mIsNeedReload;
        /// <summary>
        /// Queue that runs LoadDataTask. ToDisplayCenter and ToClearDisplayCenter add tasks to it
        /// rather than loading directly.
        /// </summary>
        LIFOTaskTimer mTimer;
        /// <summary>
        /// Each of these commands is attached to its command binding and key binding only when
        /// HotkeyManager returns a hotkey for it.
        /// </summary>
        RoutedCommand HotKeyCopy = new RoutedCommand();
        RoutedCommand HotKeyCut = new RoutedCommand();
        RoutedCommand HotKeyDel = new RoutedCommand();
        RoutedCommand HotKeyPase = new RoutedCommand();
        RoutedCommand HotKeyDelCache = new RoutedCommand();
        RoutedCommand HotRestore = new RoutedCommand();
        RoutedCommand HotKeySelectAll = new RoutedCommand();
        /// <summary>
        /// Set while SetAllSelectedChecked changes the header checkbox in code. Setting IsChecked
        /// raises Checked or Unchecked, and this flag makes those handlers return without selecting
        /// or clearing rows again.
        /// </summary>
        bool mNoSelectAll;

        #region 初始化
        /// <summary>
        /// InitControl catches and logs its own exceptions, so a failure partway through leaves the
        /// helper only partly wired instead of throwing from the constructor.
        /// </summary>
        public CenterIdeaHelper(CenterIdea aControl)
        {
            mCenterIdea = aControl;
            InitControl();
        }

        void InitControl()
        {
            try
            {
                #region 控件加载行号
                // Freezes the first four columns and caps each at 600 pixels wide, so the frozen
                // area cannot take over the whole viewport.
                mCenterIdea.CenterIdeaGrid.FrozenColumnCount = 4;
                for (var i = 0; i < mCenterIdea.CenterIdeaGrid.FrozenColumnCount; i++)
                {
                    mCenterIdea.CenterIdeaGrid.Columns[i].MaxWidth = 600;
                }
                #endregion
                #region 加载数据
                // The timer is created first so that load requests made once wiring is finished
                // have a queue to land on.
                mTimer = new LIFOTaskTimer(LoadDataTask);
                #endregion
                #region Init
                mActionHelper = new IdeaActionHelper(mCenterIdea.ActionPanel_Idea);
                mEditHelper = new IdeaEditHelper(mCenterIdea.Edit_Idea);
                #endregion

                // DataGridHelper takes the grid, its scroll bar and busy indicator. The delegate
                // assignments that follow must be in place before its InitControl call below.
                mDataGridHelper = new DataGridHelper(mCenterIdea, mCenterIdea.CenterIdeaGrid, mCenterIdea.MyScrollBar, mCenterIdea.BusySign);

                mCenterIdea.SelectAllCheck.Checked += SelectAllCheck_Checked;
                mCenterIdea.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;

                // Copies the fields of aItem into the existing row object aValue, so the row keeps
                // its identity. Any cast or copy failure is logged and the row stays as it was.
                mDataGridHelper.GridCopyItem = (aValue, aItem) =>
                {
                    try
                    {
                        var dataItem = aValue as MIdea;
                        var idea = aItem as MIdea;
                        dataItem.Copy(idea);
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log.Print.Error(e);
                    }
                };

                // A double-click on a row selects that row's group in the main tree, found by
                // GroupUUID. Rows that are not MIdea are ignored.
                mDataGridHelper.GridDoubleClick = (value) =>
                {
                    try
                    {
                        var item = value as MIdea;
                        if (item != null)
                        {
                            MainManager.ToSelectTreeItem(item.GroupUUID);
                        }
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log.Print.Error(e);
                    }
                };

                mDataGridHelper.GridEditorLoad = () =>
                {
                    ToLoadEditData();
                };

                // Row loads pass the shared static report filter, so they use the same report
                // settings as the index query wired up below.
                mDataGridHelper.GridLoadData = (aDBKey, aUUIDs, aColumns) =>
                {
                    return BIdea.GridLoadData(aDBKey, aUUIDs, mRecordReportFilter, aColumns);
                };

                // Keeps the three-state select-all box in step with the selection. For example, 0
                // of 10 unchecks it, 10 of 10 checks it, and 3 of 10 sets it to indeterminate
                // (null).
                mDataGridHelper.GridSelectCountChanged = (selectedCount, showCount) =>
                {
                    try
                    {
                        mActionHelper.UpdateRecordCount(selectedCount, showCount);
                        if (showCount == 0 || selectedCount == 0)
                        {
                            SetAllSelectedChecked(false);
                        }
                        else if (selectedCount == showCount)
                        {
                            SetAllSelectedChecked(true);
                        }
                        else
                        {
                            SetAllSelectedChecked(null);
                        }
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log.Print.Error(e);
                    }
                };

                mDataGridHelper.GridSelectIndexCommand = (aDBKey, aWheres, aSorts, aColumn) =>
                {
                    return BIdea.GridSelectIndexCommand(aDBKey, mRecordReportFilter, aWheres, aSorts, aColumn);
                };

                // Writes the selection flag straight onto the MIdea row. A null or non-MIdea value
                // throws and is only logged.
                mDataGridHelper.GridSetSelectValue = (aData, selected) =>
                {
                    try
                    {
                        (aData as MIdea).ProSelected = selected;
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log.Print.Error(e);
                    }
                };

                // Header sort clicks go to ToSortBindingDataIndex, which rebuilds _sqlNowSort and
                // queues a reload.
                mDataGridHelper.GridSortBindingDataIndex = ToSortBindingDataIndex;

                // Empties the edit panel only when no row is selected. When rows are selected, the
                // edit panel is left as it is.
                mDataGridHelper.GridUpdateEditData = () =>
                {
                    try
                    {
                        if (mDataGridHelper.ToGetSelectCount() == 0)
                        {
                            mEditHelper.ToLoadData(null);
                        }
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log.Print.Error(e);
                    }
                };

                mDataGridHelper.GridUpdateRecordCount = () =>
                {
                    try
                    {
                        mActionHelper.UpdateRecordCount(mDataGridHelper.ToGetSelectCount(), mDataGridHelper.ToGetIndexCount());
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log.Print.Error(e);
                    }
                };

                // Runs when the grid's data is cleared. It resets the edit panel, the record
                // counts and the select-all box together so none of them keeps values from the old
                // data.
                mDataGridHelper.GridClearMateInfo = () =>
                {
                    try
                    {
                        mEditHelper.ToLoadData(null);
                        mActionHelper.UpdateRecordCount(0, 0);
                        SetAllSelectedChecked(false);
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log.Print.Error(e);
                    }
                };
                // Gives DataGridHelper the same list object as _sqlIndexSort. Later reassignments
                // of _sqlIndexSort do not change what DataGridHelper holds.
                mDataGridHelper.DefaultSorts = _sqlIndexSort;
                mDataGridHelper.ShowColumns = DataGridConfig.Idea.GridShowColumns.ToArray();
                mDataGridHelper.IndexColumn = DataGridConfig.Idea.IndexColumn;
                // Must run after every delegate and column setting above, because DataGridHelper
                // is initialised with whatever is set at this point.
                mDataGridHelper.InitControl();

                mCenterIdea.Filter_LabelControl.FilterClearEvent += FilterClearControl_FilterClearEvent;
                mCenterIdea.Filter_LabelControl.FilterHeaderCloseEvent += FilterClearControl_FilterHeaderCloseEvent;
                mCenterIdea.Filter_LabelControl.FilterTextCloseEvent += FilterClearControl_FilterTextCloseEvent;
                mCenterIdea.Filter_LabelControl.FilterTemplateCloseEvent += FilterClearControl_FilterTemplateCloseEvent;

                // The grid listens for any ToggleButton.Checked that bubbles up from inside it.
                // Button_Filter_Click then picks out only the header filter buttons by name.
                mCenterIdea.CenterIdeaGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(Button_Filter_Click));
                mCenterIdea.TextBox_Search.Search += TextBox_Search_Search;

                mCenterIdea.Menu_Copy.Click += Menu_Copy_Click;
                mCenterIdea.Menu_Cut.Click += Menu_Cut_Click;
                mCenterIdea.Menu_Paste.Click += Menu_Paste_Click;
                mCenterIdea.Menu_Delete.Click += Menu_Delete_Click;
                mCenterIdea.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                mCenterIdea.Menu_Restore.Click += Menu_Restore_Click;
                mCenterIdea.Menu_Upload.Click += Menu_Upload_Click;
                mCenterIdea.Menu_Export.Click += Menu_Export_Click;
                mCenterIdea.Menu_SelectAll.Click += Menu_SelectAll_Click;

                // The column configuration button opens the column options dialog handled in
                // OnBtnCell_ClickHandler.
                mCenterIdea.h_Column_Config.Click += OnBtnCell_ClickHandler;

                // Each block that follows follows the same pattern. If a hotkey is configured, the
                // routed command goes onto the command binding, the handler is attached, and the
                // key binding gets the configured key, modifiers and the same command. If not,
                // that key binding stays unbound.
                var hotkey = HotkeyManager.GetHotkey(SKeys.CommandKey_Copy);
                if (hotkey != null)
                {
                    mCenterIdea.CopyCommandBinding.Command = HotKeyCopy;
                    mCenterIdea.CopyCommandBinding.Executed += CopyCommandBinding_Executed;
                    mCenterIdea.KeyCopy.Key = hotkey.Key;
                    mCenterIdea.KeyCopy.Modifiers = hotkey.Modifier;
                    mCenterIdea.KeyCopy.Command = mCenterIdea.CopyCommandBinding.Command;
                }

                hotkey = HotkeyManager.GetHotkey(SKeys.CommandKey_Cut);
                if (hotkey != null)
                {
                    mCenterIdea.CutCommandBinding.Command = HotKeyCut;
                    mCenterIdea.CutCommandBinding.Executed += CutCommandBinding_Executed;
                    mCenterIdea.KeyCut.Key = hotkey.Key;
                    mCenterIdea.KeyCut.Modifiers = hotkey.Modifier;
                    mCenterIdea.KeyCut.Command = mCenterIdea.CutCommandBinding.Command;
                }

                hotkey = HotkeyManager.GetHotkey(SKeys.CommandKey_Pase);
                if (hotkey != null)
                {
                    mCenterIdea.PasteCommandBinding.Command = HotKeyPase;
                    mCenterIdea.PasteCommandBinding.Executed += PasteCommandBinding_Executed;
                    mCenterIdea.KeyPase.Key = hotkey.Key;
                    mCenterIdea.KeyPase.Modifiers = hotkey.Modifier;
                    mCenterIdea.KeyPase.Command = mCenterIdea.PasteCommandBinding.Command;
                }

                hotkey = HotkeyManager.GetHotkey(SKeys.CommandKey_Delete);
                if (hotkey != null)
                {
                    mCenterIdea.DeleteCommandBinding.Command = HotKeyDel;
                    mCenterIdea.DeleteCommandBinding.Executed += DeleteCommandBinding_Executed;
                    mCenterIdea.KeyDelete.Key = hotkey.Key;
                    mCenterIdea.KeyDelete.Modifiers = hotkey.Modifier;
                    mCenterIdea.KeyDelete.Command = mCenterIdea.DeleteCommandBinding.Command;
                }

                hotkey = HotkeyManager.GetHotkey(SKeys.CommandKey_Restore);
                if (hotkey != null)
                {
                    mCenterIdea.RestoreCommandBinding.Command = HotRestore;
                    mCenterIdea.RestoreCommandBinding.Executed += RestoreCommandBinding_Executed;
                    mCenterIdea.KeyRestore.Key = hotkey.Key;
                    mCenterIdea.KeyRestore.Modifiers = hotkey.Modifier;
                    mCenterIdea.KeyRestore.Command = mCenterIdea.RestoreCommandBinding.Command;
                }

                // The delete-cache key runs mActionHelper.Delete, the same action as the delete
                // key.
                hotkey = HotkeyManager.GetHotkey(SKeys.CommandKey_DelCache);
                if (hotkey != null)
                {
                    mCenterIdea.DelCacheCommandBinding.Command = HotKeyDelCache;
                    mCenterIdea.DelCacheCommandBinding.Executed += DelCacheCommandBinding_Executed;
                    mCenterIdea.KeyDelCache.Key = hotkey.Key;
                    mCenterIdea.KeyDelCache.Modifiers = hotkey.Modifier;
                    mCenterIdea.KeyDelCache.Command = mCenterIdea.DelCacheCommandBinding.Command;
                }

                hotkey = HotkeyManager.GetHotkey(SKeys.CommandKey_SelectAll);
                if (hotkey != null)
                {
                    mCenterIdea.SelectAllCommandBinding.Command = HotKeySelectAll;
                    mCenterIdea.SelectAllCommandBinding.Executed += SelectAllCommandBinding_Executed;
                    mCenterIdea.KeySelectAll.Key = hotkey.Key;
                    mCenterIdea.KeySelectAll.Modifiers = hotkey.Modifier;
                    mCenterIdea.KeySelectAll.Command = mCenterIdea.SelectAllCommandBinding.Command;
                }
                // The action and edit helpers get their selection, full index and key by calling
                // back into this class. This means they always read the current grid state rather
                // than a copy taken at this point.
                mActionHelper.GetSelectedUuid = () => { return mDataGridHelper.ToGetSelected(); };
                mActionHelper.GetAllUuid = () => { return mDataGridHelper.ToGetIndexAll(); };
                mActionHelper.GetKey = () => { return mDBKey; };
                mEditHelper.GetSelectedUuid = () => { return mDataGridHelper.ToGetSelected(); };
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        #endregion

        #region 菜单事件
        /// <summary>
        /// Each menu handler calls the matching Handle_ method, which has its own try/catch, so the
        /// outer catch here only sees failures outside that call.
        /// </summary>
        void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridCopy();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridCut();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridDelete();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridDeleteReAdd();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridExport();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridPase();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridRestore();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridSelectAll();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void Menu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Handle_DataGridUpload();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        #endregion

        #region 筛选
        void FilterClearControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterClear();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        /// <summary>
        /// The sender's ToString value is used as the header key whose search is closed.
        /// </summary>
        void FilterClearControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterHeaderSearchClear(sender.ToString());
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void FilterClearControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTextClose();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void FilterClearControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTemplateClose();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        /// <summary>
        /// Opens the filter popup for a column header. It does nothing unless the original source
        /// is the header filter toggle and its Tag leads to a header with a column.
        /// </summary>
        void Button_Filter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ToggleButton btn = e.OriginalSource as ToggleButton;
                if (btn != null && btn.Name == SKeys.SKeysHeaderFilter)
                {
                    DataGridColumnHeader tag = btn.Tag as DataGridColumnHeader;
                    DataGridColumn column;
                    if (tag == null || (column = tag.Column) == null)
                    {
                        return;
                    }

                    var binder = column.SortMemberPath.ToLower();
                    var title = column.Header.ToString();

                    ConcurrentDictionary<string, MHeaderSearch> item;
                    // Once four or more header searches exist for ideas, a tip popup is shown
                    // instead of a new filter. For example, a fifth column's filter button only
                    // brings up the tip.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Idea, out item))
                    {
                        if (item != null && item.Count >= 4)
                        {
                            //达到过滤上限
                            mFilter.Popup("", title, btn, FilterEnum.TipFilter, 2, false);
                            return;
                        }
                    }

                    // The popup calls back into SureClickHandler when the user confirms, whichever
                    // column opened it.
                    mFilter.Sure_Delegate = SureClickHandler;

                    // The header text chooses the kind of filter. Text columns get the search-sign
                    // list, enum columns get their fixed item list, and date and digit columns get
                    // neither. A header text not listed here opens no popup.
                    switch (title)
                    {
                        case "名称":
                            {
                                mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mFilter.Popup(SKeys.SKeysConstantTextFilterCount, title, btn, FilterEnum.TextFilter,
                                              2, false);
                            }
                            break;
                        case "关键词":
                            {
                                mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mFilter.Popup(SKeys.SKeysDefaultTextFilterCount, title, btn, FilterEnum.TextFilter,
                                              2, false);
                            }
                            break;
                        case "标题":
                            {
                                mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mFilter.Popup(SKeys.SKeysDefaultTextFilterCount, title, btn, FilterEnum.TextFilter,
                                              2, false);
                            }
                            break;
                        case "创意ID":
                            {
                                mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mFilter.Popup(SKeys.SKeysDefaultTextFilterCount, title, btn, FilterEnum.TextFilter,
                                              2, false);
                            }
                            break;
                        case "在线状态":
                            {
                                mFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.IdeaOnlineStatus);
                                mFilter.Popup(SKeys.SKeysDefaultEnumFilterCount, title, btn, FilterEnum.EnumFilter,
                                              2, false);
                            }
                            break;
                        case "暂停":
                            {
                                mFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                                mFilter.Popup(nameof(JW_Idea.Pause), title, btn, FilterEnum.EnumFilter,
                                              2, false);
                            }
                            break;
                        case "创建者":
                            {
                                mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mFilter.Popup(SKeys.SKeysDefaultTextFilterCount, title, btn, FilterEnum.TextFilter,
                                              2, false);
                            }
                            break;
                        case "创建时间":
                            {
                                mFilter.Popup(SKeys.SKeysDefaultDateFilterCount, title, btn, FilterEnum.DateFilter,
                                              2, false);
                            }
                            break;
                        case "修改时间":
                            {
                                mFilter.Popup(SKeys.SKeysDefaultDigitFilterCount, title, btn, FilterEnum.DigitFilter,
                                              2, false);
                            }
                            break;
                        case "投放ID":
                            {
                                mFilter.Popup(SKeys.SKeysDefaultDigitFilterCount, title, btn, FilterEnum.DigitFilter,
                                              0, false);
                            }
                            break;
                        case "搜索ID":
                            {
                                mFilter.Popup(SKeys.SKeysDefaultDigitFilterCount, title, btn, FilterEnum.DigitFilter,
                                              0, false);
                            }
                            break;
                        case "创意ID文本":
                            {
                                mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mFilter.Popup(SKeys.SKeysDefaultTextFilterCount, title, btn, FilterEnum.TextFilter,
                                              2, false);
                            }
                            break;
                        case "一级类目ID":
                            {
                                mFilter.Popup(SKeys.SKeysDefaultDigitFilterCount, title, btn, FilterEnum.DigitFilter,
                                              0, false);
                            }
                            break;
                        case "二级类目ID":
                            {
                                mFilter.Popup(SKeys.SKeysDefaultDigitFilterCount, title, btn, FilterEnum.DigitFilter,
                                              0, false);
                            }
                            break;
                        case "定制标签":
                            {
                                mFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                                // The tag column is the only one that uses the edit-state filter,
                                // and the only one that passes true as the final argument.
                                string Column = SKeys.SKeysDefaultEditStateFilterCount.ToString();
                                mFilter.Popup(Column, title, btn, FilterEnum.EditStateFilter,
                                              0, true);
                            }
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        /// <summary>
        /// Turns a confirmed popup into one MHeaderSearch for the column aValue and stores it in
        /// FilterManager, then requests a redisplay of the current key so the new condition is
        /// used.
        /// </summary>
        void SureClickHandler(string aValue, FilterSign aSign, List<FilterItem> aItems, FilterEnum aFilterEnum, string aColumn)
        {
            List<CommonControlItem> items = HeaderSearchFilterConvert.HeaderItemToControlItem(aItems);
            ESqlSearchSign sqlSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(aSign);
            MHeaderSearchItem searchItem = new MHeaderSearchItem();
            // Union and report columns get an empty table name. Every other column is qualified
            // with the JW_Idea table.
            if (
                DataGridConfig.Idea.UnionColumns.Contains(aValue) ||
                    DataGridConfig.Idea.ReportColumns.Contains(aValue)
                )
            {
                searchItem.TableName = "";
            }
            else
            {
                searchItem.TableName = JW_Idea.TableName;
            }
            searchItem.SearchName = aValue;
            searchItem.SearchType = EDataType.Idea;
            searchItem.SearchSign = sqlSign;
            searchItem.ValueList = new List<object>();
            searchItem.TextList = new List<string>();
            // Items that are null or have a null Value are skipped. This keeps ValueList and
            // TextList the same length and in the same order.
            foreach (var item in items)
            {
                if (item != null && item.Value != null)
                {
                    searchItem.ValueList.Add(item.Value);
                    searchItem.TextList.Add(item.Text.ToString());
                }
            }

            string name = "";
            // The label shown in the filter bar depends on the sign. In gives "Col:a", NotEqual
            // gives "Col≠a", Between gives "Col:1-5" for texts 1 and 5, and any other sign joins
            // all texts with commas after the sign's binder text. With no values the label stays
            // empty.
            switch (sqlSign)
            {
                case ESqlSearchSign.In:
                    {
                        if (searchItem.ValueList.Count >= 1)
                        {
                            name = string.Format("{0}:{1}", aColumn, searchItem.TextList[0]);
                        }
                    }
                    break;
                case ESqlSearchSign.NotEqual:
                    {
                        if (searchItem.ValueList.Count >= 1)
                        {
                            name = string.Format("{0}≠{1}", aColumn, searchItem.TextList[0]);
                        }
                    }
                    break;
                case ESqlSearchSign.Between:
                    {
                        // Between needs at least two values. With only one, no label is built.
                        if (searchItem.ValueList.Count > 1)
                        {
                            name = string.Format("{0}:{1}-{2}", aColumn, searchItem.TextList[0], searchItem.TextList[1]);
                        }
                    }
                    break;
                default:
                    {
                        if (searchItem.ValueList.Count > 0)
                        {
                            string str = string.Join(",", searchItem.TextList.ToArray());
                            name = string.Format("{0}{1}{2}", aColumn, sqlSign.GetAttachBinderData(), str);
                        }
                    }
                    break;
            }
            MHeaderSearch search = new MHeaderSearch();
            search.Name = name;
            search.SearchItems = new List<MHeaderSearchItem> { searchItem };
            // The search is identified by the column value, so the condition is tied to the column
            // it was built for.
            search.Uuid = aValue;
            FilterManager.SetHeaderSearch(EDataType.Idea, search, aValue, name);
            MainManager.ToDisplayCenter(mDBKey);
        }

        /// <summary>
        /// Exact mode maps to isAll. Non-empty lines set the text search and empty input closes it.
        /// The center is redisplayed only when a key is already loaded.
        /// </summary>
        void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                bool isAll;
                if (mCenterIdea.TextBox_Search.IsExact)
                {
                    isAll = true;
                }
                else
                {
                    isAll = false;
                }
                var lines = mCenterIdea.TextBox_Search.GetLines();
                if (lines != null && lines.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.Idea, lines, isAll);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.Idea);
                }
                var key = mDBKey;
                if (key != null)
                {
                    MainManager.ToDisplayCenter(key);
                }
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        /// <summary>
        /// This and the three close handlers below each drop one part of the idea filter in
        /// FilterManager and then request a redisplay of the current key.
        /// </summary>
        void FilterClear()
        {
            FilterManager.CloseAll(EDataType.Idea);
            MainManager.ToDisplayCenter(mDBKey);
        }

        void FilterHeaderSearchClear(string aHeader)
        {
            FilterManager.CloseHeaderSearch(EDataType.Idea, aHeader);
            MainManager.ToDisplayCenter(mDBKey);
        }

        void FilterTextClose()
        {
            FilterManager.CloseTextSearch(EDataType.Idea);
            MainManager.ToDisplayCenter(mDBKey);
        }

        void FilterTemplateClose()
        {
            FilterManager.CloseTemplateSearch(EDataType.Idea);
            MainManager.ToDisplayCenter(mDBKey);
        }

        #endregion

        #region 选择 全选
        /// <summary>
        /// Both checkbox handlers return at once while mNoSelectAll is set, so a state change made
        /// in code does not select or clear rows.
        /// </summary>
        void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                SetGridAllSelected();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                SetGridNoSelected();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }
        #endregion

        #region 数据绑定
        bool NeedReload
        {
            get { return mIsNeedReload; }
            set { mIsNeedReload = value; }
        }

        /// <summary>
        /// Marks the next load as a full reload, even when the key, sort and filters are unchanged.
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                NeedReload = true;
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        /// <summary>
        /// Queues a task with no parameter. LoadDataTask treats this as a request to clear.
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (mCenterIdea != null)
                {
                    LIFOTaskState state = new LIFOTaskState(null);
                    mTimer.AddTask(state);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Load and clear requests both go through the same queue. A null key becomes a clear task,
        /// and any other key is wrapped in a one-element array as the task parameter.
        /// </summary>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (mCenterIdea != null)
                {
                    if (akey == null)
                    {
                        LIFOTaskState state = new LIFOTaskState(null);
                        mTimer.AddTask(state);
                    }
                    else
                    {
                        LIFOTaskState state = new LIFOTaskState(new object[] { akey });
                        mTimer.AddTask(state);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Clears at once on the calling thread, then blocks that thread, checking every 10 ms,
        /// until DataGridHelper reports binding complete.
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                ClearCenter();
                while (!mDataGridHelper.BindingComplate)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        void ClearCenter()
        {
            try
            {
                // The lock pairs with the one in LoadDataTask, so setting the key to null and
                // copying a new key into it are not interleaved.
                lock (this)
                {
                    mDBKey = null;
                }
                // The next load after a clear always rebuilds the index, even if the same key
                // comes back.
                NeedReload = true;
                mDataGridHelper.ToBindingDataClear();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="state"></param>
        void LoadDataTask(LIFOTaskState state)
        {
            try
            {
                // A task with a parameter is a load, and one without is a clear. The load path
                // works out whether the index has to be rebuilt or only the visible rows
                // refreshed.
                if (state != null && state.TaskParam != null)
                {
                    // A task marked as cancelled is dropped before it changes any state.
                    if (state.TaskCancel)
                    {
                        return;
                    }
                    DBKey aDBKey = ((object[])state.TaskParam)[0] as DBKey;
                    bool isNeedReload = false;
                    // The one-shot reload flag is consumed here, so only one load is forced by
                    // each SetNeedReload.
                    if (NeedReload)
                    {
                        NeedReload = false;
                        isNeedReload = true;
                    }
                    if (!isNeedReload)
                    {
                        // The incoming key is compared before mDBKey is overwritten below.
                        // Reversing these steps would always compare the key with itself.
                        if (!DataGridCompare.CompareDBKey(aDBKey, mDBKey))
                        {
                            isNeedReload = true;
                        }
                    }
                    // mDBKey is created if it is null and then receives the fields of the incoming
                    // key, so later changes to the caller's key object do not affect it.
                    lock (this)
                    {
                        if (mDBKey == null)
                        {
                            mDBKey = new DBKey();
                        }

                        if (aDBKey != null)
                        {
                            mDBKey.DBType = aDBKey.GetDBType();
                            mDBKey.Key = aDBKey.Key;
                        }
                    }

                    // Each later check runs only while no earlier one has forced a reload. The
                    // snapshot after each check is still updated every time, so the next task
                    // compares against the newest values.
                    if (!isNeedReload)
                    {
                        if (!DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                        {
                            isNeedReload = true;
                        }
                    }
                    // The report settings are copied after the comparison. For example, a changed
                    // EndDate fails the compare, forces a reload and then becomes the recorded
                    // value.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    // A header click that changed _sqlNowSort makes it differ from _sqlIndexSort
                    // here, which forces a full index load with the new sort.
                    if (!isNeedReload)
                    {
                        if (!DataGridCompare.CompareSqlSort(_sqlIndexSort, _sqlNowSort))
                        {
                            isNeedReload = true;
                        }
                    }
                    _sqlIndexSort = _sqlNowSort;

                    // The filter conditions are rebuilt from FilterManager on every task, so
                    // header, text and template filters all take effect through this one
                    // comparison.
                    var allSqlWhere = FilterManager.GetFilterSql(EDataType.Idea);
                    if (!isNeedReload)
                    {
                        if (!DataGridCompare.CompareSqlWhere(_sqlIndexWhere, allSqlWhere))
                        {
                            isNeedReload = true;
                        }
                    }
                    _sqlIndexWhere = allSqlWhere;

                    // A full reload queries a new index with the key, filters and sort. Otherwise
                    // only the bound rows for the key are refreshed.
                    if (isNeedReload)
                    {
                        mDataGridHelper.ToLoadBindingDataIndex(mDBKey, _sqlIndexWhere, _sqlIndexSort);
                    }
                    else
                    {
                        mDataGridHelper.ToBindingDataUpdate(mDBKey);
                    }
                    // The edit panel is reloaded for the key after both paths.
                    mEditHelper.ToLoadData(mDBKey);
                }
                else
                {
                    // The clear path also honours cancellation before clearing the grid and key.
                    if (state.TaskCancel)
                    {
                        return;
                    }
                    ClearCenter();
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Passes added and deleted ids straight to the grid helper, so rows change without a new
        /// index query.
        /// </summary>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            mDataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }
        #endregion

        #region 列显示
        /// <summary>
        /// Routes the change through InvokeHelper.InvokeOnCheck with the control and Normal
        /// priority, since the columns are UI elements.
        /// </summary>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(mCenterIdea, () => ShowReportColumnHandler(aShow), DispatcherPriority.Normal);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Hiding the report columns also clears report-based sorts and header filters, so nothing
        /// keeps sorting or filtering on columns the user can no longer see.
        /// </summary>
        void ShowReportColumnHandler(bool aShow)
        {
            Visibility show = Visibility.Collapsed;
            if (aShow)
            {
                show = Visibility.Visible;
            }
            else
            {
                show = Visibility.Collapsed;
                ClearReportSortAndHeader();
            }

            // Each column's Visibility is assigned only when it differs from the target value.
            if (mCenterIdea.RCost.Visibility != show)
            {
                mCenterIdea.RCost.Visibility = show;
            }
            if (mCenterIdea.RClick.Visibility != show)
            {
                mCenterIdea.RClick.Visibility = show;
            }
            if (mCenterIdea.RImpression.Visibility != show)
            {
                mCenterIdea.RImpression.Visibility = show;
            }
            if (mCenterIdea.RCtr.Visibility != show)
            {
                mCenterIdea.RCtr.Visibility = show;
            }
            if (mCenterIdea.RCpc.Visibility != show)
            {
                mCenterIdea.RCpc.Visibility = show;
            }
        }

        /// <summary>
        /// Strips report-column sorts from the applied sort and closes any idea header search keyed
        /// by a report column name.
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                // RemoveAll changes the list object that _sqlIndexSort refers to, so any other
                // field holding that same object sees the change.
                if (_sqlIndexSort != null)
                {
                    _sqlIndexSort.RemoveAll(s => DataGridConfig.Idea.ReportColumns.Contains(s.ColumnName));
                }
                // If removing report sorts leaves no sort, the default sort is used again.
                // _sqlNowSort is set to it only when _sqlNowSort is also null or empty.
                if (_sqlIndexSort == null || _sqlIndexSort.Count == 0)
                {
                    _sqlIndexSort = DataGridConfig.Idea.DefaultSort;
                    if (_sqlNowSort == null || _sqlNowSort.Count == 0) _sqlNowSort = _sqlIndexSort;
                }
                // The idea entry and its dictionary are checked before each report column is
                // looked up, so a missing or null entry is skipped.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Idea))
                {
                    if (FilterManager.MainFilter.HeaderSearch[EDataType.Idea] != null)
                    {
                        foreach (var item in DataGridConfig.Idea.ReportColumns)
                        {
                            if (FilterManager.MainFilter.HeaderSearch[EDataType.Idea].ContainsKey(item))
                            {
                                FilterManager.CloseHeaderSearch(EDataType.Idea, item);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion
        #region 操作面板
        /// <summary>
        /// The hotkey handlers call mActionHelper directly, the same methods the context menu
        /// reaches through the Handle_ methods.
        /// </summary>
        void CopyCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Copy();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void CutCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Cut();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void DeleteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Delete();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void PasteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Paste();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void DelCacheCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Delete();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void RestoreCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Restore();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        void SelectAllCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                SetGridAllSelected();
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }
        #endregion
        #region IdeaGrid当前行的选择相关
        /// <summary>
        /// Sets the header checkbox on the control's dispatcher. The value can be true, false or
        /// null (indeterminate).
        /// </summary>
        void SetAllSelectedChecked(bool? aValue)
        {
            if (mCenterIdea != null)
            {
                InvokeHelper.Invoke(mCenterIdea, () =>
                {
                    // The flag is set around the assignment because WPF raises Checked or
                    // Unchecked while IsChecked is being set. This makes those handlers see the
                    // flag and skip the row work.
                    mNoSelectAll = true;
                    mCenterIdea.SelectAllCheck.IsChecked = aValue;
                    mNoSelectAll = false;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Selects every row in the current index. It clears the selection, marks each indexed id,
        /// refreshes the bound rows and edit panel, then updates the checkbox.
        /// </summary>
        void SetGridAllSelected()
        {
            try
            {
                if (mNoSelectAll)
                {
                    return;
                }
                // Binding state is captured before the selection changes. If binding had not
                // finished, the checkbox is left indeterminate rather than checked.
                bool isBinding = mDataGridHelper.BindingComplate;
                mDataGridHelper.ToClearSelect();
                var isc = mDataGridHelper.ToGetIndexAll();
                // An empty or null index leaves the selection cleared, but the refresh and
                // checkbox update still run.
                if (isc != null && isc.Count > 0)
                {
                    foreach (var item in isc)
                    {
                        mDataGridHelper.ToSetSelect(item);
                    }
                }
                mDataGridHelper.ToBindingDataUpdate(mDBKey);
                mEditHelper.ToLoadData(mDBKey);
                if (isBinding)
                {
                    SetAllSelectedChecked(true);
                }
                else
                {
                    SetAllSelectedChecked(null);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Clears the selection only if something is selected. With nothing selected, it does
        /// nothing, not even a refresh.
        /// </summary>
        void SetGridNoSelected()
        {
            try
            {
                if (mNoSelectAll)
                {
                    return;
                }
                if (mDataGridHelper.ToGetSelectCount() != 0)
                {
                    mDataGridHelper.ToClearSelect();
                    mDataGridHelper.ToBindingDataUpdate(mDBKey);
                    mEditHelper.ToLoadData(mDBKey);
                    SetAllSelectedChecked(false);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion


        #region DataGrid
        /// <summary>
        /// Turns a header sort click into _sqlNowSort and queues a load. The load then sees that
        /// the sort changed and rebuilds the index.
        /// </summary>
        void ToSortBindingDataIndex(string aColumnName, ListSortDirection? sortDirection)
        {
            try
            {
                // A missing column name or direction falls back to the default sort.
                if (String.IsNullOrEmpty(aColumnName) || !sortDirection.HasValue)
                {
                    _sqlNowSort = DataGridConfig.Idea.DefaultSort;
                }
                else
                {
                    _sqlNowSort = new List<SqlSort>();
                    // Any direction other than Ascending or Descending keeps Asc.
                    ESqlOrder sef = ESqlOrder.Asc;
                    switch (sortDirection.Value)
                    {
                        case ListSortDirection.Ascending:
                            sef = ESqlOrder.Asc;
                            break;
                        case ListSortDirection.Descending:
                            sef = ESqlOrder.Desc;
                            break;
                    }
                    // The IdeaStyle column sorts on two stored columns in the same direction. For
                    // example, a descending click gives IdeaType desc, then IdeaTitleLen desc.
                    if (aColumnName == "IdeaStyle")
                    {
                        var sqlSort = new SqlSort();
                        sqlSort.ColumnName = "IdeaType";
                        sqlSort.Order = sef;
                        sqlSort.TableName = JW_Idea.TableName;
                        _sqlNowSort.Add(sqlSort);

                        var sqlSort2 = new SqlSort();
                        sqlSort2.ColumnName = "IdeaTitleLen";
                        sqlSort2.Order = sef;
                        sqlSort2.TableName = JW_Idea.TableName;
                        _sqlNowSort.Add(sqlSort2);
                    }
                    else
                    {
                        var sqlSort = new SqlSort();
                        sqlSort.ColumnName = aColumnName;
                        sqlSort.Order = sef;
                        // Union and report columns are sorted without a table name, matching the
                        // table rule in SureClickHandler.
                        if (
                            DataGridConfig.Idea.UnionColumns.Contains(aColumnName) ||
                                DataGridConfig.Idea.ReportColumns.Contains(aColumnName)
                            )
                        {
                            sqlSort.TableName = "";
                        }
                        else
                        {
                            sqlSort.TableName = JW_Idea.TableName;
                        }
                        _sqlNowSort.Add(sqlSort);
                    }
                }
                // Uses the current key, so with no key loaded this queues a clear task instead of
                // a load.
                ToDisplayCenter(mDBKey);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Builds the list for the column options dialog and applies the user's choices when the
        /// dialog returns true.
        /// </summary>
        void OnBtnCell_ClickHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                int n = 0;
                List<ColumnItem> list = new List<ColumnItem>();

                foreach (DataGridColumn userCol in mCenterIdea.CenterIdeaGrid.Columns)
                {
                    n++;

                    // Only columns whose header is a non-blank string are offered. Columns with
                    // control headers, such as the checkbox column, are left out.
                    if (userCol.Header.GetType() == typeof(string))
                    {

                        var header = userCol.Header.ToString().Trim();

                        if (!String.IsNullOrEmpty(header))
                        {
                            ColumnItem ColumnItem = new ColumnItem();
                            ColumnItem.IsShow = userCol.Visibility == Visibility.Visible ? true : false;
                            // CanEdit comes from the ExColumn attached property, and only columns
                            // where it is true go into the dialog.
                            ColumnItem.CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(userCol);
                            ColumnItem.ColumnName = userCol.SortMemberPath;
                            ColumnItem.DisplayName = header;
                            ColumnItem.ColumnWidth = userCol.ActualWidth;
                            ColumnItem.Column = userCol;
                            ColumnItem.Index = userCol.DisplayIndex;
                            list.Add(ColumnItem);
                        }
                    }
                }

                // Items are ordered by their current DisplayIndex, so the dialog lists columns in
                // the order they appear on screen.
                var temp = list.OrderBy(x => x.Index).ToList();
                var temp2 = new ObservableCollection<ColumnItem>();
                foreach (var item in temp)
                {
                    if (item.CanEdit)
                    {
                        temp2.Add(item);
                    }
                }

                // The collection is passed by reference, and the dialog edits the same ColumnItem
                // objects that are applied after it closes.
                var window = new SystemColumnOption(ref temp2);
                window.Owner = System.Windows.Application.Current.MainWindow;
                window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

                var result = window.ShowDialog();
                // Choices are applied only when ShowDialog returns true. Otherwise the columns
                // keep their current state.
                if (result.Value)
                {
                    foreach (var item in temp2)
                    {
                        item.Column.Visibility = item.IsShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        // The dialog index is offset by two when it becomes the column's
                        // DisplayIndex. For example, an item at index 0 is placed at display
                        // position 2.
                        item.Column.DisplayIndex = item.Index + 2;
                        item.Column.Width = (DataGridLength)item.ColumnWidth;
                        item.Column.Header = item.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("OnBtnCell_ClickHandler", ex);
            }
        }

        #region GridEdit
        /// <summary>
        /// Used as the grid's edit-load callback. It refreshes the edit panel for the current key.
        /// </summary>
        void ToLoadEditData()
        {
            try
            {
                mEditHelper.ToLoadData(mDBKey);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion
        #endregion

        #region 热键 右键菜单
        private void Handle_DataGridCopy()
        {
            try
            {
                mActionHelper.Copy();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void Handle_DataGridCut()
        {
            try
            {
                mActionHelper.Cut();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void Handle_DataGridDelete()
        {
            try
            {
                mActionHelper.Delete();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void Handle_DataGridDeleteReAdd()
        {
            try
            {
                mActionHelper.DeleteReadd();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Internal rather than private, so other classes in the same assembly can start an export
        /// without going through the menu.
        /// </summary>
        internal void Handle_DataGridExport()
        {
            try
            {
                mActionHelper.Export();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void Handle_DataGridPase()
        {
            try
            {
                mActionHelper.Paste();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void Handle_DataGridRestore()
        {
            try
            {
                mActionHelper.Restore();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Select-all from the context menu uses the same routine as the checkbox and the hotkey,
        /// so the mNoSelectAll guard applies here as well.
        /// </summary>
        private void Handle_DataGridSelectAll()
        {
            try
            {
                SetGridAllSelected();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void Handle_DataGridUpload()
        {
            try
            {
                mActionHelper.Upload();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion
    }
}
