/*
 * Drives the SeniorIos grid page by connecting a CenterSeniorIos view to a DataGridHelper, an
 * action-panel helper and an edit-panel helper. It turns menu clicks, hotkeys, header filters,
 * text search and column sorts into calls on those helpers. Display requests from ToDisplayCenter
 * and ToClearDisplayCenter are queued on a LIFOTaskTimer. Its callback, LoadBindingData, compares
 * the node key, report filter, sort list and filter clauses with the values it used last time,
 * then chooses either a full index reload or a lighter refresh. Filter and sort handlers only
 * change FilterManager state or mSorts and then ask for a redisplay. State shared across these
 * paths is mKey (written under lock(this)), mSorts, mSorts1, mWheres1, mNeedReload and the static
 * mRecordReportFilter.
 */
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
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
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
using Editor.Domain.SQL.Enum;
using Pro.Common;
using Editor.Domain.CommEnum;

namespace Editor.Application.Center
{
    /// <summary>
    /// Built once per view. The constructor creates the routed commands and then runs Init, which
    /// creates every helper and the task timer, so no other member may be used before construction
    /// finishes.
    /// </summary>
    public class CenterSeniorIosHelper
    {
        #region | 成员变量 |

        #region | 各类辅助对象 |
        /// <summary>
        /// Created in Init. Every selection, index, paging and binding call in this class goes
        /// through it, so handlers that fire before Init reaches that line would find it null.
        /// </summary>
        DataGridHelper mDataGridHelper;
        /// <summary>
        /// Action-panel helper; copy, cut, paste, delete, restore, upload and export all end in
        /// calls on it, and it gets its selection, all-index and node callbacks assigned at the end
        /// of Init.
        /// </summary>
        SeniorIosActionHelper mActionHelper;
        /// <summary>
        /// Edit-panel helper; it is reloaded with mKey after loads and selection changes, and with
        /// null when the grid is cleared or nothing is selected.
        /// </summary>
        SeniorIosEditHelper mEditHelper;
        /// <summary>
        /// The view whose named controls (grid, filter label, search box, menus, key bindings) are
        /// wired in Init; ToDisplayCenter and ToClearDisplayCenter queue nothing while it is null.
        /// </summary>
        CenterSeniorIos view;
        /// <summary>
        /// 表头过滤框
        /// </summary>
        PopupFilter mPopupHeader = new PopupFilter();
        #endregion

        /// <summary>
        /// Sort wanted by the user, replaced by Grid_SortBindingDataIndex or
        /// ClearReportSortAndHeader. It starts as the same list object as mSorts1, so the two
        /// compare equal until a header click assigns a new list.
        /// </summary>
        List<SqlSort> mSorts = Editor.Domain.Config.DataGridConfig.SeniorIos.DefaultSort;

        /// <summary>
        /// 树节点过滤
        /// </summary>
        DBKey mKey;
        /// <summary>
        /// 报表过滤信息
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        #region | 整个页面数据的过滤条件 |

        /// <summary>
        /// Sort actually used by the last load. LoadBindingData compares it with mSorts and then
        /// adopts mSorts. Init hands this list object to the grid helper as DefaultSorts, so later
        /// reassigning the field does not change what the helper holds.
        /// </summary>
        List<SqlSort> mSorts1 = Editor.Domain.Config.DataGridConfig.SeniorIos.DefaultSort;

        /// <summary>
        /// Filter clauses used by the last load. It is null until the first keyed load, and
        /// LoadBindingData compares it with a fresh FilterManager result to detect filter changes.
        /// </summary>
        List<SqlWhere> mWheres1 = null;
        /// <summary>
        /// 需要重新加载
        /// </summary>
        bool mNeedReload
        {
            // Set by SetNeedReload and ClearLocalTask; LoadBindingData reads it once, clears it
            // and forces a full index reload for that run only.
            get;
            set;
        }
        #endregion

        /// <summary>
        /// 先入后出的任务表
        /// </summary>
        LIFOTaskTimer mLIFOTaskTimer;

        #region | Grid上的按钮操作，需要捕获命令 |

        /// <summary>
        /// Each command gets its own instance in the constructor, but it is attached to a view
        /// command and key binding in Init only when a hotkey is configured for it.
        /// </summary>
        RoutedCommand MyCut_Grid;
        RoutedCommand MyPaste_Grid;
        RoutedCommand MyCopy_Grid;
        RoutedCommand MyDelete_Grid;
        RoutedCommand MyDeleteReAdd_Grid;
        RoutedCommand MySelectAll_Grid;
        RoutedCommand MyRestore_Grid;
        #endregion

        /// <summary>
        /// 正在设置全选框状态，忽略其选中事件
        /// </summary>
        bool mNeedCheckSignal;
        #endregion

        #region | 构造函数 |


        /// <summary>
        /// The commands are created before Init runs because Init assigns them to the view's
        /// command bindings; view is set before Init because Init reads every control from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CenterSeniorIosHelper(CenterSeniorIos aControl)
        {
            MyCut_Grid = new RoutedCommand();
            MyPaste_Grid = new RoutedCommand();
            MyCopy_Grid = new RoutedCommand();
            MyDelete_Grid = new RoutedCommand();
            MyDeleteReAdd_Grid = new RoutedCommand();
            MyRestore_Grid = new RoutedCommand();
            MySelectAll_Grid = new RoutedCommand();

            view = aControl;
            Init();
        }

