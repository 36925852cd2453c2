/*
 * Drives the iOS center grid: it wires a CenterIos control's grid, filter labels, search box,
 * context menu and hotkeys to a DataGridHelper, an IosActionHelper and an IosEditHelper. Requests
 * to show a DBKey are queued on a LIFOTaskTimer, whose callback LoadDisplayCenterInfo compares the
 * key, report filter, sort list and filter SQL with the values recorded at the previous load. When
 * any of them differs it reloads the grid index; otherwise it only refreshes the bound rows. In
 * both cases it then reloads the edit panel. Filter, search and sort handlers update FilterManager
 * or sSorts and then ask for a new display. Select-all state is kept in step between the grid
 * selection and the header checkbox, with mSelectAllChanging blocking re-entry when code sets the
 * checkbox.
 */
using Editor.Application.AppSystem;
using Editor.Application.CustomControls;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Application.Manager;
using Editor.Application.Center.Convert;
using Editor.BLL.EditorDB;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
using Pro.Common;
using Pro.ExControls.UserControls;
using Pro.ExControls.UserControls.Filter;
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
    public class CenterIosHelper
    {
        #region 属性
        /// <summary>
        /// Static, so one instance is shared by every helper. LoadDisplayCenterInfo copies the show
        /// flag and date range from FilterManager.ReportFilter into it, and GridLoadData and
        /// GridSelectIndexCommand pass it to BIos, so row and index queries use the range recorded
        /// at the last load.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        /// Set to true by CenterClear and SetNeedReload. The next LoadDisplayCenterInfo resets it
        /// to false and forces a full index reload, even when the key, filters and sorts all match.
        /// </summary>
        private bool mIsNeedReload;
        /// <summary>
        /// Key of the level currently shown. It is null after CenterClear, is written under
        /// lock(this) in CenterClear and LoadDisplayCenterInfo, and is handed out through GetKey.
        /// </summary>
        private DBKey mRecordDBKey;
        private IosActionHelper mActionPanelHelper;
        /// <summary>
        /// The view this helper drives. It is assigned only in the constructor, before Init reads
        /// any of its parts.
        /// </summary>
        private CenterIos mControl;
        private IosEditHelper mEditPanelHelper;
        private DataGridHelper mDataGridHelper;
        /// <summary>
        /// Every display or clear request is queued here. The timer's callback is
        /// LoadDisplayCenterInfo.
        /// </summary>
        private LIFOTaskTimer mLifoTask;
        /// <summary>
        /// One popup serves every column header. Its item source, sign source and Sure_Delegate are
        /// set before each Popup call, so a source set for one column stays in place until another
        /// column overwrites it.
        /// </summary>
        private PopupFilter mPopupFilter = new PopupFilter();
        /// <summary>
        /// True only while SetSelectAllCheckValue changes the header checkbox. ToSystemSelectAll
        /// and ToSystemUnSelectAll return at once while it is set, so a checkbox change made by
        /// code does not re-run select-all.
        /// </summary>
        private bool mSelectAllChanging;
        /// <summary>
        /// Filter SQL used by the previous load. It is null before the first load, and the next
        /// load compares it with a fresh FilterManager.GetFilterSql result.
        /// </summary>
        private List<SqlWhere> mDbWheres;
        /// <summary>
        /// Sort list applied by the previous load. It is handed to the grid helper as DefaultSorts
        /// and passed to ToLoadBindingDataIndex.
        /// </summary>
        private List<SqlSort> mSorts { get; set; } = Editor.Domain.Config.DataGridConfig.Ios.DefaultSort;
        /// <summary>
        /// Requested sort list, set by GridSortBindingDataIndex. LoadDisplayCenterInfo compares it
        /// with mSorts and then assigns it to mSorts.
        /// </summary>
        private List<SqlSort>  sSorts{ get; set; } = Editor.Domain.Config.DataGridConfig.Ios.DefaultSort;
        /// <summary>
        /// The routed commands are created for every action, but Init binds a command to a key only
        /// when HotkeyManager returns a hotkey for that action.
        /// </summary>
        private RoutedCommand GridCutCmd = new RoutedCommand();
        private RoutedCommand GridCopyCmd = new RoutedCommand();
        private RoutedCommand GridPasteCmd = new RoutedCommand();
        private RoutedCommand GridDeleteCmd = new RoutedCommand();
        private RoutedCommand GridReAddCmd = new RoutedCommand();
        private RoutedCommand GridSelectAllCmd = new RoutedCommand();
        private RoutedCommand GridRestoreCmd = new RoutedCommand();
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl"></param>
        public CenterIosHelper(CenterIos aControl)
        {
            // The control must be stored before Init runs, because Init reads every part of the
            // view through mControl.
            mControl = aControl;
            // Init catches and logs its own exceptions, so the constructor finishes even when
            // wiring fails part way.
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // All wiring sits in one try block. An exception logs the error and skips every later
            // step; for example, a grid with fewer than four columns throws in the column loop and
            // leaves no handlers attached.
            try
            {
                // The first four columns stay in place during horizontal scrolling.
                this.mControl.CenterIosGrid.FrozenColumnCount = 4;
                // The loop bound is FrozenColumnCount, so the grid needs at least that many
                // columns. Each frozen column is capped at a width of 600 so the fixed area cannot
                // grow without limit.
                for (int i = 0; i < this.mControl.CenterIosGrid.FrozenColumnCount; i++)
                {
                    this.mControl.CenterIosGrid.Columns[i].MaxWidth = 600;
                }

                // LoadDisplayCenterInfo is the only callback given to the timer. ToDisplayCenter
                // and ToClearDisplayCenter reach it only through AddTask.
                this.mLifoTask = new LIFOTaskTimer(LoadDisplayCenterInfo);
                this.mActionPanelHelper = new Editor.Application.Operate.ActionPanel.IosActionHelper(mControl.ActionPanel_Ios);
                this.mEditPanelHelper = new IosEditHelper(mControl.Edit_Ios);
                // The grid helper gets the control, grid, scroll bar and busy sign. The delegate
                // assignments that follow supply all of the iOS-specific behaviour it calls back
                // into.
                this.mDataGridHelper = new DataGridHelper(mControl, this.mControl.CenterIosGrid, this.mControl.MyScrollBar, this.mControl.BusySign);
                this.mControl.SelectAllCheck.Checked += SelectAllCheck_Checked;
                this.mControl.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
                // These callbacks are how the shared grid helper reaches iOS code: copying MIos
                // rows, loading rows and index queries through BIos, setting selection flags,
                // applying sorts and reporting counts to the action panel.
                this.mDataGridHelper.GridCopyItem = GridCopyItem;
                this.mDataGridHelper.GridDoubleClick = GridEditItem;
                this.mDataGridHelper.GridEditorLoad = GridEditLoad;
                this.mDataGridHelper.GridLoadData = GridLoadData;
                this.mDataGridHelper.GridSelectCountChanged = GridSelectChanged;
                this.mDataGridHelper.GridSelectIndexCommand = GridSelectIndexCommand;
                this.mDataGridHelper.GridSetSelectValue = GridSetSelectValue;
                this.mDataGridHelper.GridSortBindingDataIndex = GridSortBindingDataIndex;
                this.mDataGridHelper.GridUpdateEditData = GridUpdateEditData;
                this.mDataGridHelper.GridUpdateRecordCount = GridUpdateRecordCount;
                this.mDataGridHelper.GridClearMateInfo = GridClearMateInfo;
                // The helper gets the list that mSorts refers to at this point, with the iOS
                // columns and index column from DataGridConfig.
                this.mDataGridHelper.DefaultSorts = mSorts;
                this.mDataGridHelper.ShowColumns = DataGridConfig.Ios.GridShowColumns.ToArray();
                this.mDataGridHelper.IndexColumn = Editor.Domain.Config.DataGridConfig.Ios.IndexColumn;

                // InitControl is called only after every callback and column setting above has
                // been assigned.
                this.mDataGridHelper.InitControl();

                // Each close event on the filter label clears one kind of IOS filter through
                // FilterManager and then asks MainManager to display the recorded key again.
                this.mControl.Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
                this.mControl.Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;
                this.mControl.Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
                this.mControl.Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;

                // The handler is registered on the grid itself, so it receives Checked events that
                // bubble up from any toggle button inside the grid.
                // CPMGridColumnHeaderButton_Clicked keeps only those from buttons named HeaderBtn.
                this.mControl.CenterIosGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(CPMGridColumnHeaderButton_Clicked));
                this.mControl.TextBox_Search.Search += TextBox_Search_Search;

                // Menu items go through the KeyBord_* methods, and hotkeys go through the
                // CommandBinding_*_Executed handlers. Both paths end at the same IosActionHelper
                // method.
                this.mControl.Menu_Copy.Click += Menu_Copy_Click;
                this.mControl.Menu_Cut.Click += Menu_Cut_Click;
                this.mControl.Menu_Paste.Click += Menu_Paste_Click;
                this.mControl.Menu_Delete.Click += Menu_Delete_Click;
                this.mControl.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                this.mControl.Menu_Restore.Click += Menu_Restore_Click;
                this.mControl.Menu_Upload.Click += Menu_Upload_Click;
                this.mControl.Menu_SelectAll.Click += Menu_SelectAll_Click;
                // The column-configuration button opens the dialog in KeyBord_Column_Config_Click.
                this.mControl.h_Column_Config.Click += KeyBord_Column_Config_Click;

                // Each block below binds an action only when HotkeyManager returns a model for it.
                // Without one, that action's command binding and key binding stay unset, and the
                // action is reached only through its context-menu item.
                HotkeyModel tHotkeyModel = null;
                tHotkeyModel = HotkeyManager.GetHotkey(CenterEnum.EShortcutKey_Cpm_CUT);
                if (tHotkeyModel != null)
                {
                    // The command binding gets the command and its handler first. The key binding
                    // then takes the hotkey's key and modifier plus the same command instance, so
                    // a key press reaches the handler.
                    this.mControl.CommandBinding_Cut.Command = GridCutCmd;
                    this.mControl.CommandBinding_Cut.Executed += CommandBinding_Cut_Executed;

                    this.mControl.KeyBinding_Cut.Key = tHotkeyModel.Key;
                    this.mControl.KeyBinding_Cut.Modifiers = tHotkeyModel.Modifier;
                    this.mControl.KeyBinding_Cut.Command = this.mControl.CommandBinding_Cut.Command;
                }
                tHotkeyModel = HotkeyManager.GetHotkey(CenterEnum.EShortcutKey_Cpm_COPY);
                if (tHotkeyModel != null)
                {
                    this.mControl.CommandBinding_Copy.Command = GridCopyCmd;
                    this.mControl.CommandBinding_Copy.Executed += CommandBinding_Copy_Executed;

                    this.mControl.KeyBinding_Copy.Key = tHotkeyModel.Key;
                    this.mControl.KeyBinding_Copy.Modifiers = tHotkeyModel.Modifier;
                    this.mControl.KeyBinding_Copy.Command = this.mControl.CommandBinding_Copy.Command;
                }
                tHotkeyModel = HotkeyManager.GetHotkey(CenterEnum.EShortcutKey_Cpm_PASTE);
                if (tHotkeyModel != null)
                {
                    this.mControl.CommandBinding_Paste.Command = GridPasteCmd;
                    this.mControl.CommandBinding_Paste.Executed += CommandBinding_Paste_Executed;

                    this.mControl.KeyBinding_Paste.Key = tHotkeyModel.Key;
                    this.mControl.KeyBinding_Paste.Modifiers = tHotkeyModel.Modifier;
                    this.mControl.KeyBinding_Paste.Command = this.mControl.CommandBinding_Paste.Command;
                }
                tHotkeyModel = HotkeyManager.GetHotkey(CenterEnum.EShortcutKey_Cpm_DELETE);
                if (tHotkeyModel != null)
                {
                    this.mControl.CommandBinding_Delete.Command = GridDeleteCmd;
                    this.mControl.CommandBinding_Delete.Executed += CommandBinding_Delete_Executed;

                    this.mControl.KeyBinding_Delete.Key = tHotkeyModel.Key;
                    this.mControl.KeyBinding_Delete.Modifiers = tHotkeyModel.Modifier;
                    this.mControl.KeyBinding_Delete.Command = this.mControl.CommandBinding_Delete.Command;
                }

                // The ReAdd hotkey runs DeleteAdd on the action panel, the same operation as the
                // delete-and-re-add menu item.
                tHotkeyModel = HotkeyManager.GetHotkey(CenterEnum.EShortcutKey_Cpm_READD);
                if (tHotkeyModel != null)
                {
                    this.mControl.CommandBinding_ReAdd.Command = GridReAddCmd;
                    this.mControl.CommandBinding_ReAdd.Executed += CommandBinding_ReAdd_Executed;

                    this.mControl.KeyBinding_ReAdd.Key = tHotkeyModel.Key;
                    this.mControl.KeyBinding_ReAdd.Modifiers = tHotkeyModel.Modifier;
                    this.mControl.KeyBinding_ReAdd.Command = this.mControl.CommandBinding_ReAdd.Command;
                }
                
                // The Restore hotkey calls Restore on the action panel.
                tHotkeyModel = HotkeyManager.GetHotkey(CenterEnum.EShortcutKey_Cpm_RESTORE);
                if (tHotkeyModel != null)
                {
                    this.mControl.CommandBinding_Restore.Command = GridRestoreCmd;
                    this.mControl.CommandBinding_Restore.Executed += CommandBinding_Restore_Executed;

                    this.mControl.KeyBinding_Restore.Key = tHotkeyModel.Key;
                    this.mControl.KeyBinding_Restore.Modifiers = tHotkeyModel.Modifier;
                    this.mControl.KeyBinding_Restore.Command = this.mControl.CommandBinding_Restore.Command;
                }

                // The select-all hotkey goes through ToSystemSelectAll, the same path as checking
                // the header checkbox.
                tHotkeyModel = HotkeyManager.GetHotkey(CenterEnum.EShortcutKey_Cpm_SELECT_ALL);
                if (tHotkeyModel != null)
                {
                    this.mControl.CommandBinding_Select_All.Command = GridSelectAllCmd;
                    this.mControl.CommandBinding_Select_All.Executed += CommandBinding_Select_All_Executed;

                    this.mControl.KeyBinding_Select_All.Key = tHotkeyModel.Key;
                    this.mControl.KeyBinding_Select_All.Modifiers = tHotkeyModel.Modifier;
                    this.mControl.KeyBinding_Select_All.Command = this.mControl.CommandBinding_Select_All.Command;
                }

                // The edit and action panels read the selection through the same
                // GetGridSelectUuids, so both see the grid helper's selected ids. The action panel
                // also gets every indexed id and the current key.
                this.mEditPanelHelper.GetSelectedUuid = GetGridSelectUuids;
                this.mActionPanelHelper.GetSelectedUuid = GetGridSelectUuids;
                this.mActionPanelHelper.GetAllUuid = GetAllUuids;
                this.mActionPanelHelper.GetKey = GetKey;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获得所有多和UUID
        /// </summary>
        /// <returns></returns>
        private List<long> GetAllUuids()
        {
            // Returns the ids the grid helper holds in its index, whether or not they are
            // selected. ToSystemSelectAll selects each of these ids.
            return this.mDataGridHelper.ToGetIndexAll();
        }

        /// <summary>
        /// 获得当前层级
        /// </summary>
        /// <returns></returns>
        private DBKey GetKey()
        {
            // Read without the lock that guards writes. The result is null after a clear, and
            // TextBox_Search_Search checks for that before redisplaying.
            return this.mRecordDBKey;
        }

        /// <summary>
        /// 获得 多条数据
        /// </summary>
        /// <returns></returns>
        private List<long> GetGridSelectUuids()
        {
            // The grid helper's list of selected ids, shared with both panels through the
            // delegates set in Init.
            return this.mDataGridHelper.ToGetSelected();
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_Copy_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // KeyBord_Copy has its own try block; this outer one only logs anything that
                // escapes it.
                KeyBord_Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_Cut_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                KeyBord_Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_Delete_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // Both the menu path and the hotkey path end at IosActionHelper.Delete.
                KeyBord_Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除重新添加
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_DeleteReAdd_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // This menu item leads to DeleteAdd, the same method as the ReAdd hotkey.
                KeyBord_DeleteReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_Paste_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                KeyBord_Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_Restore_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                KeyBord_Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选Ctrl+A
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_SelectAll_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // Reaches ToSystemSelectAll through GridKeyBord_SelectAll, which has its own try
                // block.
                GridKeyBord_SelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 上载
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Menu_Upload_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // Upload has no hotkey binding in Init, so this menu item is its only entry point
                // in this class.
                KeyBord_Upload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 筛选条件清空
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Filter_LabelControl_FilterClearEvent(object a, RoutedEventArgs b)
        {
            try
            {
                // Closes every IOS filter and then redisplays the recorded key.
                FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 筛选条件清空
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Filter_LabelControl_FilterHeaderCloseEvent(object a, RoutedEventArgs b)
        {
            try
            {
                // The sender's string form is used as the header-search key to close. It must
                // match the key that FilterButton_Click passed to SetHeaderSearch. A null sender
                // throws here and is only logged.
                FilterHeaderSearchClear(a.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 筛选条件清空
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object a, RoutedEventArgs b)
        {
            try
            {
                FilterTemplateSearchClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 筛选条件清空
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Filter_LabelControl_FilterTextCloseEvent(object a, RoutedEventArgs b)
        {
            try
            {
                FilterTextSearchClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CPMGridColumnHeaderButton_Clicked(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // OriginalSource is the element that raised Checked. Any other toggle inside the
                // grid, such as a check box, fails the name test below and is ignored.
                System.Windows.Controls.Primitives.ToggleButton tToggleButton = b.OriginalSource as ToggleButton;
                if (tToggleButton != null && tToggleButton.Name == "HeaderBtn")
                {
                    // The header button carries its DataGridColumnHeader in Tag. Without the
                    // header or its column, no popup opens.
                    DataGridColumnHeader tHeader = tToggleButton.Tag as DataGridColumnHeader;
                    if (tHeader == null)
                    {
                        return;
                    }
                    DataGridColumn tColumn = tHeader.Column;
                    if (tColumn == null)
                    {
                        return;
                    }

                    string tColumnName = tColumn.SortMemberPath.ToLower();
                    // The header text is matched below against English, Chinese and Japanese
                    // labels, so the same column maps to the same filter in each language. A
                    // header not listed opens no popup.
                    string tColumnHeader = tColumn.Header.ToString();
                    ConcurrentDictionary<string, MHeaderSearch> tHeaderSearch = new ConcurrentDictionary<string, MHeaderSearch>();
                    // When IOS already has four or more header searches, the popup opens in
                    // TipFilter mode with an empty key and returns before Sure_Delegate is set.
                    // For example, with four column filters active, clicking a fifth header shows
                    // only the tip.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.IOS, out tHeaderSearch))
                    {
                        if (tHeaderSearch != null && tHeaderSearch.Count >= 4)
                        {
                            this.mPopupFilter.Popup(string.Empty, tColumnHeader, tToggleButton, FilterEnum.TipFilter, 2, false);
                            return;
                        }
                    }

                    // Set on every click, so confirming any filter popup calls FilterButton_Click
                    // with the key this method passed to Popup.
                    mPopupFilter.Sure_Delegate = FilterButton_Click;
                    switch (tColumnHeader)
                    {
                        case "Online":
                        case "上架状态":
                        case "オンライン状態":
                            // Enum filters take their choices from a CommonDataSource list
                            // converted to popup items. The key is the JW_Ios property name.
                            mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(Domain.Common.CommonDataSource.TemplateOnlineStatus);
                            this.mPopupFilter.Popup(nameof(JW_Ios.OnlineStatus), tColumnHeader, tToggleButton, FilterEnum.EnumFilter, 2, false);
                            break;
                        case "Pause":
                        case "暂停状态":
                        case "一時停止ステータス":
                            mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(Domain.Common.CommonDataSource.PauseSource);
                            this.mPopupFilter.Popup(nameof(JW_Ios.Pause), tColumnHeader, tToggleButton, FilterEnum.EnumFilter, 2, false);
                            break;
                        // Three labels map to the ID text filter. Text filters also need the sign
                        // list, taken from CommonDataSource.HeaderSearchSign.
                        case "Id":
                        case "广告ID":
                        case "UUID":
                            mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
                            this.mPopupFilter.Popup(nameof(JW_Ios.ID), tColumnHeader, tToggleButton, FilterEnum.TextFilter, 2, false);
                            break;
                        case "Keyword":
                        case "关键词":
                        case "キーワード":
                            mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
                            this.mPopupFilter.Popup(ColumnNameEnum.IOSColumnName.Keyword.ToString(), tColumnHeader, tToggleButton, FilterEnum.TextFilter, 2, false);
                            break;
                        // The creation-time column opens a date filter with an empty key string
                        // and sets no item or sign source.
                        case "Created":
                        case "创建时间":
                        case "作成日時":
                            this.mPopupFilter.Popup("", tColumnHeader, tToggleButton, FilterEnum.DateFilter, 2, false);
                            break;
                        // Price opens a digit filter with 2 as the fifth argument. The relevance,
                        // genome and bid-level columns below pass 0.
                        case "Price":
                        case "关键词出价":
                        case "入札額":
                            this.mPopupFilter.Popup(ColumnNameEnum.IOSColumnName.KeywordPrice.ToString(), tColumnHeader, tToggleButton, FilterEnum.DigitFilter, 2, false);
                            break;
                        case "Generic Textual Keyword Relevance":
                        case "广泛关键词相关性":
                        case "広い文字キーワードの関連度":
                            this.mPopupFilter.Popup(ColumnNameEnum.IOSColumnName.GenericSearchRelevance.ToString(), tColumnHeader, tToggleButton, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "Specific Textual Keyword Relevance":
                        case "精确关键词相关性":
                        case "詳細な文字キーワードの関連度":
                            this.mPopupFilter.Popup(ColumnNameEnum.IOSColumnName.ExactSearchRelevance.ToString(), tColumnHeader, tToggleButton, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "Genome Level":
                        case "基因组级别":
                        case "ゲノムレベル":
                            this.mPopupFilter.Popup(ColumnNameEnum.IOSColumnName.GenomeScale.ToString(), tColumnHeader, tToggleButton, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "Bid Level":
                        case "出价等级":
                        case "入札のレベル":
                            this.mPopupFilter.Popup(ColumnNameEnum.IOSColumnName.BidLevel.ToString(), tColumnHeader, tToggleButton, FilterEnum.DigitFilter, 0, false);
                            break;
                        // The APP ID label is the same in every language, so it has a single case.
                        case "APP ID":
                            this.mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
                            this.mPopupFilter.Popup(ColumnNameEnum.IOSColumnName.APPId.ToString(), tColumnHeader, tToggleButton, FilterEnum.TextFilter, 2, false);
                            break;
                        // The link column is a text filter keyed by the LinkUrl property name.
                        case "Link":
                        case "链接":
                        case "リンク":
                            this.mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
                            this.mPopupFilter.Popup(nameof(JW_Ios.LinkUrl), tColumnHeader, tToggleButton, FilterEnum.TextFilter, 2, false);
                            break;
                        case "Tag":
                        case "标签":
                        case "ラベル":
                            // Tag choices come from CommonDataSource.TagSource.
                            this.mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(Domain.Common.CommonDataSource.TagSource);
                            // The tag filter searches the local status. It is the only popup
                            // opened with the last argument set to true.
                            this.mPopupFilter.Popup(nameof(JW_Ios.LocalStatus), tColumnHeader, tToggleButton, FilterEnum.EditStateFilter, 0, true);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 确认全选
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void SelectAllCheck_Checked(object a, System.Windows.RoutedEventArgs b)
        {
            try
            { 
                // ToSystemSelectAll returns at once when SetSelectAllCheckValue is the one
                // changing the checkbox.
                ToSystemSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// 取消全选
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void SelectAllCheck_Unchecked(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // ToSystemUnSelectAll does nothing when mSelectAllChanging is set or nothing is
                // selected.
                ToSystemUnSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除报表排序和本列
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                // Drops every sort entry on a report column, because those columns are being
                // hidden. If mSorts holds one report-column sort and one other sort, only the
                // other is left.
                if (this.mSorts != null)
                {
                    this.mSorts.RemoveAll(s => Editor.Domain.Config.DataGridConfig.Ios.ReportColumns.Contains(s.ColumnName));
                }
                // If no sort is left, mSorts falls back to the default sort. sSorts is also
                // pointed at that list, but only when sSorts is itself null or empty.
                if (this.mSorts == null || this.mSorts.Count == 0)
                {
                    this.mSorts = Editor.Domain.Config.DataGridConfig.Ios.DefaultSort;
                    if (this.sSorts == null || this.sSorts.Count == 0) this.sSorts = this.mSorts;
                }

                // Closes each report column's IOS header search that exists, so a hidden column no
                // longer filters the grid. Keys that are absent are skipped.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.IOS) && FilterManager.MainFilter.HeaderSearch[EDataType.IOS] != null)
                {
                    foreach (string tName in Editor.Domain.Config.DataGridConfig.Ios.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.IOS].ContainsKey(tName))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.IOS, tName);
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
        /// 设置 数据需要重新加载
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Only sets the flag. The full reload happens at the next LoadDisplayCenterInfo
                // call, which this method does not request.
                this.mIsNeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示记录相关日期费用，点击等等列
        /// </summary>
        /// <param name="aShow">true 显示</param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The visibility work runs through InvokeHelper against the control at Normal
                // priority, so the column properties are set in that context rather than inline.
                InvokeHelper.InvokeOnCheck(this.mControl, () =>
                {
                    Visibility aVisibility = Visibility.Collapsed;
                    if (aShow)
                    {
                        aVisibility = Visibility.Visible;
                    }
                    else
                    {
                        // Hiding also removes report-column sorts and header filters through
                        // ClearReportSortAndHeader. Showing leaves sorts and filters as they are.
                        aVisibility = Visibility.Collapsed;

                        //清除基因组报表的排序
                        ClearReportSortAndHeader();

                    }
                    // The five report columns share one visibility, and each is written only when
                    // it differs from the target value.
                    if (this.mControl.RCost.Visibility != aVisibility)
                    {
                        this.mControl.RCost.Visibility = aVisibility;
                    }
                    if (this.mControl.RClick.Visibility != aVisibility)
                    {
                        this.mControl.RClick.Visibility = aVisibility;
                    }
                    if (this.mControl.RImpression.Visibility != aVisibility)
                    {
                        this.mControl.RImpression.Visibility = aVisibility;
                    }
                    if (this.mControl.RCtr.Visibility != aVisibility)
                    {
                        this.mControl.RCtr.Visibility = aVisibility;
                    }
                    if (this.mControl.RCpc.Visibility != aVisibility)
                    {
                        this.mControl.RCpc.Visibility = aVisibility;
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 绑定给 Center 数据增加 delete
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aAddDatas"></param>
        /// <param name="aDeleteUuids"></param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes the added and deleted ids straight to the grid helper. There is no try block
            // here, so exceptions reach the caller.
            this.mDataGridHelper.ToBindingDataAddDelete(aKey,aAddDatas, aDeleteUuids);
        }

        /// <summary>
        /// 清除 Center
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // CenterClear clears the key and the binding and marks the next load as a full
                // reload.
                CenterClear();

                // Blocks the calling thread, polling every 10 ms, until the grid helper reports
                // BindingComplate. There is no timeout, so the caller waits as long as binding
                // takes.
                while (!this.mDataGridHelper.BindingComplate)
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
        /// 显示Ios中心
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (this.mControl != null)
                {
                    // Queues a task with a null parameter, the same request ToDisplayCenter makes
                    // for a null key. Nothing is cleared here directly.
                    LIFOTaskState tState = new LIFOTaskState(null);
                    this.mLifoTask.AddTask(tState);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示Ios中心
        /// </summary>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                // Requests are dropped when there is no control. Otherwise the work happens later
                // in LoadDisplayCenterInfo.
                if (this.mControl != null)
                {
                    // The two branches differ only in the argument given to LIFOTaskState.
                    if (akey == null)
                    {
                        LIFOTaskState tState = new LIFOTaskState(null);
                        this.mLifoTask.AddTask(tState);
                    }
                    else
                    {
                        LIFOTaskState tState = new LIFOTaskState(akey);
                        this.mLifoTask.AddTask(tState);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Center 窗体清除内容
        /// </summary>
        private void CenterClear()
        {
            try
            {
                // The key is cleared under the same lock that LoadDisplayCenterInfo takes while it
                // writes the key.
                lock (this)
                {
                    this.mRecordDBKey = null;
                }

                // Forces the next load to rebuild the index even if the same key is shown again.
                this.mIsNeedReload = true;
                this.mDataGridHelper.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Center 窗体加载层级数据
        /// </summary>
        /// <param name="akey"></param>
        private void LoadDisplayCenterInfo(LIFOTaskState akey)
        {
            try
            {
                // A task with parameters loads or refreshes the grid. Any other task empties the
                // center in the else branch.
                if (akey != null && akey.TaskParam != null)
                {
                    // A task whose TaskCancel is set returns without touching any recorded state.
                    if (akey.TaskCancel)
                    {
                        return;
                    }
                    // The first parameter is read as a DBKey. A null or non-DBKey value leaves
                    // aKey null, and the recorded key then keeps its previous DBType and Key.
                    DBKey aKey = akey.TaskParam[0] as DBKey;
                    // aCompare true means a full index reload. Each check below runs only while
                    // aCompare is still false, but every recorded value is refreshed either way.
                    // Each comparison must come before its matching assignment, or it would
                    // compare a value with itself.
                    bool aCompare = false;
                    if (this.mIsNeedReload)
                    {
                        this.mIsNeedReload = false;
                        aCompare = true;
                    }
                    if (!aCompare)
                    {
                        // The incoming key is compared with the recorded one before the lock block
                        // overwrites the recorded one.
                        if (DataGridCompare.CompareDBKey(aKey, this.mRecordDBKey) == false)
                        {
                            aCompare = true;
                        }
                    }

                    lock (this)
                    {
                        // The recorded key is created once and then updated in place by copying
                        // DBType and Key, so it is never the caller's DBKey instance.
                        if (this.mRecordDBKey == null)
                        {
                            this.mRecordDBKey = new DBKey();
                        }
                        if (aKey != null)
                        {
                            this.mRecordDBKey.DBType = aKey.GetDBType();
                            this.mRecordDBKey.Key = aKey.Key;
                        }
                    }

                    if (!aCompare)
                    {
                        // Changing the report date range or the show flag forces a reload, because
                        // row and index queries depend on mRecordReportFilter.
                        if (DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter) == false)
                        {
                            aCompare = true;
                        }
                    }
                    // Only these three fields are copied, after the comparison, so the next load
                    // compares against them.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    if (!aCompare)
                    {
                        // A pending sort from GridSortBindingDataIndex shows up here. For example,
                        // if the same key is shown and the user sorts by price descending, sSorts
                        // differs from mSorts, aCompare becomes true and the index is rebuilt with
                        // the new order.
                        if (DataGridCompare.CompareSqlSort(this.mSorts, this.sSorts))
                        {

                        }
                        else
                        {
                            aCompare = true;

                        }
                    }
                    // After this assignment both fields refer to one list, so an in-place change
                    // to either, such as RemoveAll in ClearReportSortAndHeader, affects both.
                    mSorts = sSorts;
                    // Filter SQL is fetched fresh on every load, so filter changes made through
                    // FilterManager take effect here.
                    List<SqlWhere> tDbWheres = FilterManager.GetFilterSql(EDataType.IOS);
                    if (!aCompare)
                    {
                        if (DataGridCompare.CompareSqlWhere(this.mDbWheres, tDbWheres) == false)
                        {
                            aCompare = true;
                        }
                    }
                    this.mDbWheres = tDbWheres;

                    // A full reload rebuilds the index from the key, filters and sorts. When
                    // nothing changed, only the bound rows for the key are refreshed.
                    if (aCompare)
                    {
                        this.mDataGridHelper.ToLoadBindingDataIndex(this.mRecordDBKey, this.mDbWheres, this.mSorts);
                    }
                    else
                    {
                        this.mDataGridHelper.ToBindingDataUpdate(this.mRecordDBKey);
                    }

                    // The edit panel is reloaded for the recorded key on both paths.
                    this.mEditPanelHelper.ToLoadData(this.mRecordDBKey);
                }
                else
                {
                    if (akey.TaskCancel)
                    {
                        return;
                    }
                    // CenterClear clears the recorded key, sets the reload flag and clears the
                    // grid binding.
                    CenterClear();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// 重新添加
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CommandBinding_ReAdd_Executed(object a, ExecutedRoutedEventArgs b)
        {
            try
            {
                // The ReAdd command maps to DeleteAdd on the action panel.
                this.mActionPanelHelper.DeleteAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CommandBinding_Copy_Executed(object a, ExecutedRoutedEventArgs b)
        {
            try
            {
                this.mActionPanelHelper.Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CommandBinding_Cut_Executed(object a, ExecutedRoutedEventArgs b)
        {
            try
            {
                this.mActionPanelHelper.Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CommandBinding_Paste_Executed(object a, ExecutedRoutedEventArgs b)
        {
            try
            {
                this.mActionPanelHelper.Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CommandBinding_Delete_Executed(object a, ExecutedRoutedEventArgs b)
        {
            try
            {
                this.mActionPanelHelper.Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CommandBinding_Restore_Executed(object a, ExecutedRoutedEventArgs b)
        {
            try
            {
                this.mActionPanelHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CommandBinding_Select_All_Executed(object a, ExecutedRoutedEventArgs b)
        {
            try
            {
                // The hotkey shares ToSystemSelectAll with the checkbox and the menu item.
                ToSystemSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// 全选或者全不选改变
        /// </summary>
        /// <param name="value"></param>
        private void SetSelectAllCheckValue(bool? value)
        {
            // A null value puts the three-state checkbox into its indeterminate state, for a
            // partial selection.
            if (this.mControl != null)
            {
            
                InvokeHelper.Invoke(this.mControl, () =>
                {
                    // The flag surrounds the IsChecked assignment, so the Checked and Unchecked
                    // handlers raised by this change see it set and return.
                    this.mSelectAllChanging = true;
                    this.mControl.SelectAllCheck.IsChecked = value;
                    this.mSelectAllChanging = false;
                }, DispatcherPriority.Normal);
            }
        }
      
        #region 表格操作
        /// <summary>
        /// 全选操作
        /// </summary>
        private void ToSystemSelectAll()
        {
            try
            {
                // Returns when the checkbox was set by SetSelectAllCheckValue rather than by the
                // user.
                if (this.mSelectAllChanging)
                {
                    return;
                }

                // Binding state is captured before the selection changes. If binding was still in
                // progress, the checkbox ends up indeterminate instead of checked, since the index
                // may not be complete.
                bool tCompare = this.mDataGridHelper.BindingComplate;

                //清除
                this.mDataGridHelper.ToClearSelect();

                //获得全部的ID
                List<long> tIndexs = this.mDataGridHelper.ToGetIndexAll();
                // Selects every indexed id one by one after the selection was cleared. A null or
                // empty index selects nothing, but the refresh and checkbox update below still
                // run.
                if (tIndexs != null && tIndexs.Count > 0)
                {
                    foreach (long id in tIndexs)
                    {
                        this.mDataGridHelper.ToSetSelect(id);
                    }
                }
                // Rows are refreshed so their selection flags show, and the edit panel is reloaded
                // for the new selection.
                this.mDataGridHelper.ToBindingDataUpdate(this.mRecordDBKey);
                this.mEditPanelHelper.ToLoadData(this.mRecordDBKey);

                if (tCompare)
                {
                    SetSelectAllCheckValue(true);
                }
                else
                {
                    SetSelectAllCheckValue(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        private void ToSystemUnSelectAll()
        {
            try
            {
                if (this.mSelectAllChanging)
                {
                    return;
                }

                // With nothing selected, nothing is cleared or refreshed and the checkbox is left
                // as it is.
                if (this.mDataGridHelper.ToGetSelectCount() != 0)
                {
                    this.mDataGridHelper.ToClearSelect();
                    this.mDataGridHelper.ToBindingDataUpdate(this.mRecordDBKey);
                    this.mEditPanelHelper.ToLoadData(this.mRecordDBKey);

                    // Unchecked is set through SetSelectAllCheckValue, which blocks this method
                    // from running again.
                    SetSelectAllCheckValue(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 委托事件
        /// <summary>
        /// 清除筛选
        /// </summary>
        private void FilterClear()
        {
            // After the filters close, MainManager is asked to show the recorded key again so the
            // changed filter SQL takes effect.
            FilterManager.CloseAll(EDataType.IOS);
            MainManager.ToDisplayCenter(this.mRecordDBKey);
        }

        /// <summary>
        /// 关闭标题搜索
        /// </summary>
        /// <param name="a">属性</param>
        private void FilterHeaderSearchClear(string a)
        {
            // The string must match the key the header search was stored under, which
            // FilterButton_Click sets to the column key.
            FilterManager.CloseHeaderSearch(EDataType.IOS, a);
            MainManager.ToDisplayCenter(this.mRecordDBKey);
        }

        /// <summary>
        /// 关闭模板搜索
        /// </summary>
        private void FilterTemplateSearchClear()
        {
            // Closes only the template search; header and text searches stay in place.
            FilterManager.CloseTemplateSearch(EDataType.IOS);
            MainManager.ToDisplayCenter(this.mRecordDBKey);
        }

        /// <summary>
        /// 关闭文本搜索
        /// </summary>
        private void FilterTextSearchClear()
        {
            // Closes only the text search; the search box text is not changed here.
            FilterManager.CloseTextSearch(EDataType.IOS);
            MainManager.ToDisplayCenter(this.mRecordDBKey);
        }

        /// <summary>
        /// 筛选搜索
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aSign"></param>
        /// <param name="values"></param>
        /// <param name="aType"></param>
        /// <param name="aHeader"></param>
        private void FilterButton_Click(string aKey, FilterSign aSign, List<FilterItem> values, FilterEnum aType,string aHeader)
        {
            // Converts the popup's items and sign back to control items and an SQL search sign.
            List<CommonControlItem> tValues = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign tSearchSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(aSign);

            MHeaderSearchItem tColumnSearch = new MHeaderSearchItem();
            // Union and report columns are left without a table name, and the others are qualified
            // with the JW_Ios table. GridSortBindingDataIndex uses the same rule for sorts.
            if (DataGridConfig.Ios.UnionColumns.Contains(aKey) || DataGridConfig.Ios.ReportColumns.Contains(aKey))
            {
                tColumnSearch.TableName = "";
            }
            else
            {
                tColumnSearch.TableName = JW_Ios.TableName;

            }
            tColumnSearch.SearchName = aKey;
            tColumnSearch.SearchType = EDataType.IOS;
            tColumnSearch.SearchSign = tSearchSign;
            tColumnSearch.ValueList = new List<object>();
            tColumnSearch.TextList = new List<string>();
            // Items that are null or have a null Value are skipped, so ValueList and TextList stay
            // aligned index by index.
            foreach (CommonControlItem tItem in tValues)
            {
                if (tItem != null && tItem.Value != null)
                {
                    tColumnSearch.ValueList.Add(tItem.Value);
                    tColumnSearch.TextList.Add(tItem.Text.ToString());
                }
            }
            // The label stays empty when there are too few values. IsNull and IsNotNull need one
            // value, Between needs two. For example, Between with header Price and texts 10 and 20
            // gives "Price 大于等于 10 小于20".
            string tSearchName = "";
            switch (tSearchSign)
            {
                case ESqlSearchSign.IsNull:
                    if (tColumnSearch.ValueList.Count >= 1)
                    {
                        tSearchName = aHeader + "=空";
                    }
                    break;
                case ESqlSearchSign.IsNotNull:
                    if (tColumnSearch.ValueList.Count >= 1)
                    {
                        tSearchName = aHeader + "!=空";
                    }
                    break;
                case ESqlSearchSign.Between:
                    if (tColumnSearch.ValueList.Count > 1)
                    {
                        tSearchName = aHeader + " 大于等于 " + tColumnSearch.TextList[0] + " 小于" + tColumnSearch.TextList[1] + "";
                    }
                    break;
                // Other signs join the texts with commas after the header and the sign's attached
                // text, with a trailing comma. Texts a and b give the header, the sign text, then
                // "a,b,".
                default:

                    if (tColumnSearch.ValueList.Count > 0)
                    {
                        string a = string.Join(",", tColumnSearch.TextList.ToArray());
                        tSearchName = aHeader + tSearchSign.GetAttachBinderData() + a + ",";
                    }
                    break;
            }

            MHeaderSearch tFilter = new MHeaderSearch();
            tFilter = new MHeaderSearch();
            tFilter.Name = tSearchName;
            tFilter.SearchItems = new List<MHeaderSearchItem>() { tColumnSearch };

            // The filter is keyed by the column key. Its number of entries is what the
            // header-click handler checks against its limit of four.
            tFilter.Uuid = aKey;

            // Stores the filter and label, then redisplays the recorded key so the new SQL takes
            // effect.
            FilterManager.SetHeaderSearch(EDataType.IOS, tFilter, aKey , tSearchName);
            MainManager.ToDisplayCenter(this.mRecordDBKey);
        }
        #endregion

        #region 文本搜索
        /// <summary>
        /// 文本搜索
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void TextBox_Search_Search(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                // The exact-match choice is copied from the search box.
                bool tIsExact;
                if (this.mControl.TextBox_Search.IsExact)
                {
                    tIsExact = true;
                }
                else
                {
                    tIsExact = false;
                }

                // A non-empty list of lines sets the IOS text search. A null or empty list closes
                // it.
                List<string> tTexts = this.mControl.TextBox_Search.GetLines();
                if (tTexts != null && tTexts.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.IOS, tTexts, tIsExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.IOS);
                }
                // Redisplays only when a key is recorded. With no key shown, the search is stored
                // in FilterManager but not applied now.
                DBKey tDBKey = GetKey();
                if (tDBKey != null)
                {
                    MainManager.ToDisplayCenter(tDBKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region datagrid 操作
        /// <summary>
        /// grid 清除属性值
        /// </summary>
        private void GridClearMateInfo()
        {
            try
            {
                // Resets the edit panel, the counts to 0 of 0 and the checkbox to unchecked.
                this.mEditPanelHelper.ToLoadData(null);
                this.mActionPanelHelper.SetSelectedCount(0, 0);
                SetSelectAllCheckValue(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void GridCopyItem(object a, object b)
        {
            try
            {
                // a is the target and b the source. A non-MIos argument yields null, and the Copy
                // call then throws, which is only logged.
                MIos tTarget = a as MIos;
                MIos tSource = b as MIos;
                tTarget.Copy(tSource);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 双击 定位到树节点
        /// </summary>
        /// <param name="a"></param>
        private void GridEditItem(object a)
        {
            try
            {
                // Double-clicking a row selects its GroupUUID in the tree. Items that are not MIos
                // are ignored.
                MIos tIos = a as MIos;
                if (tIos != null)
                {
                    MainManager.ToSelectTreeItem(tIos.GroupUUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载编辑面板数据
        /// </summary>
        private void GridEditLoad()
        {
            UpdateGridSelectInfo();
        }

        /// <summary>
        /// 查询表格需要加载的数据
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aUUIDs"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private List<object> GridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] b)
        {
            // Rows are loaded with the static report filter, so report values follow the range
            // recorded by the last load.
            return BIos.GridLoadData(aKey, aUUIDs, mRecordReportFilter, b);
        }

        /// <summary>
        /// 表格选中改变
        /// </summary>
        /// <param name="aSelectCount">选中个数</param>
        /// <param name="aAllCount">总共个数</param>
        private void GridSelectChanged(int aSelectCount, int aAllCount)
        {
            try
            {
                //表格选择改变
                this.mActionPanelHelper.SetSelectedCount(aSelectCount, aAllCount);

                //全选
                if (aAllCount == 0 || aSelectCount == 0)
                {
                    SetSelectAllCheckValue(false);
                }
                else if (aSelectCount == aAllCount)
                {
                    SetSelectAllCheckValue(true);
                }
                else
                {
                    SetSelectAllCheckValue(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获得 datagrid 查询的 DbCommand
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aWheres"></param>
        /// <param name="aSorts"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private DbCommand GridSelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn b)
        {
            // The index query uses the same static report filter as the row loads.
            return BIos.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, b);
        }

        /// <summary>
        /// 设置 设置选择值
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void GridSetSelectValue(object a, bool b)
        {
            // The cast below throws for a non-MIos item, and the exception is only logged.
            try
            {
                (a as MIos).ProSelected = b;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// grid 排序
        /// </summary>
        /// <param name="sortMemberPath"></param>
        /// <param name="sortDirection"></param>
        private void GridSortBindingDataIndex(string sortMemberPath, ListSortDirection? sortDirection)
        {
            try
            {
                // An empty path or a null direction means the header sort was removed, so the
                // default sort is requested.
                if (string.IsNullOrEmpty(sortMemberPath) || sortDirection == null)
                {
                    this.sSorts = Editor.Domain.Config.DataGridConfig.Ios.DefaultSort;
                }
                else
                {
                    // A new list is built, so mSorts keeps the old order until
                    // LoadDisplayCenterInfo compares the two lists.
                    this.sSorts = new List<SqlSort>();
                    ESqlOrder tOrder = ESqlOrder.Asc;
                    switch (sortDirection)
                    {
                        case ListSortDirection.Ascending:
                            tOrder = ESqlOrder.Asc;
                            break;
                        case ListSortDirection.Descending:
                            tOrder = ESqlOrder.Desc;
                            break;
                        default:
                            tOrder = ESqlOrder.Asc;
                            break;
                    }

                    // Sorting by app name also sorts by Name in the same direction. For example,
                    // AppName descending gives AppName Desc then Name Desc, both on the JW_Ios
                    // table.
                    if (sortMemberPath == ColumnNameEnum.IOSColumnName.AppName.ToString())
                    {
                        SqlSort tSqlSortProfile = new SqlSort();
                        tSqlSortProfile.ColumnName = ColumnNameEnum.IOSColumnName.AppName.ToString();
                        tSqlSortProfile.Order = tOrder;
                        tSqlSortProfile.TableName = JW_Ios.TableName;
                        this.sSorts.Add(tSqlSortProfile);

                        SqlSort tSqlSortChannel = new SqlSort();
                        tSqlSortChannel.ColumnName = ColumnNameEnum.IOSColumnName.Name.ToString();
                        tSqlSortChannel.Order = tOrder;
                        tSqlSortChannel.TableName = JW_Ios.TableName;
                        this.sSorts.Add(tSqlSortChannel);
                    }
                    else
                    {
                        SqlSort tSqlSort = new SqlSort();
                        tSqlSort.ColumnName = sortMemberPath;
                        tSqlSort.Order = tOrder;
                        // Union and report columns get no table name, matching the rule in
                        // FilterButton_Click.
                        if (DataGridConfig.Ios.UnionColumns.Contains(sortMemberPath) || DataGridConfig.Ios.ReportColumns.Contains(sortMemberPath))
                        {
                            tSqlSort.TableName = "";
                        }
                        else
                        {
                            tSqlSort.TableName = JW_Ios.TableName;
                        }
                        this.sSorts.Add(tSqlSort);
                    }
                }
                // Only sSorts changed here. The queued load sees that it differs from mSorts and
                // rebuilds the index.
                ToDisplayCenter(this.mRecordDBKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新版信息
        /// </summary>
        /// <returns></returns>
        private void GridUpdateEditData()
        {
            try
            {
                // The edit panel is cleared only when nothing is selected. With a selection it is
                // left unchanged.
                if (this.mDataGridHelper.ToGetSelectCount() == 0)
                {
                    this.mEditPanelHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 除更新记录数量
        /// </summary>
        private void GridUpdateRecordCount()
        {
            try
            {
                // Shows the selected count out of the index count in the action panel.
                this.mActionPanelHelper.SetSelectedCount(this.mDataGridHelper.ToGetSelectCount(), this.mDataGridHelper.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载编辑面板数据
        /// </summary>
        private void UpdateGridSelectInfo()
        {
            try
            {
                // Loads the edit panel for the recorded key; the panel reads the selection through
                // GetGridSelectUuids.
                this.mEditPanelHelper.ToLoadData(this.mRecordDBKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 快捷键
        /// <summary>
        /// 复制
        /// </summary>
        private void KeyBord_Copy()
        {
            try
            {
                // Both the menu item and the hotkey end at IosActionHelper.Copy.
                this.mActionPanelHelper.Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        private void KeyBord_Cut()
        {
            try
            {
                // Both the menu item and the hotkey end at IosActionHelper.Cut.
                this.mActionPanelHelper.Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除重新添加
        /// </summary>
        private void KeyBord_DeleteReAdd()
        {
            try
            {
                this.mActionPanelHelper.DeleteAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void KeyBord_Paste()
        {
            try
            {
                // Both the menu item and the hotkey end at IosActionHelper.Paste.
                this.mActionPanelHelper.Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void KeyBord_Delete()
        {
            try
            {
                this.mActionPanelHelper.Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 还原
        /// </summary>
        private void KeyBord_Restore()
        {
            try
            {
                // Both the menu item and the hotkey end at IosActionHelper.Restore.
                this.mActionPanelHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 上载
        /// </summary>
        private void KeyBord_Upload()
        {
            try
            {
                this.mActionPanelHelper.Upload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void GridKeyBord_SelectAll()
        {
            try
            {
                // Same path as the checkbox: the flag check, then select every indexed id,
                // refresh, and update the checkbox.
                ToSystemSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 配置列
        /// </summary>
        private void KeyBord_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int t = 0;
                List<ColumnItem> list = new List<ColumnItem>();
                foreach (var column in mControl.CenterIosGrid.Columns)
                {
                    t++;
                    // Only columns whose Header is exactly a string with non-blank text are
                    // listed. Columns with other header types are left out of the dialog.
                    if (column.Header.GetType() == typeof(String))
                    {
                        string header = (column.Header as string).Trim();
                        if (!String.IsNullOrEmpty(header))
                        {
                            // Each item records the column's visibility, an editable flag read
                            // from ExColumn's attached Visible property, sort path, header text,
                            // actual width, display index and the column itself.
                            ColumnItem ci = new ColumnItem() { IsShow = (column.Visibility == Visibility.Visible), CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(column), ColumnName = column.SortMemberPath, DisplayName = header, ColumnWidth = column.ActualWidth, Column = column, Index = column.DisplayIndex };
                            list.Add(ci);
                        }
                    }
                }
                // Items are ordered by display index. Only those marked editable are passed to the
                // dialog.
                var sortList = list.OrderBy(a => a.Index).ToList();
                var controls = new ObservableCollection<ColumnItem>();
                foreach (var a in sortList)
                {
                    if (a.CanEdit)
                    {
                        controls.Add(a);
                    }
                }

                // The dialog gets the collection by reference and is owned by, and centred on, the
                // main window.
                SystemColumnOption so = new SystemColumnOption(ref controls)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };

                bool? flag = so.ShowDialog();
                // Changes are applied only when the dialog returns true.
                if (flag.Value)
                {
                    foreach (var c in controls)
                    {
                        // Each column takes the item's visibility, width and header. Its display
                        // index is the item's Index plus 2, so an item with Index 3 is placed at
                        // position 5.
                        c.Column.Visibility = c.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        c.Column.DisplayIndex = c.Index + 2;
                        c.Column.Width = c.ColumnWidth;
                        c.Column.Header = c.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry is labelled with the method name.
                LogHelper.Log.Print.Error("keyboard_Column_Config_Click", ex);
            }
        }
        #endregion
    }
}
