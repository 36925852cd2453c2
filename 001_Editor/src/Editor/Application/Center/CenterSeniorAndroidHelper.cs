/*
 * Drives the grid view of SeniorAndroid records. It wires a DataGridHelper, an action panel helper
 * and an edit panel helper to one CenterSeniorAndroid control, and routes menu clicks, hotkeys,
 * column-header filters, the text search box and the select-all box to them. Requests to show or
 * clear the view are queued as LIFOTaskState tasks. The timer callback compares the requested key,
 * report filter, sort and filter conditions with the last ones used, then either reloads the row
 * index or only refreshes bound rows, and reloads the edit panel. Shared state is the current
 * DBKey, the wanted and applied sort lists, the applied conditions, a reload flag and a static
 * report filter that the data-loading delegates pass to BSeniorAndroid.
 */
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
using Editor.Application.AppSystem;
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
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.UserControls.Filter;

namespace Editor.Application.Center
{
    /// <summary>
    /// One instance serves one CenterSeniorAndroid control. Every public or internal entry point
    /// catches and logs its own exceptions except ToBindingDataAddDelete, which lets them reach the
    /// caller.
    /// </summary>
    public class CenterSeniorAndroidHelper
    {
        /// <summary>
        /// Owns row loading, selection and binding for the grid. Init hands it the callbacks
        /// defined further down, and the timer callback drives it with the current key, conditions
        /// and sorts.
        /// </summary>
        private DataGridHelper mGridHelper;

        /// <summary>
        /// The action panel helper and edit panel helper pull the selected row numbers, all row
        /// numbers and the current key back from this class through delegates set at the end of
        /// Init.
        /// </summary>
        private SeniorAndroidActionHelper mActionHelper;
        private SeniorAndroidEditHelper mEditHelper;

        private CenterSeniorAndroid mControl;

        /// <summary>
        /// One popup is reused for every header filter. Its confirm delegate and its item or sign
        /// source are set just before each Popup call. A source set for one column stays set for
        /// later columns that do not overwrite it, such as the date and digit columns.
        /// </summary>
        private PopupFilter mFilterHelper = new PopupFilter();

        /// <summary>
        /// Sort order last asked for by a header click. The timer callback compares it with mSorts
        /// and then copies it over, so a changed request forces a full reload on the next task.
        /// </summary>
        private List<SqlSort> mWantSorts = Editor.Domain.Config.DataGridConfig.SeniorAndroid.DefaultSort;
        /// <summary>
        /// Key of the record set on display. It is null after ClearCenter. Otherwise the timer
        /// callback edits this one object in place under lock(this) rather than replacing it.
        /// </summary>
        private DBKey mDbKey;
        /// <summary>
        /// Static, so every instance of this class shares it. It holds the report switch and date
        /// range recorded by the last timer task, and both the row loader and the index command
        /// builder pass it to BSeniorAndroid.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        /// Sort order actually used for the last index load. ClearReportSortAndHeader removes
        /// report columns from it in place.
        /// </summary>
        private List<SqlSort> mSorts = Editor.Domain.Config.DataGridConfig.SeniorAndroid.DefaultSort;
        /// <summary>
        /// Filter conditions used for the last index load. It stays null until the first timer task
        /// stores the FilterManager result.
        /// </summary>
        private List<SqlWhere> mWheres = null;
        /// <summary>
        /// SetNeedReload and ClearCenter set this flag. The next timer task that carries a
        /// parameter forces a full reload and resets it to false.
        /// </summary>
        private bool mReloadList = false;

        /// <summary>
        /// Runs LIFOTaskTimer_Event for each queued LIFOTaskState. Every display or clear request
        /// goes through it rather than touching the grid directly.
        /// </summary>
        private LIFOTaskTimer LIFOTaskTimer;

        /// <summary>
        /// These commands are attached in Init only when HotkeyManager has a hotkey for them. Each
        /// is raised by its key gesture and handled by the matching Executed method.
        /// </summary>
        private RoutedCommand EditNameCMD = new RoutedCommand();
        private RoutedCommand DeleteCMD = new RoutedCommand();
        private RoutedCommand CopyCMD = new RoutedCommand();
        private RoutedCommand PatchModifyCMD = new RoutedCommand();
        private RoutedCommand DeleteReAddCMD = new RoutedCommand();
        private RoutedCommand RestoreCMD = new RoutedCommand();
        private RoutedCommand RunStopCMD = new RoutedCommand();

        /// <summary>
        /// True while SetSelectAllCheck sets the box from code, so the Checked or Unchecked
        /// handlers that assignment triggers return at once instead of reselecting rows.
        /// </summary>
        private bool mSelectAllChanging;

        /// <summary>
        /// Builds everything at once through Init. A failure there is logged, and every wiring step
        /// after the failing one is skipped.
        /// </summary>
        public CenterSeniorAndroidHelper(CenterSeniorAndroid aControl)
        {
            this.mControl = aControl;
            this.Init();
        }

