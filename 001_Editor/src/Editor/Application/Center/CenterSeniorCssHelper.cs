/*
 * Drives the senior-CSS grid view. It wires a CenterSeniorCss control's grid, filter label, search
 * box, context menu and hotkeys to a DataGridHelper, an action-panel helper and an edit-panel
 * helper. Display requests from outside go through ToDisplayCenter into a LIFOTaskTimer, whose
 * callback ToDisplayCenterParam compares the requested key, report date range, sort list and
 * filter SQL with the values it last used; it then either rebuilds the grid index or only
 * refreshes bound rows. Filter popups, header-filter closes and text searches write into
 * FilterManager and then pass the current key to MainManager.ToDisplayCenter. The shared state is
 * the last key, the last sort and where lists, a static report filter that every grid query
 * receives, and a NeedReload flag that forces the next display to reload.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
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
using Pro.ExControls.UserControls.Filter;

namespace Editor.Application.Center
{
    /// <summary>
    /// One instance serves one CenterSeniorCss control, and the constructor does all the wiring.
    /// The control's named parts (grid, panels, menu items, hotkey bindings) must already exist
    /// when the helper is built; otherwise Init logs the exception and the remaining wiring is left
    /// undone.
    /// </summary>
    public class CenterSeniorCssHelper
    {
        #region variable

        /// <summary>
        /// Owns paging, selection and binding of the grid rows; most of its grid behaviour comes
        /// from the callbacks assigned in Init.
        /// </summary>
        private DataGridHelper mDataGridHelper;
        /// <summary>
        /// Carries out copy, cut, paste, delete, batch delete, restore, upload, export and add. It
        /// reads the selection, the indexed uuids and the current key through delegates set at the
        /// end of Init.
        /// </summary>
        private SeniorCssActionHelper mActionPanelHelper;
        /// <summary>
        /// Reloaded with the current key after every display, select-all or deselect, so it tracks
        /// the grid's selection.
        /// </summary>
        private SeniorCssEditHelper mEditPanelHelper;

        /// <summary>
        /// Every UI part this helper touches is reached through this reference, which the
        /// constructor sets before Init runs.
        /// </summary>
        private CenterSeniorCss mControl;

        /// <summary>
        /// One popup is reused for every header filter; each time a header toggle opens it, its
        /// Sure_Delegate is reassigned to FilterSQLChanged.
        /// </summary>
        private PopupFilter mFilter = new PopupFilter();
        /// <summary>
        /// The sort the user last asked for, written by ToSortBindingDataIndex and
        /// ClearReportSortAndHeader; ToDisplayCenterParam copies it into mtempOrderByArray.
        /// </summary>
        private List<SqlSort> mOrderByArray = DataGridConfig.SeniorCss.DefaultSort;
        /// <summary>
        /// Key of the data shown now. It is null until the first display and after a clear, and it
        /// is written under lock(this). Once created it is updated field by field rather than
        /// replaced.
        /// </summary>
        private DBKey mtempDBKey;
        /// <summary>
        /// Static, so every instance shares it. It holds the report flag and date range last
        /// applied, and both grid query callbacks pass it down, so loaded rows use the same range
        /// that the reload check compared.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();
        /// <summary>
        /// Sort last used to load the grid index; it is compared with mOrderByArray to decide
        /// whether a display must reload.
        /// </summary>
        private List<SqlSort> mtempOrderByArray = DataGridConfig.SeniorCss.DefaultSort;
        /// <summary>
        /// Filter SQL last used to load the grid index; it is replaced on every display run.
        /// </summary>
        private List<SqlWhere> mtempSqlWhere;
        /// <summary>
        /// When true, the next ToDisplayCenterParam run reloads regardless of the comparisons and
        /// resets the flag.
        /// </summary>
        private bool mNeedReload = false;

        /// <summary>
        /// Runs ToDisplayCenterParam for each queued LIFOTaskState; ToDisplayCenter and
        /// ToClearDisplayCenter only enqueue work.
        /// </summary>
        private LIFOTaskTimer mTimer;

        /// <summary>
        /// Each command links one command item to its configured key binding in Init; a command
        /// stays unbound when HotkeyManager has no hotkey for it.
        /// </summary>
        private RoutedCommand mAddNewGroupCommand = new RoutedCommand();
        private RoutedCommand mCopyCommand = new RoutedCommand();
        private RoutedCommand mCutCommand = new RoutedCommand();
        private RoutedCommand mDeleteCommand = new RoutedCommand();
        private RoutedCommand mPasteCommand = new RoutedCommand();
        private RoutedCommand mRestoreCommand = new RoutedCommand();
        private RoutedCommand mSelectAllCommand = new RoutedCommand();

        #endregion

        #region control

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CenterSeniorCssHelper(CenterSeniorCss aControl)
        {
            // Stored before Init, because Init reaches every UI part through mControl.
            mControl = aControl;

            Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init()
        {
            // Any exception in this block is logged and ends the rest of the wiring. For example,
            // a grid with fewer than four columns throws in the frozen-column loop and leaves
            // every later handler and hotkey unbound.
            try
            {
                // The first four columns stay fixed during horizontal scrolling, and the loop caps
                // each of them at a maximum width of 600.
                mControl.CenterSeniorCssGrid.FrozenColumnCount = 4;
                for (var i = 0; i < mControl.CenterSeniorCssGrid.FrozenColumnCount; i++)
                {
                    mControl.CenterSeniorCssGrid.Columns[i].MaxWidth = 600;
                }

                // Every display and clear request reaches the view through this timer's callback,
                // ToDisplayCenterParam.
                mTimer = new LIFOTaskTimer(ToDisplayCenterParam);
                mActionPanelHelper = new SeniorCssActionHelper(mControl.ActionPanel_SeniorCss);
                mEditPanelHelper = new SeniorCssEditHelper(mControl.Edit_SeniorCss);

                //DataGrid 
                mDataGridHelper = new DataGridHelper(mControl, mControl.CenterSeniorCssGrid,
                    mControl.MyScrollBar, mControl.BusySign);
                // Both checkbox events come back here when UpdateCheckState sets IsChecked in
                // code; the mIsChecking flag makes those echoes return without changing the
                // selection.
                mControl.SelectAllCheck.Checked += SelectAll_Click;
                mControl.SelectAllCheck.Unchecked += SelectAllItemsCancel_Click;
                mDataGridHelper.GridCopyItem = GridCopyItem;
                // 双击
                mDataGridHelper.GridDoubleClick = ItemDoubleClick;
                // 编辑器加载完毕后
                mDataGridHelper.GridEditorLoad = EditorLoad;
                // datagrid load data 
                mDataGridHelper.GridLoadData = ToGridLoadData;
                // DataGrid 当前选择项，个数改变
                mDataGridHelper.GridSelectCountChanged = SelectCountChanged;
                // datagrid  index command
                mDataGridHelper.GridSelectIndexCommand = ToGridSelectIndexCommand;
                // datagrid 设置数据源选中值
                mDataGridHelper.GridSetSelectValue = DataGridSetSelectValue;
                // datagrid 排序绑定指定列名，类型，数据量大的排序
                mDataGridHelper.GridSortBindingDataIndex = ToSortBindingDataIndex;
                // datagrid  updae edit data
                mDataGridHelper.GridUpdateEditData = UpdateEditData;
                // datagrid update record count
                mDataGridHelper.GridUpdateRecordCount = UpdateGridRecordCount;
                // datagrid clear Mate Info
                mDataGridHelper.GridClearMateInfo = ClearMateInfo;
                // DefaultSorts receives the same list reference that mtempOrderByArray holds at
                // this point. Every callback and column setting is assigned before InitControl is
                // called.
                mDataGridHelper.DefaultSorts = mtempOrderByArray;
                mDataGridHelper.ShowColumns = DataGridConfig.SeniorCss.GridShowColumns.ToArray();
                mDataGridHelper.IndexColumn = DataGridConfig.SeniorCss.IndexColumn;
                mDataGridHelper.InitControl();

                // Each filter-label event clears part of FilterManager's state for this data type
                // and then passes the current key to MainManager.ToDisplayCenter.
                mControl.Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
                mControl.Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;
                mControl.Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
                mControl.Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;

                //统一筛选 
                mControl.CenterSeniorCssGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(EditToggle_Checked));
                // A search replaces or closes the text search in FilterManager and then
                // redisplays, but only if a key is shown.
                mControl.TextBox_Search.Search += TextBox_Search_Search;
                // The context menu handlers are bound whatever the hotkey configuration. Select
                // All goes through Update to SelectAllItems, and Delete Re-Add calls the action
                // panel's BatchDelete.
                mControl.Menu_Copy.Click += GridMenu_Copy_Click;
                mControl.Menu_Cut.Click += GridMenu_Cut_Click;
                mControl.Menu_Paste.Click += GridMenu_Paste_Click;
                mControl.Menu_Delete.Click += GridMenu_Delete_Click;
                mControl.Menu_DeleteReAdd.Click += GridMenu_DeleteReAdd_Click;
                mControl.Menu_Restore.Click += GridMenu_Restore_Click;
                mControl.Menu_Upload.Click += GridMenu_Upload_Click;
                mControl.Menu_SelectAll.Click += GridMenu_SelectAll_Click;
                mControl.Menu_Export.Click += GridMenu_Export_Click;
                // Opens the column-visibility and order dialog handled at the end of this class.
                mControl.h_Column_Config.Click += h_Column_ConfigClick;

                // Each block below runs only when HotkeyManager returns a hotkey for that action.
                // The item and its key binding then share one RoutedCommand, so pressing the key
                // raises the item's Executed handler.
                HotkeyModel hotkey = null;
                hotkey = HotkeyManager.GetHotkey(HotkeyConfigKey.SeniorCss_SelectAll);
                if (hotkey != null)
                {
                    mControl.SelectAllItem.Command = this.mSelectAllCommand;
                    this.mControl.SelectAllItem.Executed += SelectAllItem_Executed;
                    this.mControl.SelectAllHotModifierKey.Key = hotkey.Key;
                    this.mControl.SelectAllHotModifierKey.Modifiers = hotkey.Modifier;
                    this.mControl.SelectAllHotModifierKey.Command = mControl.SelectAllItem.Command;
                }

                // Adding a new entry can be reached only through this hotkey; none of the menu
                // handlers in this class call mActionPanelHelper.Add.
                hotkey = HotkeyManager.GetHotkey(HotkeyConfigKey.SeniorCss_AddNewGroup);
                if (hotkey != null)
                {
                    mControl.AddNewGroupItem.Command = this.mAddNewGroupCommand;
                    this.mControl.AddNewGroupItem.Executed += AddNewGroupItem_Executed;
                    this.mControl.AddNewGroupHotModifierKey.Key = hotkey.Key;
                    this.mControl.AddNewGroupHotModifierKey.Modifiers = hotkey.Modifier;
                    this.mControl.AddNewGroupHotModifierKey.Command = mControl.AddNewGroupItem.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotkeyConfigKey.SeniorCss_Delete);
                if (hotkey != null)
                {
                    mControl.DeleteItem.Command = this.mDeleteCommand;
                    this.mControl.DeleteItem.Executed += DeleteItem_Executed;
                    this.mControl.DeleteHotModifierKey.Key = hotkey.Key;
                    this.mControl.DeleteHotModifierKey.Modifiers = hotkey.Modifier;
                    this.mControl.DeleteHotModifierKey.Command = mControl.DeleteItem.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotkeyConfigKey.SeniorCss_Restore);
                if (hotkey != null)
                {
                    mControl.RestoreItem.Command = this.mRestoreCommand;
                    this.mControl.RestoreItem.Executed += RestoreItem_Executed;
                    this.mControl.RestoreHotModifierKey.Key = hotkey.Key;
                    this.mControl.RestoreHotModifierKey.Modifiers = hotkey.Modifier;
                    this.mControl.RestoreHotModifierKey.Command = mControl.RestoreItem.Command;
                }

                // Copy and paste name their key bindings CopyHotKey and PasteHotKey rather than
                // the HotModifierKey form, but they follow the same pattern.
                hotkey = HotkeyManager.GetHotkey(HotkeyConfigKey.SeniorCss_Copy);
                if (hotkey != null)
                {
                    mControl.CopyItem.Command = this.mCopyCommand;
                    this.mControl.CopyItem.Executed += CopyItem_Executed;
                    this.mControl.CopyHotKey.Key = hotkey.Key;
                    this.mControl.CopyHotKey.Modifiers = hotkey.Modifier;
                    this.mControl.CopyHotKey.Command = this.mControl.CopyItem.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotkeyConfigKey.SeniorCss_Paste);
                if (hotkey != null)
                {
                    mControl.PasteItem.Command = this.mPasteCommand;
                    this.mControl.PasteItem.Executed += PasteItem_Executed;
                    this.mControl.PasteHotKey.Key = hotkey.Key;
                    this.mControl.PasteHotKey.Modifiers = hotkey.Modifier;
                    this.mControl.PasteHotKey.Command = mControl.PasteItem.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotkeyConfigKey.SeniorCss_Cut);
                if (hotkey != null)
                {
                    mControl.CutItem.Command = this.mCutCommand;
                    this.mControl.CutItem.Executed += CutItem_Executed;
                    this.mControl.CutHotModifierKey.Key = hotkey.Key;
                    this.mControl.CutHotModifierKey.Modifiers = hotkey.Modifier;
                    this.mControl.CutHotModifierKey.Command = mControl.CutItem.Command;
                }

                // The panels pull the selection, all indexed uuids and the current key through
                // these delegates when they need them, so they read the grid's state at call time
                // rather than a copy.
                mEditPanelHelper.GetSelectedUuid = ToGetSelectUuids;
                mActionPanelHelper.GetSelectedUuid = ToGetSelectUuids;
                mActionPanelHelper.GetAllUuid = ToGetAllUuids;
                mActionPanelHelper.GetKey = ToGetDBKey;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<long> ToGetSelectUuids()
        {
            // Returns the uuids of the rows DataGridHelper currently marks as selected.
            return mDataGridHelper.ToGetSelected();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<long> ToGetAllUuids()
        {
            // Returns the uuids in the grid's index, the same list SelectAllItems walks to select
            // every row.
            return mDataGridHelper.ToGetIndexAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DBKey ToGetDBKey()
        {
            // Returns null before the first display and after a clear, so callers such as
            // TextBox_Search_Search check for null.
            return mtempDBKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_Copy_Click(object sender, RoutedEventArgs e)
        {
            // Each menu handler wraps a single call so that an exception is logged instead of
            // escaping the WPF event dispatch; the called wrappers also catch and log on their
            // own.
            try
            {
                Copy();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cut();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Delete Re-Add maps to the action panel's BatchDelete, not to Delete.
                DeleteReAdd();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Paste();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Restore();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Update does nothing but call SelectAllItems, so this menu item behaves like
                // ticking the select-all checkbox.
                Update();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UpItems();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMenu_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ExportItems();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            // Removes every filter kept for this data type and redisplays the current key.
            try
            {
                FilterClear();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The header to close comes from the sender's string form rather than the event
                // args. It should match the column name that FilterSQLChanged used as the key when
                // the header filter was set.
                FilterHeaderClose(sender.ToString());
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTextClose();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTemplateClose();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditToggle_Checked(object sender, RoutedEventArgs e)
        {
            // Registered on the grid through AddHandler for ToggleButton.CheckedEvent, so it sees
            // Checked from every toggle inside the grid. Only toggles named EditToggle whose Tag
            // is a DataGridColumnHeader with a column go on to open a filter popup.
            try
            {
                var tempToggle = e.OriginalSource as ToggleButton;
                if (tempToggle != null && tempToggle.Name == "EditToggle")
                {
                    var columnHeader = tempToggle.Tag as DataGridColumnHeader;
                    if (columnHeader == null) return;

                    var column = columnHeader.Column;
                    if (column == null) return;

                    // Not used below; the header text picks the popup, which is given the
                    // column's name in the style table or its report.
                    var tempColumnName = column.SortMemberPath.ToLower();
                    var tempColumnHeader = column.Header.ToString();

                    // The freshly created dictionary is replaced by TryGetValue's out value, or
                    // set to null when nothing is stored for this data type.
                    ConcurrentDictionary<string, MHeaderSearch> outSearch = new ConcurrentDictionary<string, MHeaderSearch>();
                    // Once four or more header filters exist for this data type, any header toggle
                    // opens only a tip popup and returns before the switch, so no further header
                    // filter can be confirmed from here.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorCss, out outSearch)
                        && outSearch != null && outSearch.Count >= 4)
                    {
                        mFilter.Popup("", tempColumnHeader, tempToggle,
                            FilterEnum.TipFilter, 2, false);
                        return;
                    }

                    // Assigned on every open, so confirming any popup below calls FilterSQLChanged
                    // with the name that popup was given as its first argument.
                    mFilter.Sure_Delegate = FilterSQLChanged;
                    // Cases match on the header text shown in the grid, and a header not listed
                    // opens no popup. Enum and tag filters set FilterItemSource first, text
                    // filters set FilterSignSource, and date and digit filters set neither before
                    // Popup.
                    switch (tempColumnHeader)
                    {
                        case SeniorCssConfig.LanguageID:
                            mFilter.FilterItemSource = CommonDataSource.TemplateOnlineStatus.ControlItemToHeaderItem();
                            mFilter.Popup(SeniorCssConfig.LanguageID, tempColumnHeader, tempToggle,
                                FilterEnum.EnumFilter, 2, false);
                            break;
                        case SeniorCssConfig.IsPause:
                            mFilter.FilterItemSource = CommonDataSource.PauseSource.ControlItemToHeaderItem();
                            mFilter.Popup(SeniorCssConfig.IsPause, tempColumnHeader, tempToggle,
                                FilterEnum.EnumFilter, 2, false);
                            break;
                        case SeniorCssConfig.RulesMatch:
                            mFilter.FilterSignSource = CommonDataSource.HeaderSearchSign.SearchSignToHeaderSign();
                            mFilter.Popup(SeniorCssConfig.RulesMatch, tempColumnHeader, tempToggle,
                                FilterEnum.TextFilter, 2, false);
                            break;
                        case SeniorCssConfig.TargetUrl:
                            mFilter.FilterSignSource = CommonDataSource.HeaderSearchSign.SearchSignToHeaderSign();
                            mFilter.Popup(SeniorCssConfig.TargetUrl, tempColumnHeader, tempToggle,
                                FilterEnum.TextFilter, 2, false);
                            break;
                        case SeniorCssConfig.UploadDate:
                            mFilter.Popup(SeniorCssConfig.UploadDate, tempColumnHeader, tempToggle,
                                FilterEnum.DateFilter, 2, false);
                            break;

                        // Report columns pass the report model's field names for cost, click and
                        // impression, and plain names for Ctr and Cpc. FilterSQLChanged checks
                        // these names against ReportColumns and UnionColumns to decide whether
                        // they get a table name.
                        case SeniorCssReportColumnConfig.RCost:
                            mFilter.Popup(nameof(JW_SeniorCssRpt.Cost), tempColumnHeader, tempToggle,
                                FilterEnum.DigitFilter, 2, false);
                            break;
                        case SeniorCssReportColumnConfig.RClick:
                            mFilter.Popup(nameof(JW_SeniorCssRpt.Click), tempColumnHeader, tempToggle,
                                FilterEnum.DigitFilter, 0, false);
                            break;
                        case SeniorCssReportColumnConfig.RImpression:
                            mFilter.Popup(nameof(JW_SeniorCssRpt.Impression), tempColumnHeader, tempToggle,
                                FilterEnum.DigitFilter, 0, false);
                            break;
                        case SeniorCssReportColumnConfig.RCtr:
                            mFilter.Popup("Ctr", tempColumnHeader, tempToggle,
                                FilterEnum.DigitFilter, 0, false);
                            break;
                        case SeniorCssReportColumnConfig.RCpc:
                            mFilter.Popup("Cpc", tempColumnHeader, tempToggle,
                                FilterEnum.DigitFilter, 0, false);
                            break;
                        case SeniorCssConfig.RequestLimit:
                            mFilter.FilterSignSource = CommonDataSource.HeaderSearchSign.SearchSignToHeaderSign();
                            mFilter.Popup(SeniorCssConfig.RequestLimit, tempColumnHeader, tempToggle,
                                FilterEnum.TextFilter, 2, false);
                            break;
                        case SeniorCssConfig.CityLimit:
                            mFilter.FilterSignSource = CommonDataSource.HeaderSearchSign.SearchSignToHeaderSign();
                            mFilter.Popup(SeniorCssConfig.CityLimit, tempColumnHeader, tempToggle,
                                FilterEnum.TextFilter, 2, false);
                            break;
                        case SeniorCssConfig.KeywordLimit:
                            mFilter.FilterSignSource = CommonDataSource.HeaderSearchSign.SearchSignToHeaderSign();
                            mFilter.Popup(SeniorCssConfig.KeywordLimit, tempColumnHeader, tempToggle,
                                FilterEnum.TextFilter, 2, false);
                            break;
                        case SeniorCssConfig.IpLimit:
                            mFilter.FilterSignSource = CommonDataSource.HeaderSearchSign.SearchSignToHeaderSign();
                            mFilter.Popup(SeniorCssConfig.IpLimit, tempColumnHeader, tempToggle,
                                FilterEnum.TextFilter, 2, false);
                            break;
                        // TagID is the only case that uses EditStateFilter and the only one that
                        // passes true as the last Popup argument.
                        case SeniorCssConfig.TagID:
                            mFilter.FilterItemSource = CommonDataSource.TagSource.ControlItemToHeaderItem();
                            mFilter.Popup(SeniorCssConfig.TagID.ToString(), tempColumnHeader, tempToggle,
                                FilterEnum.EditStateFilter, 0, true);
                            break;
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs when the header checkbox becomes checked, whether by the user or by code;
                // the code-driven case returns early through mIsChecking.
                SelectAllItems();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAllItemsCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs when the header checkbox becomes unchecked; it does nothing when no row is
                // selected.
                SelectAllItemsCancel();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        #endregion

        #region Writer property

        /// <summary>
        /// Read and cleared by ToDisplayCenterParam, and set by SetNeedReload and
        /// ToClearDislayData.
        /// </summary>
        private bool NeedReload
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mNeedReload; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { mNeedReload = value; }
        }

        /// <summary>
        /// 是否需要重新加载
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNeedReload()
        {
            try
            {
                // Only sets the flag; nothing is redrawn until the next display request reaches
                // ToDisplayCenterParam, which then rebuilds the index even for an unchanged key.
                NeedReload = true;
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// 外部传递，清空中间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClearDisplayCenter()
        {
            try
            {
                // The clear is queued as a state built from null instead of running directly, so
                // it passes through the same timer callback as display requests.
                if (mControl != null)
                {
                    var state = new LIFOTaskState(null);
                    mTimer.AddTask(state);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 外部，传递中间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (mControl != null)
                {
                    // A null key takes the same path as ToClearDisplayCenter.
                    if (akey == null)
                    {
                        var state = new LIFOTaskState(null);
                        mTimer.AddTask(state);
                        return;
                    }

                    // The key is not compared here; whether the grid reloads or only refreshes is
                    // decided when the timer runs ToDisplayCenterParam.
                    var state1 = new LIFOTaskState(akey);
                    mTimer.AddTask(state1);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClearCenter()
        {
            try
            {
                // The grid is emptied first; the wait below then holds the caller until the helper
                // reports the binding finished.
                ToClearDislayData();

                // Blocks the calling thread in 10 ms sleeps until DataGridHelper.BindingComplate
                // is true; there is no timeout.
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

        /// <summary>
        /// 清空该显示数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToClearDislayData()
        {
            try
            {
                // Cleared under the same lock that ToDisplayCenterParam holds while it writes the
                // key.
                lock (this)
                {
                    mtempDBKey = null;
                }

                // Forces the next display to reload even when it asks for the same key again,
                // because the grid has just been emptied.
                NeedReload = true;
                mDataGridHelper.ToBindingDataClear();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 统一显示中间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToDisplayCenterParam(LIFOTaskState aLIFO)
        {
            try
            {
                // Only a state with a parameter array is displayed; any other state clears the
                // view.
                if (aLIFO != null && aLIFO.TaskParam != null)
                {
                    // A state flagged TaskCancel is dropped before any stored value changes.
                    if (aLIFO.TaskCancel) return;

                    // The first task parameter is the key to show; it is null when a null key was
                    // queued this way.
                    var tempData = aLIFO.TaskParam[0] as DBKey;
                    var tempNeedReload = false;

                    // The flag is read and cleared together, so one SetNeedReload forces exactly
                    // one reload.
                    if (NeedReload)
                    {
                        NeedReload = false;

                        tempNeedReload = true;
                    }

                    // The new key is compared before mtempDBKey is overwritten below; after the
                    // copy both would hold the same DBType and Key. This order is what lets a
                    // change of key trigger a reload.
                    if (!tempNeedReload && !DataGridCompare.CompareDBKey(tempData, mtempDBKey))
                        tempNeedReload = true;

                    lock (this)
                    {
                        // Created once and then updated in place, so a reference handed out
                        // earlier by ToGetDBKey sees the new DBType and Key.
                        if (mtempDBKey == null)
                            mtempDBKey = new DBKey();
                        // A null key leaves the previous DBType and Key in place.
                        if (tempData != null)
                        {
                            mtempDBKey.DBType = tempData.GetDBType();
                            mtempDBKey.Key = tempData.Key;
                        }
                    }

                    // Each remaining check runs only while no reload has been decided, but the
                    // stored copy is updated either way. Example: if the report dates and the sort
                    // both changed, the report check sets the flag, the sort comparison is
                    // skipped, and both stored values still take the new state.
                    if (!tempNeedReload && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                        tempNeedReload = true;
                    // The fields are copied into the existing static object rather than replacing
                    // it, so the grid query callbacks keep reading the same instance.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    if (!tempNeedReload && !DataGridCompare.CompareSqlSort(mtempOrderByArray, mOrderByArray))
                        tempNeedReload = true;
                    // Only the reference is copied. ToSortBindingDataIndex builds a new list for
                    // each explicit sort, so a later sort change arrives as a different list for
                    // the next comparison.
                    mtempOrderByArray = mOrderByArray;


                    // The filter SQL is fetched fresh from FilterManager on every run, so header,
                    // text and template filters set since the last display are all picked up here.
                    var tempSqlWheres = FilterManager.GetFilterSql(EDataType.SeniorCss);
                    if (!tempNeedReload && !DataGridCompare.CompareSqlWhere(mtempSqlWhere, tempSqlWheres))
                        tempNeedReload = true;
                    mtempSqlWhere = tempSqlWheres;

                    // A reload rebuilds the index from the key, the where list and the sort;
                    // otherwise only the rows already bound for the key are refreshed.
                    if (tempNeedReload)
                    {
                        mDataGridHelper.ToLoadBindingDataIndex(mtempDBKey, mtempSqlWhere, mtempOrderByArray);
                    }
                    else
                    {
                        mDataGridHelper.ToBindingDataUpdate(mtempDBKey);
                    }

                    // The edit panel is reloaded on both paths, so it always follows the displayed
                    // key.
                    mEditPanelHelper.ToLoadData(mtempDBKey);
                }
                else
                {
                    if (aLIFO.TaskCancel) return;

                    // Clears the key, sets NeedReload and empties the grid.
                    ToClearDislayData();
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 增加绑定数据，删除绑定数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passed straight to DataGridHelper with no try/catch, so unlike most public methods
            // here any exception reaches the caller.
            mDataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The body runs through InvokeHelper on the control at Normal dispatcher priority
                // because it changes column visibility.
                InvokeHelper.InvokeOnCheck(this.mControl, () =>
                {
                    Visibility tempVisibility = Visibility.Collapsed;
                    if (aShow)
                    {
                        tempVisibility = Visibility.Visible;
                    }
                    else
                    {
                        tempVisibility = Visibility.Collapsed;
                        // Hiding first strips sorts and header filters on report columns, so they
                        // are dropped as the five report columns disappear.
                        this.ClearReportSortAndHeader();
                    }
                    // Each of the five report columns is assigned only when its visibility differs
                    // from the target.
                    if (mControl.RCost.Visibility != tempVisibility) mControl.RCost.Visibility = tempVisibility;
                    if (mControl.RClick.Visibility != tempVisibility) mControl.RClick.Visibility = tempVisibility;
                    if (mControl.RImpression.Visibility != tempVisibility) mControl.RImpression.Visibility = tempVisibility;
                    if (mControl.RCtr.Visibility != tempVisibility) mControl.RCtr.Visibility = tempVisibility;
                    if (mControl.RCpc.Visibility != tempVisibility) mControl.RCpc.Visibility = tempVisibility;
                }, DispatcherPriority.Normal);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearReportSortAndHeader()
        {
            try
            {
                if (this.mtempOrderByArray != null)
                {
                    // Removes sorts on report columns. Example: [Cost Desc] with Cost in
                    // ReportColumns becomes an empty list, which the next step replaces with the
                    // default sort.
                    this.mtempOrderByArray.RemoveAll(s => DataGridConfig.SeniorCss.ReportColumns.Contains(s.ColumnName));
                }

                // An empty or null sort list falls back to DefaultSort; mOrderByArray is set from
                // it only when it is empty or null as well.
                if (this.mtempOrderByArray == null || this.mtempOrderByArray.Count == 0)
                {
                    this.mtempOrderByArray = DataGridConfig.SeniorCss.DefaultSort;
                    if (mOrderByArray == null || mOrderByArray.Count == 0) mOrderByArray = this.mtempOrderByArray;
                }

                // Closes each header filter stored under a report column name for this data type.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorCss)
                    && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorCss] != null)
                {
                    foreach (string k in DataGridConfig.SeniorCss.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorCss].ContainsKey(k))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.SeniorCss, k);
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


        #region some funtion

        /// <summary>
        /// True only while UpdateCheckState is setting the checkbox; it is volatile because the
        /// select handlers read it outside the dispatcher callback that writes it.
        /// </summary>
        private volatile bool mIsChecking = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Hotkey commands call the action panel directly, while menu clicks reach the same
                // methods through the wrapper methods further down.
                mActionPanelHelper.Copy();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CutItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionPanelHelper.Cut();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PasteItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionPanelHelper.Paste();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionPanelHelper.Delete();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionPanelHelper.Restore();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAllItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                SelectAllItems();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCheckState(bool? value)
        {
            if (mControl != null)
            {
                // Runs through InvokeHelper on the control at Normal priority, since it sets a UI
                // property.
                InvokeHelper.Invoke(mControl, () =>
                {
                    // Setting IsChecked raises Checked or Unchecked, which route back to
                    // SelectAllItems or SelectAllItemsCancel; the flag makes those calls return at
                    // their first check.
                    mIsChecking = true;

                    // True means all rows are selected, false means none, and null leaves the
                    // checkbox in its indeterminate state.
                    this.mControl.SelectAllCheck.IsChecked = value;

                    mIsChecking = false;
                }, DispatcherPriority.Normal);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAllItems()
        {
            try
            {
                // Returns when the call is the echo of UpdateCheckState setting the checkbox, so
                // setting the box in code never reselects rows.
                if (mIsChecking)
                    return;

                // Read before selecting: if the helper had not finished binding, the index may not
                // yet hold every row, and the checkbox is later shown as indeterminate.
                var tempIsAll = mDataGridHelper.BindingComplate;
                // Clears first and then marks each indexed uuid, so the selection ends up exactly
                // equal to the index with no leftovers.
                mDataGridHelper.ToClearSelect();
                var tempUuids = mDataGridHelper.ToGetIndexAll();
                if (tempUuids != null && tempUuids.Count > 0)
                {
                    foreach (var uu in tempUuids)
                    {
                        mDataGridHelper.ToSetSelect(uu);
                    }
                }

                // Repaints the bound rows with their new selection and reloads the edit panel for
                // the current key.
                mDataGridHelper.ToBindingDataUpdate(mtempDBKey);
                mEditPanelHelper.ToLoadData(mtempDBKey);

                // Example: with binding complete when the call started, the box shows checked;
                // with binding still running, it shows indeterminate.
                if (tempIsAll)
                {
                    UpdateCheckState(true);
                }
                else
                {
                    UpdateCheckState(null);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAllItemsCancel()
        {
            try
            {
                if (mIsChecking)
                    return;

                // Does nothing when no row is selected, which also leaves the checkbox unchanged.
                if (mDataGridHelper.ToGetSelectCount() != 0)
                {
                    mDataGridHelper.ToClearSelect();
                    mDataGridHelper.ToBindingDataUpdate(mtempDBKey);
                    mEditPanelHelper.ToLoadData(mtempDBKey);

                    UpdateCheckState(false);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 展示
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterClear()
        {
            // Removes every filter kept for this data type and then asks MainManager to display
            // the current key again.
            FilterManager.CloseAll(EDataType.SeniorCss);
            MainManager.ToDisplayCenter(mtempDBKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterHeaderClose(string aHeader)
        {
            // Removes only the header filter stored under this name, then redisplays.
            FilterManager.CloseHeaderSearch(EDataType.SeniorCss, aHeader);
            MainManager.ToDisplayCenter(mtempDBKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterTextClose()
        {
            // Removes the search-box filter, then redisplays; the box text itself is not cleared
            // here.
            FilterManager.CloseTextSearch(EDataType.SeniorCss);
            MainManager.ToDisplayCenter(mtempDBKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterTemplateClose()
        {
            // Removes the template filter, then redisplays.
            FilterManager.CloseTemplateSearch(EDataType.SeniorCss);
            MainManager.ToDisplayCenter(mtempDBKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterSQLChanged(string aHedaer, FilterSign sign, List<FilterItem> values,
            FilterEnum type, string title)
        {
            // Called when the user confirms a header popup. aHedaer is the name the popup was
            // opened with, and title is the header text, which is used for the label caption.
            List<CommonControlItem> tempValue = Convert.HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign tempSign = Convert.HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);
            MHeaderSearchItem item = new MHeaderSearchItem();
            // Union and report columns get no table name and stay unqualified in the SQL; every
            // other column is qualified with the senior-CSS table name.
            item.TableName = (DataGridConfig.SeniorCss.UnionColumns.Contains(aHedaer) || DataGridConfig.SeniorCss.ReportColumns.Contains(aHedaer) ? "" : JW_SeniorCss.TableName);
            item.SearchName = aHedaer;
            item.SearchType = EDataType.SeniorCss;
            item.SearchSign = tempSign;
            item.ValueList = new List<object>();
            item.TextList = new List<string>();

            // Items that are null or have a null value are skipped for both lists, so ValueList
            // and TextList stay index-aligned.
            foreach (var c in tempValue)
            {
                if (c != null && c.Value != null)
                {
                    item.ValueList.Add(c.Value);
                    item.TextList.Add(c.Text.ToString());
                }
            }

            var temptitle = "";
            // The caption is empty when no values survived, because each case writes a caption
            // only when values are present.
            switch (tempSign)
            {
                case ESqlSearchSign.IsNull:
                    // Example: title "Cost" with first text "x" gives "Cost:x"; the null checks
                    // still show their first chosen text.
                    if (item.ValueList.Count >= 1)
                    {
                        temptitle = string.Format("{0}:{1}", title, item.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.IsNotNull:
                    if (item.ValueList.Count >= 1)
                    {
                        temptitle = string.Format("{0}:{1}", title, item.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    // Example: title "Cost" with texts "1" and "5" gives "Cost:1-5"; with fewer
                    // than two values the caption stays empty.
                    if (item.ValueList.Count > 1)
                    {
                        temptitle = string.Format("{0}:{1}-{2}", title, item.TextList[0],
                            item.TextList[1]);
                    }
                    break;
                default:
                    // Other signs join all texts with "|". Example: title "Tag" with texts a and b
                    // gives "Tag:" followed by the sign's attached binder text, a space and "a|b".
                    if (item.ValueList.Count > 0)
                    {
                        var tempCaption = string.Join("|", item.TextList.ToArray());
                        temptitle = string.Format("{0}:{1} {2}", title,
                            tempSign.GetAttachBinderData(), tempCaption);
                    }
                    break;
            }

            // One header search holds exactly one item, and its Uuid is the column name, so the
            // stored search is keyed by the column.
            MHeaderSearch searchItem = new MHeaderSearch();
            searchItem = new MHeaderSearch();
            searchItem.Name = temptitle;
            searchItem.SearchItems = new List<MHeaderSearchItem>() { item };
            searchItem.Uuid = aHedaer;

            // The filter is stored under the column name and the view redisplays the current key,
            // so the new where clause is seen by the next ToDisplayCenterParam comparison.
            FilterManager.SetHeaderSearch(EDataType.SeniorCss, searchItem, aHedaer, temptitle);
            MainManager.ToDisplayCenter(mtempDBKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                // Exact matching follows the search box's IsExact flag.
                var tempIsExact = false;
                if (mControl.TextBox_Search.IsExact)
                {
                    tempIsExact = true;
                }
                else
                {
                    tempIsExact = false;
                }

                var tempList = mControl.TextBox_Search.GetLines();
                // Empty or missing lines close the text search instead of storing an empty one.
                if (tempList != null && tempList.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorCss, tempList, tempIsExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorCss);
                }

                var tempKey = ToGetDBKey();
                // Before the first display the key is null and nothing is redisplayed, although
                // FilterManager has already been updated.
                if (tempKey != null)
                {
                    MainManager.ToDisplayCenter(tempKey);
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// 数据清空
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearMateInfo()
        {
            try
            {
                // Called by the grid when its data is cleared: the edit panel empties, the counts
                // read zero of zero, and the checkbox unchecks.
                mEditPanelHelper.ToLoadData(null);
                mActionPanelHelper.UpdateCountTextBlock(0, 0);
                UpdateCheckState(false);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridCopyItem(object a, object b)
        {
            try
            {
                // Both arguments are cast to MSeniorCss, and Copy is called on the first with the
                // second as its argument.
                var tempItem = a as MSeniorCss;
                var tempItem1 = b as MSeniorCss;

                tempItem.Copy(tempItem1);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ItemDoubleClick(object a)
        {
            try
            {
                // Double-clicking a row selects that row's group in the tree through MainManager;
                // other object types are ignored.
                var tempItem = a as MSeniorCss;
                if (tempItem != null)
                {
                    MainManager.ToSelectTreeItem(tempItem.GroupUUID);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        // editor laod
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditorLoad()
        {
            // Reloads the edit panel for the current key once the grid's editor has loaded.
            UpdateEditPanel();
        }

        // datagrid load data
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<object> ToGridLoadData(DBKey arg1, List<long> aUUIDs, SqlColumn[] arg2)
        {
            // The static report filter is passed along, so row data carries the report range that
            // the last display compared.
            return BSeniorCss.GridLoadData(arg1, aUUIDs, mRecordReportFilter, arg2);
        }

        // DataGrid 当前选择项，个数改变
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectCountChanged(int obj1, int obj2)
        {
            try
            {
                // obj1 is the selected count and obj2 the total, in the same order
                // UpdateGridRecordCount passes them.
                mActionPanelHelper.UpdateCountTextBlock(obj1, obj2);
                // update
                if (obj2 == 0 || obj1 == 0)
                {
                    // Example: 0 of 10, or any count out of 0, gives unchecked; 10 of 10 gives
                    // checked; 3 of 10 gives indeterminate.
                    UpdateCheckState(false);
                }
                else if (obj1 == obj2)
                {
                    UpdateCheckState(true);
                }
                else
                {
                    UpdateCheckState(null);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        // datagrid  index command
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Data.Common.DbCommand ToGridSelectIndexCommand(DBKey arg1, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn arg2)
        {
            // Builds the index query with the static report filter, so the set of indexed rows
            // matches the report range that was compared.
            return BSeniorCss.GridSelectIndexCommand(arg1, mRecordReportFilter, aWheres, aSorts, arg2);
        }

        // datagrid 设置数据源选中值
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGridSetSelectValue(object obj1, bool value)
        {
            // Writes the selection onto the row model's ProSelected; a non-MSeniorCss row makes
            // the assignment throw, and the exception is logged.
            try
            {
                (obj1 as MSeniorCss).ProSelected = value;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// datagrid mSorting
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToSortBindingDataIndex(string sortKey, ListSortDirection? sortDirection)
        {
            try
            {
                // An empty key or a missing direction restores the default sort.
                if (string.IsNullOrEmpty(sortKey) || sortDirection.HasValue == false)
                {
                    mOrderByArray = DataGridConfig.SeniorCss.DefaultSort;
                }
                else
                {
                    mOrderByArray = new List<SqlSort>();
                    var col_order = ESqlOrder.Asc;
                    switch (sortDirection.Value)
                    {
                        case ListSortDirection.Ascending:
                            col_order = ESqlOrder.Asc;
                            break;
                        case ListSortDirection.Descending:
                            col_order = ESqlOrder.Desc;
                            break;
                        default:
                            col_order = ESqlOrder.Asc;
                            break;
                    }

                    // The caption column has no single SQL column, so it sorts by TargetUrl and
                    // then RulesMatch in the same direction. Example: descending gives [TargetUrl
                    // Desc, RulesMatch Desc].
                    if (sortKey == SeniorCssConfig.ProCaption)
                    {
                        var sort2 = new SqlSort();
                        sort2.ColumnName = SeniorCssConfig.TargetUrl;
                        sort2.Order = col_order;
                        sort2.TableName = JW_SeniorCss.TableName;
                        mOrderByArray.Add(sort2);

                        var sort9 = new SqlSort();
                        sort9.ColumnName = SeniorCssConfig.RulesMatch;
                        sort9.Order = col_order;
                        sort9.TableName = JW_SeniorCss.TableName;
                        mOrderByArray.Add(sort9);
                    }
                    else
                    {
                        var sort1 = new SqlSort();
                        sort1.ColumnName = sortKey;
                        sort1.Order = col_order;
                        // Uses the same table-name rule as FilterSQLChanged: union and report
                        // columns stay unqualified.
                        sort1.TableName = (DataGridConfig.SeniorCss.UnionColumns.Contains(sortKey) || DataGridConfig.SeniorCss.ReportColumns.Contains(sortKey) ? "" : JW_SeniorCss.TableName);
                        mOrderByArray.Add(sort1);
                    }
                }

                // Queues a redisplay so the sort comparison in ToDisplayCenterParam sees the new
                // list; if no key is shown yet, the null key queues a clear instead.
                ToDisplayCenter(mtempDBKey);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// datagrid update data
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateEditData()
        {
            try
            {
                // 移动选择选项时候，必须要刷新不然就显示鬼了
                if (mDataGridHelper.ToGetSelectCount() == 0)
                {
                    // With no selection left, the edit panel is loaded with null rather than the
                    // current key.
                    mEditPanelHelper.ToLoadData(null);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// datagrid record count
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateGridRecordCount()
        {
            try
            {
                // Shows the selected count against the number of rows in the index.
                mActionPanelHelper.UpdateCountTextBlock(mDataGridHelper.ToGetSelectCount(), mDataGridHelper.ToGetIndexCount());
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion

        #region other function

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateEditPanel()
        {
            try
            {
                // Loads the edit panel for the current key; the panel receives the key and reads
                // the selection itself through GetSelectedUuid.
                mEditPanelHelper.ToLoadData(mtempDBKey);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Copy()
        {
            try
            {
                // The wrappers below are the menu path into the action panel, each logging its own
                // exception.
                mActionPanelHelper.Copy();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Cut()
        {
            try
            {
                mActionPanelHelper.Cut();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Paste()
        {
            try
            {
                mActionPanelHelper.Paste();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Delete()
        {
            try
            {
                mActionPanelHelper.Delete();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteReAdd()
        {
            try
            {
                // Delete Re-Add from the menu performs the action panel's batch delete.
                mActionPanelHelper.BatchDelete();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Restore()
        {
            try
            {
                mActionPanelHelper.Restore();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Update()
        {
            try
            {
                // Select All from the menu runs the same selection as the header checkbox.
                SelectAllItems();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpItems()
        {
            try
            {
                // Upload from the menu calls the action panel's Upload.
                mActionPanelHelper.Upload();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExportItems()
        {
            try
            {
                // Internal, so code elsewhere in the assembly can start an export through this
                // helper as well as the menu.
                mActionPanelHelper.Export();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNewGroupItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Only the add-new-group hotkey reaches this; it calls the action panel's Add.
                mActionPanelHelper.Add();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        #endregion

        #region 列表配置相关
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void h_Column_ConfigClick(object sender, RoutedEventArgs e)
        {
            try
            {
                int index = 0;
                List<ColumnItem> Items = new List<ColumnItem>();
                foreach (DataGridColumn column in mControl.CenterSeniorCssGrid.Columns)
                {
                    index++;
                    // Columns whose Header is not a plain string, or is blank after trimming, are
                    // left out of the dialog and never changed by it.
                    if (column.Header.GetType() != typeof(string)) continue;

                    string header = column.Header.ToString().Trim();
                    if (string.IsNullOrEmpty(header)) continue;

                    // IsShow mirrors the current visibility, while CanEdit comes from the ExColumn
                    // attached Visible property and decides whether the dialog lists the column at
                    // all.
                    ColumnItem columnItem = new ColumnItem()
                    {
                        IsShow = column.Visibility == Visibility.Visible ? true : false,
                        CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(column),
                        ColumnName = column.SortMemberPath,
                        DisplayName = header,
                        ColumnWidth = column.ActualWidth,
                        Column = column,
                        Index = column.DisplayIndex
                    };
                    Items.Add(columnItem);
                }
                // Items are ordered by their current DisplayIndex, so the dialog lists columns in
                // the order the user sees them.
                var items = Items.OrderBy(a => a.Index).ToList();
                ObservableCollection<ColumnItem> customerColumns = new ObservableCollection<ColumnItem>();
                foreach (var item in items)
                {
                    // Only columns marked editable are offered; the others keep their settings.
                    if (item.CanEdit)
                    {
                        customerColumns.Add(item);
                    }
                }
                // The dialog works on this same collection, and the loop below reads its edits
                // back from it.
                SystemColumnOption customerDialog = new SystemColumnOption(ref customerColumns);
                customerDialog.Owner = System.Windows.Application.Current.MainWindow;
                customerDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Changes apply only when the dialog returns true; cancelling leaves every column
                // as it was.
                if (customerDialog.ShowDialog().Value)
                {
                    foreach (var item in customerColumns)
                    {
                        item.Column.Visibility = item.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // The dialog's Index is offset by 2 when written back; for example, Index
                        // 3 becomes DisplayIndex 5.
                        item.Column.DisplayIndex = item.Index + 2;
                        item.Column.Width = item.ColumnWidth;
                        item.Column.Header = item.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or applying the column settings is logged with this
                // message, and columns already changed stay changed.
                LogHelper.Log.Print.Error("列表设置失败", ex);
            }
        }
        #endregion
    }
}
