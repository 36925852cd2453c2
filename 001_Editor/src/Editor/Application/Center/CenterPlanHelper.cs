/*
 * Drives the plan grid panel by wiring its grid helper, action and edit helpers, context menu,
 * hotkeys and column-header filter popups, and by deciding how the grid is refreshed. Display
 * requests from ToDisplayCenter, ToClearDisplayCenter and header sorting are queued as tasks on
 * m_DisplayTimer, whose callback UpdateFilterChanged either clears the grid or compares the
 * requested key, report filter, sort list and where clauses with the ones last applied. It
 * rebuilds the row index only when one of them differs, and otherwise just refreshes the bound
 * rows. Filter edits go to FilterManager first, and a redisplay is then requested through
 * MainManager with the current key. State shared across these paths includes m_DisplayKey (written
 * under lock(this)), the requested m_Sorts against the applied m_CurrentSorts, m_CurrentWheres,
 * NeedReload and the static mRecordReportFilter. The constructor runs Init, which creates every
 * helper the handlers use, so no handler works before construction completes.
 */
using Editor.Application.AppSystem;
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
using Pro.ExControls;
using Pro.ExControls.UserControls;
using Pro.ExControls.UserControls.Filter;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
namespace Editor.Application.Center
{
    /// <summary>
    /// 计划管理面板
    /// </summary>
    public class CenterPlanHelper
    {
        #region     定义全局变量

        /// <summary>
        /// 全局报表筛选条件
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        /// 关联面板
        /// </summary>
        private CenterPlan m_Panel = null;
        /// <summary>
        /// Loads, selects and binds the grid rows; almost every handler here goes through it, and
        /// it calls back into this class through the delegates assigned in Init.
        /// </summary>
        private DataGridHelper m_DataGridHelper = null;

        /// <summary>
        /// 操作面板
        /// </summary>
        private PlanActionHelper m_ActionHelper = null;

        /// <summary>
        /// 编辑面板
        /// </summary>
        private PlanEditHelper m_EditHelper = null;

        /// <summary>
        /// 显示排序
        /// </summary>
        private List<SqlSort> m_Sorts;

        /// <summary>
        /// 弹出搜索框
        /// </summary>
        private PopupFilter m_PopupFilter = new PopupFilter();

        /// <summary>
        /// 显示key
        /// </summary>
        private DBKey m_DisplayKey = null;

        /// <summary>
        /// 报表选择条件
        /// </summary>
        private List<SqlSort> m_CurrentSorts;

        /// <summary>
        /// 报表筛选条件
        /// </summary>
        private List<SqlWhere> m_CurrentWheres;
        /// <summary>
        /// True only while UpdateLabelFilter sets SelectAllCheck.IsChecked; setting IsChecked
        /// raises Checked or Unchecked at once, and PlanSelectIndexAll and PlanSelectIndexClear
        /// return early when they see this flag, so a programmatic tick does not change the
        /// selection again.
        /// </summary>
        private bool ReStartEvent = false;

        /// <summary>
        /// 显示任务队列
        /// </summary>
        private LIFOTaskTimer m_DisplayTimer = null;
        #endregion

        #region     执行加载显示DataGrid
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl"></param>
        public CenterPlanHelper(CenterPlan aControl)
        {
            // Both fields start as the same DefaultSort list. m_Sorts holds the order most
            // recently requested, and m_CurrentSorts holds the order last applied;
            // UpdateFilterChanged compares the two to decide whether the index must be rebuilt.
            this.m_CurrentSorts = DataGridConfig.Plan.DefaultSort;
            this.m_Sorts = DataGridConfig.Plan.DefaultSort;
            this.m_Panel = aControl;
            // Init runs after m_Panel is assigned because it dereferences the panel and its named
            // controls throughout.
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // An exception anywhere in the wiring is logged and the remaining steps are skipped,
            // so helpers and handlers set after the failing step stay unassigned.
            try
            {
                // FrozenColumnCount is set before the loop because the loop reads it as its bound,
                // so columns 0 to 3 each get a 600 unit maximum width.
                m_Panel.CenterPlanGrid.FrozenColumnCount = 4;
                for (int i = 0; i < m_Panel.CenterPlanGrid.FrozenColumnCount; i++)
                {
                    m_Panel.CenterPlanGrid.Columns[i].MaxWidth = 600;
                }

                // UpdateFilterChanged is the timer's callback; every task queued by
                // ToDisplayCenter or ToClearDisplayCenter ends up there with the LIFOTaskState
                // that was added.
                m_DisplayTimer = new LIFOTaskTimer(UpdateFilterChanged);
                m_ActionHelper = new PlanActionHelper(m_Panel.ActionPanel_Plan);
                m_EditHelper = new PlanEditHelper(m_Panel.Edit_Plan);

                // The grid helper receives the panel, grid, scrollbar and busy indicator, and all
                // of its callback delegates below are assigned before InitControl is called.
                m_DataGridHelper = new DataGridHelper(m_Panel, m_Panel.CenterPlanGrid, m_Panel.MyScrollBar, m_Panel.BusySign);
                m_Panel.SelectAllCheck.Checked += SelectAllCheck_Checked;
                m_Panel.SelectAllCheck.Unchecked += SelectAllCheck_UnChecked;
                m_DataGridHelper.GridCopyItem = XYPlan_GridCopyItem;
                m_DataGridHelper.GridDoubleClick = GridDoubleClick;
                m_DataGridHelper.GridEditorLoad = GridEditorLoad;
                m_DataGridHelper.GridLoadData = GridLoadData;
                m_DataGridHelper.GridSelectCountChanged = ShowSelectCountChanged;
                m_DataGridHelper.GridSelectIndexCommand = GridSelectIndexCommand;
                m_DataGridHelper.GridSetSelectValue = SetSelectValue;
                m_DataGridHelper.GridSortBindingDataIndex = GridSortBindingDataIndex;
                m_DataGridHelper.GridUpdateEditData = UpdateEditData;
                m_DataGridHelper.GridUpdateRecordCount = UpdateRecordCount;
                m_DataGridHelper.GridClearMateInfo = DataGridHelperClearMateInfo;
                // DefaultSorts gets the list m_CurrentSorts references at this moment; assigning a
                // different list to m_CurrentSorts later does not change this property.
                m_DataGridHelper.DefaultSorts = m_CurrentSorts;
                // The configured column list is copied into a new array, so later changes to
                // GridShowColumns are not seen by the helper.
                m_DataGridHelper.ShowColumns = DataGridConfig.Plan.GridShowColumns.ToArray();                
                m_DataGridHelper.IndexColumn = DataGridConfig.Plan.IndexColumn;

                m_DataGridHelper.InitControl();

                // Each filter label event closes one kind of Plan filter and then requests a
                // redisplay with the current key.
                m_Panel.Filter_LabelControl.FilterClearEvent += FilterLabelControl_FilterClearEvent;
                m_Panel.Filter_LabelControl.FilterHeaderCloseEvent += FilterLabelControl_FilterHeaderCloseEvent;
                m_Panel.Filter_LabelControl.FilterTextCloseEvent += FilterLabelControl_FilterTextCloseEvent;
                m_Panel.Filter_LabelControl.FilterTemplateCloseEvent += FilterLabelControl_FilterTemplateCloseEvent;


                // AddHandler on the grid receives Checked events that bubble up from any
                // ToggleButton inside it, including those placed in column headers;
                // ToggleButton_Checked then keeps only the header filter buttons.
                m_Panel.CenterPlanGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ToggleButton_Checked));
                m_Panel.TextBox_Search.Search += TextBox_Search_Search;
                m_Panel.Menu_Copy.Click += Menu_Copy_Click;
                m_Panel.Menu_Cut.Click += Menu_Cut_Click;
                m_Panel.Menu_Paste.Click += Menu_Paste_Click;
                m_Panel.Menu_Delete.Click += Menu_Delete_Click;
                m_Panel.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                m_Panel.Menu_Restore.Click += Menu_Restore_Click;
                m_Panel.Menu_Upload.Click += Menu_Upload_Click;
                m_Panel.Menu_Export.Click += Menu_Export_Click;
         
