/*
 * Drives the senior-booking grid in the center pane and ties it to its action panel, its edit
 * panel, the header-filter popup, the text search box, the context menu and hotkeys. User input
 * becomes filter state in FilterManager, or sort state in mSorts, followed by a display request.
 * ToDisplayCenter queues a LIFOTaskState on mDisplayTimer. DisplayCenterTimerCallBack then
 * compares the key, report filter, sorts and where clauses with the last recorded ones, and either
 * reloads the whole index or only refreshes the bound rows. Selection state flows both ways
 * between the grid helper and SelectAllCheck, and mSuppressSelectEvent keeps programmatic checkbox
 * changes from re-running selection.
 */
namespace Editor.Application.Center
{
    using Editor.Application.AppSystem;
    using Editor.Application.CustomControls.CustomDataGrid;
    using Editor.Application.Manager;
    using Editor.Application.Operate.ActionPanel;
    using Editor.Application.Operate.EditPanel;
    using Editor.BLL.EditorDB;
    using Editor.Domain;
    using Editor.Domain.Common;
    using Editor.Domain.Common.Filter;
    using Editor.Domain.Common.Report;
    using Editor.Domain.Common.TaskQueue;
    using Editor.Domain.CommEnum;
    using Editor.Domain.EditorDB;
    using Editor.Domain.SQL.Enum;
    using Editor.Domain.SQL.Model;
    using Editor.Domain.Config;
    using Pro.Common;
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

    /// <summary>
    /// Owns one CenterSeniorBooking control. Every handler reaches the grid through mGridHelper and
    /// the panels through mActionHelper and mEditHelper, and these exist only once InitControl has
    /// run from the constructor.
    /// </summary>
    public class CenterSeniorBookingHelper
    {
        /// <summary>
        ///  DataGrid Action Helper
        /// </summary>
        private DataGridHelper mGridHelper;

        /// <summary>
        /// Action Helper
        /// </summary>
        private SeniorBookingActionHelper mActionHelper;

        /// <summary>
        /// Edit Helper
        /// </summary>
        private SeniorBookingEditHelper mEditHelper;

        /// <summary>
        ///  Grid Control
        /// </summary>
        private CenterSeniorBooking mControl;

        /// <summary>
        /// Filter 2.0 PopUp
        /// </summary>
        private PopupFilter mPopupFilter = new PopupFilter();

        /// <summary>
        /// Sorts
        /// </summary>
        private List<SqlSort> mSorts = Domain.Config.DataGridConfig.SeniorBooking.DefaultSort;

        /// <summary>
        /// Current DBKey
        /// </summary>
        private DBKey mInfoKey;

        /// <summary>
        /// Report Filter Color
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        /// LastSqlSort
        /// </summary>
        private List<SqlSort> mLastSqlSorts = Domain.Config.DataGridConfig.SeniorBooking.DefaultSort;

        /// <summary>
        /// LastSqlWhere
        /// </summary>
        private List<SqlWhere> mLastSqlWheres;

        /// <summary>
        /// 需要重新加载整个Grid数据
        /// </summary>
        private bool mNeedReload;

        /// <summary>
        /// Display Timer
        /// </summary>
        private LIFOTaskTimer mDisplayTimer;

        /// <summary>
        /// Hotkey search
        /// </summary>
        private RoutedCommand mHotkeySearch = new RoutedCommand();

        /// <summary>
        /// Hotkey Add
        /// </summary>
        private RoutedCommand mHotkeyAdd = new RoutedCommand();

        /// <summary>
        /// Hotkey Edit
        /// </summary>
        private RoutedCommand mHotkeyEdit = new RoutedCommand();

        /// <summary>
        /// Hotkey Del
        /// </summary>
        private RoutedCommand mHotkeyDel = new RoutedCommand();

        /// <summary>
        /// Hotkey Restore
        /// </summary>
        private RoutedCommand mHotkeyRestore = new RoutedCommand();

        /// <summary>
        /// Hotkey Curson Enter
        /// </summary>
        private RoutedCommand mHotkeyCurson = new RoutedCommand();

        /// <summary>
        /// Hotkey Filter clear
        /// </summary>
        private RoutedCommand mHotkeyFilterClear = new RoutedCommand();

        /// <summary>
        ///  flag - true 时不触发 check事件
        /// </summary>
        private bool mSuppressSelectEvent;

        public CenterSeniorBookingHelper(CenterSeniorBooking aControl)
        {
            this.mControl = aControl;

            // Wiring happens in the constructor, so a caller gets a helper whose handlers,
            // delegates and hotkeys are already attached, unless InitControl hit an exception part
            // way and logged it.
            this.InitControl();
        }

