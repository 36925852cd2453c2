/*
 * Drives the sublink grid in the center pane. It connects the CenterSublink control's grid, action
 * panel, edit panel, search box, header filter popups, menu items and configurable hotkeys to one
 * DataGridHelper, one SublinkActionHelper and one SublinkEditHelper. ToDisplayCenter,
 * ToClearDisplayCenter and sort changes queue LIFOTaskState tasks on a LIFOTaskTimer.
 * TaskTimer_Work then either rebuilds the row index or only refreshes bound rows, by comparing the
 * requested key, report filter, sort and filter list with the values it recorded on the previous
 * run. Filter edits are written to FilterManager before a redisplay is requested through
 * MainManager. The static mRecordReportFilter supplies the report dates to both the row query and
 * the index query.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.Application.AppSystem;
using Pro.Common;
using Editor.Domain.CommEnum;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.Application.Center.Convert;
using Editor.BLL.EditorDB;
using System.Data.Common;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using Pro.ExControls.UserControls.Filter;
using Pro.ExControls.AttachedProperty;

namespace Editor.Application.Center
{
    /// <summary>
    /// 子链中间区域
    /// </summary>
    public class CenterSublinkHelper
    {
        #region 内部控件使用对象

        /// <summary>
        /// Datagird控制对象
        /// </summary>
        DataGridHelper gridControl;

        /// <summary>
        /// 操作对象
        /// </summary>
        SublinkActionHelper actionHelper;
        /// <summary>
        /// 修改对象
        /// </summary>
        SublinkEditHelper editHelper;
        /// <summary>
        /// 中间界面对象
        /// </summary>
        CenterSublink controlMain;

        /// <summary>
        /// 头部搜索弹出框
        /// </summary>
        PopupFilter headPopup = new PopupFilter();

        /// <summary>
        /// 常规搜索排序表达式
        /// </summary>
        List<SqlSort> gridSorts = DataGridConfig.Sublink.DefaultSort;

        /// <summary>
        /// 编辑数据库类型与UUID
        /// </summary>
        DBKey dbKey = null;

        #endregion

        /// <summary>
        /// 报告过滤器
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        /// 常规搜索排序表达式_记录
        /// </summary>
        List<SqlSort> _gridSorts = DataGridConfig.Sublink.DefaultSort;

        /// <summary>
        /// 常规搜索wheres表达式_记录
        /// </summary>
        List<SqlWhere> _gridWheres = null;

        /// <summary>
        /// 任务定时器
        /// </summary>
        LIFOTaskTimer taskTimer = null;

        /// <summary>
        /// 全选
        /// </summary>
        RoutedCommand Command_Or = new RoutedCommand();
        /// <summary>
        /// 快捷操作
        /// </summary>
        RoutedCommand Command_And = new RoutedCommand();
        /// <summary>
        /// 删除
        /// </summary>
        RoutedCommand Command_Exclude = new RoutedCommand();
        /// <summary>
        /// 恢复
        /// </summary>
        RoutedCommand Command_Contain = new RoutedCommand();
        /// <summary>
        /// 复制
        /// </summary>
        RoutedCommand Command_Replace = new RoutedCommand();
        /// <summary>
        /// 粘贴
        /// </summary>
        RoutedCommand Command_Export = new RoutedCommand();
        /// <summary>
        /// 剪切
        /// </summary>
        RoutedCommand Command_Search = new RoutedCommand();
        /// <summary>
        /// Set by SetNeedReload and ClearCenter, and consumed by the next TaskTimer_Work run. That
        /// run then rebuilds the row index even when the key, report filter, sorts and filters all
        /// match what was recorded before.
        /// </summary>
        bool IsNeedReload = false;

        /// <summary>
        /// 子链中间区域控制对象
        /// </summary>
        /// <param name="aControl">控件对象</param>
        public CenterSublinkHelper(CenterSublink aControl)
        {
            // The control is stored before ControlLoad runs, because ControlLoad reads the
            // control's grid, panels, menu items and key bindings through it.
            controlMain = aControl;
            ControlLoad();
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        void ControlLoad()
        {
            // All wiring happens inside this one try. If any step throws, every later step is
            // skipped and the exception is only logged, so the handlers, hotkeys and helper
            // callbacks below it stay unbound.
            try
            {
                // Freezes the first four columns against horizontal scrolling, and the loop caps
                // each of them at a maximum width of 600. The loop indexes Columns directly, so
                // the grid must already define at least four columns.
                controlMain.CenterSublinkGrid.FrozenColumnCount = 4;
                for (int i = 0; i < controlMain.CenterSublinkGrid.FrozenColumnCount; i++)
                {
                    controlMain.CenterSublinkGrid.Columns[i].MaxWidth = 600;
                }

                // The timer is created before the helpers, so a display request can be queued as
                // soon as wiring finishes. Each queued LIFOTaskState is handed to TaskTimer_Work.
                taskTimer = new LIFOTaskTimer(TaskTimer_Work);

                // The action panel helper gets its selection, all-index and key callbacks at the
                // end of this method. Until then it has no way to read the grid.
                actionHelper = new SublinkActionHelper(controlMain.ActionPanel_Sublink);

                // The edit panel helper is loaded with the current key from TaskTimer_Work, the
                // selection handlers and Grid_EditorLoadRun, and with null whenever the selection
                // empties.
                editHelper = new SublinkEditHelper(controlMain.Edit_Sublink);

                // The grid helper gets the control, the grid, the external scroll bar and the busy
                // indicator. It owns the row index, the selection and the binding state that this
                // class reads back through its To* methods.
                gridControl = new DataGridHelper(controlMain, controlMain.CenterSublinkGrid, controlMain.MyScrollBar, controlMain.BusySign);
                // Both checkbox handlers return at once while ISetSelectAllChecked is raised. This
                // is how SetSelectAllCheck changes the box without re-running the selection.
                controlMain.SelectAllCheck.Checked += SelectAllCheck_Checked;
                controlMain.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;

                // DataGridHelper calls back through these delegates. Grid_LoadData and
                // Grid_SelectIndexCommand build the queries; the remaining callbacks keep counts,
                // selection, the editor, the checkbox and sort state in step with the grid.
                gridControl.GridCopyItem = Grid_CopyItem;
                gridControl.GridDoubleClick = Grid_DoubleClick;
                gridControl.GridEditorLoad = Grid_EditorLoad;
                gridControl.GridLoadData = Grid_LoadData;
                gridControl.GridSelectCountChanged = Grid_SelectCountChanged;
                gridControl.GridSelectIndexCommand = Grid_SelectIndexCommand;
                gridControl.GridSetSelectValue = Grid_SetSelectValue;
                gridControl.GridSortBindingDataIndex = Grid_SortBindingDataIndex;
                gridControl.GridUpdateEditData = Grid_UpdateEditData;
                gridControl.GridUpdateRecordCount = Grid_UpdateRecordCount;
                gridControl.GridClearMateInfo = Grid_ClearMateInfo;

                //初始化操作类型
                gridControl.DefaultSorts = this._gridSorts;
                // Visible columns and the index column come from the sublink grid configuration.
                // The default sort is the recorded _gridSorts list, the same list TaskTimer_Work
                // later compares and passes to ToLoadBindingDataIndex.
                gridControl.ShowColumns = DataGridConfig.Sublink.GridShowColumns.ToArray();
                gridControl.IndexColumn = DataGridConfig.Sublink.IndexColumn;
                // Called only after every callback and column setting above has been assigned.
                gridControl.InitControl();

                //过滤相关
                controlMain.Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
                // Each label-bar close event removes one kind of sublink filter from FilterManager
                // and then requests a redisplay with the current key.
                controlMain.Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;
                controlMain.Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
                controlMain.Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;
                // Registered as a routed handler on the grid for ToggleButton.CheckedEvent, so
                // toggles inside column headers bubble up to AddressChecked. AddressChecked then
                // picks out the toggle named HeadPopup.
                controlMain.CenterSublinkGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(AddressChecked));

                //搜索
                controlMain.TextBox_Search.Search += TextBox_Search_Search;
                // Each menu item runs through a click wrapper and a *Run method, and both of them
                // catch and log. An exception from the action helper therefore never leaves the
                // click handler.
                controlMain.Menu_Copy.Click += Menu_Copy_Click;
                controlMain.Menu_Cut.Click += Menu_Cut_Click;
                controlMain.Menu_Paste.Click += Menu_Paste_Click;
                controlMain.Menu_Delete.Click += Menu_Delete_Click;
                controlMain.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                controlMain.Menu_Restore.Click += Menu_Restore_Click;
                controlMain.Menu_Upload.Click += Menu_Upload_Click;
                controlMain.Menu_SelectAll.Click += Menu_SelectAll_Click;
                controlMain.Menu_Export.Click += Menu_Export_Click;
                controlMain.h_Column_Config.Click += H_Column_Config_Click;


                //快捷键绑定
                var hotkey = HotkeyManager.GetHotkey(HotKeyEnum.OR.ToString());
                // A hotkey is bound only when HotkeyManager returns an entry for it. The
                // KeyBinding_* command gets its Executed handler, and the M_KeyBinding_* input
                // binding gets the configured key, modifier and that same command. The handlers
                // decide the behaviour, not the enum names: OR selects all, AND adds, Exclude
                // deletes, Contain restores, Replace copies, Export pastes and Search cuts.
                if (hotkey != null)
                {
                    controlMain.KeyBinding_Or.Command = Command_Or;
                    controlMain.KeyBinding_Or.Executed += KeyBinding_Or_Executed;
                    controlMain.M_KeyBinding_Or.Key = hotkey.Key;
                    controlMain.M_KeyBinding_Or.Modifiers = hotkey.Modifier;
                    controlMain.M_KeyBinding_Or.Command = controlMain.KeyBinding_Or.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotKeyEnum.AND.ToString());
                if (hotkey != null)
                {
                    controlMain.KeyBinding_And.Command = Command_And;
                    controlMain.KeyBinding_And.Executed += KeyBinding_And_Executed;
                    controlMain.M_KeyBinding_And.Key = hotkey.Key;
                    controlMain.M_KeyBinding_And.Modifiers = hotkey.Modifier;
                    controlMain.M_KeyBinding_And.Command = controlMain.KeyBinding_And.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotKeyEnum.Exclude.ToString());
                if (hotkey != null)
                {
                    controlMain.KeyBinding_Exclude.Command = Command_Exclude;
                    controlMain.KeyBinding_Exclude.Executed += KeyBinding_Exclude_Executed;
                    controlMain.M_KeyBinding_Exclude.Key = hotkey.Key;
                    controlMain.M_KeyBinding_Exclude.Modifiers = hotkey.Modifier;
                    controlMain.M_KeyBinding_Exclude.Command = controlMain.KeyBinding_Exclude.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotKeyEnum.Contain.ToString());
                if (hotkey != null)
                {
                    controlMain.KeyBinding_Contains.Command = Command_Contain;
                    controlMain.KeyBinding_Contains.Executed += KeyBinding_Contains_Executed;
                    controlMain.M_KeyBinding_Contains.Key = hotkey.Key;
                    controlMain.M_KeyBinding_Contains.Modifiers = hotkey.Modifier;
                    controlMain.M_KeyBinding_Contains.Command = controlMain.KeyBinding_Contains.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotKeyEnum.Replace.ToString());
                if (hotkey != null)
                {
                    controlMain.KeyBinding_Replace.Command = Command_Replace;
                    controlMain.KeyBinding_Replace.Executed += KeyBinding_Replace_Executed;
                    controlMain.M_KeyBinding_Replace.Key = hotkey.Key;
                    controlMain.M_KeyBinding_Replace.Modifiers = hotkey.Modifier;
                    controlMain.M_KeyBinding_Replace.Command = controlMain.KeyBinding_Replace.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotKeyEnum.Export.ToString());
                if (hotkey != null)
                {
                    controlMain.KeyBinding_Export.Command = Command_Export;
                    controlMain.KeyBinding_Export.Executed += KeyBinding_Export_Executed;
                    controlMain.M_KeyBinding_Export.Key = hotkey.Key;
                    controlMain.M_KeyBinding_Export.Modifiers = hotkey.Modifier;
                    controlMain.M_KeyBinding_Export.Command = controlMain.KeyBinding_Export.Command;
                }

                hotkey = HotkeyManager.GetHotkey(HotKeyEnum.Search.ToString());
                if (hotkey != null)
                {
                    controlMain.KeyBinding_Search.Command = Command_Search;
                    controlMain.KeyBinding_Search.Executed += KeyBinding_Search_Executed;
                    controlMain.M_KeyBinding_Search.Key = hotkey.Key;
                    controlMain.M_KeyBinding_Search.Modifiers = hotkey.Modifier;
                    controlMain.M_KeyBinding_Search.Command = controlMain.KeyBinding_Search.Command;
                }
                //操作类请求
                editHelper.GetSelectedUuid = GetSelected;
                actionHelper.GetSelectedUuid = GetSelected;
                actionHelper.GetAllUuid = GetAllUuid;
                actionHelper.GetKey = GetKey;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 根据选择获取数据块
        /// </summary>
        /// <returns></returns>
        List<long> GetSelected()
        {
            // Returns the index values the grid helper currently marks as selected. Both helper
            // panels call this through their GetSelectedUuid delegate.
            return gridControl.ToGetSelected();
        }
        /// <summary>
        /// 获取所有数据的UUID
        /// </summary>
        /// <returns></returns>
        List<long> GetAllUuid()
        {
            // Returns every index value the grid helper holds for the current result set. The
            // action panel reads it through GetAllUuid.
            return gridControl.ToGetIndexAll();
        }

        /// <summary>
        /// 获取当前编辑数据库对象
        /// </summary>
        /// <returns></returns>
        DBKey GetKey()
        {
            // Returns the key last filled in by TaskTimer_Work, or null after ClearCenter. The
            // writes to dbKey happen under lock (this); this read does not take the lock.
            return dbKey;
        }
        #region 界面操作绑定

        /// <summary>
        /// 复制操作
        /// </summary>
        void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each menu click delegates to its *Run method, which calls one action helper
                // button method.
                Menu_CopyRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 剪切操作
        /// </summary>
        void Menu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_CutRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 删除再添加
        /// </summary>
        void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_DeleteReAddRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 粘贴操作
        /// </summary>
        void Menu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_PasteRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 恢复
        /// </summary>
        void Menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_RestoreRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选操作
        /// </summary>
        void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_SelectAllRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 导出数据操作
        /// </summary>
        void Menu_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_ExportRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 删除操作
        /// </summary>
        void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_DeleteRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 重传推广计划
        /// </summary>
        void Menu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu_UploadRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 过滤相关操作绑定

        /// <summary>
        /// 过滤清空
        /// </summary>
        void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes every sublink filter and redisplays.
                FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// 关闭一个表头过滤
        /// </summary>
        void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's string form is passed on as the header-search key to close.
                FilterHeaderClose(sender.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 关闭搜索框过滤
        /// </summary>
        void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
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
        /// <summary>
        /// 关闭搜索模板过滤
        /// </summary>
        void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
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
        #endregion

        /// <summary>
        /// 表头过滤器
        /// </summary>
        void AddressChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a toggle named HeadPopup whose Tag is a DataGridColumnHeader with a column
                // opens a popup. Any other toggle checked inside the grid is ignored.
                if (e.OriginalSource is ToggleButton)
                {
                    ToggleButton button = e.OriginalSource as ToggleButton;
                    if (button != null && button.Name == "HeadPopup")
                    {
                        var header = button.Tag as DataGridColumnHeader;
                        if (header == null) { return; }
                        var column = header.Column;
                        if (column == null) { return; }

                        // value is computed but not used below; the filter key passed to the popup
                        // is the column's name in the sublink table or its report.
                        var value = column.SortMemberPath.ToLower();
                        // The header text, not a binding path, picks the filter kind in the switch
                        // below. Changing a header's text in the view therefore changes which case
                        // matches.
                        var Title = column.Header.ToString();

                        //表头过滤数量已满时只提示
                        ConcurrentDictionary<string, MHeaderSearch> BaseInfoFilter = new ConcurrentDictionary<string, MHeaderSearch>();


                        // Header filters for sublinks are capped at four. With four or more
                        // already stored, the popup opens only in TipFilter mode with an empty
                        // key, and the handler returns before the save callback is assigned.
                        if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Sublink, out BaseInfoFilter))
                        {
                            if (BaseInfoFilter != null && BaseInfoFilter.Count >= 4)
                            {
                                this.headPopup.Popup("", Title, button, FilterEnum.TipFilter, 2);
                                return;
                            }
                        }


                        // Assigned on every open. HeadPopupSure receives the key given to Popup as
                        // its uuid argument, along with the chosen sign, values, filter kind and
                        // title.
                        this.headPopup.Sure_Delegate = HeadPopupSure;

                        // Enum columns fill FilterItemSource with their fixed choices, and text
                        // columns fill FilterSignSource with the header search signs. Date and
                        // number columns set neither. A header text not listed here opens no
                        // popup. The first Popup argument becomes the filter key: a sublink field
                        // name, a FilterEnum name, a report field name, or the literal Ctr or Cpc.
                        switch (Title)
                        {
                            case "在线":
                                this.headPopup.FilterItemSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                                this.headPopup.Popup(nameof(JW_Sublink.OnlineStatus), Title, button, FilterEnum.EnumFilter, 2);
                                break;
                            case "运行":
                                this.headPopup.FilterItemSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                                this.headPopup.Popup(nameof(JW_Sublink.Pause), Title, button, FilterEnum.EnumFilter, 2);
                                break;
                            case "名称":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.Name.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "规划师关键词":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.IdeaWords.ToString(), Title, button, FilterEnum.TextFilter, 2);

                                break;
                            case "修改时间":
                                this.headPopup.Popup(nameof(JW_Sublink.LastUpdateTime), Title, button, FilterEnum.DateFilter, 2);
                                break;
                            case "消费":
                                // Report figures are filtered by JW_SublinkRpt field names or by
                                // the literals Ctr and Cpc. HeadPopupSure stores any key listed in
                                // ReportColumns or UnionColumns with an empty table name.
                                this.headPopup.Popup(nameof(JW_SublinkRpt.Cost), Title, button, FilterEnum.DigitFilter, 2);
                                break;
                            case "点击":
                                this.headPopup.Popup(nameof(JW_SublinkRpt.Click), Title, button, FilterEnum.DigitFilter, 0);
                                break;
                            case "展现":
                                this.headPopup.Popup(nameof(JW_SublinkRpt.Impression), Title, button, FilterEnum.DigitFilter, 0);
                                break;
                            case "CTR":
                                this.headPopup.Popup("Ctr", Title, button, FilterEnum.DigitFilter, 0);
                                break;
                            case "CPC":
                                this.headPopup.Popup("Cpc", Title, button, FilterEnum.DigitFilter, 0);
                                break;
                            case "操作人":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.Editor.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "客户端ID":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.Account.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "计划ID":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(nameof(JW_Sublink.PlanID), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "区域ID":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.RegionID.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "单元ID":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.GroupID.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "关键词ID":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.CriID.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "创意ID":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.AdID.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "备注":
                                this.headPopup.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                this.headPopup.Popup(FilterEnum.Remark.ToString(), Title, button, FilterEnum.TextFilter, 2);
                                break;
                            case "标签":
                                this.headPopup.FilterItemSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                                // The tag column filters on LocalStatus with EditStateFilter and
                                // passes one extra true argument, which no other case passes.
                                this.headPopup.Popup(nameof(JW_Sublink.LocalStatus), Title, button, FilterEnum.EditStateFilter, 0, true);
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


        void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking the box selects every row. SelectAllCheckRun returns early when
                // SetSelectAllCheck caused the change.
                SelectAllCheckRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unchecking clears the selection only when something is selected, and it is also
                // skipped during SetSelectAllCheck.
                SelectAllUncheckedRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 中间界面需要重载表格数据
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Only raises the flag; nothing is queued here. The reload happens on the next
                // task that carries a key.
                IsNeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 显示界面信息
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (controlMain != null)
                {
                    // A task built with a null argument reaches the clearing branch of
                    // TaskTimer_Work instead of loading data.
                    var TaskState = new LIFOTaskState(null);
                    taskTimer.AddTask(TaskState);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        ///显示主界面
        /// </summary>
        /// <param name="akey">编辑对象UUID信息</param>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (controlMain != null)
                {
                    // A null key queues the same empty task as ToClearDisplayCenter. A non-null
                    // key queues a load task carrying that key.
                    if (akey == null)
                    {
                        var TaskState = new LIFOTaskState(null);
                        taskTimer.AddTask(TaskState);
                    }
                    else
                    {
                        var TaskState = new LIFOTaskState(akey);
                        taskTimer.AddTask(TaskState);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空界面信息
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Blocks the calling thread, polling every 10 ms, until the grid helper reports
                // BindingComplate. If the flag never becomes true, this call does not return.
                ClearCenter();
                while (!gridControl.BindingComplate)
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
        /// 清空
        /// </summary>
        void ClearCenter()
        {
            try
            {
                // dbKey is written under lock (this) here and in TaskTimer_Work. Raising
                // IsNeedReload forces a full index rebuild the next time any key is shown, even
                // the key that was just cleared.
                lock (this)
                {
                    dbKey = null;
                }
                IsNeedReload = true;
                // Empties the grid's bound data through the helper.
                gridControl.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 定时任务调用
        /// </summary>
        /// <param name="state"></param>
        void TaskTimer_Work(LIFOTaskState state)
        {
            try
            {
                // A task carrying a parameter list loads or refreshes the grid and editor. Any
                // other task clears the center.
                if (state != null && state.TaskParam != null)
                {
                    // A task cancelled before it runs does nothing, so the state from the previous
                    // task stays as it was.
                    if (state.TaskCancel) { return; }

                    // The first parameter may be null. In that case the stored dbKey keeps its
                    // type and key, and it is only created if it was null.
                    DBKey paramDBKey = state.TaskParam[0] as DBKey;

                    // Decides between a full index reload and a row refresh. Each check runs only
                    // while needGridLoad is still false, but every recorded value is overwritten
                    // on each run, so the next task compares against this one. Example: the key,
                    // report filter and filters are unchanged, but Grid_SortBindingDataIndex
                    // replaced gridSorts. CompareSqlSort then fails, needGridLoad becomes true,
                    // and _gridSorts takes the new list.
                    bool needGridLoad = false;
                    // As the first check, this consumes any pending reload request on every keyed
                    // run.
                    if (!needGridLoad && IsNeedReload)
                    {
                        IsNeedReload = false;
                        needGridLoad = true;
                    }
                    // The comparison runs before the assignment below, which is what detects a
                    // switch to a different key.
                    if (!needGridLoad && !DataGridCompare.CompareDBKey(paramDBKey, dbKey))
                    {
                        needGridLoad = true;
                    }
                    lock (this)
                    {
                        // dbKey is created on first use, so after this block the grid and editor
                        // always receive a non-null key object, even when the task's key is null.
                        if (dbKey == null)
                        {
                            dbKey = new DBKey();
                        }
                        if (paramDBKey != null)
                        {
                            // The type and key are copied into the existing object rather than
                            // replacing it, so a reference obtained earlier through GetKey sees
                            // the new values.
                            dbKey.DBType = paramDBKey.GetDBType();
                            dbKey.Key = paramDBKey.Key;
                        }
                    }

                    // The report settings are copied into the static record after the comparison.
                    // A changed date range or show-report switch therefore causes one reload, and
                    // Grid_LoadData and Grid_SelectIndexCommand then query with the new dates.
                    if (!needGridLoad && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        needGridLoad = true;
                    }
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    // gridSorts is the order last requested by a header click; _gridSorts is the
                    // order last applied to the grid.
                    if (!needGridLoad && !DataGridCompare.CompareSqlSort(_gridSorts, gridSorts))
                    {
                        needGridLoad = true;
                    }
                    _gridSorts = gridSorts;

                    // Rebuilt from FilterManager on every run, so header, text and template filter
                    // changes made anywhere show up here as a different where list.
                    List<SqlWhere> Wheres = FilterManager.GetFilterSql(EDataType.Sublink);
                    if (!needGridLoad && !DataGridCompare.CompareSqlWhere(_gridWheres, Wheres))
                    {
                        needGridLoad = true;
                    }
                    _gridWheres = Wheres;

                    //界面赋值
                    if (needGridLoad)
                    {
                        // A reload rebuilds the row index from the key, filters and sorts.
                        // Otherwise only the already bound rows are refreshed for the key, and the
                        // index and selection stay as they are.
                        gridControl.ToLoadBindingDataIndex(dbKey, _gridWheres, _gridSorts);
                    }
                    else
                    {
                        gridControl.ToBindingDataUpdate(dbKey);
                    }
                    //编辑界面赋值
                    editHelper.ToLoadData(dbKey);
                }
                else
                {
                    // Cancelled clear tasks are skipped as well. Otherwise the key is dropped and
                    // the grid emptied through ClearCenter.
                    if (state.TaskCancel) { return; }
                    ClearCenter();
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 表格插入新的数据
        /// </summary>
        /// <param name="aKey">数据库对象</param>
        /// <param name="aAddDatas">需要插入的数据</param>
        /// <param name="aDeleteUuids">要删除的UUID</param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes the added and deleted index values straight to the grid helper. There is no
            // try/catch here, unlike the other public methods, so exceptions reach the caller.
            gridControl.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        /// <summary>
        /// 显示/隐藏报告数据
        /// </summary>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The visibility change runs through InvokeHelper.InvokeOnCheck on the control.
                // Hiding first drops sorts and header filters on the configured report columns,
                // and it does so before the columns collapse.
                InvokeHelper.InvokeOnCheck(controlMain, () =>
                {
                    Visibility tVisibility = Visibility.Collapsed;
                    if (aShow)
                    {
                        tVisibility = Visibility.Visible;
                    }
                    else
                    {
                        //清空默认排序
                        //清空表头过滤
                        tVisibility = Visibility.Collapsed;
                        ClearReportSortAndHeader();
                    }
                    // A column is assigned only when its visibility actually differs, so columns
                    // already in the requested state are left untouched.
                    if (controlMain.RCost.Visibility != tVisibility)
                    {
                        controlMain.RCost.Visibility = tVisibility;
                    }
                    if (controlMain.RClick.Visibility != tVisibility)
                    {
                        controlMain.RClick.Visibility = tVisibility;
                    }
                    if (controlMain.RImpression.Visibility != tVisibility)
                    {
                        controlMain.RImpression.Visibility = tVisibility;
                    }
                    if (controlMain.RCtr.Visibility != tVisibility)
                    {
                        controlMain.RCtr.Visibility = tVisibility;
                    }
                    if (controlMain.RCpc.Visibility != tVisibility)
                    {
                        controlMain.RCpc.Visibility = tVisibility;
                    }
                }
                );
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空关于报告的数据
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                //清空默认排序
                if (_gridSorts != null)
                {
                    // Removes in place the sort entries whose column is a configured report column
                    // from the applied sort list. When nothing remains, the default sort is used,
                    // and gridSorts is reset as well only if it is itself null or empty.
                    _gridSorts.RemoveAll(s => DataGridConfig.Sublink.ReportColumns.Contains(s.ColumnName));
                }
                if (_gridSorts == null || _gridSorts.Count == 0)
                {
                    _gridSorts = DataGridConfig.Sublink.DefaultSort;
                    if (gridSorts == null || gridSorts.Count == 0) gridSorts = _gridSorts;
                }
                //清空表头过滤
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Sublink) && FilterManager.MainFilter.HeaderSearch[EDataType.Sublink] != null)
                {
                    // Closes the stored header filter of every report column that has one. This
                    // method requests no redisplay itself; the caller decides when the grid
                    // reloads.
                    foreach (var column in DataGridConfig.Sublink.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.Sublink].ContainsKey(column))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.Sublink, column);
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
        /// 全选快捷键
        /// </summary>
        void KeyBinding_Or_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Bound to Command_Or, and runs the same selection as checking the box.
                SelectAllCheckRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 快捷操作
        /// </summary>
        void KeyBinding_And_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Bound to Command_And, and runs the action panel's add button.
                actionHelper.Button_Add_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 删除快捷键
        /// </summary>
        void KeyBinding_Exclude_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Bound to Command_Exclude, and runs the action panel's delete button.
                actionHelper.Button_Delete_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 恢复快捷键
        /// </summary>
        void KeyBinding_Contains_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Bound to Command_Contain, and runs the action panel's restore.
                actionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制快捷键
        /// </summary>
        void KeyBinding_Replace_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Bound to Command_Replace, and runs the action panel's copy button.
                actionHelper.Button_Copy_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴快捷键
        /// </summary>
        void KeyBinding_Export_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Bound to Command_Export, and runs the action panel's paste button.
                actionHelper.Button_Paste_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切快捷键
        /// </summary>
        void KeyBinding_Search_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Bound to Command_Search, and runs the action panel's cut button.
                actionHelper.Button_Cut_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置全选框选中状态
        /// </summary>
        bool ISetSelectAllChecked = false;

        /// <summary>
        /// 操作表格选择设置全选框状态
        /// </summary>
        /// <param name="value"></param>
        void SetSelectAllCheck(bool? value)
        {
            // Sets the checkbox through InvokeHelper.Invoke with ISetSelectAllChecked raised. The
            // Checked and Unchecked handlers fired by the assignment then return immediately
            // instead of changing the selection again. A null value shows the indeterminate state.
            if (controlMain != null)
            {
                InvokeHelper.Invoke(controlMain, () =>
                {
                    ISetSelectAllChecked = true;
                    controlMain.SelectAllCheck.IsChecked = value;
                    ISetSelectAllChecked = false;
                }
                );
            }
        }
        #endregion

        #region 内部实现方法
        /// <summary>
        /// 复制操作
        /// </summary>
        void Menu_CopyRun()
        {
            try
            {
                // Copies the selected rows through the action panel.
                actionHelper.Button_Copy_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 剪切操作
        /// </summary>
        void Menu_CutRun()
        {
            try
            {
                actionHelper.Button_Cut_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 删除再添加操作
        /// </summary>
        void Menu_DeleteReAddRun()
        {
            try
            {
                // Runs the action panel's delete-and-add-again operation.
                actionHelper.Button_DeleteReAdd_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 粘贴操作
        /// </summary>
        void Menu_PasteRun()
        {
            try
            {
                actionHelper.Button_Paste_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 恢复
        /// </summary>
        void Menu_RestoreRun()
        {
            try
            {
                actionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        void Menu_SelectAllRun()
        {
            try
            {
                SelectAllCheckRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        internal void Menu_ExportRun()
        {
            try
            {
                // Internal, so code outside this class can start an export through the action
                // panel.
                actionHelper.Button_Export_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 删除
        /// </summary>
        void Menu_DeleteRun()
        {
            try
            {
                actionHelper.Button_Delete_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 重传到新计划
        /// </summary>
        void Menu_UploadRun()
        {
            try
            {
                // Runs the action panel's upload button.
                actionHelper.Button_Upload_OnClick();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 过滤清空
        /// </summary>
        void FilterClear()
        {
            // Closes every sublink filter kind, then requests a redisplay through MainManager with
            // the current key, which may be null.
            FilterManager.CloseAll(EDataType.Sublink);
            MainManager.ToDisplayCenter(dbKey);
        }

        /// <summary>
        /// 关闭一个表头过滤
        /// </summary>
        void FilterHeaderClose(string uuid)
        {
            // Removes the header filter stored under the given key, then redisplays.
            FilterManager.CloseHeaderSearch(EDataType.Sublink, uuid);
            MainManager.ToDisplayCenter(dbKey);
        }
        /// <summary>
        /// 关闭搜索框过滤
        /// </summary>
        void FilterTextClose()
        {
            // Removes the search-box filter, then redisplays.
            FilterManager.CloseTextSearch(EDataType.Sublink);
            MainManager.ToDisplayCenter(dbKey);
        }
        /// <summary>
        /// 关闭搜索模板过滤
        /// </summary>
        void FilterTemplateClose()
        {
            // Removes the template filter, then redisplays.
            FilterManager.CloseTemplateSearch(EDataType.Sublink);
            MainManager.ToDisplayCenter(dbKey);
        }

        /// <summary>
        /// 弹出框保存事件
        /// </summary>
        void HeadPopupSure(string uuid, FilterSign sign, List<FilterItem> values, FilterEnum filter, string title)
        {
            //记录表头过滤查询信息
            List<CommonControlItem> dvalues = Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            // Converts the popup's items and sign into the control items and SQL search sign used
            // by FilterManager.
            ESqlSearchSign tsign = Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);
            MHeaderSearchItem BaseInfoFilter = new MHeaderSearchItem();

            // Union and report columns are stored with an empty table name, and every other key is
            // qualified with the sublink table. Grid_SortBindingDataIndex applies the same rule to
            // sorts.
            if (DataGridConfig.Sublink.UnionColumns.Contains(uuid) || DataGridConfig.Sublink.ReportColumns.Contains(uuid))
            {
                BaseInfoFilter.TableName = "";
            }
            else
            {
                BaseInfoFilter.TableName = JW_Sublink.TableName;
            }

            BaseInfoFilter.SearchName = uuid;
            BaseInfoFilter.SearchType = EDataType.Sublink;
            BaseInfoFilter.SearchSign = tsign;
            BaseInfoFilter.ValueList = new List<object>();
            BaseInfoFilter.TextList = new List<string>();
            foreach (CommonControlItem item in dvalues)
            {
                // Items with a null value are skipped, so ValueList and TextList always stay the
                // same length and in matching order.
                if (item != null && item.Value != null)
                {
                    BaseInfoFilter.ValueList.Add(item.Value);
                    BaseInfoFilter.TextList.Add(item.Text.ToString());
                }
            }


            // Builds the label shown in the filter bar. Example: title 消费 with Between and texts
            // 10 and 20 gives 消费:10-20. Title 名称 with values A and B under another sign gives 名称,
            // then the sign's attached text, then A、B. With too few values the name stays empty,
            // but the filter is still stored.
            string name = "";
            switch (tsign)
            {
                case ESqlSearchSign.isFULL:
                    // The empty and non-empty cases require at least one value before a name is
                    // built, although the format uses only the title.
                    if (BaseInfoFilter.ValueList.Count >= 1)
                    {
                        name = "{0}为空";
                        name = string.Format(name, title, BaseInfoFilter.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.isnTFULL:
                    if (BaseInfoFilter.ValueList.Count >= 1)
                    {
                        name = "{0}非空";
                        name = string.Format(name, title, BaseInfoFilter.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    // Between needs two values; with only one, the name stays empty.
                    if (BaseInfoFilter.ValueList.Count > 1)
                    {
                        name = "{0}:{1}-{2}";
                        name = string.Format(name, title, BaseInfoFilter.TextList[0], BaseInfoFilter.TextList[1]);
                    }
                    break;
                default:
                    if (BaseInfoFilter.ValueList.Count > 0)
                    {
                        string text = string.Join("、", BaseInfoFilter.TextList.ToArray());
                        name = "{0}{1}{2}";
                        name = string.Format(name, title, tsign.GetAttachBinderData(), text);
                    }
                    break;
            }
            var dtagValue = new MHeaderSearch();
            #region 添加表头搜索内容
            dtagValue = new MHeaderSearch();
            dtagValue.Name = name;
            dtagValue.SearchItems = new List<MHeaderSearchItem>() { BaseInfoFilter };
            dtagValue.Uuid = uuid;
            // Stored in FilterManager under the column key. The redisplay requested next makes
            // TaskTimer_Work read the filter back through GetFilterSql and reload the index.
            FilterManager.SetHeaderSearch(EDataType.Sublink, dtagValue, uuid, name);
            #endregion
            MainManager.ToDisplayCenter(dbKey);
        }

        /// <summary>
        /// 搜索框搜索
        /// </summary>
        void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                bool setMatchWord;
                // IsExact on the search box selects exact matching for the text search.
                if (controlMain.TextBox_Search.IsExact)
                {
                    setMatchWord = true;
                }
                else
                {
                    setMatchWord = false;
                }
                // If GetLines does not return a List<string>, the cast yields null and the text
                // search is closed, exactly as it is for an empty box.
                List<string> list = controlMain.TextBox_Search.GetLines() as List<string>;
                if (list != null && list.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.Sublink, list, setMatchWord);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.Sublink);
                }
                DBKey tempDBKey = GetKey();
                // With no key shown yet, the text filter is stored but no redisplay is requested.
                // It takes effect with the next display.
                if (tempDBKey != null)
                {
                    MainManager.ToDisplayCenter(tempDBKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除编辑信息
        /// </summary>
        void Grid_ClearMateInfo()
        {
            try
            {
                // Resets the editor, the action panel counts and the checkbox together when the
                // grid helper clears its state.
                editHelper.ToLoadData(null);
                actionHelper.SetSelectedAndRecordCount(0, 0);
                SetSelectAllCheck(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制变量
        /// </summary>
        /// <param name="sender">源</param>
        /// <param name="to">目标</param>
        void Grid_CopyItem(object sender, object to)
        {
            try
            {
                // Both rows are cast to MSublink. If the source is not one, the cast gives null,
                // the Copy call throws, and the exception is logged.
                var source = sender as MSublink;
                var target = to as MSublink;

                //复制描述信息
                source.Copy(target);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 双击进入单元
        /// </summary>
        /// <param name="data"></param>
        void Grid_DoubleClick(object data)
        {
            try
            {
                var datas = data as MSublink;
                if (datas != null)
                {
                    // Double-clicking a row selects that row's unit in the tree, by its GroupUUID.
                    MainManager.ToSelectTreeItem(datas.GroupUUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 表格编辑状态加载
        /// </summary>
        void Grid_EditorLoad()
        {
            Grid_EditorLoadRun();
        }

        /// <summary>
        /// 表格获取数据分页
        /// </summary>
        /// <param name="aKey">数据库对象</param>
        /// <param name="aUUIDs">uuid集合</param>
        /// <param name="b">需要获取的列表名</param>
        /// <returns></returns>
        List<object> Grid_LoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] b)
        {
            // Loads the rows for the given index values. The recorded report filter is passed
            // along, so report figures use the dates recorded by the last TaskTimer_Work run.
            return BSublink.GridLoadData(aKey, aUUIDs, mRecordReportFilter, b);
        }


        /// <summary>
        /// 表格选中数据改变
        /// </summary>
        /// <param name="count0">选择数量</param>
        /// <param name="count1">数据总数</param>
        void Grid_SelectCountChanged(int count0, int count1)
        {
            try
            {
                actionHelper.SetSelectedAndRecordCount(count0, count1);
                // Derives the checkbox state from the counts. Example: 3 selected of 10 gives null
                // (indeterminate), 10 of 10 gives true, and 0 selected or an empty grid gives
                // false.
                if (count1 == 0 || count0 == 0)
                {
                    SetSelectAllCheck(false);
                }
                else if (count0 == count1)
                {
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 表格获取UUID信息
        /// </summary>
        /// <param name="aKey">数据库对象</param>
        /// <param name="aWheres">筛选</param>
        /// <param name="aSorts">排序</param>
        /// <param name="b">UUID</param>
        /// <returns></returns>
        DbCommand Grid_SelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn b)
        {
            // Builds the index query with the same recorded report filter as Grid_LoadData, so
            // sorts and filters on report columns use the same dates.
            return BSublink.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, b);
        }
        /// <summary>
        /// 表格设置选中状态
        /// </summary>
        /// <param name="value">对象</param>
        /// <param name="istrue">是否选中</param>
        void Grid_SetSelectValue(object value, bool istrue)
        {
            try
            {
                var mvalue = value as MSublink;
                // A value that is not an MSublink becomes null, so the assignment throws and the
                // exception is logged.
                mvalue.ProSelected = istrue;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 排序事件
        /// </summary>
        /// <param name="filedName">字段名</param>
        /// <param name="sortDirection"></param>
        void Grid_SortBindingDataIndex(string filedName, ListSortDirection? sortDirection)
        {
            try
            {
                #region 排序绑定数据
                // An empty field name or a null direction restores the configured default sort
                // order.
                if (string.IsNullOrEmpty(filedName) || sortDirection == null)
                {
                    gridSorts = DataGridConfig.Sublink.DefaultSort;
                }
                else
                {
                    gridSorts = new List<SqlSort>();
                    ESqlOrder order = ESqlOrder.Asc;

                    // Any direction other than the two handled values falls back to ascending.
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
                    // The OnOff column has no single sort field; it sorts on Pause then
                    // OnlineStatus, both in the same direction on the sublink table.
                    if (filedName == "OnOff")
                    {
                        SqlSort sort = new SqlSort()
                        {
                            ColumnName = nameof(JW_Sublink.Pause),
                            Order = order,
                            TableName = JW_Sublink.TableName
                        };
                        gridSorts.Add(sort);
                        SqlSort sort2 = new SqlSort()
                        {
                            ColumnName = nameof(JW_Sublink.OnlineStatus),
                            Order = order,
                            TableName = JW_Sublink.TableName
                        };
                        gridSorts.Add(sort2);
                    }
                    else
                    {
                        SqlSort sort = new SqlSort()
                        {
                            ColumnName = filedName,
                            Order = order
                        };
                        // Union and report fields get an empty table name and other fields get the
                        // sublink table, the same rule HeadPopupSure uses for filters.
                        if (DataGridConfig.Sublink.UnionColumns.Contains(filedName) || DataGridConfig.Sublink.ReportColumns.Contains(filedName))
                        {
                            sort.TableName = "";
                        }
                        else
                        {
                            sort.TableName = JW_Sublink.TableName;
                        }
                        gridSorts.Add(sort);
                    }
                }
                //刷新界面数据
                ToDisplayCenter(dbKey);
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 表格更新按钮数据
        /// </summary>
        void Grid_UpdateEditData()
        {
            try
            {
                //没有选中节点的时候，清空编辑控件
                if (gridControl.ToGetSelectCount() == 0)
                {
                    // The editor is cleared only when nothing is selected; with a non-empty
                    // selection it is left as it is.
                    editHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 表格更新记录数据
        /// </summary>
        void Grid_UpdateRecordCount()
        {
            try
            {
                // Sends the grid helper's selected count and total index count to the action
                // panel.
                actionHelper.SetSelectedAndRecordCount(gridControl.ToGetSelectCount(), gridControl.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        /// <summary>
        /// 表格编辑状态加载
        /// </summary>
        void Grid_EditorLoadRun()
        {
            try
            {
                // Reloads the edit panel with the current key when the grid enters its editing
                // load.
                editHelper.ToLoadData(dbKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 全选操作
        /// </summary>
        void SelectAllCheckRun()
        {
            try
            {
                // Returns when the checkbox was set by SetSelectAllCheck, so a programmatic check
                // does not select everything again.
                if (ISetSelectAllChecked)
                {
                    return;
                }
                // BindingComplate is read before the selection changes, and this early reading
                // decides the checkbox state at the end.
                var tBusy = gridControl.BindingComplate;
                // Clears the selection and then marks every index value one by one. A null or
                // empty index list leaves nothing selected.
                gridControl.ToClearSelect();
                var tIndex = gridControl.ToGetIndexAll();
                if (tIndex != null && tIndex.Count > 0)
                {
                    foreach (long val in tIndex)
                    {
                        gridControl.ToSetSelect(val);
                    }
                }

                // Refreshes the bound rows and the editor so both show the new selection.
                gridControl.ToBindingDataUpdate(this.dbKey);
                //编辑界面赋值
                editHelper.ToLoadData(this.dbKey);

                // If binding was complete at the start, the box shows checked; otherwise it shows
                // the indeterminate state.
                if (tBusy)
                {
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置全选选中状态为false状态
        /// </summary>
        void SelectAllUncheckedRun()
        {
            try
            {
                if (ISetSelectAllChecked)
                {
                    return;
                }
                //首先判断当前数据是否有选中的值，没有则表示全部取消了选中
                if (gridControl.ToGetSelectCount() != 0)
                {
                    // Acts only when something is selected. With no selection the unchecked box
                    // already matches the grid.
                    gridControl.ToClearSelect();

                    gridControl.ToBindingDataUpdate(this.dbKey);
                    //编辑界面赋值
                    editHelper.ToLoadData(this.dbKey);

                    // Set through SetSelectAllCheck so the raised flag keeps this handler from
                    // running again.
                    SetSelectAllCheck(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 表头保存相关

        /// <summary>
        /// 设置表头栏
        /// </summary>
        void H_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int i = 0;
                List<ColumnItem> Value = new List<ColumnItem>();
                // Collects every column with a non-blank string header, with its visibility,
                // width, display index, sort path and whether ExColumn marks it visible for the
                // column dialog.
                foreach (DataGridColumn item in controlMain.CenterSublinkGrid.Columns)
                {
                    i++;
                    if (item.Header.GetType() == typeof(string))
                    {
                        string Header = item.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(Header))
                        {
                            ColumnItem tColumn = new ColumnItem()
                            {
                                IsShow = item.Visibility == Visibility.Visible ? true : false,
                                CanEdit = ExColumn.GetVisible(item),
                                ColumnName = item.SortMemberPath,
                                DisplayName = Header,
                                ColumnWidth = item.ActualWidth,
                                Column = item,
                                Index = item.DisplayIndex,
                            };
                            Value.Add(tColumn);
                        }
                    }
                }

                // Columns go to the dialog in display order, and only those marked CanEdit. The
                // collection is passed by ref, so the dialog works on it and may replace it.
                List<ColumnItem> ColumnList = Value.OrderBy(q => q.Index).ToList();
                ObservableCollection<ColumnItem> Columns = new ObservableCollection<ColumnItem>();
                foreach (ColumnItem item in ColumnList)
                {
                    if (item.CanEdit)
                    {
                        Columns.Add(item);
                    }
                }
                SystemColumnOption option = new SystemColumnOption(ref Columns);
                option.Owner = System.Windows.Application.Current.MainWindow;
                option.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Changes apply only when the dialog returns true. Each column's display index is
                // set to the dialog index plus 2, so dialog index 0 becomes DisplayIndex 2.
                if (option.ShowDialog().Value)
                {
                    foreach (ColumnItem item in Columns)
                    {
                        item.Column.Visibility = item.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        item.Column.DisplayIndex = item.Index + 2;
                        item.Column.Width = (DataGridLength)item.ColumnWidth;
                        item.Column.Header = item.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("设置表头栏出错", ex);
            }
        }


        #endregion
    }
}