                m_Panel.Menu_SelectAll.Click += Menu_SelectAll_Click; 
                m_Panel.h_Column_Config.Click += H_Column_Config_Click;
                // Each hotkey block runs only when HotkeyManager has a definition for that menu
                // name; otherwise that command and key binding stay unset and only the menu item
                // works. Export and delete-and-re-add have menu items but no hotkey block here.
                HotkeyModel hotKey = null;
                hotKey = HotkeyManager.GetHotkey("Menu_SelectAll");
                if (hotKey != null)
                {
                    // The KeyBinding is given the same RoutedCommand as its CommandBinding, so
                    // pressing the configured key reaches the Executed handler attached on the
                    // next line.
                    m_Panel.SelectAllCommandBinding.Command = m_DoSelectPlan;
                    m_Panel.SelectAllCommandBinding.Executed += SelectPlanExecuted;
                    m_Panel.SelectAllKeyBinding.Key = hotKey.Key;
                    m_Panel.SelectAllKeyBinding.Modifiers = hotKey.Modifier;
                    m_Panel.SelectAllKeyBinding.Command = m_Panel.SelectAllCommandBinding.Command;
                }
                hotKey = HotkeyManager.GetHotkey("Menu_Copy");
                if (hotKey != null)
                {
                    m_Panel.CopyCommandBinding.Command = m_DoCopyPlan;
                    m_Panel.CopyCommandBinding.Executed += CopyPlanExecuted;
                    m_Panel.CopyKeyBinding.Key = hotKey.Key;
                    m_Panel.CopyKeyBinding.Modifiers = hotKey.Modifier;
                    m_Panel.CopyKeyBinding.Command = m_Panel.CopyCommandBinding.Command;
                }
                hotKey = HotkeyManager.GetHotkey("Menu_Cut");
                if (hotKey != null)
                {
                    m_Panel.CutCommandBinding.Command = m_DoCutPlan;
                    m_Panel.CutCommandBinding.Executed += CutPlanExecuted;
                    m_Panel.CutKeyBinding.Key = hotKey.Key;
                    m_Panel.CutKeyBinding.Modifiers = hotKey.Modifier;
                    m_Panel.CutKeyBinding.Command = m_Panel.CutCommandBinding.Command;
                }
                hotKey = HotkeyManager.GetHotkey("Menu_Paste");
                if (hotKey != null)
                {
                    m_Panel.PasteCommandBinding.Command = m_DoPastePlan;
                    m_Panel.PasteCommandBinding.Executed += PastePlanExecuted;
                    m_Panel.PasteKeyBinding.Key = hotKey.Key;
                    m_Panel.PasteKeyBinding.Modifiers = hotKey.Modifier;
                    m_Panel.PasteKeyBinding.Command = m_Panel.PasteCommandBinding.Command;
                }
                hotKey = HotkeyManager.GetHotkey("Menu_Delete");
                if (hotKey != null)
                {
                    m_Panel.DeleteCommandBinding.Command = m_DoDeletePlan;
                    m_Panel.DeleteCommandBinding.Executed += DeletePlanExecuted;
                    m_Panel.DeleteKeyBinding.Key = hotKey.Key;
                    m_Panel.DeleteKeyBinding.Modifiers = hotKey.Modifier;
                    m_Panel.DeleteKeyBinding.Command = m_Panel.DeleteCommandBinding.Command;
                }
                hotKey = HotkeyManager.GetHotkey("Menu_Restore");
                if (hotKey != null)
                {
                    m_Panel.RestoreCommandBinding.Command = m_DoRestorePlan;
                    m_Panel.RestoreCommandBinding.Executed += RestorePlanExecuted;
                    m_Panel.RestoreKeyBinding.Key = hotKey.Key;
                    m_Panel.RestoreKeyBinding.Modifiers = hotKey.Modifier;
                    m_Panel.RestoreKeyBinding.Command = m_Panel.RestoreCommandBinding.Command;
                }
                hotKey = HotkeyManager.GetHotkey("Menu_Upload");
                if (hotKey != null)
                {
                    m_Panel.UploadCommandBinding.Command = m_DoUploadPlan;
                    m_Panel.UploadCommandBinding.Executed += UploadPlanExecuted;
                    m_Panel.UploadKeyBinding.Key = hotKey.Key;
                    m_Panel.UploadKeyBinding.Modifiers = hotKey.Modifier;
                    m_Panel.UploadKeyBinding.Command = m_Panel.UploadCommandBinding.Command;
                }
                // These lambdas read the selection, the full index list and m_DisplayKey at call
                // time rather than capturing values now; GetKey returns null before the first
                // display and after ToClearData.
                m_EditHelper.GetSelectedUuid = () => { return m_DataGridHelper.ToGetSelected(); };
                m_ActionHelper.GetSelectedUuid = () => { return m_DataGridHelper.ToGetSelected(); };
                m_ActionHelper.GetAllUuid = () => { return m_DataGridHelper.ToGetIndexAll(); };
                m_ActionHelper.GetKey = () => { return m_DisplayKey; };
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region     Button按钮事件
        /// <summary>
        /// Each menu Click handler below forwards to the matching Plan method, which also catches
        /// and logs, so an exception from the action helper is logged instead of reaching the
        /// dispatcher.
        /// </summary>
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PlanCopy();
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
                PlanCut();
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
                 PlanDelete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Delete-and-re-add ends in m_ActionHelper.DoDeleteAdd.
        /// </summary>
        private void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PlanDeleteReAdd();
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
              PlanUpload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Export goes through PlanExportCsv, which is internal, so other code in the assembly can
        /// start the same export.
        /// </summary>
        private void Menu_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PlanExportCsv();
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
              PlanPaste();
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
                 PlanRestore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// The select-all menu item, the select-all hotkey and ticking the header checkbox all end
        /// in PlanSelectIndexAll.
        /// </summary>
        private void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               PlanSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens a header filter popup only for a ToggleButton named "filtersearch" whose Tag is a
        /// DataGridColumnHeader with a column. The column's header text then chooses the filter
        /// kind and the field identifier given to the popup; header text not listed in the switch
        /// opens nothing.
        /// </summary>
        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var header = e.OriginalSource as ToggleButton;
                if (header != null && header.Name == "filtersearch")
                {
                    var btn = header.Tag as System.Windows.Controls.Primitives.DataGridColumnHeader;
                    if (btn == null)
                    {
                        return;
                    }

                    var column = btn.Column;
                    if (column == null)
                    {
                        return;
                    }

                    string name = column.Header.ToString();
                    // The new dictionary is replaced by the TryGetValue out argument; only the
                    // number of active Plan header searches is used.
                    ConcurrentDictionary<string, MHeaderSearch> headerSearchs = new ConcurrentDictionary<string, MHeaderSearch>();
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Plan, out headerSearchs) && headerSearchs != null)
                    {
                        //筛选数量
                        if (headerSearchs.Count >= 4)
                        {
                            // With four or more header searches active, the popup opens in tip
                            // mode and the method returns before Sure_Delegate is set, even for a
                            // column that already has a search. Example: with 4 active, any header
                            // filter click shows only the tip; after one is closed, the count is 3
                            // and the normal popup opens.
                            m_PopupFilter.Popup("", name, header, FilterEnum.TipFilter);
                            return;
                        }
                    }
                    // ClickHeaderSearchSure is the confirm callback for every popup opened by the
                    // switch below.
                    this.m_PopupFilter.Sure_Delegate = new FilterDelegate(ClickHeaderSearchSure);
                    // Each case passes a field identifier, either a JW_Plan or JW_PlanRpt member
                    // name via nameof or a literal string, followed by the header text, the toggle
                    // that was clicked and the filter kind.
                    switch (name)
                    {
                        case "干旱报告":
                            {//勾选筛选条件
                                // The boolean column sets FilterSignSource, the choice of
                                // comparison signs, rather than FilterItemSource, and opens a
                                // TextFilter.
                                this.m_PopupFilter.FilterSignSource =
                                    Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(
                                        CommonDataSource.HeaderSearchSign);
                                m_PopupFilter.Popup("m_isbool", name, header, FilterEnum.TextFilter);
                            }
                            break;
                        case "运营状态":
                            {
                                // Enum-style columns convert a CommonDataSource list into header
                                // items that the popup offers as choices.
                                m_PopupFilter.FilterItemSource =
                                    Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(
                                        CommonDataSource.PlanOnlineStatus);
                                m_PopupFilter.Popup(nameof(JW_Plan.OnlineStatus), name, header, FilterEnum.EnumFilter);
                            }
                            break;
                        case "计划暂停":
                            {
                                m_PopupFilter.FilterItemSource =
                                    Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(
                                        CommonDataSource.PauseSource);
                                m_PopupFilter.Popup(nameof(JW_Plan.Pause), name, header, FilterEnum.EnumFilter);
                            }
                            break;
                        case "投放展现率":
                            {

                                m_PopupFilter.FilterItemSource =
                                     Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(
                                         CommonDataSource.ShowProbSource);
                                m_PopupFilter.Popup(nameof(JW_Plan.ShowProb), name, header, FilterEnum.EnumFilter);
                            }
                            break;
                        case "搜索量(日)":
                            {
                                // Daily search volume is the only digit filter here called without
                                // the trailing numeric argument.
                                m_PopupFilter.Popup("m_intSearch1day", name, header, FilterEnum.DigitFilter);
                            }
                            break;
                        case "日消耗":
                            {
                                // Cost is the only digit filter given 2; the impression, click,
                                // Ctr and Cpc filters below pass 0.
                                m_PopupFilter.Popup(nameof(JW_PlanRpt.Cost), name, header, FilterEnum.DigitFilter, 2);
                            }
                            break;
                        case "优化时间":
                            {
                                // The update-time column uses a date filter on its literal field
                                // name.
                                m_PopupFilter.Popup("m_strDateArrangeUTC", name, header, FilterEnum.DateFilter);
                            }
                            break;
                        case "长尾词展现":
                            {
                                m_PopupFilter.Popup(nameof(JW_PlanRpt.Impression), name, header, FilterEnum.DigitFilter, 0);
                            }
                            break;
                        case "长尾词点击":
                            {
                                //数字的精度（范围）
                                m_PopupFilter.Popup(nameof(JW_PlanRpt.Click), name, header, FilterEnum.DigitFilter, 0);
                            }
                            break;
                        case "长尾词点击率":
                            {
                                m_PopupFilter.Popup("Ctr", name, header, FilterEnum.DigitFilter, 0);
                            }
                            break;
                        case "平均点击价格":
                            {
                                //数字的精度（范围）
                                m_PopupFilter.Popup("Cpc", name, header, FilterEnum.DigitFilter, 0);
                            }
                            break;
                        case "标记":
                            {
                                // The tag column uses EditStateFilter with TagSource items and is
                                // the only popup call that passes a trailing true.
                                m_PopupFilter.FilterItemSource =
                                    Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(
                                        CommonDataSource.TagSource);
                                m_PopupFilter.Popup(nameof(JW_Plan.LocalStatus), name, header, FilterEnum.EditStateFilter, 0, true);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region     辅助方法
        /// <summary>
        /// Ticking the header checkbox selects every indexed row unless UpdateLabelFilter caused
        /// the tick.
        /// </summary>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
              PlanSelectIndexAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Unticking clears the selection unless UpdateLabelFilter caused it.
        /// </summary>
        private void SelectAllCheck_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                 PlanSelectIndexClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 标记重新加载
        /// </summary>
        private bool NeedReload
        {
            // Set by SetNeedReload and ToClearData; UpdateFilterChanged resets it and forces a
            // full index reload for the first non-cancelled task that carries a key.
            get; set;
        }
        /// <summary>
        /// 设置重新加载标记
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Only raises the flag; nothing reloads until the next display task runs.
                this.NeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 清除数据显示
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (m_Panel != null)
                {
                    // A task with a null parameter makes UpdateFilterChanged take its clearing
                    // branch.
                    LIFOTaskState taskState = new LIFOTaskState(null);
                    this.m_DisplayTimer.AddTask(taskState);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载数据显示
        /// </summary>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (m_Panel != null)
                {
                    // A null key queues the same clearing task as ToClearDisplayCenter. A real key
                    // is wrapped in a one-element object array, which UpdateFilterChanged unpacks
                    // at index 0.
                    if (akey == null)
                    {
                        LIFOTaskState taskState = new LIFOTaskState(null);
                        this.m_DisplayTimer.AddTask(taskState);
                    }
                    else
                    {
                        LIFOTaskState taskState = new LIFOTaskState(new object[] { akey });
                        this.m_DisplayTimer.AddTask(taskState);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 系统设置界面更改 Datagrid 是否显示报表
        /// </summary>
        /// <returns></returns>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The visibility change runs through the panel's dispatcher. When hiding, report
                // sorts and report header searches are cleared first; neither branch requests a
                // redisplay, so the cleared sort takes effect on the next display task.
                InvokeHelper.InvokeOnCheck(m_Panel, delegate () {
                    if (aShow)
                    {
                        // RCost, RClick, RImpression, RCtr and RCpc are the five report columns
                        // switched together.
                        m_Panel.RCost.Visibility = m_Panel.RClick.Visibility = m_Panel.RImpression.Visibility = m_Panel.RCtr.Visibility = m_Panel.RCpc.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.ClearReportSortAndHeader();
                        m_Panel.RCost.Visibility = m_Panel.RClick.Visibility = m_Panel.RImpression.Visibility = m_Panel.RCtr.Visibility = m_Panel.RCpc.Visibility = Visibility.Collapsed;
                    }
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除报表搜索和排序 变为不显示报表后：1.清除报表排序条件  2.清除报表搜索条件
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                // Sorts on report columns are removed from the applied list, and an empty result
                // falls back to DefaultSort. Example: an applied sort of only Cost descending
                // becomes empty and is replaced by DefaultSort.
                if (m_CurrentSorts != null) m_CurrentSorts.RemoveAll(s => DataGridConfig.Plan.ReportColumns.Contains(s.ColumnName));
                if (m_CurrentSorts == null || m_CurrentSorts.Count == 0) m_CurrentSorts = DataGridConfig.Plan.DefaultSort;
                // m_Sorts is replaced only when it is null or empty, so a requested non-report
                // sort is kept for the next comparison.
                if (m_Sorts == null || m_Sorts.Count == 0) m_Sorts = m_CurrentSorts;

                // Each report column with an active Plan header search is closed through
                // FilterManager; the filter label and grid change only when a display is next
                // requested.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Plan) && FilterManager.MainFilter.HeaderSearch[EDataType.Plan] != null)
                {
                    foreach (var item in DataGridConfig.Plan.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.Plan].ContainsKey(item))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.Plan, item);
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
        /// 复制按键响应
        /// </summary>
        private void CopyPlanExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The hotkey Executed handlers below call the same action-helper methods as the
                // matching menu items; the select-all hotkey goes through PlanSelectIndexAll
                // instead.
                m_ActionHelper.DoSingleCopyAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 粘贴按键响应
        /// </summary>
        private void PastePlanExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                m_ActionHelper.DoPaste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 剪切按键响应
        /// </summary>
        private void CutPlanExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                m_ActionHelper.DoSingleCutAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 删除按键响应
        /// </summary>
        private void DeletePlanExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                m_ActionHelper.DoDelete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 恢复按键响应
        /// </summary>
        private void RestorePlanExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                m_ActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 全选按键响应
        /// </summary>
        private void SelectPlanExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                PlanSelectIndexAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 上传按键响应
        /// </summary>
        private void UploadPlanExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                m_ActionHelper.DoUpload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Sets the header checkbox to ticked (true), unticked (false) or indeterminate (null)
        /// through the panel's dispatcher. ReStartEvent is raised around the assignment so the
        /// Checked and Unchecked handlers ignore this change.
        /// </summary>
        private void UpdateLabelFilter(Nullable<bool> value)
        {
            if (this.m_Panel != null)
            {
                InvokeHelper.Invoke(m_Panel, delegate () {
                    ReStartEvent = true;
                    m_Panel.SelectAllCheck.IsChecked = value;
                    ReStartEvent = false;

                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
        }
        #endregion

        #region     操作方法

        /// <summary>
        /// CenterGrid 右上角checkbox 点击 全选
        /// </summary>
        private void PlanSelectIndexAll()
        {
            try
            {
                // Returns when the call comes from UpdateLabelFilter setting the checkbox.
                if (ReStartEvent)
                {
                    return;
                }
                // BindingComplate is read before the selection changes. If binding was still
                // running, the checkbox ends indeterminate instead of ticked.
                bool complete = m_DataGridHelper.BindingComplate;
                m_DataGridHelper.ToClearSelect();
                // Each uuid from ToGetIndexAll is selected one by one; a null or empty list leaves
                // the selection empty, yet rows and the edit panel are still refreshed.
                List<long> all = this.m_DataGridHelper.ToGetIndexAll();
                if (all != null && all.Count > 0)
                {
                    foreach (var item in all)
                    {
                        m_DataGridHelper.ToSetSelect(item);
                    }
                }
                // After the selection changes, the bound rows are refreshed for the current key
                // and the edit panel reloads from it.
                m_DataGridHelper.ToBindingDataUpdate(m_DisplayKey);
                m_EditHelper.ToLoadData(m_DisplayKey);
                if (complete)
                {
                    UpdateLabelFilter(true);
                }
                else
                {
                    UpdateLabelFilter(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// CenterGrid 右上角checkbox 取消选中
        /// </summary>
        private void PlanSelectIndexClear()
        {
            try
            {
                if (ReStartEvent)
                {
                    return;
                }
                // When nothing is selected, unticking does nothing: no refresh and no label
                // update.
                if (m_DataGridHelper.ToGetSelectCount() != 0)
                {
                    m_DataGridHelper.ToClearSelect();
                    m_DataGridHelper.ToBindingDataUpdate(m_DisplayKey);
                    m_EditHelper.ToLoadData(m_DisplayKey);
                    UpdateLabelFilter(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>                     头部筛选条件清除
        /// 筛选清除
        /// </summary>
        private void FilterLabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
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

        /// <summary>                   关闭 具体标签
        /// 标题头搜索标签关闭
        /// </summary>
        private void FilterLabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's string form is passed on as the header uuid under which
                // FilterManager closes the header search.
                FilterHeaderClose(sender.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 文本搜索标签关闭
        /// </summary>
        private void FilterLabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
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
        /// 模板搜索标签关闭
        /// </summary>
        private void FilterLabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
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

        /// <summary>  报表搜索             筛选处理方法
        /// 标题头筛选搜索确定
        /// </summary>
        private void ClickHeaderSearchSure(string aHeaderUuid, Pro.ExControls.UserControls.Filter.FilterSign aFilterSign, List<FilterItem> values, Pro.ExControls.UserControls.Filter.FilterEnum aFilterEnum, string name)
        {
            // Converts the popup's values and sign into one MHeaderSearchItem, builds the label
            // text, stores the search in FilterManager under aHeaderUuid and requests a redisplay
            // with the current key.
            List<CommonControlItem> ReturnValue =
Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign searchSign =
                Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderSignToSearchSign(aFilterSign);

            MHeaderSearchItem item = new MHeaderSearchItem();
            // Union and report columns get an empty table name, the same rule
            // GridSortBindingDataIndex applies to sorts; all other columns are qualified with
            // JW_Plan.TableName.
            if (DataGridConfig.Plan.UnionColumns.Contains(aHeaderUuid) || DataGridConfig.Plan.ReportColumns.Contains(aHeaderUuid))
            {
                item.TableName = "";
            }
            else
            {
                item.TableName = JW_Plan.TableName;
            }
            item.SearchName = aHeaderUuid;
            item.SearchType = EDataType.Plan;
            item.SearchSign = searchSign;
            item.ValueList = new List<object>();
            item.TextList = new List<string>();
            // Null entries and entries with a null Value are skipped, so ValueList and TextList
            // grow together and keep the same indexes.
            foreach (var temp in ReturnValue)
            {
                if (temp != null && temp.Value != null)
                {
                    ((List<object>)item.ValueList).Add(temp.Value);
                    item.TextList.Add(temp.Text.ToString());
                }
            }

            string text = "";
            // Like and NotLike show only the first text. Between needs at least two values, for
            // example 日消耗 with 10 and 20 gives "日消耗 :  10 到 20". Any other sign joins all texts
            // with "、" after the sign's attached text. When there are too few values the text
            // stays empty, but the search is still stored.
            switch (searchSign)
            {
                case ESqlSearchSign.Like:
                    if (((List<object>)item.ValueList).Count >= 1)
                    {
                        text = string.Format("{0} : {1}", name, item.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.NotLike:
                    if (((List<object>)item.ValueList).Count >= 1)
                    {
                        text = string.Format("{0} : 排除 {1}", name, item.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    if (((List<object>)item.ValueList).Count > 1)
                    {
                        text = string.Format("{0} :  {1} 到 {2}", name, item.TextList[0], item.TextList[1]);
                    }
                    break;
                default:
                    if (((List<object>)item.ValueList).Count > 0)
                    {
                        string valueName = string.Join("、", item.TextList.ToArray());
                        text = string.Format("{0} : {1} {2}", name, searchSign.GetAttachBinderData(), valueName);
                    }
                    break;

            }

            MHeaderSearch headersearch = new MHeaderSearch();
            headersearch = new MHeaderSearch();
            // The item becomes the only search item of a new MHeaderSearch, whose Uuid is the
            // header identifier the popup reported.
            headersearch.Name = text;
            headersearch.SearchItems = new List<MHeaderSearchItem>() { item };
            headersearch.Uuid = aHeaderUuid;
            FilterManager.SetHeaderSearch(EDataType.Plan, headersearch, aHeaderUuid, text);
            // The new where clause is read from FilterManager.GetFilterSql when
            // UpdateFilterChanged next runs, and differing clauses force an index rebuild there.
            MainManager.ToDisplayCenter(m_DisplayKey);
        }
        /// <summary>
        /// 文本搜索
        /// </summary>
        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                bool isExact = false;
                // Exact matching mirrors the search box's IsExact flag.
                if (m_Panel.TextBox_Search.IsExact)
                {
                    isExact = true;
                }
                else
                {
                    isExact = false;
                }
                var lines = m_Panel.TextBox_Search.GetLines();
                // Non-empty lines replace the Plan text search, and null or no lines close it.
                // Unlike the filter close methods, a redisplay is requested only when a key is
                // being displayed.
                if (lines != null && lines.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.Plan, lines, isExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.Plan);
                }
                var key = m_DisplayKey;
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
        #endregion

        #region     筛选

        /// <summary>
        /// 清空所有搜索
        /// </summary>
        private void FilterClear()
        {
            // Closes every Plan filter kind at once, then requests a redisplay with the current
            // key, which may be null.
            FilterManager.CloseAll(EDataType.Plan);
            MainManager.ToDisplayCenter(m_DisplayKey);
        }
        /// <summary>
        /// 关闭头部特殊筛选条件
        /// </summary>
        private void FilterHeaderClose(string HeaderUuid)
        {
            // Only the header search stored under HeaderUuid is closed; other header, text and
            // template searches stay active.
            FilterManager.CloseHeaderSearch(EDataType.Plan, HeaderUuid);
            MainManager.ToDisplayCenter(m_DisplayKey);
        }
        /// <summary>
        /// 关闭头部文本搜索条件
        /// </summary>
        private void FilterTextClose()
        {
            // Removes only the text search; header and template searches stay.
            FilterManager.CloseTextSearch(EDataType.Plan);
            MainManager.ToDisplayCenter(m_DisplayKey);
        }
        /// <summary>
        /// 关闭头部模板搜索条件
        /// </summary>
        private void FilterTemplateClose()
        {
            // Removes only the template search.
            FilterManager.CloseTemplateSearch(EDataType.Plan);
            MainManager.ToDisplayCenter(m_DisplayKey);
        }
        #endregion

        #region    重载方法
        /// <summary>
        /// 清除选中关联
        /// </summary>
        private void DataGridHelperClearMateInfo()
        {
            try
            {
                // When the grid helper drops its selection links, the edit panel is emptied, both
                // counts are reported as zero and the header checkbox is unticked.
                this.m_EditHelper.ToLoadData(null);
                this.m_ActionHelper.DoUpdateTotal(0, 0);
                UpdateLabelFilter(false);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// DataGrid显示数据条目复制时
        /// </summary>
        private void XYPlan_GridCopyItem(object sender, object item)
        {
            try
            {
                // Both arguments must be MPlan; the copy runs from item into sender through
                // MPlan.Copy, and any other type throws a null reference that is logged.
                MPlan a = sender as MPlan;
                MPlan bm = item as MPlan;
                a.Copy(bm);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// DataGrid显示双击
        /// </summary>
        /// <param name="item"></param>
        private void GridDoubleClick(object item)
        {
            try
            {
                // Items that are not MPlan are ignored; a plan row selects the tree node with the
                // same UUID.
                MPlan a = item as MPlan;
                if (a != null)
                {
                    MainManager.ToSelectTreeItem(a.UUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Grid 编辑初始化时
        /// </summary>
        private void GridEditorLoad()
        {
            try
            {
                // The edit panel loads for the current key whenever the grid starts editing.
                this.m_EditHelper.ToLoadData(m_DisplayKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 筛选条件加载数据
        /// </summary>
        private List<object> GridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] columns)
        {
            // Rows load with the static mRecordReportFilter, whose report switch and date range
            // were last copied in UpdateFilterChanged, rather than with FilterManager's current
            // report filter.
            return BPlan.GridLoadData(aKey, aUUIDs, mRecordReportFilter, columns);
        }

        /// <summary>     ***                    重点更新项
        /// 显示数据条目变更时更新状态
        /// </summary>
        private void ShowSelectCountChanged(int aSelectCount, int aIndexCount)
        {
            try
            {
                // The counts go to the action panel, then set the checkbox. Example: 0 of 50
                // selected gives false, 50 of 50 gives true, 3 of 50 gives null (indeterminate); 0
                // of 0 gives false because the zero check comes first.
                this.m_ActionHelper.DoUpdateTotal(aSelectCount, aIndexCount);

                if (aIndexCount == 0 || aSelectCount == 0)
                {
                    UpdateLabelFilter(false);
                }
                else if (aSelectCount == aIndexCount)
                {
                    UpdateLabelFilter(true);
                }
                else
                {
                    UpdateLabelFilter(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 查询筛选条件
        /// </summary>
        private DbCommand GridSelectIndexCommand(DBKey key, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn ColumnAll)
        {
            // The index query uses the same copied report filter as GridLoadData, so row loading
            // and index querying agree on the report date range.
            return BPlan.GridSelectIndexCommand(key, mRecordReportFilter, aWheres, aSorts, ColumnAll);
        }

        /// <summary>
        /// 重置单选按钮选中状态
        /// </summary>
        private void SetSelectValue(object item, bool value)
        {
            try
            {
                // Writes the row's own selection flag; a non-MPlan item throws and the error is
                // logged.
                MPlan temp = item as MPlan;
                temp.ProSelected = value;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 标题头搜索排序
        /// </summary>
        private void GridSortBindingDataIndex(string SortMemberPath, System.Nullable<System.ComponentModel.ListSortDirection> sortDirection)
        {
            try
            {
                // A missing sort path or direction restores DefaultSort as the requested order.
                if (string.IsNullOrEmpty(SortMemberPath) || !sortDirection.HasValue)
                {
                    this.m_Sorts = DataGridConfig.Plan.DefaultSort;
                }
                else
                {
                    // Each click builds a new list, so the requested order never shares a list
                    // with the applied one until UpdateFilterChanged assigns it.
                    this.m_Sorts = new List<SqlSort>();
                    ESqlOrder order = ESqlOrder.Asc;
                    // Ascending maps to Asc and Descending to Desc; any other value falls back to
                    // Asc.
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
                    // Sorting by update date orders by ProUpdateIndex first and then by
                    // LastUpdateTime, both in the clicked direction.
                    if (SortMemberPath == "m_dtUpdateDate")
                    {
                        SqlSort s = new SqlSort();
                        s.ColumnName = "ProUpdateIndex";
                        s.Order = order;
                        // Both update-date sort keys are qualified with JW_Plan.TableName.
                        s.TableName = JW_Plan.TableName;


                        this.m_Sorts.Add(s);

                        SqlSort s2 = new SqlSort();
                        s2.ColumnName = nameof(JW_Plan.LastUpdateTime);
                        s2.Order = order;
                        s2.TableName = JW_Plan.TableName;


                        this.m_Sorts.Add(s2);
                    }
                    else
                    {
                        SqlSort s = new SqlSort();
                        s.ColumnName = SortMemberPath;
                        s.Order = order;
                        // Union and report columns sort without a table name, matching the rule
                        // ClickHeaderSearchSure uses for header searches.
                        if (DataGridConfig.Plan.UnionColumns.Contains(SortMemberPath) || DataGridConfig.Plan.ReportColumns.Contains(SortMemberPath))
                        {
                            s.TableName = "";
                        }
                        else
                        {
                            s.TableName = JW_Plan.TableName;
                        }

                        this.m_Sorts.Add(s);
                    }
                }
                // The new order is only requested here; it is queued like any display request, and
                // UpdateFilterChanged sees m_Sorts differ from m_CurrentSorts and rebuilds the
                // index.
                this.ToDisplayCenter(m_DisplayKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新编辑状态，在选中为空是清空编辑和操作项的状态
        /// </summary>
        private void UpdateEditData()
        {
            try
            {
                // The edit panel is emptied only when no row is selected; with any selection it
                // keeps its data.
                if (m_DataGridHelper.ToGetSelectCount() == 0)
                {
                    this.m_EditHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 通知操作更新选中
        /// </summary>
        private void UpdateRecordCount()
        {
            try
            {
                // Sends the current selected count and indexed row count to the action panel.
                this.m_ActionHelper.DoUpdateTotal(m_DataGridHelper.ToGetSelectCount(), m_DataGridHelper.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region     菜单操作

        private void PlanCopy()
        {
            try
            {
                // The menu operations below each delegate to one action-helper method and log any
                // exception.
                m_ActionHelper.DoSingleCopyAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PlanCut()
        {
            try
            {
                m_ActionHelper.DoSingleCutAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PlanDelete()
        {
            try
            {
                m_ActionHelper.DoDelete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PlanDeleteReAdd()
        {
            try
            {
                m_ActionHelper.DoDeleteAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Internal, so code elsewhere in the assembly can start the same export as the menu item.
        /// </summary>
        internal void PlanExportCsv()
        {
            try
            {
                m_ActionHelper.DoExport();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PlanPaste()
        {
            try
            {
                m_ActionHelper.DoPaste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PlanRestore()
        {
            try
            {
                m_ActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PlanSelectAll()
        {
            try
            {
                // Selecting all goes through the same path as ticking the header checkbox.
                PlanSelectIndexAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PlanUpload()
        {
            try
            {
                m_ActionHelper.DoUpload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region

        /// <summary>
        /// 重新对选中项进行加载
        /// </summary>
        private void UpdateFilterChanged(LIFOTaskState aState)
        {
            try
            {
                // A task that carries a key is loaded, and a task without a parameter clears the
                // grid. A cancelled task returns before touching any state, so a pending
                // NeedReload survives for the next task.
                if (aState != null && aState.TaskParam != null)
                {
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    // The key is the first element of the array ToDisplayCenter wrapped it in.
                    DBKey aKey = ((object[])(aState.TaskParam))[0] as DBKey;
                    bool bForceLoad = false;
                    // NeedReload is consumed once, so the first load after a clear or
                    // SetNeedReload rebuilds the index even if every compared value is equal.
                    if (this.NeedReload)
                    {
                        this.NeedReload = false;
                        bForceLoad = true;
                    }
                    if (!bForceLoad)
                    {
                        // A key that differs from the one displayed forces a rebuild.
                        if (!DataGridCompare.CompareDBKey(aKey, this.m_DisplayKey))
                        {
                            bForceLoad = true;
                        }
                    }

                    // The key is copied field by field into m_DisplayKey under the lock, not
                    // stored as the caller's object. A null aKey leaves the existing key, or a new
                    // empty DBKey if there was none.
                    lock (this)
                    {
                        if (this.m_DisplayKey == null)
                        {
                            this.m_DisplayKey = new DBKey();
                        }
                        if (aKey != null)
                        {
                            this.m_DisplayKey.DBType = aKey.GetDBType();
                            this.m_DisplayKey.Key = aKey.Key;
                        }
                    }

                    if (!bForceLoad)
                    {
                        // The comparison runs before the copy below, so a change in
                        // FilterManager's report switch or dates is seen once. Example: a new
                        // StartDate forces a rebuild, and the next task with the same dates
                        // compares equal.
                        if (!DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                        {
                            bForceLoad = true;
                        }
                    }
                    // Only IsShowReport, StartDate and EndDate are copied into the static filter
                    // that GridLoadData and GridSelectIndexCommand read.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    if (!bForceLoad)
                    {
                        if (!DataGridCompare.CompareSqlSort(m_CurrentSorts, m_Sorts))
                        {
                            bForceLoad = true;
                        }
                    }
                    // After the comparison the requested order becomes the applied one, and both
                    // fields reference the same list until the next header sort.
                    m_CurrentSorts = m_Sorts;
                    //头部筛选
                    List<SqlWhere> sqlWheres = FilterManager.GetFilterSql(EDataType.Plan);
                    // Where clauses are compared with those last applied, then stored, so a filter
                    // change forces one rebuild and later tasks with the same filters only refresh
                    // rows.
                    if (!bForceLoad)
                    {
                        if (!DataGridCompare.CompareSqlWhere(m_CurrentWheres, sqlWheres))
                        {
                            bForceLoad = true;
                        }
                    }
                    m_CurrentWheres = sqlWheres;
                    // A rebuild reloads the row index with the applied wheres and sorts; otherwise
                    // only the bound rows are refreshed. The edit panel reloads in both cases.
                    if (bForceLoad)
                    {
                        this.m_DataGridHelper.ToLoadBindingDataIndex(m_DisplayKey, m_CurrentWheres, m_CurrentSorts);
                    }
                    else
                    {
                        this.m_DataGridHelper.ToBindingDataUpdate(m_DisplayKey);
                    }
                    this.m_EditHelper.ToLoadData(m_DisplayKey);
                }
                else
                {
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    // The clearing branch nulls the key, flags a reload and empties the grid.
                    this.ToClearData();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 绑定数据整体粒度
        /// </summary>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes added and deleted uuids straight to the grid helper, bypassing the display
            // queue and the reload comparisons.
            this.m_DataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        /// <summary>
        /// 清除显示
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Clears right away, then blocks the calling thread, polling every 10 ms with no
                // time limit, until the grid helper reports BindingComplate.
                this.ToClearData();
                while (!this.m_DataGridHelper.BindingComplate)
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
        /// 清除显示
        /// </summary>
        private void ToClearData()
        {
            try
            {
                lock (this)
                {
                    // Nulling the key under the lock makes the next keyed task compare unequal.
                    // NeedReload forces a rebuild even if that comparison were to pass.
                    this.m_DisplayKey = null;
                }
                this.NeedReload = true;
                this.m_DataGridHelper.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region     按钮指令定义
        /// <summary>
        /// Each RoutedCommand is attached to a CommandBinding and KeyBinding in Init only when a
        /// hotkey exists for its menu.
        /// </summary>
        private RoutedCommand m_DoSelectPlan = new RoutedCommand();//全选
        private RoutedCommand m_DoCopyPlan = new RoutedCommand();//复制
        private RoutedCommand m_DoCutPlan = new RoutedCommand();//剪切
        private RoutedCommand m_DoPastePlan = new RoutedCommand();//粘贴
        private RoutedCommand m_DoRestorePlan = new RoutedCommand(); // 恢复
        private RoutedCommand m_DoDeletePlan = new RoutedCommand();//删除
        private RoutedCommand m_DoUploadPlan = new RoutedCommand();//上传

        #endregion

        #region 列显示配置

        /// <summary>
        /// Collects every column with a non-blank string header, recording visibility, editability
        /// from ExColumn.GetVisible, sort path, width and display index. It sorts them by display
        /// index and passes only the editable ones to the column dialog by ref.
        /// </summary>
        private void H_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<Editor.Application.AppSystem.ColumnItem> showorder = new List<Editor.Application.AppSystem.ColumnItem>();
                foreach (DataGridColumn c in this.m_Panel.CenterPlanGrid.Columns)
                {
                    // Columns whose header is not a string are left out of the dialog and are
                    // never repositioned here.
                    if (c.Header.GetType() == typeof(string))
                    {
                        string headName = c.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(headName))
                        {
                            ColumnItem a = new ColumnItem();
                            a.IsShow = c.Visibility == Visibility.Visible ? true : false;
                            a.CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(c);
                            a.ColumnName = c.SortMemberPath;
                            a.DisplayName = headName;
                            a.ColumnWidth = c.ActualWidth;
                            a.Column = c;
                            a.Index = c.DisplayIndex;//显示排序的
                            showorder.Add(a);
                        }
                    }
                }
                var ColumnItemSort = showorder.OrderBy(a => a.Index).ToList();
                //显示顺序设置
                var data = new System.Collections.ObjectModel.ObservableCollection<Editor.Application.AppSystem.ColumnItem>();
                foreach (Editor.Application.AppSystem.ColumnItem t in ColumnItemSort)
                {
                    if (t.CanEdit)
                    {
                        data.Add(t);
                    }
                }
                Editor.Application.AppSystem.SystemColumnOption dlg = new Editor.Application.AppSystem.SystemColumnOption(ref data);
                dlg.Owner = System.Windows.Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Changes are applied only when the dialog returns true; otherwise the columns
                // stay as they were.
                bool result = dlg.ShowDialog().Value;
                if (result)
                {
                    //显示隐藏
                    foreach (var temp in data)
                    {
                        temp.Column.Visibility = temp.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // Example: an entry the dialog returns with Index 3 is placed at
                        // DisplayIndex 5.
                        temp.Column.DisplayIndex = temp.Index + 2;//前面2全部已经固定！事先约定好的！
                        temp.Column.Width = temp.ColumnWidth;
                        temp.Column.Header = temp.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its own message instead of the plain exception log used
                // elsewhere.
                LogHelper.Log.Print.Error("显示选项列表配置出错", ex);
            }
        }

        #endregion

    }




}
