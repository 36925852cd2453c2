/*
 * Drives the group list in the center panel by wiring the grid, filter label, search box, context
 * menu, select-all checkbox and configurable hotkeys of a CenterGroup control to three helpers: a
 * DataGridHelper for the list, a GroupActionHelper for the action panel and a GroupEditHelper for
 * the edit panel. Display and clear requests are queued on mThreadWork_Clean as LIFOTaskState
 * objects. The queue's callback compares the requested parent key, report date range, sort and
 * filter SQL with the values recorded at the last load, then either rebuilds the row index or only
 * refreshes bound rows, and reloads the edit panel. Filter and sort changes first update
 * FilterManager or mRecordDefaultSort and then request a redisplay, so they all reach that same
 * comparison. Selection counts come back from the grid helper and set the action panel count and
 * the tri-state select-all checkbox; isAutoSelectAll keeps those checkbox updates from starting
 * another select-all or clear.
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
using Editor.Application.Center.Convert;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.BLL;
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

namespace Editor.Application.Center
{
    /// <summary>
    /// The class creates no controls of its own; it uses the parts of the CenterGroup passed in and
    /// creates its helpers in Initialize. Most members dereference mDataGridHelper,
    /// mGroupActionHelper or mGroupEditHelper, so an exception early in Initialize (it is only
    /// logged) leaves later calls failing into their own catch blocks.
    /// </summary>
    public class CenterGroupHelper
    {
        /// <summary>
        ///     列表控制管理
        /// </summary>
        private DataGridHelper mDataGridHelper;

        /// <summary>
        ///     操作面板管理
        /// </summary>
        private GroupActionHelper mGroupActionHelper;

        /// <summary>
        ///     编辑面板管理
        /// </summary>
        private GroupEditHelper mGroupEditHelper;

        /// <summary>
        ///     主控件
        /// </summary>
        private CenterGroup mMainControl;

        /// <summary>
        ///     自定义筛选控件
        /// </summary>
        private PopupFilter mPopupFilter = new PopupFilter();


        /// <summary>
        ///     临时排序
        /// </summary>
        private List<SqlSort> mRecordDefaultSort = DataGridConfig.Group.DefaultSort;

        /// <summary>
        ///     父ID
        /// </summary>
        private DBKey mRecordFatherKey;

        /// <summary>
        /// Holds the report switch and date range used by the last load. It is static, so all
        /// CenterGroupHelper instances share one object. ThreadWork_Clean_Call compares it with
        /// FilterManager.ReportFilter to decide whether to reload, then copies the three values in.
        /// GridLoadData and GridSelectIndexCommand hand it to BGroup, so queries use the range
        /// recorded at the last display task rather than the live one.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        ///     已执行的排序
        /// </summary>
        private List<SqlSort> mRecordSort = DataGridConfig.Group.DefaultSort;

        /// <summary>
        ///     已执行的Where
        /// </summary>
        private List<SqlWhere> mRecordWhere;

        /// <summary>
        ///     刷新标记
        /// </summary>
        private bool mIsNeedReload;

        /// <summary>
        ///     清空队列
        /// </summary>
        private LIFOTaskTimer mThreadWork_Clean;

        /// <summary>
        ///     复制到计划
        /// </summary>
        private RoutedCommand mCommand_CopyToCampaign = new RoutedCommand();

        /// <summary>
        ///     复制
        /// </summary>
        private RoutedCommand mCommand_Copy = new RoutedCommand();

        /// <summary>
        ///     剪切
        /// </summary>
        private RoutedCommand mCommand_Cut = new RoutedCommand();

        /// <summary>
        ///     删除
        /// </summary>
        private RoutedCommand mCommand_Delete = new RoutedCommand();

        /// <summary>
        ///     粘贴
        /// </summary>
        private RoutedCommand mCommand_Paste = new RoutedCommand();

        /// <summary>
        ///     还原
        /// </summary>
        private RoutedCommand mCommand_Restore = new RoutedCommand();

        /// <summary>
        ///     全选
        /// </summary>
        private RoutedCommand mCommand_SelectAll = new RoutedCommand();

        /// <summary>
        /// Wrapper over mIsNeedReload. SetNeedReload and ClearChild set it to true, and
        /// ThreadWork_Clean_Call resets it to false while forcing a full index reload, so each true
        /// value causes exactly one reload on the next display task.
        /// </summary>
        private bool IsNeedReload
        {
            get
            {
                return mIsNeedReload;
            }
            set
            {
                mIsNeedReload = value;
            }
        }

        /// <summary>
        /// True only while SelectAllCheckAsync assigns SelectAllCheck.IsChecked from code.
        /// SelectAllCenter and UnSelectAllCenter return at once while it is set, so mirroring the
        /// selection in the checkbox doesn't feed back into a new select-all or clear through the
        /// Checked and Unchecked handlers.
        /// </summary>
        private bool isAutoSelectAll;

        /// <summary>
        ///     构造
        /// </summary>
        public CenterGroupHelper(CenterGroup aControl)
        {
            // The control must be stored before Initialize runs, because Initialize reads its
            // grid, panels, menus and bindings.
            mMainControl = aControl;
            Initialize();
        }

        /// <summary>
        ///     初始化
        /// </summary>
        private void Initialize()
        {
            try
            {
                // Freezes the first four columns and caps each at 600 pixels. The loop indexes
                // Columns[0] to Columns[3], so the grid must declare at least four columns;
                // otherwise the indexer throws and the rest of Initialize is skipped, with the
                // exception only logged.
                mMainControl.CenterGroupGrid.FrozenColumnCount = 4;
                {
                    for (var i = 0; i < mMainControl.CenterGroupGrid.FrozenColumnCount; i++)
                    {
                        mMainControl.CenterGroupGrid.Columns[i].MaxWidth = 600;
                    }
                }

                // Display and clear requests are queued on this timer as LIFOTaskState objects,
                // and it hands each one to ThreadWork_Clean_Call, where reload versus update is
                // decided.
                mThreadWork_Clean = new LIFOTaskTimer(ThreadWork_Clean_Call);

                // The action and edit panels are created before the grid helper; their callbacks
                // into this class are registered at the end of Initialize.
                mGroupActionHelper = new GroupActionHelper(mMainControl.ActionPanel_Group);
                mGroupEditHelper = new GroupEditHelper(mMainControl.Edit_Group);

                // The grid helper gets the control, grid, scrollbar and busy indicator, and works
                // through the delegates assigned below.
                mDataGridHelper = new DataGridHelper(mMainControl,
                    mMainControl.CenterGroupGrid,
                    mMainControl.MyScrollBar,
                    mMainControl.BusySign);

                // The select-all checkbox drives selection directly. Its programmatic changes are
                // filtered out by isAutoSelectAll in the handlers.
                mMainControl.SelectAllCheck.Checked += SelectAll_Checked;
                mMainControl.SelectAllCheck.Unchecked += SelectAll_Unchecked;

                //列表数据操作
                mDataGridHelper.GridCopyItem = GridCopyItem;
                // The grid helper calls back through these delegates for group-specific work:
                // loading rows (BGroup with the recorded report filter), building the index query,
                // sort requests, per-row selection flags, count notifications, clearing and
                // double-click navigation.
                mDataGridHelper.GridDoubleClick = GridDoubleClick;

                mDataGridHelper.GridEditorLoad = GridEditorLoad;
                mDataGridHelper.GridLoadData = GridLoadData;
                mDataGridHelper.GridSelectCountChanged = GridSelectCountChanged;
                mDataGridHelper.GridSelectIndexCommand = GridSelectIndexCommand;
                mDataGridHelper.GridSetSelectValue = GridSetSelectValue;
                mDataGridHelper.GridSortBindingDataIndex = GridSortBindingDataIndex;
                mDataGridHelper.GridUpdateEditData = GridUpdateEditData;
                mDataGridHelper.GridUpdateRecordCount = GridUpdateRecordCount;
                mDataGridHelper.GridClearMateInfo = GridClearMateInfo;

                // Receives the current mRecordSort list. The sort used for each load is passed
                // again explicitly to ToLoadBindingDataIndex in ThreadWork_Clean_Call.
                mDataGridHelper.DefaultSorts = mRecordSort;
                mDataGridHelper.ShowColumns = DataGridConfig.Group.GridShowColumns.ToArray();
                mDataGridHelper.IndexColumn = DataGridConfig.Group.IndexColumn;
                // Delegates, columns and the index column are all assigned before InitControl is
                // called.
                mDataGridHelper.InitControl();

                //筛选操作
                mMainControl.Filter_LabelControl.FilterClearEvent += Filter_ClearEvent;
                // Each close event from the filter label changes FilterManager and then redisplays
                // the current parent key. The header-close event takes the column key from its
                // sender's string form.
                mMainControl.Filter_LabelControl.FilterHeaderCloseEvent += Filter_CloseHeaderSearch;

                mMainControl.Filter_LabelControl.FilterTextCloseEvent += this.Filter_CloseTextSearch;
                mMainControl.Filter_LabelControl.FilterTemplateCloseEvent += this.Filter_CloseTemplateSearch;

                //点击筛选按钮
                mMainControl.CenterGroupGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(CenterGridHeaderFind_Click));

                // A search from the text box stores or removes the Group text filter in
                // FilterManager and redisplays the current parent key.
                mMainControl.TextBox_Search.Search += TextBox_Search_Search;
                // Each menu item goes through a small wrapper that ends in GroupActionHelper or in
                // SelectAllCenter.
                mMainControl.Menu_Copy.Click += CenterGridMenu_Copy_Click;
                mMainControl.Menu_Cut.Click += CenterGridMenu_Cut_Click;
                mMainControl.Menu_Paste.Click += CenterGridMenu_Paste_Click;
                mMainControl.Menu_Delete.Click += CenterGridMenu_Delete_Click;
                mMainControl.Menu_DeleteReAdd.Click += CenterGridMenu_DeleteRebuild_Click;
                mMainControl.Menu_Restore.Click += CenterGridMenu_Restore_Click;
                mMainControl.Menu_Upload.Click += CenterGridMenu_Upload_Click;
                mMainControl.Menu_Export.Click += CenterGridMenu_Export_Report_Click;
                mMainControl.Menu_SelectAll.Click += CenterGridMenu_SelectAll_Click;
                // Opens the column customisation dialog; see ColumnOption_Init.
                mMainControl.h_Column_Config.Click += ColumnOption_Init;

                //快捷键绑定
                var aHotKey = HotkeyManager.GetHotkey(CommonStr.Hotkey_Center_SelectAll);
                // Each hotkey is bound only when HotkeyManager returns an entry for its name. With
                // no entry, that CommandBinding and KeyBinding keep whatever the control declares,
                // and the action stays reachable only through other means such as the menu.
                if (aHotKey != null)
                {
                    // The same RoutedCommand instance goes onto the CommandBinding and the
                    // KeyBinding, so WPF routes the configured key gesture to the Executed handler
                    // wired here.
                    mMainControl.CommandBinding_SelectAll.Command = mCommand_SelectAll;
                    mMainControl.CommandBinding_SelectAll.Executed += CenterGridHotkeys_SelectAll_Executed;
                    mMainControl.KeyBinding_SelectAll.Key = aHotKey.Key;
                    mMainControl.KeyBinding_SelectAll.Modifiers = aHotKey.Modifier;
                    mMainControl.KeyBinding_SelectAll.Command = mMainControl.CommandBinding_SelectAll.Command;
                }

                // Copy-to-campaign has a hotkey but no context-menu item in this class; it calls
                // GroupActionHelper.Button_BatchPaste.
                aHotKey = HotkeyManager.GetHotkey(CommonStr.Hotkey_Center_CopyToCampaign);
                if (aHotKey != null)
                {
                    mMainControl.CommandBinding_CopyToCampaign.Command = mCommand_CopyToCampaign;
                    mMainControl.CommandBinding_CopyToCampaign.Executed += CenterGridHotkeys_CopyToCampaign_Executed;
                    mMainControl.KeyBinding_CopyToCampaign.Key = aHotKey.Key;
                    mMainControl.KeyBinding_CopyToCampaign.Modifiers = aHotKey.Modifier;
                    mMainControl.KeyBinding_CopyToCampaign.Command = mMainControl.CommandBinding_CopyToCampaign.Command;
                }

                aHotKey = HotkeyManager.GetHotkey(CommonStr.Hotkey_Center_Delete);
                if (aHotKey != null)
                {
                    mMainControl.CommandBinding_Delete.Command = mCommand_Delete;
                    mMainControl.CommandBinding_Delete.Executed += CenterGridHotkeys_Delete_Executed;
                    mMainControl.KeyBinding_Delete.Key = aHotKey.Key;
                    mMainControl.KeyBinding_Delete.Modifiers = aHotKey.Modifier;
                    mMainControl.KeyBinding_Delete.Command = mMainControl.CommandBinding_Delete.Command;
                }

                aHotKey = HotkeyManager.GetHotkey(CommonStr.Hotkey_Center_Restore);
                if (aHotKey != null)
                {
                    mMainControl.CommandBinding_Restore.Command = mCommand_Restore;
                    mMainControl.CommandBinding_Restore.Executed += CenterGridHotkeys_Restore_Executed;
                    mMainControl.KeyBinding_Restore.Key = aHotKey.Key;
                    mMainControl.KeyBinding_Restore.Modifiers = aHotKey.Modifier;
                    mMainControl.KeyBinding_Restore.Command = mMainControl.CommandBinding_Restore.Command;
                }

                aHotKey = HotkeyManager.GetHotkey(CommonStr.Hotkey_Center_Copy);
                if (aHotKey != null)
                {
                    mMainControl.CommandBinding_Copy.Command = mCommand_Copy;
                    mMainControl.CommandBinding_Copy.Executed += CenterGridHotkeys_Copy_Executed;
                    mMainControl.KeyBinding_Copy.Key = aHotKey.Key;
                    mMainControl.KeyBinding_Copy.Modifiers = aHotKey.Modifier;
                    mMainControl.KeyBinding_Copy.Command = mMainControl.CommandBinding_Copy.Command;
                }

                aHotKey = HotkeyManager.GetHotkey(CommonStr.Hotkey_Center_Paste);
                if (aHotKey != null)
                {
                    mMainControl.CommandBinding_Paste.Command = mCommand_Paste;
                    mMainControl.CommandBinding_Paste.Executed += CenterGridHotkeys_Paste_Executed;
                    mMainControl.KeyBinding_Paste.Key = aHotKey.Key;
                    mMainControl.KeyBinding_Paste.Modifiers = aHotKey.Modifier;
                    mMainControl.KeyBinding_Paste.Command = mMainControl.CommandBinding_Paste.Command;
                }

                aHotKey = HotkeyManager.GetHotkey(CommonStr.Hotkey_Center_Cut);
                if (aHotKey != null)
                {
                    mMainControl.CommandBinding_Cut.Command = mCommand_Cut;
                    mMainControl.CommandBinding_Cut.Executed += CenterGridHotkeys_Cut_Executed;
                    mMainControl.KeyBinding_Cut.Key = aHotKey.Key;
                    mMainControl.KeyBinding_Cut.Modifiers = aHotKey.Modifier;
                    mMainControl.KeyBinding_Cut.Command = mMainControl.CommandBinding_Cut.Command;
                }

                //注册回调
                mGroupEditHelper.GetSelectedUuid = GetSelectedUuidCall;
                // The panels read the selected ids, all indexed ids and the parent key through
                // these delegates, so each call returns the grid's state at that moment.
                mGroupActionHelper.GetSelectedUuid = GetSelectedUuidCall;
                mGroupActionHelper.GetAllUuid = GetAllUuidCall;
                mGroupActionHelper.GetKey = DboKeyCall;
            }
            catch (Exception ex)
            {
                // A failure at any step above is logged, and the steps after it are left undone.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     获取ID回调
        /// </summary>
        private List<long> GetSelectedUuidCall()
        {
            // Returns the selected group ids as tracked by the grid helper; the edit and action
            // panels use it through GetSelectedUuid.
            return mDataGridHelper.ToGetSelected();
        }

         /// <summary>
        ///     获取ID回调
        /// </summary>
        private List<long> GetAllUuidCall()
        {
            // Returns every id in the grid helper's index, not only the selected ones.
            return mDataGridHelper.ToGetIndexAll();
        }

        /// <summary>
        ///     获取父ID
        /// </summary>
        private DBKey DboKeyCall()
        {
            // Returns the same DBKey object that ThreadWork_Clean_Call updates in place. It is
            // null before the first display task and after ClearChild.
            return mRecordFatherKey;
        }

        /// <summary>
        ///     复制
        /// </summary>
        private void CenterGridMenu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu path and the hotkey path both end in GroupActionHelper.Button_Copy. The
                // menu path goes through Copy(), which has its own catch, so this outer catch
                // rarely fires.
                Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     剪切
        /// </summary>
        private void CenterGridMenu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     删除
        /// </summary>
        private void CenterGridMenu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     删除并重建
        /// </summary>
        private void CenterGridMenu_DeleteRebuild_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Delete-and-rebuild has a menu item but no hotkey binding here.
                DeleteReNew();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     导出报告
        /// </summary>
        private void CenterGridMenu_Export_Report_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ExportReport is internal, so the same export can also be started from outside
                // this class.
                ExportReport();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     粘贴
        /// </summary>
        private void CenterGridMenu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     还原
        /// </summary>
        private void CenterGridMenu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     全选
        /// </summary>
        private void CenterGridMenu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     上传关键词
        /// </summary>
        private void CenterGridMenu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The upload menu item calls GroupActionHelper.Button_Upload through UploadClick.
                UploadClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     清空过滤
        /// </summary>
        private void Filter_ClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removes every Group filter kind in FilterManager and redisplays the current
                // parent key.
                FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     关闭单列过滤条件
        /// </summary>
        private void Filter_CloseHeaderSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                // The label control passes the filter key as its sender, and ToString() turns it
                // back into the column key used by FilterManager.CloseHeaderSearch. This matches
                // the aColumnName used as the key in FilterHeaderSearchSearch_Click.
                FilterCloseHeaderSearch(sender.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     关闭文本过滤条件
        /// </summary>
        private void Filter_CloseTextSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterCloseTextSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     关闭模板过滤条件
        /// </summary>
        private void Filter_CloseTemplateSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterCloseTemplateSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     点击表头筛选
        /// </summary>
        private void CenterGridHeaderFind_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The ToggleButton Checked event of any button inside the grid bubbles to this
                // handler. Only the header filter button named CenterGroupGrid_Find is handled;
                // all others are ignored.
                var aFind = e.OriginalSource as ToggleButton;
                if (aFind != null && aFind.Name == "CenterGroupGrid_Find")
                {
                    // The filter button's Tag carries its DataGridColumnHeader. A missing header
                    // or column ends the handler without opening a popup.
                    var aColumnHeader = aFind.Tag as DataGridColumnHeader;
                    if (aColumnHeader == null)
                    {
                        return;
                    }
                    var aGridColumn = aColumnHeader.Column;
                    if (aGridColumn == null)
                    {
                        return;
                    }
                    var ColumnName = (aGridColumn.SortMemberPath).ToLower();
                    // The column's header text, not its binding path, selects the filter editor
                    // below and becomes the popup title.
                    var ColumnTitle = aGridColumn.Header.ToString();
                    //判断筛选条件数
                    var aSurport = new ConcurrentDictionary<string, MHeaderSearch>();
                    // Group allows at most four header filters. When FilterManager already holds
                    // four or more, a tip popup opens instead of an editor. TryGetValue replaces
                    // the empty dictionary created above, and the null check covers a stored null
                    // entry.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Group, out aSurport) && aSurport != null)
                    {
                        if (aSurport.Count >= 4)
                        {
                            mPopupFilter.Popup("", ColumnTitle, aFind, FilterEnum.TipFilter, 2, false);
                            return;
                        }
                    }
                    // Sure_Delegate is set before each popup, so a confirmed filter always arrives
                    // in FilterHeaderSearchSearch_Click.
                    mPopupFilter.Sure_Delegate = FilterHeaderSearchSearch_Click;
                    // The editor is chosen by header text, so a column whose header isn't listed
                    // opens no popup. Text filters first get the sign list, and enum-type filters
                    // get their item list. The numeric argument to Popup is 2 or 0 depending on
                    // the column and is passed through unchanged.
                    switch (ColumnTitle)
                    {
                        case "ID":
                            mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopupFilter.Popup(CommonStr.ColumnTitle_ID, ColumnTitle, aFind, FilterEnum.TextFilter, 2, false);
                            break;

                        case "暂停状态":
                            mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                            mPopupFilter.Popup(CommonStr.ColumnTitle_Pause, ColumnTitle, aFind, FilterEnum.EnumFilter, 2, false);
                            break;
                        case "流通状态":
                            mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.GroupOnlineStatus);
                            mPopupFilter.Popup(CommonStr.ColumnTitle_OnlineStatus, ColumnTitle, aFind, FilterEnum.EnumFilter, 2, false);
                            break;

                        case "投放平台":
                            mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.AdPlatformOSSource);
                            mPopupFilter.Popup(CommonStr.ColumnTitle__AdPlatform, ColumnTitle, aFind, FilterEnum.EnumFilter, 2, false);
                            break;
                        case "关联推广计划":
                            // The linked-campaign column opens a numeric filter.
                            mPopupFilter.Popup(CommonStr.ColumnTitle_Campaign_CoId, ColumnTitle, aFind, FilterEnum.DigitFilter, 2, false);
                            break;

                        case "用户ID":
                            mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopupFilter.Popup(CommonStr.ColumnTitle_Group_UserID, ColumnTitle, aFind, FilterEnum.TextFilter, 2, false);
                            break;

                        case "删除状态":
                            // The deletion-status column opens a date filter.
                            mPopupFilter.Popup(CommonStr.ColumnTitle_DeleteStatus, ColumnTitle, aFind, FilterEnum.DateFilter, 2, false);
                            break;

                        case "计划ID":
                            mPopupFilter.Popup(CommonStr.ColumnTitle_CoId, ColumnTitle, aFind, FilterEnum.DigitFilter, 2, false);
                            break;

                        case "操作ID":
                            // The operation-ID column passes a literal title instead of a
                            // CommonStr entry.
                            mPopupFilter.Popup("操作ID", ColumnTitle, aFind, FilterEnum.DigitFilter, 0, false);
                            break;


                        case "推广组ID":
                            mPopupFilter.Popup(CommonStr.ColumnTitle_GrId, ColumnTitle, aFind, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "搜索环比":
                            mPopupFilter.Popup(CommonStr.ColumnTitle_FlowRate, ColumnTitle, aFind, FilterEnum.DigitFilter, 0, false);
                            break;

                        case "搜索同比":
                            mPopupFilter.Popup(CommonStr.ColumnTitle_YoYearRate, ColumnTitle, aFind, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "标签":
                            // The tag column is the only one that opens an EditStateFilter and
                            // passes true as the last Popup argument.
                            mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                            mPopupFilter.Popup(CommonStr.Title_EditState.ToString(), ColumnTitle, aFind, FilterEnum.EditStateFilter, 0, true);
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
        ///     全选选中
        /// </summary>
        private void SelectAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // User checking goes through SelectAllCenter, which ignores the call while
                // isAutoSelectAll is raised.
                SelectAllCenter();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     全选非选
        /// </summary>
        private void SelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // User unchecking goes through UnSelectAllCenter, which does the same
                // isAutoSelectAll check.
                UnSelectAllCenter();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        #region 主操作
        /// <summary>
        ///     设置刷新标记
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Only sets the flag. Nothing reloads until the next display task reaches
                // ThreadWork_Clean_Call, which then rebuilds the index even if the key, filter and
                // sort are unchanged.
                IsNeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     显示清空
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (mMainControl != null)
                {
                    // Queues a task built from null instead of a key. ToDisplayCenter(null) queues
                    // the same request.
                    var aTask = new LIFOTaskState(null);
                    mThreadWork_Clean.AddTask(aTask);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     列表显示
        /// </summary>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (mMainControl != null)
                {
                    // A null key turns the display request into the same null task that
                    // ToClearDisplayCenter queues.
                    if (akey == null)
                    {
                        var aTask = new LIFOTaskState(null);
                        mThreadWork_Clean.AddTask(aTask);
                        return;
                    }

                    // The key is only queued here. The reload-or-update decision happens when the
                    // timer hands the task to ThreadWork_Clean_Call.
                    var aNewTask = new LIFOTaskState(akey);
                    mThreadWork_Clean.AddTask(aNewTask);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     清空
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Clears synchronously on the calling thread, then polls every 10 ms until the
                // grid helper reports BindingComplate. The caller therefore returns only after the
                // helper's binding has finished.
                ClearChild();
                //等待清空完成
                while (mDataGridHelper.BindingComplate == false)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     清空
        /// </summary>
        private void ClearChild()
        {
            try
            {
                // mRecordFatherKey is written under lock(this), here and in ThreadWork_Clean_Call.
                lock (this)
                {
                    mRecordFatherKey = null;
                }
                // Setting the flag makes the next display task reload the index instead of only
                // updating rows, even when the same key is shown again.
                IsNeedReload = true;
                mDataGridHelper.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     清空消息回调
        /// </summary>
        private void ThreadWork_Clean_Call(LIFOTaskState aState)
        {
            try
            {
                // A task carrying a parameter array is a display request; any other task is a
                // clear. In both branches, a task marked TaskCancel is dropped without touching
                // the grid.
                if (aState != null && aState.TaskParam != null)
                {
                    if (aState.TaskCancel == true)
                    {
                        return;
                    }
                    // TaskParam[0] is the DBKey queued by ToDisplayCenter. Any other type becomes
                    // null through the as cast.
                    var aKey = aState.TaskParam[0] as DBKey;
                    var aBoolNeedReload = false;
                    // The reload decision is a chain of checks: the pending flag, key, report
                    // filter, sort and WHERE list. Each check runs only while no earlier one has
                    // fired, but every recorded value is overwritten regardless. Example: same key
                    // and filters but a new end date in FilterManager.ReportFilter makes
                    // CompareReportFilter return false, which leads to ToLoadBindingDataIndex.
                    if (mIsNeedReload)
                    {
                        // The flag is consumed here, so one SetNeedReload causes one reload.
                        IsNeedReload = false;
                        aBoolNeedReload = true;
                    }
                    if (!aBoolNeedReload && !DataGridCompare.CompareDBKey(aKey, mRecordFatherKey))
                    {
                        aBoolNeedReload = true;
                    }
                    lock (this)
                    {
                        // The key object is created once and then updated field by field, so the
                        // reference returned by DboKeyCall stays current. A null aKey leaves the
                        // previous type and key, or an empty DBKey on first use.
                        if (mRecordFatherKey == null)
                        {
                            mRecordFatherKey = new DBKey();
                        }
                        if (aKey != null)
                        {
                            mRecordFatherKey.DBType = aKey.GetDBType();
                            mRecordFatherKey.Key = aKey.Key;
                        }
                    }

                    if (!aBoolNeedReload && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        aBoolNeedReload = true;
                    }
                    // The three report values are copied into the static record, becoming the
                    // baseline for the next comparison and the filter used by GridLoadData.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    // mRecordDefaultSort is the sort chosen from a column header in
                    // GridSortBindingDataIndex, and it becomes the applied sort here. After this
                    // line both fields refer to the same list object.
                    if (!aBoolNeedReload && !DataGridCompare.CompareSqlSort(mRecordSort, mRecordDefaultSort))
                    {
                        aBoolNeedReload = true;
                    }
                    mRecordSort = mRecordDefaultSort;
                    // The WHERE list is rebuilt from FilterManager on every task, so header, text
                    // and template filters set anywhere take effect on the next display.
                    var aWhere = FilterManager.GetFilterSql(EDataType.Group);
                    if (!aBoolNeedReload && !DataGridCompare.CompareSqlWhere(mRecordWhere, aWhere))
                    {
                        aBoolNeedReload = true;
                    }
                    mRecordWhere = aWhere;
                    // A reload rebuilds the row index from the key, WHERE list and sort. Otherwise
                    // ToBindingDataUpdate only refreshes rows already bound for the key. The edit
                    // panel is reloaded in both cases.
                    if (aBoolNeedReload)
                    {
                        mDataGridHelper.ToLoadBindingDataIndex(mRecordFatherKey, mRecordWhere, mRecordSort);
                    }
                    else
                    {
                        mDataGridHelper.ToBindingDataUpdate(mRecordFatherKey);
                    }
                    //更新编辑
                    mGroupEditHelper.ToLoadData(mRecordFatherKey);
                }
                else
                {
                    if (aState.TaskCancel == true)
                    {
                        return;
                    }
                    // This is the clear path for tasks without a parameter.
                    ClearChild();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     添加删除产生的内存操作事件
        /// </summary>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes additions and deletions made in memory straight to the grid helper, without a
            // new query. Exceptions are not caught here.
            mDataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        /// <summary>
        ///     显示统计列
        /// </summary>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The visibility work runs through InvokeHelper.InvokeOnCheck on mMainControl at
                // Normal priority.
                InvokeHelper.InvokeOnCheck(mMainControl, () =>
                {
                    Visibility aVisibility = Visibility.Collapsed;
                    if (aShow == true)
                    {
                        aVisibility = Visibility.Visible;
                    }
                    else
                    {
                        // Hiding the report columns also removes report-column sorts and header
                        // filters, so later queries no longer refer to those columns.
                        aVisibility = Visibility.Collapsed;
                        ClearReportSortAndHeader();
                    }
                    // Each of the five report columns is assigned only when its visibility
                    // actually changes.
                    if (mMainControl.RCost.Visibility != aVisibility) { mMainControl.RCost.Visibility = aVisibility; }
                    if (mMainControl.RClick.Visibility != aVisibility) { mMainControl.RClick.Visibility = aVisibility; }
                    if (mMainControl.RImpression.Visibility != aVisibility) { mMainControl.RImpression.Visibility = aVisibility; }
                    if (mMainControl.RCtr.Visibility != aVisibility) { mMainControl.RCtr.Visibility = aVisibility; }
                    if (mMainControl.RCpc.Visibility != aVisibility) { mMainControl.RCpc.Visibility = aVisibility; }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 清空报告参数
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                //修复因去掉统计，而导致的sql错误
                if (mRecordSort != null)
                {
                    //清空统计排序
                    mRecordSort.RemoveAll(s => DataGridConfig.Group.ReportColumns.Contains(s.ColumnName));
                }
                // mRecordSort and mRecordDefaultSort usually refer to one list (see
                // ThreadWork_Clean_Call), so RemoveAll can empty both. Example: sorted only by a
                // report cost column, RemoveAll leaves Count 0, mRecordSort falls back to
                // DataGridConfig.Group.DefaultSort, and the empty mRecordDefaultSort is pointed at
                // it too.
                if (mRecordSort == null || mRecordSort.Count == 0)
                {
                    mRecordSort = DataGridConfig.Group.DefaultSort;
                    if (mRecordDefaultSort == null || mRecordDefaultSort.Count == 0) mRecordDefaultSort = mRecordSort;
                }
                //清空统计筛选
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Group) && FilterManager.MainFilter.HeaderSearch[EDataType.Group] != null)
                {
                    // Every report column that has a Group header filter is closed through
                    // FilterManager. No redisplay is requested here.
                    foreach (var aColumnName in DataGridConfig.Group.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.Group].ContainsKey(aColumnName))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.Group, aColumnName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion


        #region 右键菜单响应

        /// <summary>
        ///     快捷键执行复制到计划
        /// </summary>
        private void CenterGridHotkeys_CopyToCampaign_Executed(object aObject, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The hotkey handlers call GroupActionHelper directly, while the menu handlers
                // reach the same methods through the wrappers at the end of the class.
                mGroupActionHelper.Button_BatchPaste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     快捷键执行复制
        /// </summary>
        private void CenterGridHotkeys_Copy_Executed(object aObject, ExecutedRoutedEventArgs e)
        {
            try
            {
                mGroupActionHelper.Button_Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     快捷键执行剪切
        /// </summary>
        private void CenterGridHotkeys_Cut_Executed(object aObject, ExecutedRoutedEventArgs e)
        {
            try
            {
                mGroupActionHelper.Button_Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     快捷键执行删除
        /// </summary>
        private void CenterGridHotkeys_Delete_Executed(object aObject, ExecutedRoutedEventArgs e)
        {
            try
            {
                mGroupActionHelper.Button_Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     快捷键执行粘贴
        /// </summary>
        private void CenterGridHotkeys_Paste_Executed(object aObject, ExecutedRoutedEventArgs e)
        {
            try
            {
                mGroupActionHelper.Button_Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     快捷键执行还原
        /// </summary>
        private void CenterGridHotkeys_Restore_Executed(object aObject, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Restore is the one action called without a Button_ prefix, both here and from
                // the menu.
                mGroupActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     快捷键执行全选
        /// </summary>
        private void CenterGridHotkeys_SelectAll_Executed(object aObject, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The select-all hotkey reaches the same path as the checkbox and the menu item.
                SelectAllCenter();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 列表选择

        private void SelectAllCheckAsync(bool? value)
        {
            if (mMainControl != null)
            {
                // Sets the checkbox through InvokeHelper.Invoke on mMainControl at Normal
                // priority, with isAutoSelectAll raised only around the assignment. A null value
                // shows the checkbox's indeterminate state.
                InvokeHelper.Invoke(mMainControl, () =>
                {
                    this.isAutoSelectAll = true;
                    mMainControl.SelectAllCheck.IsChecked = value;
                    this.isAutoSelectAll = false;
                }, DispatcherPriority.Normal);
            }
        }

        /// <summary>
        ///     全选
        /// </summary>
        private void SelectAllCenter()
        {
            try
            {
                if (this.isAutoSelectAll)
                {
                    return;
                }


                // BindingComplate is read before selecting. If the grid was still binding, the
                // checkbox ends up indeterminate instead of checked, because the index may not yet
                // hold every row.
                var aIsComplate = mDataGridHelper.BindingComplate;
                // Selection is rebuilt from scratch: cleared first, then every id in the helper's
                // index is marked. An empty or null index leaves nothing selected.
                mDataGridHelper.ToClearSelect();
                var aAll = mDataGridHelper.ToGetIndexAll();
                if (aAll != null && aAll.Count > 0)
                {
                    foreach (var aUuid in aAll)
                    {
                        mDataGridHelper.ToSetSelect(aUuid);
                    }
                }
                // Refreshes the bound rows so they show the new selection flags, and reloads the
                // edit panel for the same parent key.
                mDataGridHelper.ToBindingDataUpdate(mRecordFatherKey);
                mGroupEditHelper.ToLoadData(mRecordFatherKey);

                if (aIsComplate)
                {
                    SelectAllCheckAsync(true);
                }
                else
                {
                    SelectAllCheckAsync(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     全取消
        /// </summary>
        private void UnSelectAllCenter()
        {
            try
            {
                if (this.isAutoSelectAll)
                {
                    return;
                }


                // Does nothing when no row is selected, so unchecking with an empty selection
                // doesn't refresh rows or re-set the checkbox.
                if (mDataGridHelper.ToGetSelectCount() != 0)
                {
                    mDataGridHelper.ToClearSelect();
                    mDataGridHelper.ToBindingDataUpdate(mRecordFatherKey);
                    mGroupEditHelper.ToLoadData(mRecordFatherKey);
                    SelectAllCheckAsync(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        ///     清空过滤
        /// </summary>
        private void FilterClear()
        {
            // Each filter-close method changes FilterManager first and then asks MainManager to
            // redisplay the current parent key. The change comes back through the display task,
            // where the WHERE comparison triggers the reload.
            FilterManager.CloseAll(EDataType.Group);
            MainManager.ToDisplayCenter(mRecordFatherKey);
        }

        /// <summary>
        ///     关闭单列过滤
        /// </summary>
        private void FilterCloseHeaderSearch(string aColumnTitle)
        {
            FilterManager.CloseHeaderSearch(EDataType.Group, aColumnTitle);
            MainManager.ToDisplayCenter(mRecordFatherKey);
        }

        /// <summary>
        ///     关闭文本过滤
        /// </summary>
        private void FilterCloseTextSearch()
        {
            FilterManager.CloseTextSearch(EDataType.Group);
            MainManager.ToDisplayCenter(mRecordFatherKey);
        }

        /// <summary>
        ///     关闭模板过滤
        /// </summary>
        private void FilterCloseTemplateSearch()
        {
            FilterManager.CloseTemplateSearch(EDataType.Group);
            MainManager.ToDisplayCenter(mRecordFatherKey);
        }

        /// <summary>
        ///     设置筛选条件
        /// </summary>
        private void FilterHeaderSearchSearch_Click(string aColumnName, Pro.ExControls.UserControls.Filter.FilterSign aSign, List<FilterItem> values, FilterEnum aEnumType, string aTitle)
        {
            //转换Item
            var aTypeValue = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            //转换下标
            var aGener = HeaderSearchFilterConvert.HeaderSignToSearchSign(aSign);

            // Builds one MHeaderSearchItem for the column. Union and report columns get an empty
            // table name; all others are qualified with the group table name.
            var aHeader = new MHeaderSearchItem();
            //统计项，采用关联表筛选
            if (DataGridConfig.Group.UnionColumns.Contains(aColumnName)
                 || DataGridConfig.Group.ReportColumns.Contains(aColumnName))
            {
                aHeader.TableName = "";
            }
            else
            {
                aHeader.TableName = JW_Group.TableName;
            }

            aHeader.SearchName = aColumnName;
            aHeader.SearchType = EDataType.Group;
            aHeader.SearchSign = aGener;
            aHeader.ValueList = new List<object>();
            aHeader.TextList = new List<string>();
            // Null items and items with a null Value are skipped in both lists, so ValueList and
            // TextList stay aligned index by index.
            foreach (CommonControlItem aValue in aTypeValue)
            {
                if (aValue != null && aValue.Value != null)
                {
                    aHeader.ValueList.Add(aValue.Value);
                    aHeader.TextList.Add(aValue.Text.ToString());
                }
            }

            //生成标签
            var aSearchString = "";
            // The label shown in the filter bar depends on the sign. The empty and not-empty
            // labels use the first text, the range label uses the first two, and other signs join
            // all texts with CommonStr.String_Or. Example: Between with texts 10 and 20 formats
            // Filter_HeaderSearch_InRange with the title, 10 and 20. If too few values are
            // present, the label stays empty.
            switch (aGener)
            {
                case ESqlSearchSign.IsNull:
                    if (aHeader.ValueList.Count >= 1)
                    {
                        aSearchString = string.Format(CommonStr.Filter_HeaderSearch_Empty, aTitle, aHeader.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.IsNotNull:
                    if (aHeader.ValueList.Count >= 1)
                    {
                        aSearchString = string.Format(CommonStr.Filter_HeaderSearch_NotEmpty, aTitle, aHeader.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    if (aHeader.ValueList.Count > 1)
                    {
                        aSearchString = string.Format(CommonStr.Filter_HeaderSearch_InRange, aTitle, aHeader.TextList[0], aHeader.TextList[1]);
                    }
                    break;
                default:
                    if (aHeader.ValueList.Count > 0)
                    {
                        var aOtherString = string.Join(CommonStr.String_Or, aHeader.TextList.ToArray());
                        aSearchString = string.Format(CommonStr.Filter_HeaderSearch, aTitle, aGener.GetAttachBinderData(), aOtherString);
                    }
                    break;
            }
            var aHeaderSearch = new MHeaderSearch();
            aHeaderSearch = new MHeaderSearch();
            aHeaderSearch.Name = aSearchString;
            aHeaderSearch.SearchItems = new List<MHeaderSearchItem>() { aHeader };
            // The column name serves both as the filter's Uuid and as the key given to
            // FilterManager, which is also the key the header-close event hands back.
            aHeaderSearch.Uuid = aColumnName;
            FilterManager.SetHeaderSearch(EDataType.Group, aHeaderSearch, aColumnName, aSearchString);
            MainManager.ToDisplayCenter(mRecordFatherKey);
        }

        /// <summary>
        ///     执行过滤匹配
        /// </summary>
        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsExact is copied into a local flag and passed to FilterManager with the lines.
                var IsExactString = false;
                if (mMainControl.TextBox_Search.IsExact)
                {
                    IsExactString = true;
                }
                else
                {
                    IsExactString = false;
                }
                //转换
                var values = mMainControl.TextBox_Search.GetLines();
                // A null or empty line list closes the Group text search instead of storing an
                // empty one.
                if (values != null && values.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.Group, values, IsExactString);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.Group);
                }
                // A redisplay is requested only when a parent key is known. Otherwise the text
                // filter is only stored and takes effect on the next display task.
                var aKey = DboKeyCall();
                if (aKey != null)
                {
                    MainManager.ToDisplayCenter(aKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     刷新列表清空内存
        /// </summary>
        private void GridClearMateInfo()
        {
            try
            {
                // Runs when the grid helper drops its data: the edit panel loads nothing, the
                // counts show zero, and the checkbox is unchecked without starting a new
                // selection.
                mGroupEditHelper.ToLoadData(null);
                mGroupActionHelper.ShowSelectCount(0, 0);
                //无需请求，清空全选
                SelectAllCheckAsync(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 列表事件回调

        /// <summary>
        ///     获取复制或剪切的内容采用了的更改
        /// </summary>
        private void GridCopyItem(object aCopyRow, object aCopyToRow)
        {
            try
            {
                // Both rows are cast to MGroup, and Copy is called on the first with the second as
                // argument. A row of another type becomes null, and the resulting exception is
                // logged.
                var aCopyItem = aCopyRow as MGroup;
                var aCopyToItem = aCopyToRow as MGroup;
                aCopyItem.Copy(aCopyToItem);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     数据双击事件
        /// </summary>
        private void GridDoubleClick(object selectItem)
        {
            try
            {
                var aGroup = selectItem as MGroup;
                if (aGroup != null)
                {
                    // A double-click on a group row asks MainManager to select that group's UUID
                    // in the tree; other row types are ignored.
                    MainManager.ToSelectTreeItem(aGroup.UUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     通知编辑器发生了刷新
        /// </summary>
        private void GridEditorLoad()
        {
            OnEditorNeedReLoad();
        }

        /// <summary>
        ///     加载数据
        /// </summary>
        private List<object> GridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumns)
        {
            // Rows are loaded with the recorded report filter, so report columns use the date
            // range of the last display task.
            return BGroup.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns);
        }

        /// <summary>
        ///     本次选择结束事件
        /// </summary>
        private void GridSelectCountChanged(int selectCount, int totalCount)
        {
            try
            {
                // Maps the counts onto the checkbox. Nothing selected or nothing listed gives
                // unchecked, all selected gives checked, and anything else gives indeterminate.
                // Example: 3 of 10 gives null, 10 of 10 gives true, 0 of 0 gives false.
                mGroupActionHelper.ShowSelectCount(selectCount, totalCount);
                //全选设置
                if (totalCount == 0 || selectCount == 0)
                {
                    SelectAllCheckAsync(false);
                }
                else if (selectCount == totalCount)
                {
                    SelectAllCheckAsync(true);
                }
                else
                {
                    SelectAllCheckAsync(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     创建总数命令
        /// </summary>
        private DbCommand GridSelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
        {
            // The index query also receives the recorded report filter, which report-column
            // filters and sorts depend on.
            return BGroup.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumn);
        }

        /// <summary>
        ///     设置内部选中
        /// </summary>
        private void GridSetSelectValue(object itemObject, bool value)
        {
            // The item is cast directly to MGroup, so another type throws InvalidCastException,
            // which is logged without setting the flag.
            try
            {
                ((MGroup)itemObject).ProSelected = value;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     表头排序
        /// </summary>
        private void GridSortBindingDataIndex(string aColumnName, ListSortDirection? sortDirection)
        {
            try
            {
                // A missing column name or a missing direction (the sort was cleared) restores the
                // configured default sort.
                if (string.IsNullOrEmpty(aColumnName) || !(sortDirection.HasValue))
                {
                    mRecordDefaultSort = DataGridConfig.Group.DefaultSort;
                }
                else
                {
                    mRecordDefaultSort = new List<SqlSort>();
                    var aOrder = ESqlOrder.Asc;
                    // Only Descending produces ESqlOrder.Desc; every other direction sorts
                    // ascending.
                    switch (sortDirection)
                    {
                        case ListSortDirection.Ascending:
                            aOrder = ESqlOrder.Asc;
                            break;

                        case ListSortDirection.Descending:
                            aOrder = ESqlOrder.Desc;
                            break;

                        default:
                            aOrder = ESqlOrder.Asc;
                            break;
                    }

                    // PbaDate is sorted by two group-table columns, MetaDate then VivoDate, both
                    // in the chosen direction.
                    if (aColumnName == "PbaDate")
                    {
                        var aSort = new SqlSort();
                        aSort.ColumnName = "MetaDate";
                        aSort.Order = aOrder;
                        aSort.TableName = JW_Group.TableName;
                        mRecordDefaultSort.Add(aSort);
                        var aSortEx = new SqlSort();
                        aSortEx.ColumnName = "VivoDate";
                        aSortEx.Order = aOrder;
                        aSortEx.TableName = JW_Group.TableName;
                        mRecordDefaultSort.Add(aSortEx);
                    }
                    else
                    {
                        var aSort = new SqlSort();
                        aSort.ColumnName = aColumnName;
                        aSort.Order = aOrder;
                        //统计项，采用关联表排序
                        if (DataGridConfig.Group.UnionColumns.Contains(aColumnName)
                            || DataGridConfig.Group.ReportColumns.Contains(aColumnName))
                        {
                            aSort.TableName = "";
                        }
                        else
                        {
                            aSort.TableName = JW_Group.TableName;
                        }
                        mRecordDefaultSort.Add(aSort);
                    }
                }

                // Only the pending sort changes here. The display task compares it with
                // mRecordSort and reloads the index when they differ.
                ToDisplayCenter(mRecordFatherKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     通知编辑器发生了修改
        /// </summary>
        private void GridUpdateEditData()
        {
            try
            {
                // The edit panel is cleared only when no row is selected; with a selection it is
                // left unchanged.
                if (mDataGridHelper.ToGetSelectCount() == 0)
                {
                    mGroupEditHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     选中数变动
        /// </summary>
        private void GridUpdateRecordCount()
        {
            try
            {
                // The action panel gets the selected count and the total index count read fresh
                // from the grid helper.
                mGroupActionHelper.ShowSelectCount(mDataGridHelper.ToGetSelectCount(), mDataGridHelper.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     编辑器发生了刷新
        /// </summary>
        private void OnEditorNeedReLoad()
        {
            try
            {
                // Reloads the edit panel for the current parent key whenever the grid helper
                // reports that the editor must reload.
                mGroupEditHelper.ToLoadData(mRecordFatherKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 右键菜单相应

        /// <summary>
        ///     复制
        /// </summary>
        private void Copy()
        {
            try
            {
                mGroupActionHelper.Button_Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     剪切
        /// </summary>
        private void Cut()
        {
            try
            {
                mGroupActionHelper.Button_Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     删除
        /// </summary>
        private void Delete()
        {
            try
            {
                mGroupActionHelper.Button_Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     删除重建
        /// </summary>
        private void DeleteReNew()
        {
            try
            {
                mGroupActionHelper.Button_DeleteReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     导出
        /// </summary>
        internal void ExportReport()
        {
            try
            {
                mGroupActionHelper.Button_Export();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     粘贴
        /// </summary>
        private void Paste()
        {
            try
            {
                mGroupActionHelper.Button_Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     还原
        /// </summary>
        private void Restore()
        {
            try
            {
                mGroupActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     全选
        /// </summary>
        private void SelectAll()
        {
            try
            {
                SelectAllCenter();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     上传
        /// </summary>
        private void UploadClick()
        {
            try
            {
                mGroupActionHelper.Button_Upload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion
        #region 其他

        /// <summary>
        ///     列表自定义项
        /// </summary>
        private void ColumnOption_Init(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only columns whose header is a non-blank string are collected, so template or
                // control headers are never offered for customisation.
                var aIndex = 0;
                var itemList = new List<ColumnItem>();
                foreach (var aColumn in mMainControl.CenterGroupGrid.Columns)
                {
                    aIndex++;
                    if (aColumn.Header.GetType() == typeof(string))
                    {
                        var aTitle = aColumn.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(aTitle))
                        {
                            var aItem = new ColumnItem();
                            aItem.IsShow = (aColumn.Visibility == Visibility.Visible);
                            // CanEdit comes from the ExColumn attached Visible property. Only
                            // editable columns reach the dialog, in the order of their current
                            // DisplayIndex.
                            aItem.CanEdit = ExColumn.GetVisible(aColumn);
                            aItem.ColumnName = aColumn.SortMemberPath;
                            aItem.DisplayName = aTitle;
                            aItem.ColumnWidth = aColumn.ActualWidth;
                            aItem.Column = aColumn;
                            aItem.Index = aColumn.DisplayIndex;
                            itemList.Add(aItem);
                        }
                    }
                }

                //重新排序
                var aSortedItems = itemList.OrderBy(s => s.Index).ToList();
                var aItems = new ObservableCollection<ColumnItem>();
                foreach (var aItem in aSortedItems)
                {
                    if (aItem.CanEdit)
                    {
                        aItems.Add(aItem);
                    }
                }

                // The collection is passed by ref, and the dialog edits its items. The changes are
                // written back to the real columns only when ShowDialog returns true.
                var aColumnOption = new SystemColumnOption(ref aItems);
                //弹框位置
                aColumnOption.Owner = System.Windows.Application.Current.MainWindow;
                aColumnOption.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                var a_value = aColumnOption.ShowDialog();
                if (a_value.Value)
                {
                    foreach (var aItem in aItems)
                    {
                        aItem.Column.Visibility = aItem.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // Each edited column is placed at its item Index plus 2. Example: Index 0
                        // gives DisplayIndex 2 and Index 3 gives DisplayIndex 5. Visibility, width
                        // and header text are copied back from the item too.
                        aItem.Column.DisplayIndex = aItem.Index + 2;
                        aItem.Column.Width = aItem.ColumnWidth;
                        aItem.Column.Header = aItem.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or applying the column list is logged under this
                // message, and the columns keep whatever was already applied.
                LogHelper.Log.Print.Error("列表自定义项初始化异常", ex);
            }
        }

        #endregion
    }
}