        private void Init()
        {
            // Order matters here. The task timer and both panel helpers exist before the grid
            // helper, and all grid callbacks are assigned before InitControl. A single catch means
            // an exception at any step skips every step after it.
            try
            {
                // The first four columns stay fixed when the grid scrolls sideways. The loop below
                // indexes Columns 0 to 3, so the grid must define at least four columns or Init
                // stops here.
                this.mControl.CenterSeniorAndroidGrid.FrozenColumnCount = 4;

                //先设为最大，初始化时重新计算最大宽度
                for (int i = 0; i < this.mControl.CenterSeniorAndroidGrid.FrozenColumnCount; i++)
                {
                    this.mControl.CenterSeniorAndroidGrid.Columns[i].MaxWidth = 600;
                }

                // Callback target for every LIFOTaskState queued by ToDisplayCenter and
                // ToClearDisplayCenter.
                this.LIFOTaskTimer = new LIFOTaskTimer(this.LIFOTaskTimer_Event);

                this.mActionHelper = new SeniorAndroidActionHelper(this.mControl.ActionPanel_SeniorAndroid);
                this.mEditHelper = new SeniorAndroidEditHelper(this.mControl.Edit_SeniorAndroid);


                // Gets the control itself, its grid, its scroll bar and its busy indicator, and
                // loads and binds rows through them.
                this.mGridHelper = new DataGridHelper(this.mControl, this.mControl.CenterSeniorAndroidGrid,
                    this.mControl.MyScrollBar, this.mControl.BusySign);
                // The select-all box drives SelectAllCheck_Checked and SelectAllCheck_Unchecked.
                // SetSelectAllCheck raises these events again when it sets the box from code,
                // hence the mSelectAllChanging guard.
                this.mControl.SelectAllCheck.Checked += SelectAllCheck_Checked;
                this.mControl.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
                // The grid helper invokes these callbacks to copy items, handle double clicks,
                // load rows, report selection counts, build the index query, mark rows selected,
                // sort, refresh the editor and counters, and clear the side panels.
                this.mGridHelper.GridCopyItem = SeniorAndroidGridCopyItem;
                this.mGridHelper.GridDoubleClick = SeniorAndroidGridDoubleClick;
                this.mGridHelper.GridEditorLoad = SeniorAndroidGridEditorLoad;
                this.mGridHelper.GridLoadData = SeniorAndroidGridLoadData;
                this.mGridHelper.GridSelectCountChanged = SeniorAndroidGridSelectCountChanged;
                this.mGridHelper.GridSelectIndexCommand = SeniorAndroidGridSelectIndexCommand;
                this.mGridHelper.GridSetSelectValue = SeniorAndroidGridSetSelectValue;
                this.mGridHelper.GridSortBindingDataIndex = SeniorAndroidGridSortBindingDataIndex;
                this.mGridHelper.GridUpdateEditData = SeniorAndroidGridUpdateEditData;
                this.mGridHelper.GridUpdateRecordCount = SeniorAndroidGridUpdateRecordCount;
                this.mGridHelper.GridClearMateInfo = GridClearMateInfo;
                // Grid defaults come from DataGridConfig.SeniorAndroid. DefaultSorts receives the
                // mSorts list as it stands at this moment.
                this.mGridHelper.DefaultSorts = this.mSorts;
                this.mGridHelper.ShowColumns = Editor.Domain.Config.DataGridConfig.SeniorAndroid.GridShowColumns.ToArray();
                this.mGridHelper.IndexColumn = Editor.Domain.Config.DataGridConfig.SeniorAndroid.IndexColumn;
                // Must follow all the callback, column and sort assignments above, since the
                // helper is initialised with whatever they hold at this point.
                this.mGridHelper.InitControl();;

                // Each close event on the filter label strip removes one kind of filter through
                // FilterManager, then asks MainManager to redisplay the current key.
                this.mControl.Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
                this.mControl.Filter_LabelControl.FilterHeaderCloseEvent +=
                    Filter_LabelControl_FilterHeaderCloseEvent;
                this.mControl.Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
                this.mControl.Filter_LabelControl.FilterTemplateCloseEvent +=
                    Filter_LabelControl_FilterTemplateCloseEvent;
                // Registered on the grid for every ToggleButton Checked event bubbling from inside
                // it, including column header toggles and row checkboxes. The handler picks out
                // the header toggle by name.
                this.mControl.CenterSeniorAndroidGrid.AddHandler(ToggleButton.CheckedEvent,
                    new RoutedEventHandler(mControl_CenterSeniorAndroidGrid_Checked));
                // Search and the context menu items route to the wrapper methods below, and each
                // wrapper logs its own exceptions.
                this.mControl.TextBox_Search.Search += TextBox_Search_Search;
                this.mControl.Menu_Copy.Click += Menu_Copy_Click;
                this.mControl.Menu_Cut.Click += Menu_Cut_Click;
                this.mControl.Menu_Paste.Click += Menu_Paste_Click;
                this.mControl.Menu_Delete.Click += Menu_Delete_Click;
                this.mControl.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                this.mControl.Menu_Restore.Click += Menu_Restore_Click;
                this.mControl.Menu_Upload.Click += Menu_Upload_Click;
                this.mControl.Menu_SelectAll.Click += Menu_SelectAll_Click;
                this.mControl.Menu_Export.Click += Menu_Export_Click;
                this.mControl.h_Column_Config.Click += h_Column_Config_Click;

                // Each block below binds a command only when HotkeyManager returns a hotkey for
                // it. The first member gets the command and its Executed handler; the second gets
                // the key, the modifiers and the same command, so pressing the keys runs the
                // handler. With no hotkey, both members stay unbound.
                HotkeyModel aHotkeyModel = null;
                //=====  启停快捷键
                aHotkeyModel = Manager.HotkeyManager.GetHotkey(EditPanelConstString.命令_启停账号);
                if (aHotkeyModel != null)
                {
                    // RunStopCMD_Executed runs SelectAllCheck_Checked, which selects every indexed
                    // row.
                    this.mControl.PmZ.Command = this.RunStopCMD;
                    this.mControl.PmZ.Executed += RunStopCMD_Executed;

                    this.mControl.mIy.Key = aHotkeyModel.Key;
                    this.mControl.mIy.Modifiers = aHotkeyModel.Modifier;
                    this.mControl.mIy.Command = this.mControl.PmZ.Command;
                }

                //=====修改账号名快捷键
                aHotkeyModel = Manager.HotkeyManager.GetHotkey(EditPanelConstString.命令_修改账号名);
                if (aHotkeyModel != null)
                {
                    // EditNameCMD_Executed calls the action helper's Copy.
                    this.mControl.WJd.Command = this.EditNameCMD;
                    this.mControl.WJd.Executed += EditNameCMD_Executed;

                    this.mControl.g9O.Key = aHotkeyModel.Key;
                    this.mControl.g9O.Modifiers = aHotkeyModel.Modifier;
                    this.mControl.g9O.Command = this.mControl.WJd.Command;
                }

                //=====批量修改快捷键
                aHotkeyModel = Manager.HotkeyManager.GetHotkey(EditPanelConstString.命令_批量修改);
                if (aHotkeyModel != null)
                {
                    // PatchModifyCMD_Executed calls the action helper's DeleteReAdd.
                    this.mControl.Wu7.Command = this.PatchModifyCMD;
                    this.mControl.Wu7.Executed += PatchModifyCMD_Executed;

                    this.mControl.Na7.Key = aHotkeyModel.Key;
                    this.mControl.Na7.Modifiers = aHotkeyModel.Modifier;
                    this.mControl.Na7.Command = this.mControl.Wu7.Command;
                }

                //=====还原快捷键
                aHotkeyModel = Manager.HotkeyManager.GetHotkey(EditPanelConstString.命令_还原账户);
                if (aHotkeyModel != null)
                {
                    // RestoreCMD_Executed calls the action helper's Restore.
                    this.mControl.hjp.Command = this.RestoreCMD;
                    this.mControl.hjp.Executed += RestoreCMD_Executed;

                    this.mControl.iYU.Key = aHotkeyModel.Key;
                    this.mControl.iYU.Modifiers = aHotkeyModel.Modifier;
                    this.mControl.iYU.Command = this.mControl.hjp.Command;
                }

                //=====删除账户快捷键
                aHotkeyModel = Manager.HotkeyManager.GetHotkey(EditPanelConstString.命令_删除账户);
                if (aHotkeyModel != null)
                {
                    // DeleteCMD_Executed calls the action helper's Delete.
                    this.mControl.JIG.Command = this.DeleteCMD;
                    this.mControl.JIG.Executed += DeleteCMD_Executed;

                    this.mControl.xwT.Key = aHotkeyModel.Key;
                    this.mControl.xwT.Modifiers = aHotkeyModel.Modifier;
                    this.mControl.xwT.Command = this.mControl.JIG.Command;
                }

                //=====删除重建账户快捷键
                aHotkeyModel = Manager.HotkeyManager.GetHotkey(EditPanelConstString.命令_删除重建账户);
                if (aHotkeyModel != null)
                {
                    // DeleteReAddCMD_Executed calls the action helper's Paste.
                    this.mControl.WC3.Command = this.DeleteReAddCMD;
                    this.mControl.WC3.Executed += DeleteReAddCMD_Executed;

                    this.mControl.nUb.Key = aHotkeyModel.Key;
                    this.mControl.nUb.Modifiers = aHotkeyModel.Modifier;
                    this.mControl.nUb.Command = this.mControl.WC3.Command;
                }

                //=====复制账户快捷键
                aHotkeyModel = Manager.HotkeyManager.GetHotkey(EditPanelConstString.命令_复制账户);
                if (aHotkeyModel != null)
                {
                    // CopyCMD_Executed calls the action helper's Cut.
                    this.mControl.YHw.Command = this.CopyCMD;
                    this.mControl.YHw.Executed += CopyCMD_Executed;

                    this.mControl.QCh.Key = aHotkeyModel.Key;
                    this.mControl.QCh.Modifiers = aHotkeyModel.Modifier;
                    this.mControl.QCh.Command = this.mControl.YHw.Command;
                }
                // Both panel helpers read the selection lazily through these delegates. They
                // therefore see the grid helper's selection and the mDbKey value as they are at
                // the moment of each call, not at setup.
                this.mEditHelper.GetSelectedUuid = SeniorAndroidGridSetSelectValue_ToggleGetSelected;
                this.mActionHelper.GetSelectedUuid = SeniorAndroidGridSetSelectValue_ToggleGetSelected;

                this.mActionHelper.GetAllUuid = SeniorAndroidGridSetSelectValue_ToggleGetIndexAll;

                this.mActionHelper.GetKey = SeniorAndroidGridSetSelectValue_ToggleGetKey;
            }
            catch (Exception exp)
            {
                // An exception here is only logged, and the control is left wired up to the
                // failing step.
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 获取选中列行号
        /// </summary>
        /// <returns></returns>
        private List<long> SeniorAndroidGridSetSelectValue_ToggleGetSelected()
        {
            // Returns the row numbers the grid helper currently marks as selected. The edit and
            // action helpers use this as their selection source.
            return this.mGridHelper.ToGetSelected();
        }

        /// <summary>
        /// 获取所有列行号
        /// </summary>
        /// <returns></returns>
        private List<long> SeniorAndroidGridSetSelectValue_ToggleGetIndexAll()
        {
            // Returns every row number in the loaded index, selected or not. The action helper
            // uses it for operations on all rows.
            return this.mGridHelper.ToGetIndexAll();
        }

        private DBKey SeniorAndroidGridSetSelectValue_ToggleGetKey()
        {
            // Returns the live mDbKey object, or null after ClearCenter. The timer callback edits
            // that object in place, so a caller that keeps it sees later key changes.
            return this.mDbKey;
        }

        #region  事件

        /// <summary>
        /// The menu handlers each wrap one private action method. The inner method already catches
        /// and logs, so the outer catch only sees failures outside that call.
        /// </summary>
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Copy();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Menu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cut();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DeleteReAdd();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Menu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Paste();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Restore();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectAll();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// The Upload menu item runs PatchModify, which calls the action helper's Upload.
        /// </summary>
        private void Menu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PatchModify();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// The Export menu item runs ExportToShenmaFied, which calls the action helper's Export.
        /// </summary>
        private void Menu_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ExportToShenmaFied();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }


        /// <summary>
        /// Removes every SeniorAndroid filter, then asks for a redisplay of the current key.
        /// </summary>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterClear();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's string form is the header key to close, so the label control must
                // raise this event with a sender whose ToString gives that column's key.
                FilterHeaderClose(sender.ToString());
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTextClose();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTemplateClose();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// Opens a column filter popup when the header toggle named mSelectAllToggle1 is checked.
        /// Other toggles inside the grid fall through untouched. That toggle's Tag must hold its
        /// DataGridColumnHeader; without a header or column, nothing opens.
        /// </summary>
        private void mControl_CenterSeniorAndroidGrid_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                ToggleButton scr = e.OriginalSource as ToggleButton;
                if (scr != null && scr.Name == "mSelectAllToggle1")
                {
                    DataGridColumnHeader header = scr.Tag as DataGridColumnHeader;
                    if (header == null)
                    {
                        return;
                    }

                    DataGridColumn column = header.Column;

                    if (column == null)
                    {
                        return;
                    }

                    string field = column.SortMemberPath.ToLower();
                    // The header text, such as 账户名称, serves as the switch key, the popup title
                    // argument and the uuid later handed to MainFilter_FilterSure. Renaming a
                    // header through the column dialog changes this value, and an unlisted name
                    // opens no popup.
                    string uuid = column.Header.ToString();

                    // At most four column filters may be active. With four or more already stored
                    // for SeniorAndroid, a tip popup appears and no filter opens, even for a
                    // column that already has one. For example, three stored filters still allow a
                    // fourth, while four block a fifth.
                    ConcurrentDictionary<string, MHeaderSearch> aSearchList =
                        new ConcurrentDictionary<string, MHeaderSearch>();
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorAndroid,
                        out aSearchList))
                    {
                        if (aSearchList != null && aSearchList.Count >= 4)
                        {
                            this.mFilterHelper.Popup("", uuid, scr, FilterEnum.TipFilter, 2);
                            return;
                        }
                    }