        private void InitControl()
        {
            try
            {
                // The first four grid columns stay frozen while scrolling, and the loop caps only
                // those frozen columns at a maximum width of 600, so the grid must already define
                // at least four columns. One try block covers all of InitControl, so an exception
                // at this or any later step leaves every following handler, delegate and hotkey
                // unwired, and it is only logged.
                this.mControl.CenterSeniorBookingGrid.FrozenColumnCount = 4;
                for (int i = 0; i < this.mControl.CenterSeniorBookingGrid.FrozenColumnCount; i ++)
                {
                    this.mControl.CenterSeniorBookingGrid.Columns[i].MaxWidth = 600;
                }

                // All display work happens in this timer's callback; ToDisplayCenter and
                // ToClearDisplayCenter only queue tasks for it. The timer is therefore created
                // before anything that could request a display.
                this.mDisplayTimer = new LIFOTaskTimer(this.DisplayCenterTimerCallBack);

                // Both panel helpers are built before the grid helper and before the uuid and key
                // delegates at the end of this method are handed to them.
                this.mActionHelper = new SeniorBookingActionHelper(this.mControl.ActionPanel_SeniorBooking);
                this.mEditHelper = new SeniorBookingEditHelper(this.mControl.Edit_SeniorBooking);

                // The grid helper receives the control, the grid, the control's own scroll bar and
                // its busy sign, and from then on handles loading, binding and selection for this
                // grid.
                this.mGridHelper = new DataGridHelper(this.mControl, this.mControl.CenterSeniorBookingGrid, this.mControl.MyScrollBar, this.mControl.BusySign);

                // Checking the box selects every loaded row and unchecking it clears the
                // selection. SynCenterSelectAllState raises mSuppressSelectEvent while it changes
                // the box, so these two handlers return at once for programmatic changes.
                this.mControl.SelectAllCheck.Checked += this.SelectAllCheck_Checked;
                this.mControl.SelectAllCheck.Unchecked += this.SelectAllCheck_UnChecked;

                // The grid helper calls back into this class through these delegates. Row loading
                // and index queries go to BSeniorBooking with the static report filter, selection
                // and count changes update the action panel and the checkbox, and header sort
                // clicks rebuild mSorts.
                this.mGridHelper.GridCopyItem = this.CenterEntityGrid_CopyItemFromDataGrid;
                this.mGridHelper.GridDoubleClick = this.CenterEntityGrid_DoubleClick;
                this.mGridHelper.GridEditorLoad = this.CenterEntityGrid_EditorLoad;
                this.mGridHelper.GridLoadData = this.GridHelper_LoadData;
                this.mGridHelper.GridSelectCountChanged = this.CenterEntityGrid_CheckCountChanged;
                this.mGridHelper.GridSelectIndexCommand = this.GridHelper_GetSelectIndexCommand;
                this.mGridHelper.GridSetSelectValue = this.CenterEntityGrid_SetSelectValue;
                this.mGridHelper.GridSortBindingDataIndex = this.CenterEntityGrid_SortData;
                this.mGridHelper.GridUpdateEditData = this.CenterEntityGrid_UpdateEditData;
                this.mGridHelper.GridUpdateRecordCount = this.CenterGrid_UpdateRecordCount;
                this.mGridHelper.GridClearMateInfo = this.CenterEntityGrid_ClearIndex;

                // Default sorts, visible columns and the index column are assigned before the grid
                // helper's InitControl is called, so they are already set when it runs.
                this.mGridHelper.DefaultSorts = this.mLastSqlSorts;
                this.mGridHelper.ShowColumns = DataGridConfig.SeniorBooking.GridShowColumns.ToArray();
                this.mGridHelper.IndexColumn = DataGridConfig.SeniorBooking.IndexColumn;
                this.mGridHelper.InitControl();

                // Each close event removes one kind of filter for this data type from
                // FilterManager and then requests a redisplay with the current key.
                this.mControl.Filter_LabelControl.FilterClearEvent += this.ClearFilter;
                this.mControl.Filter_LabelControl.FilterHeaderCloseEvent += this.ClearHeaderSearch;
                this.mControl.Filter_LabelControl.FilterTextCloseEvent += this.ClearTextSearch;
                this.mControl.Filter_LabelControl.FilterTemplateCloseEvent += this.ClearTemplateSearch;

                // Because the handler is added on the grid itself, it receives Checked events
                // bubbling up from every toggle button inside the grid. ToggleButton_Checked keeps
                // only the header filter checkbox and ignores the rest.
                this.mControl.CenterSeniorBookingGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(this.ToggleButton_Checked));

                // Confirming a search in the text box turns its lines into a text search, or
                // closes the text search when there are no lines.
                this.mControl.TextBox_Search.Search += this.TextSearchSure_Click;

                // Each menu item goes through a small wrapper that catches and logs any exception,
                // so a failing action does not escape the click handler.
                this.mControl.Menu_Copy.Click += this.CopyClickEvent;
                this.mControl.Menu_Cut.Click += this.CutClickEvent;
                this.mControl.Menu_Paste.Click += this.PasteClickEvent;
                this.mControl.Menu_Delete.Click += this.DeleteClickEvent;
                this.mControl.Menu_DeleteReAdd.Click += this.DeleteReAddClickEvent;
                this.mControl.Menu_Restore.Click += this.RestoreClickEvent;
                this.mControl.Menu_Upload.Click += this.UploadClickEvent;
                this.mControl.Menu_SelectAll.Click += this.SelectAllClickEvent;
                this.mControl.Menu_Export.Click += this.CenterEntityGrid_Export;
                this.mControl.h_Column_Config.Click += this.ReportColumnSetting;

                // Each hotkey block below runs only when HotkeyManager returns a model for that
                // hotkey. It puts a RoutedCommand on a command binding, attaches the Executed
                // handler, and points a key binding with the configured key and modifiers at that
                // same command. When no model is returned, that key binding is left untouched and
                // no handler is attached.
                HotkeyModel lHotKeyModel = null;

                lHotKeyModel = HotkeyManager.GetHotkey(Domain.Common.Hotkey.CenterFilterClear);
                if (lHotKeyModel != null)
                {
                    this.mControl.Filter_Clear.Command = this.mHotkeyFilterClear;
                    this.mControl.Filter_Clear.Executed += this.SelectAllOrCancle;
                    this.mControl.Filter_KeyBinding.Key = lHotKeyModel.Key;
                    this.mControl.Filter_KeyBinding.Modifiers = lHotKeyModel.Modifier;
                    this.mControl.Filter_KeyBinding.Command = this.mControl.Filter_Clear.Command;
                }

                lHotKeyModel = HotkeyManager.GetHotkey(Domain.Common.Hotkey.CenterSearch);
                if (lHotKeyModel != null)
                {
                    this.mControl.h_Test_Search.Command = this.mHotkeySearch;
                    this.mControl.h_Test_Search.Executed += this.CenterEntityGrid_AddEditorData;
                    this.mControl.h_KeyBinding_Search.Key = lHotKeyModel.Key;
                    this.mControl.h_KeyBinding_Search.Modifiers = lHotKeyModel.Modifier;
                    this.mControl.h_KeyBinding_Search.Command = this.mControl.h_Test_Search.Command;
                }

                lHotKeyModel = HotkeyManager.GetHotkey(Domain.Common.Hotkey.CenterAdd);
                if (lHotKeyModel != null)
                {
                    this.mControl.h_Test_Add.Command = this.mHotkeyDel;
                    this.mControl.h_Test_Add.Executed += this.HotKey_DeleteEditorData;
                    this.mControl.h_KeyBinding_Add.Key = lHotKeyModel.Key;
                    this.mControl.h_KeyBinding_Add.Modifiers = lHotKeyModel.Modifier;
                    this.mControl.h_KeyBinding_Add.Command = this.mControl.h_Test_Add.Command;
                }

                lHotKeyModel = HotkeyManager.GetHotkey(Domain.Common.Hotkey.CenterEdit);
                if (lHotKeyModel != null)
                {
                    this.mControl.h_Test_Edit.Command = this.mHotkeyCurson;
                    this.mControl.h_Test_Edit.Executed += this.CenterEntityGrid_Restore;
                    this.mControl.h_KeyBinding_Edit.Key = lHotKeyModel.Key;
                    this.mControl.h_KeyBinding_Edit.Modifiers = lHotKeyModel.Modifier;
                    this.mControl.h_KeyBinding_Edit.Command = this.mControl.h_Test_Edit.Command;
                }

                lHotKeyModel = HotkeyManager.GetHotkey(Domain.Common.Hotkey.CenterDelete);
                if (lHotKeyModel != null)
                {
                    this.mControl.h_Test_Delete.Command = this.mHotkeyAdd;
                    this.mControl.h_Test_Delete.Executed += this.CenterEntityGrid_Copy;
                    this.mControl.h_KeyBinding_Delete.Key = lHotKeyModel.Key;
                    this.mControl.h_KeyBinding_Delete.Modifiers = lHotKeyModel.Modifier;
                    this.mControl.h_KeyBinding_Delete.Command = this.mControl.h_Test_Delete.Command;
                }

                lHotKeyModel = HotkeyManager.GetHotkey(Domain.Common.Hotkey.CenterRestore);
                if (lHotKeyModel != null)
                {
                    this.mControl.h_Test_Restore.Command = this.mHotkeyRestore;
                    this.mControl.h_Test_Restore.Executed += this.CenterEntityGrid_Paste;
                    this.mControl.h_KeyBinding_Restore.Key = lHotKeyModel.Key;
                    this.mControl.h_KeyBinding_Restore.Modifiers = lHotKeyModel.Modifier;
                    this.mControl.h_KeyBinding_Restore.Command = this.mControl.h_Test_Restore.Command;
                }

                lHotKeyModel = HotkeyManager.GetHotkey(Domain.Common.Hotkey.CenterCurson);
                if (lHotKeyModel != null)
                {
                    this.mControl.h_Test_Curson.Command = this.mHotkeyEdit;
                    this.mControl.h_Test_Curson.Executed += this.CenterEntityGrid_Cut;
                    this.mControl.h_KeyBinding_Curson.Key = lHotKeyModel.Key;
                    this.mControl.h_KeyBinding_Curson.Modifiers = lHotKeyModel.Modifier;
                    this.mControl.h_KeyBinding_Curson.Command = this.mControl.h_Test_Curson.Command;
                }

                // The panels get delegates, not copies, so they read the grid's current selection,
                // all loaded uuids and the current key at the moment they need them, including
                // after a reload.
                this.mEditHelper.GetSelectedUuid = this.GetSelectUuids;
                this.mActionHelper.GetSelectedUuid = this.GetSelectUuids;
                this.mActionHelper.GetAllUuid = this.GetIndexUuids;
                this.mActionHelper.GetKey = this.GetInfoKey;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获得选中的列表
        /// </summary>
        /// <returns>选中的列表</returns>
        private List<long> GetSelectUuids()
        {
            // Returns the uuids the grid helper reports as selected at call time, and is used by
            // both panels through their GetSelectedUuid delegate.
            return this.mGridHelper.ToGetSelected();
        }

        /// <summary>
        /// 获得加载的列表
        /// </summary>
        /// <returns>加载的列表</returns>
        private List<long> GetIndexUuids()
        {
            // Returns every uuid in the grid helper's loaded index, whether or not it is selected
            // or currently bound to a visible row.
            return this.mGridHelper.ToGetIndexAll();
        }

        /// <summary>
        /// Get Key
        /// </summary>
        /// <returns>Key</returns>
        private DBKey GetInfoKey()
        {
            // May return null before the first display or after ToClearData. Otherwise
            // DisplayCenterTimerCallBack updates this same object in place instead of replacing
            // it.
            return this.mInfoKey;
        }

        /// <summary>
        /// 复制按钮操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CopyClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu copy and the copy invoked through CenterEntityGrid_Copy(object,
                // ExecutedRoutedEventArgs) both end in the action panel's CopyCutPasteCopyClick.
                this.CenterEntityGrid_Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切按钮操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CutClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cut from the menu goes to the action panel's CopyCutPasteCutClick, the same
                // routine the other cut path uses.
                this.CenterEntityGrid_Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除按钮操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DeleteClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu delete calls the action panel's DeleteClick, which
                // HotKey_DeleteEditorData also calls.
                this.CenterEntityGrid_SupriseDeleteEditorData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除重新添加
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DeleteReAddClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Delete-and-re-add is handled entirely by the action panel's DeleteReAddClick,
                // which reads the selection through the GetSelectedUuid delegate.
                this.CenterEntityGrid_DeleteReAddEditorData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴按钮操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PasteClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Paste is handled entirely by the action panel's PasteClick.
                this.CenterEntityGrid_Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 恢复按钮操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void RestoreClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.CenterEntityGrid_Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SelectAllClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu select-all goes through UnderCheck to SelectAllOrCancle. That always
                // selects every loaded row rather than toggling, and it does nothing while
                // mSuppressSelectEvent is set.
                this.UnderCheck();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 上传操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void UploadClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Upload is handled by the action panel's UploadClick.
                this.CenterEntityGrid_Push();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 导出操作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CenterEntityGrid_Export(object sender, RoutedEventArgs e)
        {
            try
            {
                // Calls the internal parameterless overload, which other code in the assembly can
                // also call to export without a routed event.
                this.CenterEntityGrid_Export();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clear Filter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ClearFilter(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears every filter kind for this data type and requests a redisplay.
                this.FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clear HeaderSearch
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ClearHeaderSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's string form is used as the header-search key to close. ToSureFilter
                // stores header searches under the popup column key, so the two must match for the
                // close to remove the right entry.
                this.HeaderFilterClose(sender.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clear TextSearch
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ClearTextSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes only the text search for this data type. Header and template searches
                // stay in place.
                this.TextSearchClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clear DatagridTemplate Search
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ClearTemplateSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes only the template search for this data type.
                this.TemplateFilterClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Filter 中的下拉框的点击事件处理UC2.0
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the header filter checkbox opens a popup. Any other toggle button inside
                // the grid returns at one of these guards without side effects.
                if (!(e.OriginalSource is ToggleButton lCheckBox))
                {
                    return;
                }

                if (lCheckBox.Name != "AW_Header_CheckBox")
                {
                    return;
                }

                // The header checkbox carries its column header in Tag. Without a header, or a
                // header without a column, there is no column to filter on.
                if (!(lCheckBox.Tag is DataGridColumnHeader lHeader))
                {
                    return;
                }

                var lColumn = lHeader.Column;
                if (lColumn == null)
                {
                    return;
                }

                string lUuid = lColumn.SortMemberPath.ToLower();
                // The header text chooses the switch case below, so changing a column header
                // string in AppStrings changes which filter kind that column opens, or whether it
                // opens one at all.
                var lHeaderName = lColumn.Header.ToString();

                var currentHeaderSearch = new ConcurrentDictionary<string, MHeaderSearch>();
                // At most four header searches may exist for this data type. With four or more
                // already set, the popup opens in TipFilter mode with an empty key and the method
                // returns before Sure_Delegate is assigned. For example, with three active
                // searches a fourth may still be added, but the fifth attempt shows the tip.
                if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorBooking, out currentHeaderSearch))
                {
                    if (currentHeaderSearch != null && currentHeaderSearch.Count >= 4)
                    {
                        this.mPopupFilter.Popup(string.Empty, lHeaderName, lCheckBox, FilterEnum.TipFilter, 2, false);
                        return;
                    }
                }

                // Confirming any popup opened below calls ToSureFilter, with the first Popup
                // argument as the key.
                this.mPopupFilter.Sure_Delegate = this.ToSureFilter;

                // Each case chooses a filter kind. Enum-list columns load an item source, text
                // columns load the search-sign source, and date and digit columns need neither.
                // The first Popup argument is the column key that ToSureFilter stores and uses to
                // choose a table name. A header with no case opens nothing.
                switch (lHeaderName)
                {
                    case AppStrings.SeniorBooking_Grid_Column_Tag:
                        this.mPopupFilter.FilterItemSource = Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                        this.mPopupFilter.Popup(nameof(JW_SeniorBooking.OnlineStatus), lHeaderName, lCheckBox, FilterEnum.EnumFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_UseId:
                        this.mPopupFilter.FilterItemSource = Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                        this.mPopupFilter.Popup(nameof(JW_SeniorBooking.Pause), lHeaderName, lCheckBox, FilterEnum.EnumFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Name:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Name.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_PlacementID:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.PlacementID.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_BookingDate:
                        this.mPopupFilter.Popup(FilterColumns.BookingDate.ToString(), lHeaderName, lCheckBox, FilterEnum.DateFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Budget:
                        this.mPopupFilter.Popup(FilterColumns.Budget.ToString(), lHeaderName, lCheckBox, FilterEnum.DigitFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Cost:
                        this.mPopupFilter.Popup(FilterColumns.Cost.ToString(), lHeaderName, lCheckBox, FilterEnum.DigitFilter, 0, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Impression:
                        this.mPopupFilter.Popup(FilterColumns.Impression.ToString(), lHeaderName, lCheckBox, FilterEnum.DigitFilter, 0, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Click:
                        this.mPopupFilter.Popup(FilterColumns.Click.ToString(), lHeaderName, lCheckBox, FilterEnum.DigitFilter, 0, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Interaction:
                        this.mPopupFilter.Popup(FilterColumns.Interaction.ToString(), lHeaderName, lCheckBox, FilterEnum.DigitFilter, 0, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_AP:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Criteo.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_DSP_AP:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.DspCriteo.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Platform:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Platform.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Brand:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Brand.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Product:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Product.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Campaign:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        // Campaign and ad group pass literal key strings instead of FilterColumns
                        // names, so any sort or search code that matches on keys sees these exact
                        // strings.
                        this.mPopupFilter.Popup("PlanName", lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Placement:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.PlacementName.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Adgroup:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup("GroupName", lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Creative:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Creative.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Etl:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Etl.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Tracking:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Tracking.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_Account:
                        this.mPopupFilter.FilterSignSource = Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.mPopupFilter.Popup(FilterColumns.Account.ToString(), lHeaderName, lCheckBox, FilterEnum.TextFilter, 2, false);
                        break;
                    case AppStrings.SeniorBooking_Grid_Column_TagControl:
                        this.mPopupFilter.FilterItemSource = Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                        // The tag control column alone uses EditStateFilter, keyed by LocalStatus,
                        // and is the only case that passes true as the last Popup argument.
                        this.mPopupFilter.Popup(nameof(JW_SeniorBooking.LocalStatus), lHeaderName, lCheckBox, FilterEnum.EditStateFilter, 0, true);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception w)
            {
                LogHelper.Log.Print.Error(w);
            }
        }

        /// <summary>
        /// 筛选弹框执行筛选操作
        /// </summary>
        /// <param name="aKey">筛选主键key</param>
        /// <param name="aSearchSign">筛选标记</param>
        /// <param name="values">值</param>
        /// <param name="aFilter">筛选类型</param>
        /// <param name="aValue">筛选结果</param>
        private void ToSureFilter(string aKey, FilterSign aSearchSign, List<FilterItem> values, FilterEnum aFilter, string aValue)
        {
            // Converts the popup's items and sign back into control items and ESqlSearchSign
            // before they are packed into a single MHeaderSearchItem.
            var itemSource = Convert.HeaderSearchFilterConvert.HeaderItemToControlItem(values);

            var lKey = Convert.HeaderSearchFilterConvert.HeaderSignToSearchSign(aSearchSign);

            var headerSearch = new MHeaderSearchItem();
            // Keys listed in UnionColumns or ReportColumns get an empty table name, and every
            // other key is qualified with JW_SeniorBooking.TableName. CenterEntityGrid_SortData
            // applies the same rule to sorts.
            if (DataGridConfig.SeniorBooking.UnionColumns.Contains(aKey) || DataGridConfig.SeniorBooking.ReportColumns.Contains(aKey))
            {
                headerSearch.TableName = string.Empty;
            }
            else
            {
                headerSearch.TableName = JW_SeniorBooking.TableName;
            }

            headerSearch.SearchName = aKey;
            headerSearch.SearchType = EDataType.SeniorBooking;
            headerSearch.SearchSign = lKey;
            headerSearch.ValueList = new List<object>();
            headerSearch.TextList = new List<string>();

            // Items that are null, or whose Value is null, are skipped, so ValueList and TextList
            // keep the same length and stay aligned by index.
            foreach (var item in itemSource)
            {
                if (item == null || item.Value == null)
                {
                    continue;
                }

                headerSearch.ValueList.Add(item.Value);
                headerSearch.TextList.Add(item.Text.ToString());
            }

            string text = string.Empty;

            // The label text needs enough values for the sign. Greater and Less use the first
            // text, Between uses the first two, and any other sign joins all texts with
            // Common_HslBar. With too few values the text stays empty, yet the search is still
            // stored. For example, Between with texts 10 and 20 formats Common_Filter_Between with
            // aValue, 10 and 20.
            switch (lKey)
            {
                case ESqlSearchSign.Greater:
                    if (headerSearch.ValueList.Count >= 1)
                    {
                        text = string.Format(AppStrings.Common_Filter_GreaterThan, aValue, headerSearch.TextList[0]);
                    }

                    break;
                case ESqlSearchSign.Less:
                    if (headerSearch.ValueList.Count >= 1)
                    {
                        text = string.Format(AppStrings.Common_Filter_LessThan, aValue, headerSearch.TextList[0]);
                    }

                    break;
                case ESqlSearchSign.Between:
                    if (headerSearch.ValueList.Count > 1)
                    {
                        text = string.Format(AppStrings.Common_Filter_Between, aValue, headerSearch.TextList[0], headerSearch.TextList[1]);
                    }

                    break;
                default:
                    if (headerSearch.ValueList.Count > 0)
                    {
                        string lSearch = string.Join(AppStrings.Common_HslBar, headerSearch.TextList.ToArray());

                        text = string.Format(AppStrings.Common_Filter_Common, aValue, lKey.GetAttachBinderData(), lSearch);
                    }

                    break;
            }

            var search = new MHeaderSearch();
            search = new MHeaderSearch();
            search.Name = text;
            search.SearchItems = new List<MHeaderSearchItem>() { headerSearch };
            // The search uuid is the column key, so a later close by key (from the label control
            // or ClearReportSortAndHeader) finds this entry.
            search.Uuid = aKey;

            // Only FilterManager changes here. The grid picks up the new where clauses when the
            // display callback next runs and CompareSqlWhere finds a difference from
            // mLastSqlWheres.
            FilterManager.SetHeaderSearch(EDataType.SeniorBooking, search, aKey, text);
            MainManager.ToDisplayCenter(this.mInfoKey);
        }

        /// <summary>
        /// TextSearch Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TextSearchSure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool lSignSource;

                // Copies the box's exact-match flag to a plain bool, so any value other than true
                // counts as a non-exact search.
                if (this.mControl.TextBox_Search.IsExact == true)
                {
                    lSignSource = true;
                }
                else
                {
                    lSignSource = false;
                }

                var input = this.mControl.TextBox_Search.GetLines();

                // Any non-empty set of lines replaces the text search. An empty or null result
                // closes it, so searching with a cleared box removes the text filter.
                if (input != null && input.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorBooking, input, lSignSource);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorBooking);
                }

                // Unlike the close handlers, which always pass the current key, this skips the
                // redisplay while no key is loaded. The filter change still stays in FilterManager
                // for the next display.
                var lKey = this.GetInfoKey();
                if (lKey != null)
                {
                    MainManager.ToDisplayCenter(lKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Lets the user show, hide, reorder, resize and rename grid columns in the
        /// SystemColumnOption dialog, then writes the edited values straight back onto the DataGrid
        /// columns.
        /// </summary>
        private void ReportColumnSetting(object sender, RoutedEventArgs e)
        {
            try
            {
                int i = default;
                List<ColumnItem> list = new List<ColumnItem>();
                foreach (var item in this.mControl.CenterSeniorBookingGrid.Columns)
                {
                    i ++;
                    // Columns whose header is not a plain string are skipped, and so are headers
                    // that are blank after trimming, so only columns with a text title can be
                    // configured.
                    if (item.Header.GetType() != typeof(string))
                    {
                        continue;
                    }

                    string text = item.Header.ToString().Trim();

                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }

                    // CanEdit comes from the ExColumn visible attached property, not from the
                    // column's Visibility. IsShow reflects the current Visibility, and Index the
                    // current DisplayIndex.
                    ColumnItem columnItem = new ColumnItem
                    {
                        IsShow = item.Visibility == Visibility.Visible ? true : false,
                        CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(item),
                        ColumnName = item.SortMemberPath,
                        DisplayName = text,
                        ColumnWidth = item.ActualWidth,
                        Column = item,
                        Index = item.DisplayIndex,
                    };

                    list.Add(columnItem);
                }

                // Sorting by DisplayIndex lists columns in on-screen order. Columns whose CanEdit
                // is false are then dropped, so they never reach the dialog and are never changed.
                var lList = list.OrderBy(a => a.Index).ToList();

                var windowsShow = new ObservableCollection<ColumnItem>();
                foreach (var item in lList)
                {
                    if (item.CanEdit == false)
                    {
                        continue;
                    }

                    windowsShow.Add(item);
                }

                SystemColumnOption systemColumnOption = new SystemColumnOption(ref windowsShow)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };

                // Changes apply only when the dialog returns true. Each edited Index is written
                // back shifted by two, so an item left at Index 0 gets DisplayIndex 2, and Index 3
                // gets 5.
                if ((bool)systemColumnOption.ShowDialog())
                {
                    foreach (var item in windowsShow)
                    {
                        item.Column.Visibility = item.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        item.Column.DisplayIndex = item.Index + 2;
                        item.Column.Width = item.ColumnWidth;
                        item.Column.Header = item.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("ReportColumnSetting", ex);
            }
        }

        /// <summary>
        /// Select All CheckBox Checked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The checkbox Checked path and the Filter_Clear command both reach the same
                // SelectAllOrCancle, which returns early while mSuppressSelectEvent is set.
                this.SelectAllOrCancle();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Select All CheckBox UnChecked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SelectAllCheck_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs the clear path, which also respects mSuppressSelectEvent and does nothing
                // when no row is selected.
                this.UnSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Set NeedRealod
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Only sets the flag. The next DisplayCenterTimerCallBack run that carries a key
                // consumes it and forces a full index reload, even when the key, filters and sorts
                // are unchanged.
                this.mNeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clear Center
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (this.mControl != null)
                {
                    // A task with null parameters makes the callback clear the grid instead of
                    // loading it.
                    LIFOTaskState task = new LIFOTaskState(null);

                    this.mDisplayTimer.AddTask(task);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Display Center
        /// </summary>
        /// <param name="akey">Key</param>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (this.mControl != null)
                {
                    // A null key is queued as the same parameterless task that
                    // ToClearDisplayCenter uses, so it clears rather than loads. A non-null key is
                    // wrapped as the first element of an object array, which the callback unpacks.
                    if (akey == null)
                    {
                        LIFOTaskState task = new LIFOTaskState(null);

                        this.mDisplayTimer.AddTask(task);
                    }
                    else
                    {
                        LIFOTaskState task = new LIFOTaskState(new object[] { akey });

                        this.mDisplayTimer.AddTask(task);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clear Center
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Clears first, then polls every 10 ms until the grid helper reports
                // BindingComplate. The method returns only once that flag is true, so it blocks
                // for however long the binding takes.
                this.ToClearData();

                while (!this.mGridHelper.BindingComplate)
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
        /// Clear Data Index
        /// </summary>
        private void ToClearData()
        {
            try
            {
                // Writes to mInfoKey take the lock on this instance, the same lock
                // DisplayCenterTimerCallBack uses when it fills the key in.
                lock (this)
                {
                    this.mInfoKey = null;
                }

                // Marking a reload makes the next display with a key rebuild the full index, even
                // if the key equals the one loaded before the clear.
                this.mNeedReload = true;

                this.mGridHelper.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Center Grid Action
        /// </summary>
        /// <param name="obj">导航</param>
        private void DisplayCenterTimerCallBack(LIFOTaskState obj)
        {
            try
            {
                // A task with parameters loads or refreshes the grid, and a task without
                // parameters clears it. A task flagged TaskCancel returns before any field
                // changes.
                if (obj != null && obj.TaskParam != null)
                {
                    if (obj.TaskCancel)
                    {
                        return;
                    }

                    var lInfoKey = ((object[])obj.TaskParam)[0] as DBKey;

                    // lNeedReset becomes true at the first difference found. Later checks skip
                    // their comparison but still record the current value, so every last-value
                    // field matches the current state after each run.
                    bool lNeedReset = false;

                    // The reload flag is consumed here, so one SetNeedReload or ToClearData forces
                    // exactly one full reload.
                    if (this.mNeedReload)
                    {
                        this.mNeedReload = false;
                        lNeedReset = true;
                    }

                    // 判断是否需要更新
                    if (!lNeedReset && !DataGridCompare.CompareDBKey(lInfoKey, this.mInfoKey))
                    {
                        lNeedReset = true;
                    }

                    // mInfoKey is filled in place rather than replaced. With a null requested key,
                    // a fresh empty DBKey is created only if none exists yet, and an existing key
                    // keeps its values.
                    lock (this)
                    {
                        if (this.mInfoKey == null)
                        {
                            this.mInfoKey = new DBKey();
                        }

                        if (lInfoKey != null)
                        {
                            this.mInfoKey.DBType = lInfoKey.GetDBType();
                            this.mInfoKey.Key = lInfoKey.Key;
                        }
                    }

                    // 判断Report过滤条件是否需要更新
                    if (!lNeedReset && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        lNeedReset = true;
                    }

                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    // 判断是否需要更新
                    if (!lNeedReset && !DataGridCompare.CompareSqlSort(this.mLastSqlSorts, this.mSorts))
                    {
                        lNeedReset = true;
                    }

                    // After this line the last-used sorts and mSorts are the same list object. The
                    // sort handlers assign a new list to mSorts rather than editing it, so
                    // CompareSqlSort on the next run compares the old list with the new one.
                    this.mLastSqlSorts = this.mSorts;

                    // 判断筛选条件是否有更新
                    var lWheres = FilterManager.GetFilterSql(EDataType.SeniorBooking);

                    // 判断是否需要更新
                    if (!lNeedReset && !DataGridCompare.CompareSqlWhere(this.mLastSqlWheres, lWheres))
                    {
                        lNeedReset = true;
                    }

                    this.mLastSqlWheres = lWheres;

                    // A reset reloads the index with the recorded key, where clauses and sorts.
                    // Otherwise only rows already bound are refreshed for the key. For example,
                    // changing only the report date range makes CompareReportFilter fail and
                    // triggers a full reload.
                    if (lNeedReset)
                    {
                        this.mGridHelper.ToLoadBindingDataIndex(this.mInfoKey, this.mLastSqlWheres, this.mLastSqlSorts);
                    }
                    else
                    {
                        this.mGridHelper.ToBindingDataUpdate(this.mInfoKey);
                    }

                    // On both paths the edit panel is reloaded after the grid, using the key just
                    // recorded.
                    this.mEditHelper.ToLoadData(this.mInfoKey);
                }
                else
                {
                    if (obj.TaskCancel)
                    {
                        return;
                    }

                    // The parameterless path clears the key, marks a reload and clears the bound
                    // data.
                    this.ToClearData();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Add,delete,update data in the resultset。
        /// </summary>
        /// <param name="aKey">Key</param>
        /// <param name="aAddDatas">新增条目的列表</param>
        /// <param name="aDeleteUuids">删除条目的列表</param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes additions and deletions straight to the grid helper, without going through
            // the display timer and without touching the filter or sort state.
            this.mGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        /// <summary>
        /// 显示或隐藏报表列, 隐藏时清除报表列的排序及表头筛选.
        /// </summary>
        /// <param name="aShow">aShow</param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // Runs through InvokeHelper on the control. Hiding first removes report-column
                // sorts and header searches, so the next load does not order or filter by columns
                // that are no longer shown.
                InvokeHelper.InvokeOnCheck(this.mControl, () =>
                {
                    Visibility lShowReport = Visibility.Collapsed;

                    if (aShow)
                    {
                        lShowReport = Visibility.Visible;
                    }
                    else
                    {
                        lShowReport = Visibility.Collapsed;
                        this.ClearReportSortAndHeader();
                    }

                    // Each of the five report columns is assigned only when its Visibility differs
                    // from the target value.
                    if (this.mControl.RCost.Visibility != lShowReport)
                    {
                        this.mControl.RCost.Visibility = lShowReport;
                    }

                    if (this.mControl.RClick.Visibility != lShowReport)
                    {
                        this.mControl.RClick.Visibility = lShowReport;
                    }

                    if (this.mControl.RImpression.Visibility != lShowReport)
                    {
                        this.mControl.RImpression.Visibility = lShowReport;
                    }

                    if (this.mControl.RCtr.Visibility != lShowReport)
                    {
                        this.mControl.RCtr.Visibility = lShowReport;
                    }

                    if (this.mControl.RCpc.Visibility != lShowReport)
                    {
                        this.mControl.RCpc.Visibility = lShowReport;
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 对于初始化显示的Column: Sort 及 HeaderSearch 应清空, 避免加载不正确的数据.
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                // Sort Set Default
                if (this.mSorts != null)
                {
                    this.mSorts = this.mSorts.Where(s => !DataGridConfig.SeniorBooking.ReportColumns.Contains(s.ColumnName)).ToList();
                }

                if (this.mSorts == null || this.mSorts.Count == 0)
                {
                    this.mSorts = DataGridConfig.SeniorBooking.DefaultSort;
                }

                //Clear HeaderSearch Report Cache
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorBooking) && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorBooking] != null)
                {
                    foreach (string item in DataGridConfig.SeniorBooking.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorBooking].ContainsKey(item))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.SeniorBooking, item);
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
        /// hotkey copy
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        private void CenterEntityGrid_Copy(object target, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Command handler for the hotkey copy. It calls the same action-panel routine as
                // the menu copy.
                this.mActionHelper.CopyCutPasteCopyClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Paste
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        private void CenterEntityGrid_Paste(object target, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Command handler that calls the action panel's PasteClick.
                this.mActionHelper.PasteClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_DeleteEditorData
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        private void HotKey_DeleteEditorData(object target, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Command handler that calls the action panel's DeleteClick, as the menu delete
                // does.
                this.mActionHelper.DeleteClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Restore
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        private void CenterEntityGrid_Restore(object target, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Command handler that calls the action panel's Restore.
                this.mActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// SelectAllOrCancle
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        private void SelectAllOrCancle(object target, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Command handler that forwards to the parameterless SelectAllOrCancle, so it
                // selects every loaded row.
                this.SelectAllOrCancle();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_AddEditorData
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        private void CenterEntityGrid_AddEditorData(object target, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Command handler that calls the action panel's AddClick.
                this.mActionHelper.AddClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// hotkey cut
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        private void CenterEntityGrid_Cut(object target, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Command handler that calls the action panel's CopyCutPasteCutClick.
                this.mActionHelper.CopyCutPasteCutClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Select All Or Cancel
        /// </summary>
        private void SelectAllOrCancle()
        {
            try
            {
                // Returns while SynCenterSelectAllState is setting the checkbox, so a programmatic
                // check does not select everything again.
                if (this.mSuppressSelectEvent)
                {
                    return;
                }

                // BindingComplate is read before the selection changes. It decides whether the box
                // ends up checked or indeterminate.
                var lIsBindingComplate = this.mGridHelper.BindingComplate;

                // The selection is cleared first and then each loaded index uuid is selected, so
                // the result is exactly the loaded set. An empty or null index leaves nothing
                // selected.
                this.mGridHelper.ToClearSelect();

                var lIndexUuids = this.mGridHelper.ToGetIndexAll();
                if (lIndexUuids != null && lIndexUuids.Count > 0)
                {
                    foreach (var item in lIndexUuids)
                    {
                        this.mGridHelper.ToSetSelect(item);
                    }
                }

                // Refreshes the bound rows and the edit panel so both show the new selection.
                this.mGridHelper.ToBindingDataUpdate(this.mInfoKey);

                this.mEditHelper.ToLoadData(this.mInfoKey);

                // Checked when binding was complete at the start, and indeterminate (null) when it
                // was not.
                if (lIsBindingComplate)
                {
                    this.SynCenterSelectAllState(true);
                }
                else
                {
                    this.SynCenterSelectAllState(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Cancel Select
        /// </summary>
        private void UnSelectAll()
        {
            try
            {
                if (this.mSuppressSelectEvent)
                {
                    return;
                }

                //列表无选择时不必执行
                if (this.mGridHelper.ToGetSelectCount() != 0)
                {
                    this.mGridHelper.ToClearSelect();

                    this.mGridHelper.ToBindingDataUpdate(this.mInfoKey);

                    this.mEditHelper.ToLoadData(this.mInfoKey);

                    this.SynCenterSelectAllState(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// FilterClear
        /// </summary>
        private void FilterClear()
        {
            // Closes every filter kind for this data type at once, then requests a redisplay with
            // the current key, which may be null.
            FilterManager.CloseAll(EDataType.SeniorBooking);

            MainManager.ToDisplayCenter(this.mInfoKey);
        }

        /// <summary>
        /// HeaderSearch Close
        /// </summary>
        /// <param name="aSearchColumn">aSearchColumn</param>
        private void HeaderFilterClose(string aSearchColumn)
        {
            // Removes the header search stored under the given column key and requests a
            // redisplay.
            FilterManager.CloseHeaderSearch(EDataType.SeniorBooking, aSearchColumn);

            MainManager.ToDisplayCenter(this.mInfoKey);
        }

        /// <summary>
        /// Filter_Text Close
        /// </summary>
        private void TextSearchClose()
        {
            // Removes the text search for this data type and requests a redisplay.
            FilterManager.CloseTextSearch(EDataType.SeniorBooking);

            MainManager.ToDisplayCenter(this.mInfoKey);
        }

        /// <summary>
        /// TemplateFilterClose
        /// </summary>
        private void TemplateFilterClose()
        {
            // Removes the template search for this data type and requests a redisplay.
            FilterManager.CloseTemplateSearch(EDataType.SeniorBooking);

            MainManager.ToDisplayCenter(this.mInfoKey);
        }

        #region DataGrid回调函数

        /// <summary>
        /// CenterEntityGrid_ClearIndex
        /// </summary>
        private void CenterEntityGrid_ClearIndex()
        {
            try
            {
                // When the grid helper clears its index, the edit panel is emptied, the counts
                // read zero of zero and the select-all box is unchecked.
                this.mEditHelper.ToLoadData(null);

                this.mActionHelper.SetBottomRecordCountText(0, 0);

                this.SynCenterSelectAllState(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Copy
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CenterEntityGrid_CopyItemFromDataGrid(object sender, object e)
        {
            try
            {
                // Both arguments must be MSeniorBooking. Otherwise an as cast yields null and the
                // Copy call throws into the catch, where it is only logged.
                var source = sender as MSeniorBooking;
                var target = e as MSeniorBooking;
                source.Copy(target);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_DoubleClick
        /// </summary>
        /// <param name="sender">sender</param>
        private void CenterEntityGrid_DoubleClick(object sender)
        {
            try
            {
                // Double-clicking a row asks MainManager to select that row's group in the tree. A
                // sender that is not an MSeniorBooking is ignored.
                if (sender is MSeniorBooking model)
                {
                    MainManager.ToSelectTreeItem(model.GroupUUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_EditorLoad
        /// </summary>
        private void CenterEntityGrid_EditorLoad()
        {
            // The grid helper's editor-load callback reloads the edit panel for the current key.
            this.UpdateEditData();
        }

        /// <summary>
        /// GridHelper_LoadData
        /// </summary>
        /// <param name="akey">当前Key</param>
        /// <param name="aUUIDs">查询UUID</param>
        /// <param name="b">List</param>
        /// <returns>返回数据列表</returns>
        private List<object> GridHelper_LoadData(DBKey akey, List<long> aUUIDs, SqlColumn[] b)
        {
            // Rows are loaded through BSeniorBooking with the static mRecordReportFilter. That is
            // the filter last recorded by DisplayCenterTimerCallBack, not the live
            // FilterManager.ReportFilter.
            return BSeniorBooking.GridLoadData(akey, aUUIDs, mRecordReportFilter, b);
        }

        /// <summary>
        /// CenterEntityGrid_CheckCountChanged
        /// </summary>
        /// <param name="aSelect">选定条数</param>
        /// <param name="aIndex">加载条数</param>
        private void CenterEntityGrid_CheckCountChanged(int aSelect, int aIndex)
        {
            try
            {
                // Updates the footer count and then maps the counts to the checkbox. Zero loaded
                // or zero selected gives unchecked, all selected gives checked, and anything else
                // gives indeterminate. For example, 3 of 10 is indeterminate, 10 of 10 is checked
                // and 0 of 10 is unchecked.
                this.mActionHelper.SetBottomRecordCountText(aSelect, aIndex);

                if (aIndex == 0 || aSelect == 0)
                {
                    this.SynCenterSelectAllState(false);
                }
                else if (aSelect == aIndex)
                {
                    this.SynCenterSelectAllState(true);
                }
                else
                {
                    this.SynCenterSelectAllState(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// GridHelper_GetSelectIndexCommand
        /// </summary>
        /// <param name="akey">当前Key</param>
        /// <param name="aWheres">where条件</param>
        /// <param name="aSorts">排序条件</param>
        /// <param name="b">获取数据</param>
        /// <returns>返回DBCommand</returns>
        private DbCommand GridHelper_GetSelectIndexCommand(DBKey akey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn b)
        {
            // The index query uses the same static report filter as row loading, so the index and
            // the loaded rows agree on report data.
            return BSeniorBooking.GridSelectIndexCommand(akey, mRecordReportFilter, aWheres, aSorts, b);
        }

        /// <summary>
        /// CenterEntityGrid_SetSelectValue
        /// </summary>
        /// <param name="a">数据对象</param>
        /// <param name="b">值</param>
        private void CenterEntityGrid_SetSelectValue(object a, bool b)
        {
            // The grid helper marks a row by setting ProSelected on its model. A
            // non-MSeniorBooking object makes this throw, and the exception is only logged.
            try
            {
                (a as MSeniorBooking).ProSelected = b;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_SortData
        /// </summary>
        /// <param name="aKeyColumn">排序列</param>
        /// <param name="sortDirection">排序类型</param>
        private void CenterEntityGrid_SortData(string aKeyColumn, ListSortDirection? sortDirection)
        {
            try
            {
                // An empty column key or a missing direction restores the default sort.
                if (string.IsNullOrEmpty(aKeyColumn) || sortDirection.HasValue == false)
                {
                    this.mSorts = DataGridConfig.SeniorBooking.DefaultSort;
                }
                else
                {
                    this.mSorts = new List<SqlSort>();

                    ESqlOrder order = ESqlOrder.Asc;

                    // Any direction other than Descending sorts ascending.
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

                    // The PlacementID column sorts by SearchCreateTime first and PlacementId
                    // second, both in the chosen direction and both on the JW_SeniorBooking table.
                    if (aKeyColumn == FilterColumns.PlacementID.ToString())
                    {
                        SqlSort ascreate = new SqlSort
                        {
                            ColumnName = FilterColumns.SearchCreateTime.ToString(),
                            Order = order,
                            TableName = JW_SeniorBooking.TableName,
                        };
                        this.mSorts.Add(ascreate);

                        SqlSort ascid = new SqlSort
                        {
                            ColumnName = FilterColumns.PlacementId.ToString(),
                            Order = order,
                            TableName = JW_SeniorBooking.TableName,
                        };
                        this.mSorts.Add(ascid);
                    }
                    else
                    {
                        SqlSort asc = new SqlSort
                        {
                            ColumnName = aKeyColumn,
                            Order = order,
                        };
                        // Same table-name rule as ToSureFilter: union and report columns get an
                        // empty table name, and all other columns are qualified with
                        // JW_SeniorBooking.TableName.
                        if (DataGridConfig.SeniorBooking.UnionColumns.Contains(aKeyColumn) || DataGridConfig.SeniorBooking.ReportColumns.Contains(aKeyColumn))
                        {
                            asc.TableName = string.Empty;
                        }
                        else
                        {
                            asc.TableName = JW_SeniorBooking.TableName;
                        }

                        this.mSorts.Add(asc);
                    }
                }

                // Requests a redisplay through this helper directly. The callback then compares
                // the new mSorts with mLastSqlSorts to decide on a full reload.
                this.ToDisplayCenter(this.mInfoKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_UpdateEditData
        /// </summary>
        private void CenterEntityGrid_UpdateEditData()
        {
            try
            {
                // The edit panel is emptied only when nothing is selected. With a selection it is
                // left as it is.
                if (this.mGridHelper.ToGetSelectCount() == 0)
                {
                    this.mEditHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterGrid_UpdateRecordCount
        /// </summary>
        private void CenterGrid_UpdateRecordCount()
        {
            try
            {
                // Shows the selected count against the number of uuids in the loaded index.
                this.mActionHelper.SetBottomRecordCountText(this.mGridHelper.ToGetSelectCount(), this.mGridHelper.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_UpdateEditData
        /// </summary>
        private void UpdateEditData()
        {
            try
            {
                // Reloads the edit panel with the current key, which may be null after a clear.
                this.mEditHelper.ToLoadData(this.mInfoKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Copy
        /// </summary>
        private void CenterEntityGrid_Copy()
        {
            try
            {
                // Parameterless copy used by the menu wrapper. Any exception is logged here.
                this.mActionHelper.CopyCutPasteCopyClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Cut
        /// </summary>
        private void CenterEntityGrid_Cut()
        {
            try
            {
                // Parameterless cut used by the menu wrapper.
                this.mActionHelper.CopyCutPasteCutClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_DeleteEditorData
        /// </summary>
        private void CenterEntityGrid_SupriseDeleteEditorData()
        {
            try
            {
                // Parameterless delete used by the menu wrapper.
                this.mActionHelper.DeleteClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Restore
        /// </summary>
        private void CenterEntityGrid_Restore()
        {
            try
            {
                // Parameterless restore used by the menu wrapper.
                this.mActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Paste
        /// </summary>
        private void CenterEntityGrid_Paste()
        {
            try
            {
                // Parameterless paste used by the menu wrapper.
                this.mActionHelper.PasteClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// SelectAllOrCancle
        /// </summary>
        private void UnderCheck()
        {
            try
            {
                // Forwards the menu select-all to SelectAllOrCancle.
                this.SelectAllOrCancle();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_DeleteReAddEditorData
        /// </summary>
        private void CenterEntityGrid_DeleteReAddEditorData()
        {
            try
            {
                // Parameterless delete-and-re-add used by the menu wrapper.
                this.mActionHelper.DeleteReAddClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Push
        /// </summary>
        private void CenterEntityGrid_Push()
        {
            try
            {
                // Parameterless upload used by the menu wrapper.
                this.mActionHelper.UploadClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterEntityGrid_Export
        /// </summary>
        internal void CenterEntityGrid_Export()
        {
            try
            {
                // Export is handled by the action panel's ExportFileClick. Any exception is logged
                // and does not reach the caller.
                this.mActionHelper.ExportFileClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 回调函数

        /// <summary>
        /// 设置选择框状态
        /// </summary>
        /// <param name="value">是否启用</param>
        private void SynCenterSelectAllState(bool? value)
        {
            // Sets the checkbox through InvokeHelper on the control, with mSuppressSelectEvent
            // raised around the assignment so the Checked and Unchecked handlers ignore it. A null
            // value puts the box in its indeterminate state. Without a control, nothing happens.
            if (this.mControl != null)
            {
                InvokeHelper.Invoke(this.mControl, () =>
                {
                    this.mSuppressSelectEvent = true;
                    this.mControl.SelectAllCheck.IsChecked = value;
                    this.mSuppressSelectEvent = false;
                }, DispatcherPriority.Normal);
            }
        }
        #endregion
    }
}