        /// <summary>
        /// 构造函数();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Init()
        {
            // Any exception here is only logged, and the wiring after the failing line is left
            // undone, so the page can come up with some menus, hotkeys or callbacks unconnected.
            try
            {
                //冻结4列
                view.CenterSeniorIosGrid.FrozenColumnCount = 4;
                //防止一列过宽
                for (int i = 0; i < view.CenterSeniorIosGrid.FrozenColumnCount; i++)
                {
                    // The width cap is applied to the first FrozenColumnCount columns; the loop
                    // needs the grid to have at least four columns, otherwise the index throws and
                    // the rest of Init is skipped.
                    view.CenterSeniorIosGrid.Columns[i].MaxWidth = 600;
                }
                // The timer is given LoadBindingData as its callback; ToDisplayCenter and
                // ToClearDisplayCenter add LIFOTaskState objects that reach that method.
                mLIFOTaskTimer = new LIFOTaskTimer(LoadBindingData);
                mActionHelper = new SeniorIosActionHelper(view.ActionPanel_SeniorIos);
                mEditHelper = new SeniorIosEditHelper(view.Edit_SeniorIos);
                // The grid helper receives the view, the grid, the custom scrollbar and the busy
                // indicator; the delegates below are set on it before InitControl runs at the end
                // of this block.
                mDataGridHelper = new DataGridHelper(view, view.CenterSeniorIosGrid, view.MyScrollBar, view.BusySign);
                // The checkbox handlers call SelectAll and UnCheckedAll; SetCheckAllState raises
                // mNeedCheckSignal around its own changes so that those programmatic toggles are
                // ignored.
                view.SelectAllCheck.Checked += SelectAllCheck_Checked;
                view.SelectAllCheck.Unchecked += SelectAllCheck_UnChecked;
                // These delegates let the generic grid helper call back into SeniorIos-specific
                // code: copying rows, loading pages, building the index query, setting selection,
                // sorting, and updating counts and the edit panel.
                mDataGridHelper.GridCopyItem = Grid_CopyItem;
                mDataGridHelper.GridDoubleClick = Grid_CellDoubleClick;
                mDataGridHelper.GridEditorLoad = Grid_EditorLoad;
                mDataGridHelper.GridLoadData = Grid_LoadData;
                mDataGridHelper.GridSelectCountChanged = Grid_SelectCountChanged;
                mDataGridHelper.GridSelectIndexCommand = Grid_SelectIndexCommand;
                mDataGridHelper.GridSetSelectValue = Grid_SetSelectValue;
                mDataGridHelper.GridSortBindingDataIndex = Grid_SortBindingDataIndex;
                mDataGridHelper.GridUpdateEditData = Grid_UpdateEditData;
                mDataGridHelper.GridUpdateRecordCount = Grid_UpdateRecordCount;
                mDataGridHelper.GridClearMateInfo = Grid_ClearMateInfo;
                // The list object is shared, not copied, so in-place edits to mSorts1 (as
                // RemoveAll in ClearReportSortAndHeader) are also seen through the helper's
                // DefaultSorts.
                mDataGridHelper.DefaultSorts = mSorts1;
                mDataGridHelper.ShowColumns = Editor.Domain.Config.DataGridConfig.SeniorIos.GridShowColumns.ToArray();
                mDataGridHelper.IndexColumn = Editor.Domain.Config.DataGridConfig.SeniorIos.IndexColumn;
                // Called only after every delegate, sort, column list and index column above has
                // been assigned.
                mDataGridHelper.InitControl();

                //一键清除过滤条件模块事件
                view.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(FilterClear_Click);
                // The filter label's close events each remove one kind of filter from
                // FilterManager and then request a redisplay.
                view.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(FilterHeaderClose_Click);
                view.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(FilterTextClose_Click);
                view.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(FilterTemplateClose_Click);


                //表头过滤
                view.CenterSeniorIosGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(View_CheckedEvent));
                //文本搜索
                view.TextBox_Search.Search += TextBox_Search_Search;
                view.Menu_Copy.Click += Menu_Copy_Click;
                view.Menu_Cut.Click += Menu_Cut_Click;
                view.Menu_Paste.Click += Menu_Paste_Click;
                view.Menu_Delete.Click += Menu_Delete_Click;
                view.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                view.Menu_Restore.Click += Menu_Restore_Click;
                view.Menu_Upload.Click += Menu_Upload_Click;
                view.Menu_SelectAll.Click += Menu_SelectAll_Click;
                view.Menu_Export.Click += Menu_Export_Click;
                view.h_Column_Config.Click += Menu_Column_Config_Click;
                #region | Grid上的按钮操作 |

                // The same pattern repeats for each command: a hotkey model found in HotkeyManager
                // binds the command, its Executed handler and the key with modifiers. When no
                // model is found, that key binding is left untouched and only the context menu
                // item runs the action.
                HotkeyModel sHotkeyModel = null;
                sHotkeyModel = HotkeyManager.GetHotkey(Editor.Domain.EditorDB.JW_SeniorIos.ctl_全选);
                if (sHotkeyModel != null)
                {
                    view.MySelectAll.Command = MySelectAll_Grid;
                    view.MySelectAll.Executed += MySelectAll_Executed;
                    view.KeyBinding_SelectAll.Key = sHotkeyModel.Key;
                    view.KeyBinding_SelectAll.Modifiers = sHotkeyModel.Modifier;
                    view.KeyBinding_SelectAll.Command = view.MySelectAll.Command;
                }
                sHotkeyModel = HotkeyManager.GetHotkey(Editor.Domain.EditorDB.JW_SeniorIos.ctl_彻底删除);
                if (sHotkeyModel != null)
                {
                    view.MyDeleteReAdd.Command = MyDeleteReAdd_Grid;
                    view.MyDeleteReAdd.Executed += MyDeleteReAdd_Executed;
                    view.KeyBinding_DeleteReAdd.Key = sHotkeyModel.Key;
                    view.KeyBinding_DeleteReAdd.Modifiers = sHotkeyModel.Modifier;
                    view.KeyBinding_DeleteReAdd.Command = view.MyDeleteReAdd.Command;
                }
                sHotkeyModel = HotkeyManager.GetHotkey(Editor.Domain.EditorDB.JW_SeniorIos.ctl_删除);
                if (sHotkeyModel != null)
                {
                    view.MyDelete.Command = MyDelete_Grid;
                    view.MyDelete.Executed += MyDelete_Executed;
                    view.KeyBinding_Delete.Key = sHotkeyModel.Key;
                    view.KeyBinding_Delete.Modifiers = sHotkeyModel.Modifier;
                    view.KeyBinding_Delete.Command = view.MyDelete.Command;
                }
                sHotkeyModel = HotkeyManager.GetHotkey(Editor.Domain.EditorDB.JW_SeniorIos.ctl_撤销);
                if (sHotkeyModel != null)
                {
                    view.MyRestore.Command = MyRestore_Grid;
                    view.MyRestore.Executed += MyRestore_Executed;
                    view.KeyBinding_Restore.Key = sHotkeyModel.Key;
                    view.KeyBinding_Restore.Modifiers = sHotkeyModel.Modifier;
                    view.KeyBinding_Restore.Command = view.MyRestore.Command;
                }
                sHotkeyModel = HotkeyManager.GetHotkey(Editor.Domain.EditorDB.JW_SeniorIos.ctl_复制);
                if (sHotkeyModel != null)
                {
                    view.MyCopy.Command = MyCopy_Grid;
                    view.MyCopy.Executed += MyCopy_Executed;
                    view.KeyBinding_Copy.Key = sHotkeyModel.Key;
                    view.KeyBinding_Copy.Modifiers = sHotkeyModel.Modifier;
                    view.KeyBinding_Copy.Command = view.MyCopy.Command;
                }
                sHotkeyModel = HotkeyManager.GetHotkey(Editor.Domain.EditorDB.JW_SeniorIos.ctl_粘贴);
                if (sHotkeyModel != null)
                {
                    view.MyPaste.Command = MyPaste_Grid;
                    view.MyPaste.Executed += MyPaste_Executed;
                    view.KeyBinding_Paste.Key = sHotkeyModel.Key;
                    view.KeyBinding_Paste.Modifiers = sHotkeyModel.Modifier;
                    view.KeyBinding_Paste.Command = view.MyPaste.Command;
                }
                sHotkeyModel = HotkeyManager.GetHotkey(Editor.Domain.EditorDB.JW_SeniorIos.ctl_剪切);
                if (sHotkeyModel != null)
                {
                    view.MyCut.Command = MyCut_Grid;
                    view.MyCut.Executed += MyCut_Executed;
                    view.KeyBinding_Cut.Key = sHotkeyModel.Key;
                    view.KeyBinding_Cut.Modifiers = sHotkeyModel.Modifier;
                    view.KeyBinding_Cut.Command = view.MyCut.Command;
                }
                #endregion
                #region | 注册操控类中用到的grid回调 |

                // The action and edit helpers do not see the grid; these callbacks let them read
                // the current selection, every loaded index and the current node key on demand.
                mEditHelper.GetSelectedUuid = GetGridSelectedUuid;
                mActionHelper.GetSelectedUuid = GetGridSelectedUuid;
                mActionHelper.GetAllUuid = GetGridAllUuid;
                mActionHelper.GetKey = GetNodeInfo;
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 获取所有选中项
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<long> GetGridSelectedUuid()
        {
            // Returns whatever the grid helper reports as selected; the edit and action helpers
            // call it through their GetSelectedUuid delegates.
            return mDataGridHelper.ToGetSelected();
        }

        /// <summary>
        /// 获取界面所有索引
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<long> GetGridAllUuid()
        {
            // Every index the grid helper holds for the current load, selected or not; used by
            // SelectAll and by the action helper.
            return mDataGridHelper.ToGetIndexAll();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        DBKey GetNodeInfo()
        {
            // Read without the lock that guards writes to mKey; null before the first keyed load
            // and after ClearLocalTask.
            return mKey;
        }
        /// <summary>
        /// Grid的复制按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            // Context-menu copy takes the same path as the action-panel copy, ActionMenuCopy; each
            // menu handler below logs exceptions instead of letting them reach WPF.
            try
            {
                ActionMenuCopy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的剪切按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ActionMenuCut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的删除按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Delete menu item ends in DeleteCompletely on the action helper, while the
                // DeleteReAdd item ends in DeleteAndReAdd.
                ActionMenuDelete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的彻底删除按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ActionMenuDeleteReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的粘贴按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ActionMenuPaste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的恢复按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ActionMenuRestore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的全选按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Menu select-all runs the same SelectAll used by the header checkbox and the
                // hotkey.
                ActionMenuSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的上传按钮被按下的时候发生的事情
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Upload is forwarded to UploadSOP on the action helper.
                ActionMenuUpload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ActionMenuExport is internal, so other classes in the assembly can trigger the
                // same export as this menu item.
                ActionMenuExport();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 一键清除过滤条件模块事件
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing all filters is followed by a redisplay request inside FilterClear.
                FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterHeaderClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's ToString() is taken as the header-search key to close, so the
                // filter label must raise this event with a sender that renders to the same key
                // HeaderPopup_Sure registered, the column name.
                FilterHeaderClose(sender.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterTextClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTextClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterTemplateClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTemplateClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 表头过滤器的方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void View_CheckedEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only toggles named FilterButton count; any other ToggleButton checked inside the
                // grid, such as row checkboxes, also bubbles here and is ignored.
                ToggleButton sToggleButton = e.OriginalSource as ToggleButton;

                if (sToggleButton != null && sToggleButton.Name == "FilterButton")
                {
                    // The filter button carries its column header in Tag; without a header or a
                    // column there is nothing to filter and the method returns.
                    DataGridColumnHeader sHeader = sToggleButton.Tag as DataGridColumnHeader;
                    if (sHeader == null)
                    {
                        return;
                    }
                    DataGridColumn sColumn = sHeader.Column;
                    if (sColumn == null)
                    {
                        return;
                    }
                    string sColumnName = sColumn.SortMemberPath.ToLower();
                    string sColumnHeader = sColumn.Header.ToString();

                    ConcurrentDictionary<string, MHeaderSearch> sHeaderSearch = new ConcurrentDictionary<string, MHeaderSearch>();
                    // The limit is checked before the column is looked at. With four header
                    // filters already active, clicking any filter button, even one for a column
                    // that is already filtered, opens only the tip popup and returns before
                    // Sure_Delegate is set.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorIos, out sHeaderSearch) && sHeaderSearch != null)
                    {
                        if (sHeaderSearch.Count >= 4)
                        {
                            mPopupHeader.Popup("", sColumnHeader, sToggleButton, FilterEnum.TipFilter, 2, false);
                            return;
                        }
                    }
                    // Assigned on each opening, so confirming any popup below calls
                    // HeaderPopup_Sure with the column name passed to Popup.
                    mPopupHeader.Sure_Delegate = HeaderPopup_Sure;
                    // Cases match the column header text exactly. A header renamed in the view
                    // without changing its case here falls to default, and no popup opens for it.
                    switch (sColumn.Header.ToString())
                    {
                        // Text columns use the column's SortMemberPath as the search name and
                        // offer the text search signs.
                        case "高级创意码":
                        case "推广组":
                        case "推广计划":
                        case "广告账户":
                            {
                                mPopupHeader.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mPopupHeader.Popup(sColumn.SortMemberPath, sColumnHeader, sToggleButton, FilterEnum.TextFilter, 2, false);
                                break;
                            }
                        // Enum columns pass a fixed property name via nameof, not SortMemberPath,
                        // together with the status or pause item lists converted for the popup.
                        case "审核状态":
                            {
                                mPopupHeader.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                                mPopupHeader.Popup(nameof(Editor.Domain.EditorDB.JW_SeniorIos.OnlineStatus), sColumnHeader, sToggleButton, FilterEnum.EnumFilter, 2, false);
                                break;
                            }
                        case "创意状态":
                            {
                                mPopupHeader.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                                mPopupHeader.Popup(nameof(Editor.Domain.EditorDB.JW_SeniorIos.Pause), sColumnHeader, sToggleButton, FilterEnum.EnumFilter, 2, false);
                                break;
                            }
                        case "创意标题1":
                        case "创意标题2":
                        case "图片URL":
                        case "移动URL":
                            {
                                mPopupHeader.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                mPopupHeader.Popup(sColumn.SortMemberPath, sColumnHeader, sToggleButton, FilterEnum.TextFilter, 2, false);
                                break;
                            }
                        case "更改时间":
                            {
                                // Date filtering uses the LastUpdateTime property name as the
                                // search name.
                                mPopupHeader.Popup(nameof(Editor.Domain.EditorDB.JW_SeniorIos.LastUpdateTime), sColumnHeader, sToggleButton, FilterEnum.DateFilter, 2, false);
                                break;
                            }
                        case "质量度":
                            {
                                // A fixed literal is passed here in place of a column path, so
                                // HeaderPopup_Sure receives that literal as aColumnName for this
                                // column.
                                mPopupHeader.Popup("精准筛选", sColumnHeader, sToggleButton, FilterEnum.DigitFilter, 2, false);
                                break;
                            }
                        case "UUID":
                        case "推广组UUID":
                        case "推广计划UUID":
                        case "广告账户UUID":
                            {
                                mPopupHeader.Popup(sColumn.SortMemberPath, sColumnHeader, sToggleButton, FilterEnum.DigitFilter, 0, false);
                                break;
                            }
                        case "编辑状态":
                            {
                                mPopupHeader.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                                // The edit-state filter uses LocalStatus as the search name and
                                // takes its choices from the tag source list.
                                mPopupHeader.Popup(nameof(Editor.Domain.EditorDB.JW_SeniorIos.LocalStatus), sColumnHeader, sToggleButton, FilterEnum.EditStateFilter, 0, true);
                                break;
                            }
                        default:
                            {
                                break;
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
        /// SelectAllCheck选中的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs while mNeedCheckSignal is false; SelectAll returns at once when the
                // checkbox change came from SetCheckAllState.
                SelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// SelectAllCheck取消选中的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectAllCheck_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the checkbox clears the selection only if something is selected; see
                // UnCheckedAll.
                UnCheckedAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 设置需要重新加载
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetNeedReload()
        {
            try
            {
                // The flag makes the next keyed LoadBindingData rebuild the index even when the
                // key, report filter, sort and filters are unchanged.
                mNeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region | GridToCenter(到通用中心的回调); |

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ToClearDisplayCenter()
        {
            try
            {
                if (view != null)
                {
                    // A task with a null parameter reaches the clear branch of LoadBindingData.
                    LIFOTaskState state = new LIFOTaskState(null);
                    mLIFOTaskTimer.AddTask(state);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (view != null)
                {
                    // A null key is queued like ToClearDisplayCenter and clears the grid; a real
                    // key is wrapped in a one-element object array, which LoadBindingData unpacks
                    // at index 0.
                    if (akey == null)
                    {
                        LIFOTaskState state = new LIFOTaskState(null);
                        mLIFOTaskTimer.AddTask(state);
                    }
                    else
                    {
                        LIFOTaskState state = new LIFOTaskState(new object[] { akey });
                        mLIFOTaskTimer.AddTask(state);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除本地任务委托，使用前保证内部为，准备新加载
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ToClearCenter()
        {
            try
            {
                // Clears right away on the calling thread, then returns only once the grid helper
                // reports BindingComplate, polling every 10 ms with no upper bound.
                ClearLocalTask();
                while (!mDataGridHelper.BindingComplate)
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
        /// 清除需要相应的参数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearLocalTask()
        {
            try
            {
                // mKey is written under lock(this), as in LoadBindingData, which also mutates it
                // under the same lock.
                lock (this)
                {
                    mKey = null;
                }
                // Set so that the next keyed load does a full index reload even if it brings back
                // the same key.
                mNeedReload = true;
                mDataGridHelper.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region | 主控调用方法(任务方法) |

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadBindingData(LIFOTaskState aTaskState)
        {
            try
            {

                // A task carrying a parameter is a display request; one without a parameter is a
                // clear request, handled in the else branch.
                if (aTaskState != null && aTaskState.TaskParam != null)
                {
                    // A task flagged as cancelled is dropped without touching any state.
                    if (aTaskState.TaskCancel)
                    {
                        return;//不需要处理
                    }
                    DBKey sKey = ((object[])aTaskState.TaskParam)[0] as DBKey;//当前的节点信息

                    // mNeedReload is consumed here, so a reload forced by SetNeedReload or
                    // ClearLocalTask happens only once.
                    bool IsNeedReload = false;
                    if (mNeedReload)
                    {
                        mNeedReload = false;
                        IsNeedReload = true;
                    }

                    // The new key is compared with the old mKey before mKey is overwritten below;
                    // swapping these steps would make the keys always equal.
                    if (!IsNeedReload && !DataGridCompare.CompareDBKey(sKey, mKey))
                    {
                        IsNeedReload = true;
                    }
                    // mKey is updated in place rather than replaced, so any holder of the same
                    // DBKey object sees the new type and key.
                    lock (this)
                    {
                        if (mKey == null)
                        {
                            mKey = new DBKey();
                        }
                        if (sKey != null)
                        {
                            mKey.DBType = sKey.GetDBType();
                            mKey.Key = sKey.Key;
                        }
                    }
                    // The recorded filter is compared first and updated afterwards, so a change in
                    // IsShowReport, StartDate or EndDate forces one full reload.
                    if (!IsNeedReload && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        IsNeedReload = true;
                    }
                    // Grid_LoadData and Grid_SelectIndexCommand read this static filter, so the
                    // report settings copied here are the ones used for later page and index
                    // queries.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    // Example: a header click stores a new list in mSorts and requests a
                    // redisplay; here mSorts1 still holds the old list, the comparison fails and
                    // the index is rebuilt in the new order.
                    if (!IsNeedReload && !DataGridCompare.CompareSqlSort(mSorts1, mSorts))
                    {
                        IsNeedReload = true;
                    }
                    mSorts1 = mSorts;
                    // Filter clauses are read fresh from FilterManager on each load; on the first
                    // load mWheres1 is null and is compared against them.
                    List<SqlWhere> sWheres = FilterManager.GetFilterSql(EDataType.SeniorIos);
                    if (!IsNeedReload && !DataGridCompare.CompareSqlWhere(mWheres1, sWheres))
                    {
                        IsNeedReload = true;
                    }
                    mWheres1 = sWheres;
                    // A full reload rebuilds the row index from the key, filters and sort;
                    // otherwise the existing index is only refreshed for the key.
                    if (IsNeedReload)
                    {
                        mDataGridHelper.ToLoadBindingDataIndex(mKey, mWheres1, mSorts1);
                    }
                    else
                    {
                        mDataGridHelper.ToBindingDataUpdate(mKey);
                    }
                    // The edit panel is reloaded for the current key after either path.
                    mEditHelper.ToLoadData(mKey);
                }
                else
                {
                    if (aTaskState.TaskCancel)
                    {
                        return;//不需要处理
                    }
                    // Clear requests, from ToClearDisplayCenter or ToDisplayCenter with a null
                    // key, empty the grid unless cancelled.
                    ClearLocalTask();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新索引数据[内部处理更新编辑数据，清理，为保持一致]
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Forwards straight to the grid helper without a try/catch, so exceptions reach the
            // caller.
            mDataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }
        /// <summary>
        /// 是否显示或者隐藏报表
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // All column changes run through the view's dispatcher. Hiding the report columns
                // also strips report sorts and report header filters, but queues no reload itself.
                InvokeHelper.InvokeOnCheck(view, () =>
                {
                    Visibility sShow = System.Windows.Visibility.Collapsed;
                    if (aShow)
                    {
                        sShow = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        sShow = System.Windows.Visibility.Collapsed;
                        ClearReportSortAndHeader();
                    }
                    // Each report column's Visibility is written only when it differs from the
                    // target value.
                    if (view.RCost.Visibility != sShow)
                    {
                        view.RCost.Visibility = sShow;
                    }
                    if (view.RClick.Visibility != sShow)
                    {
                        view.RClick.Visibility = sShow;
                    }
                    if (view.RImpression.Visibility != sShow)
                    {
                        view.RImpression.Visibility = sShow;
                    }
                    if (view.RCtr.Visibility != sShow)
                    {
                        view.RCtr.Visibility = sShow;
                    }
                    if (view.RCpc.Visibility != sShow)
                    {
                        view.RCpc.Visibility = sShow;
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// 清除报表相关的过滤条件和排序
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearReportSortAndHeader()
        {
            try
            {
                //清除排序
                if (mSorts1 != null)
                {
                    // The list is edited in place. While mSorts1 is still the same object as
                    // mSorts, DefaultSort or the helper's DefaultSorts, those see the removal too.
                    mSorts1.RemoveAll(s =>
                    {
                        return Editor.Domain.Config.DataGridConfig.SeniorIos.ReportColumns.Contains(s.ColumnName);
                    });
                }
                // Example: a grid sorted only by a report column is left with an empty list here,
                // so it falls back to DefaultSort; mSorts is replaced only if it is empty as well.
                if (mSorts1 == null || mSorts1.Count == 0)
                {
                    mSorts1 = Editor.Domain.Config.DataGridConfig.SeniorIos.DefaultSort;
                    if (mSorts == null || mSorts.Count == 0) mSorts = mSorts1;
                }
                //清除表头的过率条件
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorIos) && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorIos] != null)
                {
                    foreach (string skey in Editor.Domain.Config.DataGridConfig.SeniorIos.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorIos].ContainsKey(skey))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.SeniorIos, skey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region | Grid中的剪切 复制 粘贴; |

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MyCopy_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The Ctrl-style hotkey handlers call the action helper directly, skipping the
                // ActionMenu wrappers.
                mActionHelper.CopyData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MyCut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.CutData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MyPaste_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.PasteData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region | Grid中的删除 还原按钮; |

        /// <summary>
        /// 按下“删除”快捷键 按钮的事件();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MyDelete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The Delete hotkey runs DeleteCompletely, the same call as the Delete menu item.
                mActionHelper.DeleteCompletely();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 按下“彻底删除”的快捷键的按钮的事件()
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MyDeleteReAdd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The DeleteReAdd hotkey runs DeleteAndReAdd on the action helper.
                mActionHelper.DeleteAndReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 按下“恢复”的快捷键的按钮的事件()
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MyRestore_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 按下“全选Grid”的按钮的事件()
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MySelectAll_Executed(object sender, ExecutedRoutedEventArgs e)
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

        #endregion

        #region | 一些异步方法(设置状态)(UI线程); |

        /// <summary>
        /// 改变“SelectAllCheck”的状态的方法()
        /// </summary>  
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetCheckAllState(bool? value)
        {
            if (view != null)
            {
                // mNeedCheckSignal is raised and lowered inside the dispatched delegate. The
                // Checked and Unchecked handlers triggered by this assignment therefore see it set
                // and return without changing the selection. A null value leaves the checkbox
                // indeterminate.
                InvokeHelper.Invoke(view, () =>
                {
                    mNeedCheckSignal = true;
                    view.SelectAllCheck.IsChecked = value;
                    mNeedCheckSignal = false;
                }, DispatcherPriority.Normal);
            }
        }
        #endregion

        #region | Grid数据全选，反选等相关方法; |


        /// <summary>
        /// 总的全选（SelectAllCheck）被选中按钮的方法()
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectAll()
        {
            try
            {
                // Ignores checkbox events raised by SetCheckAllState itself; otherwise setting the
                // box to true would select everything again.
                if (mNeedCheckSignal)
                {
                    return;
                }
                // Completion is read before selecting. If the grid helper is still binding, the
                // box ends indeterminate (null) rather than checked, even though every index
                // returned now is selected.
                bool bindingComplate = mDataGridHelper.BindingComplate;
                // Selection is cleared first, then each index from ToGetIndexAll is selected one
                // by one; an empty or null list leaves nothing selected.
                mDataGridHelper.ToClearSelect();
                List<long> sIndex = mDataGridHelper.ToGetIndexAll();
                if (sIndex != null && sIndex.Count > 0)
                {
                    foreach (long ls in sIndex)
                    {
                        mDataGridHelper.ToSetSelect(ls);
                    }
                }


                // The grid and the edit panel are refreshed for the current key so they show the
                // new selection.
                mDataGridHelper.ToBindingDataUpdate(mKey);
                mEditHelper.ToLoadData(mKey);

                if (bindingComplate)
                {
                    SetCheckAllState(true);
                }
                else
                {
                    SetCheckAllState(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 总的取消反选（SelectAllCheck）取消按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UnCheckedAll()
        {
            try
            {
                if (mNeedCheckSignal)
                {
                    return;
                }

                // Nothing is done when the selection is already empty, so unchecking an empty grid
                // causes no refresh.
                if (mDataGridHelper.ToGetSelectCount() != 0)
                {
                    mDataGridHelper.ToClearSelect();
                    mDataGridHelper.ToBindingDataUpdate(mKey);
                    mEditHelper.ToLoadData(mKey);
                    SetCheckAllState(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region | Filter--过滤器控件; |

        /// <summary>
        /// 清除所有的过滤条件方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterClear()
        {
            //清除所有的过滤条件
            FilterManager.CloseAll(EDataType.SeniorIos);
            //显示界面
            MainManager.ToDisplayCenter(mKey);
        }
        /// <summary>
        /// FilterHeaderClose是过滤中Hearder的关闭按钮 (Hearder中指表头列过滤);
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterHeaderClose(string columnName)
        {
            //将表头中此过滤关闭
            FilterManager.CloseHeaderSearch(EDataType.SeniorIos, columnName);
            //显示界面
            MainManager.ToDisplayCenter(mKey);
        }
        /// <summary>
        /// 过滤器文本的关闭按钮事件();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterTextClose()
        {
            //关闭文本搜索
            FilterManager.CloseTextSearch(EDataType.SeniorIos);
            //显示界面
            MainManager.ToDisplayCenter(mKey);
        }

        /// <summary>
        /// 过滤器模板关闭按钮事件();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterTemplateClose()
        {
            //关闭模板搜索
            FilterManager.CloseTemplateSearch(EDataType.SeniorIos);
            //显示界面
            MainManager.ToDisplayCenter(mKey);
        }

        /// <summary>
        /// 过滤器确定事件();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HeaderPopup_Sure(string aColumnName, FilterSign searchSign, List<FilterItem> values, FilterEnum filterEnum, string aColumnHeader)
        {
            // The popup's items and sign are converted to the control-item and SQL sign types that
            // FilterManager stores.
            List<CommonControlItem> sItems = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign sSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(searchSign);

            MHeaderSearchItem ss = new MHeaderSearchItem();
            // Union and report columns get an empty table name, all others the SeniorIos table
            // name; Grid_SortBindingDataIndex applies the same rule to sorts.
            if (Editor.Domain.Config.DataGridConfig.SeniorIos.UnionColumns.Contains(aColumnName) || Editor.Domain.Config.DataGridConfig.SeniorIos.ReportColumns.Contains(aColumnName))
            {
                ss.TableName = "";
            }
            else
            {
                ss.TableName = Editor.Domain.EditorDB.JW_SeniorIos.TableName;
            }
            ss.SearchName = aColumnName;
            ss.SearchType = EDataType.SeniorIos;
            ss.SearchSign = sSign;
            List<object> sValueList = new List<object>();
            ss.ValueList = sValueList;
            ss.TextList = new List<string>();

            // Items whose Value is null are skipped, so ValueList and TextList stay the same
            // length and in the same order.
            foreach (CommonControlItem item in sItems)
            {
                if (item != null && item.Value != null)
                {
                    sValueList.Add(item.Value);
                    ss.TextList.Add(item.Text.ToString());
                }
            }


            // The label shown in the filter bar is built per sign. Example: Between on header 质量度
            // with texts 10 and 20 gives "质量度-10至20". Top and Bottom need one value and Between
            // needs two; with fewer, the name stays empty and the filter is still registered.
            string sname = "";
            switch (sSign)
            {
                case ESqlSearchSign.Top:
                    {
                        if (sValueList.Count >= 1)
                        {
                            sname = string.Format("{0}-{1}要靠前", aColumnHeader, ss.TextList[0]);
                        }
                        break;
                    }
                case ESqlSearchSign.Bottom:
                    {
                        if (sValueList.Count >= 1)
                        {
                            sname = string.Format("{0}-{1}要靠后", aColumnHeader, ss.TextList[0]);
                        }
                        break;
                    }
                case ESqlSearchSign.Between:
                    {
                        if (sValueList.Count > 1)
                        {
                            sname = string.Format("{0}-{1}至{2}", aColumnHeader, ss.TextList[0], ss.TextList[1]);
                        }
                        break;
                    }
                default:
                    {
                        if (sValueList.Count > 0)
                        {
                            // Other signs join every text with " or ", after the sign's attached
                            // display text, as "header-sign a or b".
                            string sValue = string.Join(" or ", ss.TextList.ToArray());
                            sname = string.Format("{0}-{1} {2}", aColumnHeader, sSign.GetAttachBinderData(), sValue);
                        }
                        break;
                    }
            }
            //到中心显示条件
            MHeaderSearch sHeaderSearch = new MHeaderSearch();
            sHeaderSearch = new MHeaderSearch();
            sHeaderSearch.Name = sname;
            sHeaderSearch.SearchItems = new List<MHeaderSearchItem>() { ss };
            // The column name serves as both Uuid and key, so FilterHeaderClose must receive this
            // same name to remove the filter.
            sHeaderSearch.Uuid = aColumnName;
            FilterManager.SetHeaderSearch(EDataType.SeniorIos, sHeaderSearch, aColumnName, sname);
            //显示界面
            MainManager.ToDisplayCenter(mKey);
        }
        /// <summary>
        /// 文本搜索（TextBox_Search）按下的方法()
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                bool sIsExact;
                // Exact matching is taken from the search box for each search.
                if (view.TextBox_Search.IsExact)
                {
                    sIsExact = true;
                }
                else
                {
                    sIsExact = false;
                }
                List<string> sLines = view.TextBox_Search.GetLines();
                // Non-empty lines set the text search; an empty box closes it instead.
                if (sLines != null && sLines.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorIos, sLines, sIsExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorIos);
                }
                DBKey sDBKey = GetNodeInfo();
                // Redisplay is requested only when a node is loaded; with no key the text filter
                // is stored and applied on the next load.
                if (sDBKey != null)
                {
                    MainManager.ToDisplayCenter(sDBKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region | Grid基本方法委托; |

        /// <summary>
        /// 清除相应的中心数据后的
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_ClearMateInfo()
        {
            try
            {
                // Run after the grid helper clears its data: the edit panel is emptied, action
                // counts reset to zero and the checkbox unchecked.
                mEditHelper.ToLoadData(null);
                mActionHelper.RefreshCount(0, 0);
                SetCheckAllState(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        // 复制项gGrid
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_CopyItem(object copyItem, object sourceItem)
        {
            try
            {
                // Both arguments are expected to be MSeniorIos; the source row's data is copied
                // into copyItem through MSeniorIos.Copy, and any exception is logged.
                MSeniorIos aCopy = copyItem as MSeniorIos;
                MSeniorIos aSource = sourceItem as MSeniorIos;
                aCopy.Copy(aSource);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///  监听表格的双击事件gGrid
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_CellDoubleClick(object item)
        {
            try
            {
                MSeniorIos sJwSeniorIos = item as MSeniorIos;
                if (sJwSeniorIos != null)
                {
                    // Double-clicking a row selects its group's node in the tree, by the row's
                    // GroupUUID.
                    MainManager.ToSelectTreeItem(sJwSeniorIos.GroupUUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Grid的编辑器出现的时候
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_EditorLoad()
        {
            EditorLoadData();
        }
        /// <summary>
        /// 分页的时候获取分页数据的回调
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<object> Grid_LoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumn)
        {
            // Page loads read the static mRecordReportFilter, so report values use the settings
            // recorded by the last LoadBindingData.
            return BSeniorIos.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumn);
        }

        /// <summary>
        /// 选中数量变化的时候Grid
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_SelectCountChanged(int reSelectCount, int recordCount)
        {
            try
            {
                mActionHelper.RefreshCount(reSelectCount, recordCount);
                // Example: 0 selected or 0 records gives an unchecked box, 10 of 10 gives checked,
                // and 3 of 10 gives indeterminate (null).
                if (recordCount == 0 || reSelectCount == 0)
                {
                    SetCheckAllState(false);
                }
                else if (reSelectCount == recordCount)
                {
                    SetCheckAllState(true);
                }
                else
                {
                    SetCheckAllState(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid的排序其子类
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DbCommand Grid_SelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
        {
            // The index query built for the grid helper also takes the recorded report filter,
            // which lets report columns be filtered and sorted.
            return BSeniorIos.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumn);
        }

        /// <summary>
        /// 设置gGrid选择数据的
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_SetSelectValue(object item, bool value)
        {
            try
            {
                MSeniorIos jw_SeniorIOS = item as MSeniorIos;
                // Sets ProSelected on the row object, the flag the grid's checkbox column is
                // expected to bind to.
                jw_SeniorIOS.ProSelected = value;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_SortBindingDataIndex(string aKey, ListSortDirection? sortDirection)
        {
            try
            {
                // An empty key or a null direction resets the sort to the configured default.
                if (string.IsNullOrEmpty(aKey) || sortDirection == null)
                {
                    mSorts = Editor.Domain.Config.DataGridConfig.SeniorIos.DefaultSort;
                }
                else
                {
                    mSorts = new List<SqlSort>();
                    ESqlOrder order = ESqlOrder.Asc;
                    switch (sortDirection)
                    {
                        case ListSortDirection.Ascending:
                            {
                                order = ESqlOrder.Asc;
                                break;
                            }
                        case ListSortDirection.Descending:
                            {
                                order = ESqlOrder.Desc;
                                break;
                            }
                        default:
                            order = ESqlOrder.Asc;
                            break;
                    }
                    // Sorting on KeyCol14 expands to two sorts in the same direction: first
                    // ImageUrllCol15, then CreativeTitlelCol8, both on the SeniorIos table.
                    if (aKey == Editor.Domain.EditorDB.JW_SeniorIos.KeyCol14)
                    {
                        SqlSort sCreativeSort = new SqlSort();
                        sCreativeSort.ColumnName = Editor.Domain.EditorDB.JW_SeniorIos.ImageUrllCol15;
                        sCreativeSort.Order = order;
                        sCreativeSort.TableName = Editor.Domain.EditorDB.JW_SeniorIos.TableName;
                        mSorts.Add(sCreativeSort);
                        SqlSort sCreativeSort1 = new SqlSort();
                        sCreativeSort1.ColumnName = Editor.Domain.EditorDB.JW_SeniorIos.CreativeTitlelCol8;
                        sCreativeSort1.Order = order;
                        sCreativeSort1.TableName = Editor.Domain.EditorDB.JW_SeniorIos.TableName;
                        mSorts.Add(sCreativeSort1);
                    }
                    else
                    {
                        SqlSort sSort = new SqlSort();
                        sSort.ColumnName = aKey;
                        sSort.Order = order;
                        // Union and report columns sort without a table name, like
                        // HeaderPopup_Sure filters.
                        if (Editor.Domain.Config.DataGridConfig.SeniorIos.UnionColumns.Contains(aKey) || Editor.Domain.Config.DataGridConfig.SeniorIos.ReportColumns.Contains(aKey))
                        {
                            sSort.TableName = "";
                        }
                        else
                        {
                            sSort.TableName = Editor.Domain.EditorDB.JW_SeniorIos.TableName;
                        }
                        mSorts.Add(sSort);
                    }
                }
                // Queues a load; LoadBindingData sees mSorts differ from mSorts1 and rebuilds the
                // index. If mKey is null, the queued task takes the clear path.
                this.ToDisplayCenter(mKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_UpdateEditData()
        {
            try
            {
                // The edit panel is emptied only when no row is selected; otherwise it keeps its
                // data.
                if (mDataGridHelper.ToGetSelectCount() == 0)
                {
                    mEditHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Grid_UpdateRecordCount()
        {
            try
            {
                // Pushes the current selected count and total index count to the action panel.
                mActionHelper.RefreshCount(mDataGridHelper.ToGetSelectCount(), mDataGridHelper.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion



        #region | 编辑面板方法; |

        /// <summary>
        /// 编辑面板加载当前节点数据的方法()
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EditorLoadData()
        {
            try
            {
                // Loads the edit panel for the current node key; it receives null before any node
                // is loaded.
                mEditHelper.ToLoadData(mKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region | ActionMenu操作Toolbar相关的方法; |

        /// <summary>
        /// ActionMenu（高级IOS操作）中的复制按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuCopy()
        {

            try
            {
                // Each ActionMenu method below forwards one action-panel operation to the action
                // helper and logs any exception.
                mActionHelper.CopyData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的剪切按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuCut()
        {

            try
            {
                mActionHelper.CutData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的删除按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuDelete()
        {

            try
            {
                mActionHelper.DeleteCompletely();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的彻底删除按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuDeleteReAdd()
        {

            try
            {
                mActionHelper.DeleteAndReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的粘贴按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuPaste()
        {

            try
            {
                mActionHelper.PasteData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的恢复按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuRestore()
        {

            try
            {
                mActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的全选按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuSelectAll()
        {

            try
            {
                // Select all from the action panel runs the same SelectAll as the checkbox and
                // hotkey.
                SelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的上传按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActionMenuUpload()
        {

            try
            {
                mActionHelper.UploadSOP();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ActionMenu（高级IOS操作）中的导出按钮的方法();
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ActionMenuExport()
        {

            try
            {
                // Export goes through ExportSOP on the action helper; this is the member called
                // from Menu_Export_Click and, being internal, from elsewhere in the assembly.
                mActionHelper.ExportSOP();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Menu_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int index = 0;

                List<AppSystem.ColumnItem> sColumnItems = new List<AppSystem.ColumnItem>();


                foreach (var column in view.CenterSeniorIosGrid.Columns)
                {
                    ++index;
                    // Only columns with a plain string header are offered; columns whose header is
                    // another object, or only whitespace, are left out of the dialog and keep
                    // their settings.
                    if (column.Header.GetType() == typeof(String))
                    {
                        string header = column.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(header))
                        {
                            AppSystem.ColumnItem item = new AppSystem.ColumnItem();
                            item.IsShow = column.Visibility == Visibility.Visible ? true : false;
                            // CanEdit comes from the ExColumn.GetVisible attached property; only
                            // columns with it true reach the dialog, though all string-headed
                            // columns are collected.
                            item.CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(column);
                            item.ColumnName = column.SortMemberPath;
                            item.DisplayName = header;
                            item.ColumnWidth = column.ActualWidth;
                            item.Column = column;
                            item.Index = column.DisplayIndex;
                            sColumnItems.Add(item);
                        }
                    }

                }

                //按照排序号进行重新排序显示
                var sShowItems = sColumnItems.OrderBy(p => p.Index).ToList();

                ObservableCollection<AppSystem.ColumnItem> sColumnList = new ObservableCollection<AppSystem.ColumnItem>();
                foreach (var item in sShowItems)
                {
                    if (item.CanEdit)
                    {
                        sColumnList.Add(item);
                    }
                }
                // The collection is passed by ref, and its items hold the real DataGridColumn
                // objects, so edits made in the dialog are written back from those same items.
                AppSystem.SystemColumnOption Wnd_Config = new AppSystem.SystemColumnOption(ref sColumnList);
                Wnd_Config.Owner = System.Windows.Application.Current.MainWindow;
                Wnd_Config.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Changes are applied only when the dialog returns true; cancelling leaves every
                // column as it was.
                if (Wnd_Config.ShowDialog().Value)
                {
                    foreach (AppSystem.ColumnItem c in sColumnList)
                    {
                        // Visibility, position, width and header text are copied from each edited
                        // item onto its column.
                        c.Column.Visibility = c.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        c.Column.DisplayIndex = c.Index + 2;
                        c.Column.Width = c.ColumnWidth;
                        c.Column.Header = c.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while collecting columns, showing the dialog or applying changes is
                // logged with a message and leaves the columns partly updated.
                LogHelper.Log.Print.Error("列设置异常", ex);
            }
        }
    }
}