                    // Set again on every open, so the shared popup's confirmation always reaches
                    // MainFilter_FilterSure here.
                    this.mFilterHelper.Sure_Delegate = MainFilter_FilterSure;

                    // Each case sets the source its popup needs, then opens it with a filter kind:
                    // enum lists for the two status columns, text with search signs, date, digit,
                    // or edit state for tags.
                    switch (uuid)
                    {
                        case "账号状态":
                            {
                                this.mFilterHelper.FilterItemSource =
                                    Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(
                                        CommonDataSource.TemplateOnlineStatus);
                                // The enum columns pass the entity property name as the first
                                // Popup argument, while most other cases pass the header text
                                // itself.
                                this.mFilterHelper.Popup(nameof(Editor.Domain.EditorDB.JW_SeniorAndroid.OnlineStatus), uuid, scr,
                                    FilterEnum.EnumFilter, 2);
                            }

                            break;
                        case "推送状态":
                            {
                                this.mFilterHelper.FilterItemSource =
                                    Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(
                                        CommonDataSource.PauseSource);
                                this.mFilterHelper.Popup(nameof(Editor.Domain.EditorDB.JW_SeniorAndroid.Pause), uuid, scr, FilterEnum.EnumFilter, 2);
                            }
                            break;
                        case "账户名称":
                            {
                                this.mFilterHelper.FilterSignSource
                                    = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(
                                        CommonDataSource.HeaderSearchSign);
                                this.mFilterHelper.Popup("账户名称", uuid, scr, FilterEnum.TextFilter, 2);
                            }
                            break;

                        case "安卓账户":
                            {
                                this.mFilterHelper.FilterSignSource
                                    = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(
                                        CommonDataSource.HeaderSearchSign);
                                this.mFilterHelper.Popup("安卓账户", uuid, scr, FilterEnum.TextFilter, 2);
                            }
                            break;
                        case "创建时间":
                            {
                                this.mFilterHelper.Popup("创建时间", uuid, scr, FilterEnum.DateFilter, 2);
                            }
                            break;
                        case "日限额":
                            {
                                this.mFilterHelper.Popup("日限额", uuid, scr, FilterEnum.DigitFilter, 2);
                            }
                            break;
                        // The last numeric argument is 0 for 剩余预算, 账户余额, 关闭款项 and 标签, and 2
                        // elsewhere. It is passed to Popup unchanged.
                        case "剩余预算":
                            {
                                this.mFilterHelper.Popup("剩余预算", uuid, scr, FilterEnum.DigitFilter, 0);
                            }
                            break;
                        case "账户余额":
                            {
                                this.mFilterHelper.Popup("账户余额", uuid, scr, FilterEnum.DigitFilter, 0);
                            }
                            break;
                        case "关闭款项":
                            {
                                this.mFilterHelper.Popup("关闭款项", uuid, scr, FilterEnum.DigitFilter, 0);
                            }
                            break;
                        case "在线时段":
                            {
                                this.mFilterHelper.FilterSignSource
                                    = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(
                                        CommonDataSource.HeaderSearchSign);
                                this.mFilterHelper.Popup("在线时段", uuid, scr, FilterEnum.TextFilter, 2);
                            }
                            break;
                        case "账户ID":
                            {
                                this.mFilterHelper.FilterSignSource
                                    = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(
                                        CommonDataSource.HeaderSearchSign);
                                this.mFilterHelper.Popup("账户ID", uuid, scr, FilterEnum.TextFilter, 2);
                            }
                            break;

                        case "关键词数":
                            {
                                this.mFilterHelper.FilterSignSource
                                    = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(
                                        CommonDataSource.HeaderSearchSign);
                                this.mFilterHelper.Popup("关键词数", uuid, scr, FilterEnum.TextFilter, 2);
                            }
                            break;
                        case "计划数":
                            {
                                this.mFilterHelper.FilterSignSource
                                    = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(
                                        CommonDataSource.HeaderSearchSign);
                                this.mFilterHelper.Popup("计划数", uuid, scr, FilterEnum.TextFilter, 2);
                            }
                            break;
                        case "标签":
                            {
                                this.mFilterHelper.FilterItemSource =
                                    Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(
                                        CommonDataSource.TagSource);
                                // The tag column opens an edit-state filter on the local status,
                                // unlike the other enum columns.
                                this.mFilterHelper.Popup(nameof(Editor.Domain.EditorDB.JW_SeniorAndroid.LocalStatus), uuid, scr,
                                    FilterEnum.EditStateFilter, 0, true);
                            }

                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Delegates to the parameterless overload, which does nothing while
                // mSelectAllChanging is set.
                SelectAllCheck_Checked();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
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
                // Delegates to the parameterless overload, which clears the selection only when
                // rows are selected.
                SelectAllCheck_Unchecked();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        #endregion

        /// <summary>
        /// 需要重新加载
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Only sets the flag. The reload happens when the next display task runs, not
                // here.
                mReloadList = true;
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 清除显示中心
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                // Queues a task built with no key instead of clearing directly. The timer callback
                // clears when the task carries no parameter.
                if (this.mControl != null)
                {
                    LIFOTaskState aLIFOTaskState = new LIFOTaskState(null);
                    this.LIFOTaskTimer.AddTask(aLIFOTaskState);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 显示中心
        /// </summary>
        /// <param name="aKey"></param>
        public void ToDisplayCenter(DBKey aKey)
        {
            try
            {
                if (this.mControl != null)
                {
                    // Both branches queue a task, with or without the key. The actual work happens
                    // later in LIFOTaskTimer_Event, not in this call.
                    if (aKey == null)
                    {
                        LIFOTaskState aLIFOTaskState = new LIFOTaskState(null);
                        this.LIFOTaskTimer.AddTask(aLIFOTaskState);
                    }
                    else
                    {
                        LIFOTaskState aLIFOTaskState = new LIFOTaskState(aKey);
                        this.LIFOTaskTimer.AddTask(aLIFOTaskState);
                    }
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 清除视图
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Clears synchronously, then blocks this thread in 10 ms sleeps until the grid
                // helper reports its binding complete. The call does not return while a bind is
                // still running.
                ClearCenter();
                while (!this.mGridHelper.BindingComplate)
                {
                    Thread.Sleep(10);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 视图清除
        /// </summary>
        private void ClearCenter()
        {
            try
            {
                // This lock pairs with the one in LIFOTaskTimer_Event, so clearing the key cannot
                // interleave with the key being rebuilt.
                lock (this)
                {
                    this.mDbKey = null;
                }

                // Forces the next display task to reload the index even if its key matches the old
                // one.
                this.mReloadList = true;
                this.mGridHelper.ToBindingDataClear();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// Runs each queued request. A display task checks, in order, the reload flag, the key, the
        /// report filter, the sort and the conditions, and stops at the first difference. It
        /// refreshes the stored report filter, sort and conditions regardless. A state without a
        /// parameter clears. A cancelled state does nothing in either branch.
        /// </summary>
        private void LIFOTaskTimer_Event(LIFOTaskState state)
        {
            try
            {
                if (state != null && state.TaskParam != null)
                {
                    if (state.TaskCancel)
                    {
                        return;
                    }

                    // TaskParam[0] holds the DBKey given to ToDisplayCenter. A value that is not a
                    // DBKey becomes null here.
                    DBKey aKey = (state.TaskParam[0]) as DBKey;

                    bool aReLoad = false;

                    // The flag is consumed by this task, so one SetNeedReload or ClearCenter
                    // forces exactly one reload.
                    if (this.mReloadList)
                    {
                        this.mReloadList = false;
                        aReLoad = true;
                    }

                    if (!aReLoad)
                    {
                        // Compared before mDbKey is updated below. Moving this check after the
                        // lock block would compare against the already updated key.
                        if (!DataGridCompare.CompareDBKey(aKey, this.mDbKey))
                        {
                            aReLoad = true;
                        }
                    }

                    lock (this)
                    {
                        // mDbKey is created once and then edited in place. With a null aKey it
                        // keeps its previous values, or stays empty after a clear.
                        if (this.mDbKey == null)
                        {
                            this.mDbKey = new DBKey();
                        }

                        if (aKey != null)
                        {
                            this.mDbKey.DBType = aKey.GetDBType();
                            this.mDbKey.Key = aKey.Key;
                        }
                    }

                    if (!aReLoad)
                    {
                        // Compares the last recorded report filter with FilterManager's current
                        // one, so a changed date range or report switch forces a reload.
                        if (!DataGridCompare.CompareReportFilter(mRecordReportFilter,
                            FilterManager.ReportFilter))
                        {
                            aReLoad = true;
                        }
                    }
                    // Copied field by field into the static record, so every instance uses the new
                    // switch and dates for its next row load.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    if (!aReLoad)
                    {
                        // For example, clicking the 日限额 header replaces mWantSorts with one
                        // ascending sort. mSorts still holds the older order, so the compare fails
                        // and the index reloads.
                        if (!DataGridCompare.CompareSqlSort(this.mSorts, mWantSorts))
                        {
                            aReLoad = true;
                        }
                    }

                    this.mSorts = mWantSorts;

                    // Built fresh from FilterManager on each task, so filter changes made anywhere
                    // are picked up here.
                    List<SqlWhere> aWheres = FilterManager.GetFilterSql(EDataType.SeniorAndroid);
                    if (!aReLoad)
                    {
                        if (!DataGridCompare.CompareSqlWhere(this.mWheres, aWheres))
                        {
                            aReLoad = true;
                        }
                    }

                    this.mWheres = aWheres;

                    // A reload rebuilds the row index from the key, conditions and sorts.
                    // Otherwise, only the rows already bound are refreshed for the key.
                    if (aReLoad)
                    {
                        this.mGridHelper.ToLoadBindingDataIndex(this.mDbKey, this.mWheres,
                            this.mSorts);
                    }
                    else
                    {
                        this.mGridHelper.ToBindingDataUpdate(this.mDbKey);
                    }


                    // The edit panel reloads after every display task, whether or not the index
                    // changed.
                    this.mEditHelper.ToLoadData(this.mDbKey);
                }
                else
                {
                    if (state.TaskCancel)
                    {
                        return;
                    }

                    // Clear branch: mDbKey becomes null, the reload flag is set and the grid
                    // binding empties.
                    this.ClearCenter();
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 增量更新
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aAddDatas"></param>
        /// <param name="aDeleteUuids"></param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes an incremental add and delete for the given key straight to the grid helper.
            // There is no catch here, so exceptions reach the caller.
            this.mGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        /// <summary>
        /// 显示报表列
        /// </summary>
        /// <param name="aShow"></param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // Visibility changes run on the control's dispatcher through InvokeHelper at
                // Normal priority.
                InvokeHelper.InvokeOnCheck(this.mControl, () =>
                {
                    Visibility aVisibility = Visibility.Collapsed;
                    if (aShow)
                    {
                        aVisibility = Visibility.Visible;
                    }
                    else
                    {
                        aVisibility = Visibility.Collapsed;
                        // Hiding the report columns first drops their sorts and header filters, so
                        // the next load neither sorts nor filters on hidden columns.
                        ClearReportSortAndHeader();
                    }

                    // Each column is touched only when its visibility differs, so repeating a call
                    // with the same flag changes nothing.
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
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 清除报表列排序
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                // RemoveAll edits the mSorts list in place, dropping every sort whose column name
                // is one of the report columns.
                if (this.mSorts != null)
                {
                    this.mSorts.RemoveAll(s => Editor.Domain.Config.DataGridConfig.SeniorAndroid.ReportColumns.Contains(s.ColumnName));
                }

                // For example, a sort only on a report column leaves an empty list, so the default
                // sort is restored. mWantSorts is replaced only when it is null or empty.
                if (this.mSorts == null || this.mSorts.Count == 0)
                {
                    this.mSorts = Editor.Domain.Config.DataGridConfig.SeniorAndroid.DefaultSort;
                    if (mWantSorts == null || mWantSorts.Count == 0) mWantSorts = this.mSorts;
                }

                // Closes the header filter on each report column that has one. Columns without a
                // filter are skipped.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorAndroid)
                    && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorAndroid] != null)
                {
                    foreach (string uuid in  Editor.Domain.Config.DataGridConfig.SeniorAndroid.ReportColumns)
                    {
                        if ( FilterManager.MainFilter.HeaderSearch[EDataType.SeniorAndroid].ContainsKey(uuid))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.SeniorAndroid, uuid);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        //=====公用事件

        #region 菜单事件

        private void RunStopCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.SelectAllCheck_Checked();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void DeleteCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Delete();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void CopyCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Cut();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void EditNameCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Copy();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void PatchModifyCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.DeleteReAdd();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void DeleteReAddCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Paste();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void RestoreCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.mActionHelper.Restore();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        #endregion

        /// <summary>
        /// 设置全选框状态
        /// </summary>
        /// <param name="value"></param>
        private void SetSelectAllCheck(bool? value)
        {
            // Runs through InvokeHelper on the control's dispatcher. The flag is raised around the
            // assignment because setting IsChecked to true or false raises Checked or Unchecked
            // synchronously, which would otherwise rerun the selection logic. A null value shows
            // the box as indeterminate.
            if (this.mControl != null)
            {
                InvokeHelper.Invoke(this.mControl, () =>
                {
                    this.mSelectAllChanging = true;
                    this.mControl.SelectAllCheck.IsChecked = value;
                    this.mSelectAllChanging = false;
                }, DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Selects every row in the loaded index. It clears the old selection, selects each row
        /// number one by one, refreshes the bound rows, reloads the editor and then sets the box
        /// from code.
        /// </summary>
        private void SelectAllCheck_Checked()
        {
            try
            {
                if (this.mSelectAllChanging)
                {
                    return;
                }

                // Read before selecting. If binding was still running, only the rows indexed so
                // far get selected, so the box shows indeterminate instead of checked.
                bool aComplate = this.mGridHelper.BindingComplate;
                this.mGridHelper.ToClearSelect();

                List<long> aUuids = this.mGridHelper.ToGetIndexAll();
                if (aUuids != null && aUuids.Count > 0)
                {
                    foreach (long aUuid in aUuids)
                    {
                        this.mGridHelper.ToSetSelect(aUuid);
                    }
                }

                this.mGridHelper.ToBindingDataUpdate(this.mDbKey);

                this.mEditHelper.ToLoadData(this.mDbKey);

                if (aComplate)
                {
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SelectAllCheck_Unchecked()
        {
            try
            {
                if (this.mSelectAllChanging)
                {
                    return;
                }

                // With nothing selected this does nothing, and the box stays as the user set it.
                if (this.mGridHelper.ToGetSelectCount() != 0)
                {
                    this.mGridHelper.ToClearSelect();

                    this.mGridHelper.ToBindingDataUpdate(this.mDbKey);

                    this.mEditHelper.ToLoadData(this.mDbKey);

                    SetSelectAllCheck(false);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        #region ========== 过滤器删除  ==========

        /// <summary>
        /// Each removal changes FilterManager first and then asks MainManager to redisplay the
        /// current key, so the next display task sees different conditions and reloads the index.
        /// </summary>
        private void FilterClear()
        {
            FilterManager.CloseAll(EDataType.SeniorAndroid);
            MainManager.ToDisplayCenter(this.mDbKey);
        }

        private void FilterHeaderClose(string uuid)
        {
            FilterManager.CloseHeaderSearch(EDataType.SeniorAndroid, uuid);
            MainManager.ToDisplayCenter(this.mDbKey);
        }

        private void FilterTextClose()
        {
            FilterManager.CloseTextSearch(EDataType.SeniorAndroid);
            MainManager.ToDisplayCenter(this.mDbKey);
        }

        private void FilterTemplateClose()
        {
            FilterManager.CloseTemplateSearch(EDataType.SeniorAndroid);
            MainManager.ToDisplayCenter(this.mDbKey);
        }
        #endregion

        #region ========== 过滤器绑定  ==========

        /// <summary>
        /// Turns a confirmed header filter into one MHeaderSearch stored under the column's header
        /// text, builds the label text shown on the filter strip, then asks for a redisplay.
        /// </summary>
        private void MainFilter_FilterSure(string uuid, FilterSign aFilterSign,
            List<FilterItem> values, FilterEnum aFilterEnum, string name)
        {
            List<CommonControlItem> aControlItems =
                Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign aSearchSign
                = Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderSignToSearchSign(
                    aFilterSign);
            MHeaderSearchItem mHeaderSearchItem = new MHeaderSearchItem();

            // Union and report columns get an empty table name. Every other column is tied to the
            // JW_SeniorAndroid table.
            if (Editor.Domain.Config.DataGridConfig.SeniorAndroid.UnionColumns.Contains(uuid)
                || Editor.Domain.Config.DataGridConfig.SeniorAndroid.ReportColumns.Contains(uuid))
            {
                mHeaderSearchItem.TableName = "";
            }
            else
            {
                mHeaderSearchItem.TableName = Editor.Domain.EditorDB.JW_SeniorAndroid.TableName;
            }

            mHeaderSearchItem.SearchName = uuid;
            mHeaderSearchItem.SearchType = EDataType.SeniorAndroid;
            mHeaderSearchItem.SearchSign = aSearchSign;
            mHeaderSearchItem.ValueList = new List<object>();
            mHeaderSearchItem.TextList = new List<string>();
            // Items with a null value are dropped, so ValueList and TextList keep the same length
            // and stay index-aligned.
            foreach (var aItem in aControlItems)
            {
                if (aItem != null && aItem.Value != null)
                {
                    mHeaderSearchItem.ValueList.Add(aItem.Value);
                    mHeaderSearchItem.TextList.Add(aItem.Text.ToString());
                }
            }

            string showText = "";
            // Label examples with name 日限额: Between with texts 10 and 20 gives 【日限额】介于10和20之间. The
            // default case joins texts with 或, so a and b give 【日限额】, then the sign's attached
            // text, then 【a或b】. Start and end need one value and Between needs two; with fewer,
            // the label stays empty.
            switch (aSearchSign)
            {
                case ESqlSearchSign.开始:
                    {
                        if (mHeaderSearchItem.ValueList.Count >= 1)
                        {
                            showText = string.Format("【{0}】以【{1}】开始",
                                name, (mHeaderSearchItem.TextList)[0]);
                        }
                    }
                    break;
                case ESqlSearchSign.结束:
                    {
                        if (mHeaderSearchItem.ValueList.Count >= 1)
                        {
                            showText = string.Format("【{0}】以【{1}】结束", name,
                                (mHeaderSearchItem.TextList)[0]);
                        }
                    }
                    break;
                case ESqlSearchSign.Between:
                    {
                        if (mHeaderSearchItem.ValueList.Count > 1)
                        {
                            showText = string.Format("【{0}】介于{1}和{2}之间", name,
                                (mHeaderSearchItem.TextList)[0],
                                (mHeaderSearchItem.TextList)[1]);
                        }
                    }
                    break;
                default:
                    {
                        if (mHeaderSearchItem.ValueList.Count > 0)
                        {
                            string aText = string.Join("或", mHeaderSearchItem.TextList.ToArray());
                            showText = string.Format("【{0}】{1}【{2}】", name,
                                aSearchSign.GetAttachBinderData(), aText);
                        }
                    }
                    break;
            }

            var aMHeaderSearch = new MHeaderSearch();
            aMHeaderSearch = new MHeaderSearch();
            aMHeaderSearch.Name = showText;
            aMHeaderSearch.SearchItems = new List<MHeaderSearchItem>() { mHeaderSearchItem };
            aMHeaderSearch.Uuid = uuid;

            // The search is stored under the column's uuid, keyed by data type SeniorAndroid,
            // together with the label text built above.
            FilterManager.SetHeaderSearch(EDataType.SeniorAndroid, aMHeaderSearch, uuid, showText);

            MainManager.ToDisplayCenter(this.mDbKey);
        }

        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                // The search box's exact-match switch is passed to FilterManager with the lines.
                bool aIsExact;

                if (this.mControl.TextBox_Search.IsExact)
                {
                    aIsExact = true;
                }
                else
                {
                    aIsExact = false;
                }

                List<string> aTexts = this.mControl.TextBox_Search.GetLines();
                // An empty search removes the text filter rather than storing an empty one.
                if (aTexts != null && aTexts.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorAndroid, aTexts, aIsExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorAndroid);
                }

                // Redisplays only when a key is set. With no record set on display, the stored
                // search waits for the next display request.
                DBKey aKey = this.mDbKey;
                if (aKey != null)
                {
                    MainManager.ToDisplayCenter(aKey);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        #endregion


        #region ========== Grid     ==========

        //=====  公用

        /// <summary>
        /// 清除选中信息
        /// </summary>
        private void GridClearMateInfo()
        {
            try
            {
                // Resets the side panels when the grid clears: the editor is emptied, the record
                // counter shows 0 of 0 and the select-all box is unchecked.
                this.mEditHelper.ToLoadData(null);

                this.mActionHelper.ShowRecord(0, 0);

                SetSelectAllCheck(false);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SeniorAndroidGridCopyItem(object source, object target)
        {
            try
            {
                // Both casts use as, so a source that is not MSeniorAndroid ends in an exception
                // that is logged.
                MSeniorAndroid aGridItem = source as MSeniorAndroid;
                MSeniorAndroid aEditorItem = target as MSeniorAndroid;

                aGridItem.Copy(aEditorItem);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SeniorAndroidGridDoubleClick(object sender)
        {
            try
            {
                MSeniorAndroid aItem = sender as MSeniorAndroid;

                if (aItem != null)
                {
                    // Double-clicking a row selects that record's group in the tree through
                    // MainManager.
                    Manager.MainManager.ToSelectTreeItem(aItem.GroupUUID);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SeniorAndroidGridEditorLoad()
        {
            SeniorAndroidGridEditor_ToLoadData();
        }

        //=====  数据加载


        private List<object> SeniorAndroidGridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumns)
        {
            // Row loader for the grid helper. The static report filter decides which report range
            // is loaded along with the rows.
            return BSeniorAndroid.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns);
        }


        //=====  选中

        private void SeniorAndroidGridSelectCountChanged(int aSelected, int aAllCount)
        {
            try
            {
                this.mActionHelper.ShowRecord(aSelected, aAllCount);

                // Sets the box from the counts: 0 of 10 gives false, 10 of 10 gives true, and 3 of
                // 10 gives null, the indeterminate state. An empty index always gives false.
                if (aAllCount == 0 || aSelected == 0)
                {
                    SetSelectAllCheck(false);
                }
                else if (aSelected == aAllCount)
                {
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private DbCommand SeniorAndroidGridSelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres,
            List<SqlSort> aSorts, SqlColumn aColumn)
        {
            // Builds the command that fetches the row index for the key, the static report filter,
            // the conditions, the sorts and the given column.
            return BSeniorAndroid.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumn);
        }

        private void SeniorAndroidGridSetSelectValue(object sender, bool value)
        {
            // Direct cast, so a sender that is not MSeniorAndroid throws and is logged.
            try
            {
                ((MSeniorAndroid)(sender)).ProSelected = value;
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SeniorAndroidGridSortBindingDataIndex(string uuid, ListSortDirection? sortDirection)
        {
            try
            {
                // No column or no direction restores the default sort, for example when a header's
                // sort is cleared.
                if (string.IsNullOrEmpty(uuid) || !sortDirection.HasValue)
                {
                    this.mWantSorts = Editor.Domain.Config.DataGridConfig.SeniorAndroid.DefaultSort;
                }
                else
                {
                    this.mWantSorts = new List<SqlSort>();
                    // Asc is the starting value, and the switch only changes it for Descending.
                    ESqlOrder aSqlOrder = ESqlOrder.Asc;
                    switch (sortDirection)
                    {
                        case ListSortDirection.Ascending:
                            {
                                aSqlOrder = ESqlOrder.Asc;
                            }
                            break;
                        case ListSortDirection.Descending:
                            {
                                aSqlOrder = ESqlOrder.Desc;
                            }
                            break;
                    }

                    //账户ID
                    if (uuid == "账户ID")
                    {
                        // Sorting by 账户ID orders by PlanID then ID, both in the clicked direction.
                        // Descending, for example, gives PlanID Desc, then ID Desc.
                        SqlSort aItem = new SqlSort();
                        aItem.ColumnName = nameof(Editor.Domain.EditorDB.JW_SeniorAndroid.PlanID);
                        aItem.Order = aSqlOrder;
                        aItem.TableName = Editor.Domain.EditorDB.JW_SeniorAndroid.TableName;
                        this.mWantSorts.Add(aItem);

                        SqlSort uitem = new SqlSort();
                        uitem.ColumnName = nameof(Editor.Domain.EditorDB.JW_SeniorAndroid.ID);
                        uitem.Order = aSqlOrder;
                        uitem.TableName = Editor.Domain.EditorDB.JW_SeniorAndroid.TableName;
                        this.mWantSorts.Add(uitem);
                    }
                    else
                    {
                        // Any other header text is used directly as the sort column name, so it
                        // must match a name the query builder accepts. Union and report columns
                        // get no table name.
                        SqlSort aItem = new SqlSort();
                        aItem.ColumnName = uuid;
                        aItem.Order = aSqlOrder;
                        if (Editor.Domain.Config.DataGridConfig.SeniorAndroid.UnionColumns.Contains(uuid)
                            || Editor.Domain.Config.DataGridConfig.SeniorAndroid.ReportColumns.Contains(uuid))
                        {
                            aItem.TableName = "";
                        }
                        else
                        {
                            aItem.TableName = Editor.Domain.EditorDB.JW_SeniorAndroid.TableName;
                        }
                        this.mWantSorts.Add(aItem);
                    }
                }

                // Queues a display task. The changed mWantSorts makes that task reload the index.
                ToDisplayCenter(this.mDbKey);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }


        private void SeniorAndroidGridUpdateEditData()
        {
            try
            {
                // Empties the editor only when nothing is selected. A remaining selection keeps
                // its editor data.
                if (this.mGridHelper.ToGetSelectCount() == 0)
                {
                    this.mEditHelper.ToLoadData(null);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SeniorAndroidGridUpdateRecordCount()
        {
            try
            {
                // Shows the selected count and the total indexed rows, for example 2 and 50.
                this.mActionHelper.ShowRecord(this.mGridHelper.ToGetSelectCount(), this.mGridHelper.ToGetIndexCount());
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }


        private void SeniorAndroidGridEditor_ToLoadData()
        {
            try
            {
                // Loads the edit panel for the current key. The grid helper calls this through
                // GridEditorLoad.
                this.mEditHelper.ToLoadData(this.mDbKey);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        #endregion

        #region ========== Action   ==========
        /// <summary>
        /// 复制
        /// </summary>
        private void Copy()
        {
            try
            {
                this.mActionHelper.Copy();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Cut()
        {
            try
            {
                this.mActionHelper.Cut();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Delete()
        {
            try
            {
                this.mActionHelper.Delete();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void DeleteReAdd()
        {
            try
            {
                this.mActionHelper.DeleteReAdd();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Paste()
        {
            try
            {
                this.mActionHelper.Paste();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 批量修改
        /// </summary>
        private void PatchModify()
        {
            try
            {
                // Bound to the Upload menu item. The action helper decides what is uploaded from
                // the selection delegates.
                this.mActionHelper.Upload();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 还原删除
        /// </summary>
        private void Restore()
        {
            try
            {
                this.mActionHelper.Restore();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SelectAll()
        {
            try
            {
                // Same path as checking the select-all box.
                this.SelectAllCheck_Checked();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }
        #endregion

        #region 神马导出
        /// <summary>
        /// 导出神马推广数据
        /// </summary>
        internal void ExportToShenmaFied()
        {
            try
            {
                // The action helper reads the rows and key through the delegates set in Init.
                this.mActionHelper.Export();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }
        #endregion

        #region 字段头
        /// <summary>
        /// Opens the column settings dialog for the grid's editable columns, then applies its
        /// result to the live columns when the dialog returns true.
        /// </summary>
        private void h_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int aIndex = 0;
                List<ColumnItem> aGridColumns = new List<ColumnItem>();
                foreach (DataGridColumn aColumn in mControl.CenterSeniorAndroidGrid.Columns)
                {
                    aIndex++;
                    // Only columns whose header is a non-blank string are offered. A header
                    // holding any other object is skipped.
                    if (aColumn.Header.GetType() == typeof(string))
                    {
                        var name = aColumn.Header.ToString().Trim();
                        if (string.IsNullOrEmpty(name) == false)
                        {
                            // CanEdit comes from the ExColumn attached property, IsShow from the
                            // current visibility and Index from the current display position.
                            aGridColumns.Add(new ColumnItem
                            {
                                IsShow = aColumn.Visibility == Visibility.Visible,
                                CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(aColumn),
                                ColumnName = aColumn.SortMemberPath,
                                DisplayName = name,
                                ColumnWidth = aColumn.ActualWidth,
                                Column = aColumn,
                                Index = aColumn.DisplayIndex,
                            });
                        }
                    }
                }

                //排序
                var list = aGridColumns.OrderBy(a => a.Index).ToList();
                //添加源
                ObservableCollection<ColumnItem> columns = new ObservableCollection<ColumnItem>();
                // Only editable columns reach the dialog, so the other columns keep their settings
                // untouched.
                foreach (ColumnItem column in list)
                {
                    if (column.CanEdit == true)
                    {
                        columns.Add(column);
                    }
                }
                // The collection is passed by ref, and the loop below reads it after ShowDialog
                // returns, so it applies whatever the dialog leaves in it.
                SystemColumnOption sysColumn = new SystemColumnOption(ref columns)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };

                var result = sysColumn.ShowDialog();
                if (result == true)
                {
                    foreach (ColumnItem column in columns)
                    {
                        // For example, an item with Index 0 is placed at display position 2. The
                        // header text is rewritten too, which changes the key that the header
                        // filter switch matches.
                        column.Column.Visibility = (column.IsShow == true) ? Visibility.Visible : Visibility.Collapsed;
                        //把Grid的第0列和第1列始终显示

                        column.Column.DisplayIndex = column.Index + 2;
                        column.Column.Width = column.ColumnWidth;
                        column.Column.Header = column.DisplayName;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, including one partway through applying settings, is logged with a
                // message and leaves the remaining columns unchanged.
                LogHelper.Log.Print.Error("列表列设置错误", exp);
            }

        }
        #endregion
    }
}
