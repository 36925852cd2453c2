/*
 * Connects the Android grid view to its action panel, edit panel and a shared grid helper, and
 * turns menu clicks, hotkeys, header filter popups, search text and sort clicks into grid reloads.
 * Requests to show or clear data become task states on a LIFO task timer. The timer callback
 * compares the incoming key, report dates, sort list and filter conditions with stored copies,
 * then either reloads the whole index or only refreshes bound rows, and reloads the edit panel.
 * Filter changes go through FilterManager and then MainManager.ToDisplayCenter with the current
 * key. The select-all checkbox follows the selection counts, and a flag stops checkbox changes
 * made in code from re-running selection.
 */
using Editor.Application.AppSystem;
using Editor.Application.Center.Convert;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.BLL.EditorDB;
using Editor.Domain;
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
using Pro.ExControls.AttachedProperty;
using Pro.ExControls.UserControls.Filter;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


namespace Editor.Application.Center
{
    /// <summary>
    /// Android界面功能调度
    /// </summary>
    public class CenterAndroidHelper
    {
        /// <summary>
        /// Grid helper that owns binding, index, selection and loading for the Android grid. It is
        /// created in InitControl, so it stays null when the Android flag is off.
        /// </summary>
        private DataGridHelper dataGridControl;
        private AndroidActionHelper ActionPanel_Helper;
        private AndroidEditHelper Edit_Helper;
        private CenterAndroid owner;
        /// <summary>
        /// A single popup is reused for every column header filter. Its Sure_Delegate is reassigned
        /// each time a header toggle opens it.
        /// </summary>
        private PopupFilter offerFilter = new PopupFilter();
        /// <summary>
        /// Sort requested by the latest header click. The timer compares it with tempItemSqlSorts
        /// to decide on a reload. Both fields start out pointing at the same DefaultSort list.
        /// </summary>
        private List<SqlSort> itemSqlSorts = DataGridConfig.Android.DefaultSort;

        #region 属性
        /// <summary>
        /// Key of the data currently shown, read and written under lock(this). The timer fills a
        /// DBKey of this class's own from the incoming key's fields rather than keeping the
        /// caller's object. Clearing sets it back to null.
        /// </summary>
        private DBKey dbKey;
        /// <summary>
        /// Static snapshot of the report flag and dates used by the last load. GridLoadData and
        /// GridSelectIndexCommand pass this snapshot, not the live FilterManager.ReportFilter, so
        /// queries match the state that was compared.
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        /// Sort that was last applied to the grid. It is handed to the grid helper as DefaultSorts
        /// at init and passed to every full index reload.
        /// </summary>
        private List<SqlSort> tempItemSqlSorts = DataGridConfig.Android.DefaultSort;
        /// <summary>
        /// 列头条件过滤(当前)
        /// </summary>
        private List<SqlWhere> currentSqlWhere;
        /// <summary>
        /// 需要重新加载
        /// </summary>
        private bool needReload = false;
        #endregion

        #region 构造

        /// <summary>
        /// Receives every show and clear request as a LIFOTaskState. Its callback,
        /// ClearDisplayTimer, returns early for states whose TaskCancel is set.
        /// </summary>
        private LIFOTaskTimer clearTimer;
        /// <summary>
        /// These routed commands are attached to the menu command bindings only when a matching
        /// hotkey is configured.
        /// </summary>
        private RoutedCommand HotkeyCmd_Add = new RoutedCommand();
        private RoutedCommand HotkeyCmd_Copy = new RoutedCommand();
        private RoutedCommand HotkeyCmd_Cut = new RoutedCommand();
        private RoutedCommand HotkeyCmd_Delete = new RoutedCommand();
        private RoutedCommand HotkeyCmd_Paste = new RoutedCommand();
        private RoutedCommand HotkeyCmd_Restore = new RoutedCommand();
        private RoutedCommand HotkeyCmd_SelectAll = new RoutedCommand();
        /// <summary>
        /// True only while ControlSelectStaue is setting the checkbox, so the Checked and Unchecked
        /// handlers return at once instead of changing the selection again.
        /// </summary>
        private bool needSetSelecAll = false;

        /// <summary>
        /// Android主界面功能
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CenterAndroidHelper(CenterAndroid aControl)
        {
            // The owner must be stored before InitControl runs, because every control that
            // InitControl wires up is read from it.
            owner = aControl;

            InitControl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitControl()
        {
            // With the Android flag off, nothing is built or bound, and the helpers and timer stay
            // null.
            if (!JWConfiguration.AND)
                return;
            try
            {
                //骨架设置
                owner.CenterAndroidGrid.FrozenColumnCount = 4;
                // Caps each of the four frozen leading columns at a maximum width of 600.
                for (int i = 0; i < owner.CenterAndroidGrid.FrozenColumnCount; i++)
                {
                    owner.CenterAndroidGrid.Columns[i].MaxWidth = 600;
                }

                // Every show or clear request ends up in ClearDisplayTimer through this timer.
                clearTimer = new LIFOTaskTimer(ClearDisplayTimer);

                //操作面板
                ActionPanel_Helper = new AndroidActionHelper(owner.ActionPanel_Android);

                //编辑页面（属性）
                Edit_Helper = new AndroidEditHelper(owner.Edit_Android);

                //表格统一操作
                dataGridControl = new DataGridHelper(
                    owner, owner.CenterAndroidGrid,
                    owner.MyScrollBar,
                    owner.BusySign);
                // Ticking or unticking the header checkbox selects every indexed row or clears the
                // selection.
                owner.SelectAllCheck.Checked += SelectAllCheck_Checked;
                owner.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;

                //容器事件绑定
                dataGridControl.GridCopyItem = GridCopyItem;
                // The grid helper calls back into this class through these delegates to load rows,
                // build the index query, apply sorts, set row selection and report counts.
                dataGridControl.GridDoubleClick = GridDoubleClick;
                dataGridControl.GridEditorLoad = GridEditorLoad;
                dataGridControl.GridLoadData = GridLoadData;
                dataGridControl.GridSelectCountChanged = GridSelectCountChanged;
                dataGridControl.GridSelectIndexCommand = GridSelectIndexCommand;
                dataGridControl.GridSetSelectValue = GridSetSelectValue;
                dataGridControl.GridSortBindingDataIndex = GridSortBindingDataIndex;
                dataGridControl.GridUpdateEditData = GridUpdateEditData;
                dataGridControl.GridUpdateRecordCount = GridUpdateRecordCount;
                // When the grid helper clears, ClearAllFilter resets the edit panel, the counts
                // and the checkbox. It does not touch the filters.
                dataGridControl.GridClearMateInfo = ClearAllFilter;
                //绑定信息内容
                dataGridControl.DefaultSorts = tempItemSqlSorts;
                dataGridControl.ShowColumns = DataGridConfig.Android.GridShowColumns.ToArray();
                // Columns, index column and default sort are assigned before the helper's
                // InitControl is called.
                dataGridControl.IndexColumn = DataGridConfig.Android.IndexColumn;
                //设置服务启动
                dataGridControl.InitControl();

                //事件绑定
                #region 过滤管理
                owner.Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;//清楚过滤处理
                // Each filter label close event removes one kind of filter and then requests a
                // redisplay with the current key.
                owner.Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;//删除过滤条件
                owner.Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;//清除文本过滤一条记录
                owner.Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;//清除模板过滤

                // A routed Checked handler on the grid sees every ToggleButton checked inside it.
                // headerMetaFilter_Checked keeps only the header filter toggles, matched by name.
                owner.CenterAndroidGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(headerMetaFilter_Checked));
                #endregion

                #region 右键菜单点击
                // Search runs on the search box's own Search event; the context menu items follow.
                owner.TextBox_Search.Search += TextBox_Search_Search;//搜索处理
                owner.Menu_Copy.Click += Menu_Copy_Click;
                owner.Menu_Cut.Click += Menu_Cut_Click;
                owner.Menu_Paste.Click += Menu_Paste_Click;
                owner.Menu_Delete.Click += Menu_Delete_Click;
                owner.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                owner.Menu_Restore.Click += Menu_Restore_Click;
                owner.Menu_Upload.Click += Menu_Upload_Click;
                owner.Menu_SelectAll.Click += Menu_SelectAll_Click;
                owner.h_Column_Config.Click += H_Column_Config_Click;
                #endregion

                #region 快捷键绑定
                // Each hotkey is looked up by a text id. When HotkeyManager returns null for one,
                // its command, handler and key binding are left unset, so that shortcut does
                // nothing.
                HotkeyModel mHotkey = null;
                mHotkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(134292));//全选
                if (mHotkey != null)
                {
                    // The same RoutedCommand instance is set on the command binding and on the
                    // input binding, which links the key gesture to its Executed handler.
                    owner.MI_SelectAllCmd.Command = HotkeyCmd_SelectAll;
                    owner.MI_SelectAllCmd.Executed += HotkeyCmd_SelectAll_Executed;
                    owner.InputBinding_SelectAll.Key = mHotkey.Key;
                    owner.InputBinding_SelectAll.Modifiers = mHotkey.Modifier;
                    owner.InputBinding_SelectAll.Command = owner.MI_SelectAllCmd.Command;
                }
                mHotkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(134314));
                if (mHotkey != null)
                {
                    owner.MI_AddCmd.Command = HotkeyCmd_Add;
                    owner.MI_AddCmd.Executed += HotkeyCmd_Add_Executed;
                    owner.InputBinding_Add.Key = mHotkey.Key;
                    owner.InputBinding_Add.Modifiers = mHotkey.Modifier;
                    owner.InputBinding_Add.Command = owner.MI_AddCmd.Command;
                }
                mHotkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(134324));//删除
                if (mHotkey != null)
                {
                    owner.MI_DeleteCmd.Command = HotkeyCmd_Delete;
                    owner.MI_DeleteCmd.Executed += HotkeyCmd_Delete_Executed;
                    owner.InputBinding_Delete.Key = mHotkey.Key;
                    owner.InputBinding_Delete.Modifiers = mHotkey.Modifier;
                    owner.InputBinding_Delete.Command = owner.MI_DeleteCmd.Command;
                }
                mHotkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(134340));//还原
                if (mHotkey != null)
                {
                    owner.MI_RestoreCmd.Command = HotkeyCmd_Restore;
                    owner.MI_RestoreCmd.Executed += HotkeyCmd_Restore_Executed;
                    owner.InputBinding_Restore.Key = mHotkey.Key;
                    owner.InputBinding_Restore.Modifiers = mHotkey.Modifier;
                    owner.InputBinding_Restore.Command = owner.MI_RestoreCmd.Command;
                }
                mHotkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(134358));//复制
                if (mHotkey != null)
                {
                    owner.MI_CopyCmd.Command = HotkeyCmd_Copy;
                    owner.MI_CopyCmd.Executed += HotkeyCmd_Copy_Executed;
                    owner.InputBinding_Copy.Key = mHotkey.Key;
                    owner.InputBinding_Copy.Modifiers = mHotkey.Modifier;
                    owner.InputBinding_Copy.Command = owner.MI_CopyCmd.Command;
                }
                mHotkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(134370));//粘贴
                if (mHotkey != null)
                {
                    owner.MI_PasteCmd.Command = HotkeyCmd_Paste;
                    owner.MI_PasteCmd.Executed += HotkeyCmd_Paste_Executed;
                    owner.InputBinding_Paste.Key = mHotkey.Key;
                    owner.InputBinding_Paste.Modifiers = mHotkey.Modifier;
                    owner.InputBinding_Paste.Command = owner.MI_PasteCmd.Command;
                }
                mHotkey = HotkeyManager.GetHotkey(Obfuscator.Hidden.Text(134384));//剪切
                if (mHotkey != null)
                {
                    owner.MI_CutCmd.Command = HotkeyCmd_Cut;
                    owner.MI_CutCmd.Executed += HotkeyCmd_Cut_Executed;
                    owner.InputBinding_Cut.Key = mHotkey.Key;
                    owner.InputBinding_Cut.Modifiers = mHotkey.Modifier;
                    owner.InputBinding_Cut.Command = owner.MI_CutCmd.Command;
                }
                #endregion

                //选中的设备内容
                Edit_Helper.GetSelectedUuid = GetSelectedUuid;
                // The panels ask this class for the selected ids, all indexed ids and the current
                // key through these delegates instead of holding the grid helper themselves.
                ActionPanel_Helper.GetSelectedUuid = GetSelectedUuid;
                ActionPanel_Helper.GetAllUuid = GetIndexUuid;
                ActionPanel_Helper.GetKey = GetDbKey;
            }
            catch (Exception e)
            {
                // A failure part-way through is only logged, so the bindings set up before the
                // failing step remain in place.
                LogHelper.Log.Print.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<long> GetSelectedUuid()
        {
            // Returns the ids of the selected rows as tracked by the grid helper.
            return this.dataGridControl.ToGetSelected();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<long> GetIndexUuid()
        {
            // Returns every id in the current index, not only the rows that are loaded.
            return this.dataGridControl.ToGetIndexAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DBKey GetDbKey()
        {
            // Can be null before the first display or after a clear.
            return dbKey;
        }

        /// <summary>
        /// 通过表头菜单执行命令
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            // Each context-menu handler forwards to its Action method, which has its own
            // try/catch, so an error is logged without leaving the click handler.
            try
            {
                this.ActionCopy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Cut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActionCut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActionDelete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActionDeleteReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActionPaste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActionDisplace();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActionSelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActionUpload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's string form is taken as the name of the header filter to close.
                this.FilterHeaderClose(sender.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FilterTextClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FilterTemplateClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void headerMetaFilter_Checked(object sender, RoutedEventArgs e)
        {
            //活跃状态下
            if (!JWConfiguration.AND)
                return;
            try
            {
                // Only a toggle with one specific name counts as a header filter toggle. Its Tag
                // must hold the DataGridColumnHeader, otherwise the click is ignored.
                ToggleButton tb = e.OriginalSource as ToggleButton;
                if (tb != null && tb.Name == Obfuscator.Hidden.Text(134394))
                {
                    DataGridColumnHeader dh = tb.Tag as DataGridColumnHeader;
                    if (dh == null)
                        return;
                    DataGridColumn column = dh.Column;
                    if (column == null)
                        return;

                    column.SortMemberPath.ToLower();

                    // The column's header text decides which kind of filter popup opens, so a
                    // header renamed by the column dialog no longer matches any branch.
                    string header = column.Header.ToString();
                    // Limit on header filters. When the Android entry already holds four or more,
                    // a tip popup shows and no filter dialog opens. For example, three filters let
                    // a fourth be added, and four block every further header.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Android, out ConcurrentDictionary<string, MHeaderSearch> tempHeader))
                    {
                        if (tempHeader != null && tempHeader.Count >= 4)
                        {
                            // The tip popup gets an empty column name and no Sure_Delegate is
                            // assigned before returning.
                            this.offerFilter.Popup("", header, tb, FilterEnum.TipFilter, 2);
                            return;
                        }
                    }


                    //事件绑定
                    this.offerFilter.Sure_Delegate = new FilterDelegate(HeaderMeta_Filter);
                    // Each recognised header picks a popup kind: an enum list with an item source,
                    // text with a search-sign source, a date, a number, or an edit-state list. A
                    // header that matches none of them opens nothing.
                    if (header == Obfuscator.Hidden.Text(134424))
                    {
                        // Enum filters need FilterItemSource, converted from the common control
                        // items into popup items before Popup is called.
                        this.offerFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134572), header, tb, FilterEnum.EnumFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134432))
                    {
                        this.offerFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134600), header, tb, FilterEnum.EnumFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134446))
                    {
                        // Text filters need FilterSignSource, the set of search signs the popup
                        // offers.
                        this.offerFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134614), header, tb, FilterEnum.TextFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134456))
                    {
                        this.offerFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134628), header, tb, FilterEnum.TextFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134468))
                    {
                        // Date and digit filters set no source. The popup is opened with only the
                        // column name, header and kind.
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134642), header, tb, FilterEnum.DateFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134480))
                    {
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134674), header, tb, FilterEnum.DigitFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134488))
                    {
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134688), header, tb, FilterEnum.DigitFilter, 0);
                    }
                    else if (header == Obfuscator.Hidden.Text(134496))
                    {
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134704), header, tb, FilterEnum.DigitFilter, 0);
                    }
                    else if (header == Obfuscator.Hidden.Text(134504))
                    {
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134730), header, tb, FilterEnum.DigitFilter, 0);
                    }
                    else if (header == Obfuscator.Hidden.Text(134516))
                    {
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134742), header, tb, FilterEnum.DigitFilter, 0);
                    }
                    else if (header == Obfuscator.Hidden.Text(134526))
                    {
                        this.offerFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134754), header, tb, FilterEnum.TextFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134540))
                    {
                        this.offerFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134776), header, tb, FilterEnum.TextFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134552))
                    {
                        this.offerFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134816), header, tb, FilterEnum.TextFilter, 2);
                    }
                    else if (header == Obfuscator.Hidden.Text(134566))
                    {
                        this.offerFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                        // The last branch uses the edit-state kind with the tag source and passes
                        // an extra true argument to Popup.
                        this.offerFilter.Popup(Obfuscator.Hidden.Text(134852).ToString(), header, tb, FilterEnum.EditStateFilter, 0, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Forwarded so that a tick on the header checkbox selects every indexed row,
                // unless the tick came from ControlSelectStaue.
                this.HeaderSelectAllChecked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.HeaderSelectAllUnchecked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 需要重新加载
        /// </summary>
        private bool NeedReload
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.needReload; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.needReload = value; }
        }
        #endregion

        /// <summary>
        /// 设置需要重新加载
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNeedReload()
        {
            try
            {
                // Forces the next timer run to reload the index even when the key, sort, report
                // and filters all compare equal.
                this.NeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 界面到清理窗体
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClearDisplayCenter()
        {
            try
            {
                // Clearing runs through the timer, like display requests, rather than clearing at
                // once.
                if (this.owner == null)
                    return;

                // A state with a null parameter sends the timer callback down its clear branch.
                LIFOTaskState state = new LIFOTaskState(null);
                this.clearTimer.AddTask(state);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        //切换到展示元素表格界面
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (this.owner == null)
                    return;
                // A null key is queued the same way as a clear. A real key is wrapped in a
                // one-element object array, and the callback reads element 0.
                if (akey == null)
                {
                    LIFOTaskState state = new LIFOTaskState(null);
                    this.clearTimer.AddTask(state);
                }
                else
                {
                    LIFOTaskState state = new LIFOTaskState(new object[] { akey });
                    this.clearTimer.AddTask(state);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清理界面元素及数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClearCenter()
        {
            try
            {
                // Unlike ToClearDisplayCenter, this clears on the calling thread without the
                // timer.
                this.ToClearDisplayCenterT();

                // Blocks the caller by polling every 10 ms until the grid helper reports
                // BindingComplate. There is no timeout.
                while (!this.dataGridControl.BindingComplate)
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
        /// 清理当前数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToClearDisplayCenterT()
        {
            try
            {
                // dbKey is written under the same lock that the timer callback uses when it
                // updates the key.
                lock (this)
                {
                    this.dbKey = null;
                }

                // Setting NeedReload makes the next display a full index reload, because the
                // stored key is gone.
                this.NeedReload = true;
                this.dataGridControl.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearDisplayTimer(LIFOTaskState state)
        {
            // The flag is checked again here because tasks may already be queued.
            if (!JWConfiguration.AND)
                return;
            try
            {
                // A state carrying a parameter array is a display request, and anything else is a
                // clear.
                if (state != null && (object[])state.TaskParam != null)
                {
                    // A cancelled display request does nothing, leaving the previous key and grid
                    // untouched.
                    if (state.TaskCancel)
                        return;

                    // ToDisplayCenter only wraps non-null keys, so element 0 is the requested
                    // DBKey.
                    DBKey akey = ((object[])state.TaskParam)[0] as DBKey;
                    bool refresh = false;
                    // Checks run in order, and each runs only while refresh is still false, but
                    // every stored copy is updated anyway. Example: same key but new report dates
                    // sets refresh, so the sort and filter comparisons are skipped, yet
                    // tempItemSqlSorts and currentSqlWhere still take the new values.
                    if (this.NeedReload)
                    {
                        // The reload request is used once and reset here.
                        this.NeedReload = false;
                        refresh = true;
                    }

                    //检测对比
                    if (!refresh && !DataGridCompare.CompareDBKey(akey, this.dbKey))
                    {
                        refresh = true;
                    }
                    lock (this)
                    {
                        // After a clear, dbKey is null and a fresh DBKey is created here. The
                        // incoming key's type and key are then copied into it.
                        if (dbKey == null)
                        {
                            dbKey = new DBKey();
                        }

                        if (akey != null)
                        {
                            dbKey.DBType = akey.GetDBType();
                            dbKey.Key = akey.Key;
                        }
                    }

                    //对比报表过滤
                    if (!refresh && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        refresh = true;
                    }
                    // The report snapshot is copied field by field after the comparison, so the
                    // next run compares against the values used for this load.
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    //对比排序
                    if (!refresh && !DataGridCompare.CompareSqlSort(this.tempItemSqlSorts, this.itemSqlSorts))
                    {
                        refresh = true;
                    }
                    // After this line tempItemSqlSorts and itemSqlSorts refer to the same list
                    // until the next header sort click replaces itemSqlSorts.
                    this.tempItemSqlSorts = this.itemSqlSorts;

                    //对比过滤信息
                    List<SqlWhere> tempSqlWhere = FilterManager.GetFilterSql(EDataType.Android);
                    if (!refresh && !DataGridCompare.CompareSqlWhere(this.currentSqlWhere, tempSqlWhere))
                    {
                        refresh = true;
                    }
                    this.currentSqlWhere = tempSqlWhere;

                    // On refresh, the index is rebuilt from the key, filters and sorts. Otherwise
                    // only the bound rows are refreshed for the same key, and the index order
                    // stays as it is.
                    if (refresh)
                    {
                        this.dataGridControl.ToLoadBindingDataIndex(this.dbKey, this.currentSqlWhere, this.tempItemSqlSorts);
                    }
                    else
                    {
                        //刷新标签page,uuid,pauseState都不会变
                        this.dataGridControl.ToBindingDataUpdate(dbKey);
                    }

                    // The edit panel reloads on both paths, so it reflects the current selection
                    // after either kind of refresh.
                    this.Edit_Helper.ToLoadData(dbKey);
                }
                else
                {
                    // Clear path: skipped when cancelled, otherwise the key is dropped and the
                    // binding cleared.
                    if (state.TaskCancel)
                        return;

                    this.ToClearDisplayCenterT();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 绑定增删数据的记录
        /// </summary>
        /// <param name="aAddDatas"></param>
        /// <param name="aDeleteUuids"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passed straight to the grid helper, with no flag check or exception handling here.
            this.dataGridControl.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        //报表需排序的列
        #region 报表
        /// <summary>
        /// 当前是否为日报界面
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The body runs through InvokeHelper on the owner's dispatcher, so it may be
                // called from any thread.
                InvokeHelper.InvokeOnCheck(owner, () =>
                {
                    if (!JWConfiguration.AND)
                        return;

                    Visibility mShow = Visibility.Collapsed;
                    // Showing only changes visibility. Hiding also removes report-column sorts and
                    // report-column header filters.
                    if (aShow)
                    {
                        mShow = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        mShow = System.Windows.Visibility.Collapsed;

                        //销毁报表的过滤条件
                        ClearReportSortAndHeader();
                    }
                    //消费
                    if (owner.RCost.Visibility != mShow)
                        owner.RCost.Visibility = mShow;
                    //点击
                    if (owner.RClick.Visibility != mShow)
                        owner.RClick.Visibility = mShow;
                    //展现
                    if (owner.RImpression.Visibility != mShow)
                        owner.RImpression.Visibility = mShow;
                    //CTR
                    if (owner.RCtr.Visibility != mShow)
                        owner.RCtr.Visibility = mShow;
                    //平均点击价格
                    if (owner.RCpc.Visibility != mShow)
                        owner.RCpc.Visibility = mShow;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 销毁过滤条件及排序条件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearReportSortAndHeader()
        {
            // Public entry that can be called directly, so it checks the flag itself.
            if (!JWConfiguration.AND)
                return;

            try
            {
                if (this.tempItemSqlSorts != null)
                {
                    // Builds a new list without report-column sorts, leaving the shared list untouched.
                    this.tempItemSqlSorts = this.tempItemSqlSorts.Where(s => !DataGridConfig.Android.ReportColumns.Contains(s.ColumnName)).ToList();
                }
                // If every sort was on a report column, the filtered list is empty and the default
                // sort is used. Example: a sort only on a cost column leaves zero entries and
                // falls back to DefaultSort.
                if (this.tempItemSqlSorts == null || this.tempItemSqlSorts.Count == 0)
                {
                    this.tempItemSqlSorts = DataGridConfig.Android.DefaultSort;
                }
                // Both sort fields now refer to the same list, so the next timer comparison finds
                // no sort change from this step.
                this.itemSqlSorts = this.tempItemSqlSorts;

                // Closes any Android header filter keyed by a report column name. No redisplay is
                // queued here; the change is picked up on the next display request.
                if ((FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Android)) && (FilterManager.MainFilter.HeaderSearch[EDataType.Android] != null))
                {
                    foreach (string mHeader in DataGridConfig.Android.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.Android].ContainsKey(mHeader))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.Android, mHeader);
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

        //操作相关处理
        #region 操作相关处理
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HotkeyCmd_Add_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Add is reachable only through its hotkey; the context menu has no Add item.
                this.ActionPanel_Helper.Add();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        //复制
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HotkeyCmd_Copy_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.ActionPanel_Helper.Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        //剪切
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HotkeyCmd_Cut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.ActionPanel_Helper.Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        //删除
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HotkeyCmd_Delete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.ActionPanel_Helper.Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        //粘贴
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HotkeyCmd_Paste_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.ActionPanel_Helper.Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        //还原
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HotkeyCmd_Restore_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.ActionPanel_Helper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        //全选
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HotkeyCmd_SelectAll_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The select-all hotkey takes the same path as ticking the header checkbox.
                this.HeaderSelectAllChecked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        //上方状态列选中
        #region 选择头部点击
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSelectStaue(bool? value)
        {
            // Nothing is set when there is no owner.
            if (this.owner == null)
                return;
            // The checkbox is set on the owner's dispatcher with needSetSelecAll raised, so the
            // Checked and Unchecked handlers this triggers return at once. A null value puts the
            // checkbox in its indeterminate state.
            InvokeHelper.Invoke(owner, () =>
            {
                this.needSetSelecAll = true;
                this.owner.SelectAllCheck.IsChecked = value;
                this.needSetSelecAll = false;
            });
        }

        /// <summary>
        /// 选中所有样例
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HeaderSelectAllChecked()
        {
            if (!JWConfiguration.AND)
                return;
            try
            {
                // The checkbox is being set from code, so the selection is left alone.
                if (this.needSetSelecAll)
                {
                    return;
                }

                // Read before the selection changes. If binding was still running, the checkbox
                // ends up indeterminate instead of checked.
                var bind = this.dataGridControl.BindingComplate;
                // The selection is cleared, then every id in the index is selected one at a time.
                // An empty or null index leaves nothing selected.
                this.dataGridControl.ToClearSelect();
                List<long> tempIndexUuids = this.dataGridControl.ToGetIndexAll();
                if (tempIndexUuids != null && tempIndexUuids.Count > 0)
                {
                    foreach (long tempUuid in tempIndexUuids)
                    {
                        this.dataGridControl.ToSetSelect(tempUuid);
                    }
                }
                // Rows are refreshed to show the new selection, and the edit panel reloads for it.
                this.dataGridControl.ToBindingDataUpdate(dbKey);
                this.Edit_Helper.ToLoadData(dbKey);
                if (bind)
                    this.ControlSelectStaue(true);
                else
                    this.ControlSelectStaue(null);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消选中所有
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HeaderSelectAllUnchecked()
        {
            try
            {
                if (this.needSetSelecAll)
                {
                    return;
                }

                // With nothing selected, the method returns without refreshing and leaves the
                // checkbox as the user set it.
                if (this.dataGridControl.ToGetSelectCount() == 0)
                    return;

                this.dataGridControl.ToClearSelect();
                this.dataGridControl.ToBindingDataUpdate(dbKey);
                this.Edit_Helper.ToLoadData(dbKey);
                this.ControlSelectStaue(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        //格式清除筛选条件
        #region 筛选条件清空
        /// <summary>
        /// 清除所有筛选条件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterClear()
        {
            // Every Android filter is closed. The redisplay then sees different conditions in the
            // timer comparison and reloads the index.
            FilterManager.CloseAll(EDataType.Android);
            MainManager.ToDisplayCenter(dbKey);
        }
        /// <summary>
        /// 清除列头筛选条件中的一项
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterHeaderClose(string aFilterName)
        {
            // Only the header filter with this name is closed. The redisplay reloads because the
            // filter conditions differ.
            FilterManager.CloseHeaderSearch(EDataType.Android, aFilterName);
            MainManager.ToDisplayCenter(dbKey);
        }
        /// <summary>
        /// 清除文本筛选条件中的一项
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterTextClose()
        {
            // Removes the text search and redisplays with the current key.
            FilterManager.CloseTextSearch(EDataType.Android);
            MainManager.ToDisplayCenter(dbKey);
        }
        /// <summary>
        /// 清除模板筛选条件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterTemplateClose()
        {
            // Removes the template filter and redisplays with the current key.
            FilterManager.CloseTemplateSearch(EDataType.Android);
            MainManager.ToDisplayCenter(dbKey);
        }
        #endregion
        #region 列头点击

        /// <summary>
        /// 表头数据查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HeaderMeta_Filter(string aColumnName, FilterSign aFilterSign, List<FilterItem> values, FilterEnum filterEnum, string aHeaderName)
        {
            // There is no try/catch here. It runs as the popup's Sure_Delegate, so exceptions go
            // back to the popup.
            if (!JWConfiguration.AND)
                return;

            // The popup's chosen items and sign are converted back into control items and the SQL
            // search sign.
            List<CommonControlItem> returnVlaues = HeaderSearchFilterConvert.HeaderItemToControlItem(values);

            ESqlSearchSign searchSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(aFilterSign);

            MHeaderSearchItem mItem = new MHeaderSearchItem();

            // Union and report columns get an empty table name, the same rule
            // GridSortBindingDataIndex uses for sorts, so the column is not qualified with the
            // Android table.
            if (DataGridConfig.Android.UnionColumns.Contains(aColumnName) || DataGridConfig.Android.ReportColumns.Contains(aColumnName))
            {
                mItem.TableName = "";
            }
            else
            {
                mItem.TableName = JW_Android.TableName;
            }
            mItem.SearchName = aColumnName;
            mItem.SearchType = EDataType.Android;
            mItem.SearchSign = searchSign;
            mItem.ValueList = new List<object>();
            mItem.TextList = new List<string>();

            // Items with a null value are skipped. TextList and ValueList grow together, so each
            // index pairs a value with its display text.
            foreach (var item in returnVlaues)
            {
                if (item != null && item.Value != null)
                {
                    mItem.ValueList.Add(item.Value);
                    mItem.TextList.Add(item.Text.ToString());
                }
            }

            string name = "";
            // Builds the filter label from the sign. Equal and Like need at least one value and
            // use the first. Between needs two and uses the first two; for example values 10 and
            // 20 give a label from the header, "10" and "20". Any other sign joins every text.
            // With too few values the label stays empty, but the filter is still set.
            switch (searchSign)
            {
                //等于
                case ESqlSearchSign.Equal:
                    if (mItem.ValueList.Count >= 1)
                    {
                        name = string.Format(Obfuscator.Hidden.Text(134862), aHeaderName, mItem.TextList[0]);
                    }
                    break;
                //包括
                case ESqlSearchSign.Like:
                    if (mItem.ValueList.Count >= 1)
                    {
                        name = string.Format(Obfuscator.Hidden.Text(134888), aHeaderName, mItem.TextList[0]);
                    }
                    break;
                //在区间
                case ESqlSearchSign.Between:
                    if (mItem.ValueList.Count > 1)
                    {
                        name = string.Format(Obfuscator.Hidden.Text(134914), aHeaderName, mItem.TextList[0], mItem.TextList[1]);
                    }
                    break;
                default:
                    if (mItem.ValueList.Count > 0)
                    {
                        string text = string.Join(Obfuscator.Hidden.Text(134948), mItem.TextList.ToArray());
                        name = string.Format(Obfuscator.Hidden.Text(134954), aHeaderName, searchSign.GetAttachBinderData(), text);
                    }
                    break;
            }
            MHeaderSearch tempSearch = new MHeaderSearch();
            tempSearch = new MHeaderSearch();
            tempSearch.Name = name;
            tempSearch.SearchItems = new List<MHeaderSearchItem>() { mItem };
            // The column name is used as the search Uuid and as the key for SetHeaderSearch, so a
            // filter set on one column is stored under that column.
            tempSearch.Uuid = aColumnName;

            FilterManager.SetHeaderSearch(EDataType.Android, tempSearch, aColumnName, name);
            // The redisplay request goes through MainManager with the current key.
            MainManager.ToDisplayCenter(dbKey);
        }
        #endregion
        #region 文本搜索

        /// <summary>
        /// 搜索处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_Search_Search(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                bool isExact;
                // Exact matching follows the search box's IsExact setting.
                if (this.owner.TextBox_Search.IsExact)
                {
                    isExact = true;
                }
                else
                {
                    isExact = false;
                }
                List<string> searchSrting = owner.TextBox_Search.GetLines();
                // A non-empty list of search lines sets the text filter. An empty or null list
                // removes it.
                if (searchSrting != null && searchSrting.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.Android, searchSrting, isExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.Android);
                }
                DBKey tempKey = GetDbKey();
                // With no key loaded, the filter is still updated but no redisplay is queued. It
                // takes effect on the next display.
                if (tempKey == null)
                    return;
                MainManager.ToDisplayCenter(tempKey);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        //清理
        #region  清理
        /// <summary>
        /// 界面清理完成
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearAllFilter()
        {
            try
            {
                // Called by the grid helper when it clears: the edit panel empties, the counts
                // show 0 of 0 and the checkbox is unticked.
                this.Edit_Helper.ToLoadData(null);
                this.ActionPanel_Helper.ShowResultAndRecordCount(0, 0);
                this.ControlSelectStaue(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion 
        //事件绑定的方法
        #region 事件绑定
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridCopyItem(object arg1, object arg2)
        {
            try
            {
                // The grid helper passes two MAndroid rows, and the second row's data is copied
                // into the first.
                MAndroid target = arg1 as MAndroid;
                MAndroid source = arg2 as MAndroid;

                target.Copy(source);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridDoubleClick(object arg)
        {
            try
            {
                // A double-click on anything that is not an MAndroid row is ignored. A row jumps
                // to its group in the tree through GroupUUID.
                MAndroid edata = arg as MAndroid;
                if (edata == null)
                    return;
                //跳转到本组
                MainManager.ToSelectTreeItem(edata.GroupUUID);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridEditorLoad()
        {
            try
            {
                // Called back by the grid helper to reload the edit panel for the current key.
                this.ToLoadData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Object> GridLoadData(DBKey aDbKey, List<long> aUUIDs, SqlColumn[] aColumns)
        {
            // Loads rows for the given ids and columns using the report snapshot, so report values
            // match the last comparison run.
            return BAndroid.GridLoadData(aDbKey, aUUIDs, mRecordReportFilter, aColumns);
        }

        /// 设置设备列表选中个数和索引个数
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridSelectCountChanged(int aSelectCount, int aIndexCount)
        {
            try
            {
                this.ActionPanel_Helper.ShowResultAndRecordCount(aSelectCount, aIndexCount);
                // Example with 50 indexed rows: 0 selected leaves the checkbox unticked, 50 ticks
                // it, and 10 makes it indeterminate. An empty index always leaves it unticked.
                if ((aIndexCount == 0) || (aSelectCount == 0))
                {
                    this.ControlSelectStaue(false);
                }
                else if (aSelectCount == aIndexCount)
                {
                    this.ControlSelectStaue(true);
                }
                else
                {
                    this.ControlSelectStaue(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DbCommand GridSelectIndexCommand(DBKey aDbKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
        {
            // Builds the index query from key, filters, sorts and column, using the report
            // snapshot for report columns.
            return BAndroid.GridSelectIndexCommand(aDbKey, mRecordReportFilter, aWheres, aSorts, aColumn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridSetSelectValue(object aItem, bool aIsSelected)
        {
            try
            {
                // Selection is stored on the row model's ProSelected property.
                MAndroid edata = aItem as MAndroid;
                edata.ProSelected = aIsSelected;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 排序及筛选对应的值，绑定数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridSortBindingDataIndex(String aPath, ListSortDirection? sortDirection)
        {
            if (!JWConfiguration.AND)
                return;
            try
            {
                //aPath 不存在
                if (String.IsNullOrEmpty(aPath) || sortDirection == null)
                {
                    // An empty path or a cleared direction falls back to the shared default sort.
                    this.itemSqlSorts = DataGridConfig.Android.DefaultSort;
                }
                else
                {
                    // A new list is built, so tempItemSqlSorts still holds the previous sort for
                    // the timer comparison.
                    this.itemSqlSorts = new List<SqlSort>();
                    ESqlOrder tempOrder = ESqlOrder.Asc;
                    // The order starts as ascending, so any direction other than Descending sorts
                    // ascending.
                    switch (sortDirection)
                    {
                        case ListSortDirection.Ascending:
                            tempOrder = ESqlOrder.Asc;
                            break;
                        case ListSortDirection.Descending:
                            tempOrder = ESqlOrder.Desc;
                            break;
                        default:
                            break;
                    }
                    // One specific path expands into two sort columns on the Android table, both
                    // in the same direction.
                    if (aPath == Obfuscator.Hidden.Text(134978))
                    {
                        SqlSort item1 = new SqlSort();
                        item1.ColumnName = Obfuscator.Hidden.Text(135004);
                        item1.Order = tempOrder;
                        item1.TableName = JW_Android.TableName;
                        this.itemSqlSorts.Add(item1);
                        SqlSort item2 = new SqlSort();
                        item2.ColumnName = Obfuscator.Hidden.Text(135030);
                        item2.Order = tempOrder;
                        item2.TableName = JW_Android.TableName;
                        this.itemSqlSorts.Add(item2);
                    }
                    else
                    {
                        SqlSort item = new SqlSort();
                        item.ColumnName = aPath;
                        item.Order = tempOrder;
                        // Union and report columns are sorted without a table name, and every
                        // other column is qualified with the Android table.
                        if (DataGridConfig.Android.UnionColumns.Contains(aPath) || DataGridConfig.Android.ReportColumns.Contains(aPath))
                        {
                            item.TableName = "";
                        }
                        else
                        {
                            item.TableName = JW_Android.TableName;
                        }
                        this.itemSqlSorts.Add(item);
                    }
                }
                // Goes through this class's own ToDisplayCenter, not MainManager. With no key
                // loaded, that queues a clear instead of a sorted reload.
                this.ToDisplayCenter(this.dbKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridUpdateEditData()
        {
            try
            {
                // The edit panel empties only when nothing is selected. Otherwise its content is
                // left as it is.
                if (this.dataGridControl.ToGetSelectCount() == 0)
                {
                    this.Edit_Helper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridUpdateRecordCount()
        {
            try
            {
                // Shows the selected count and the index count, as read from the grid helper at
                // this moment.
                ActionPanel_Helper.ShowResultAndRecordCount(this.dataGridControl.ToGetSelectCount(), this.dataGridControl.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToLoadData()
        {
            try
            {
                // Loads the edit panel for the current key, which may be null after a clear.
                this.Edit_Helper.ToLoadData(dbKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        //动作处理
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionCopy()
        {
            // The Action methods below are called by the context-menu handlers and forward to the
            // action panel or to select-all.
            try
            {
                this.ActionPanel_Helper.Copy();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionCut()
        {
            try
            {
                this.ActionPanel_Helper.Cut();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionDelete()
        {
            try
            {
                this.ActionPanel_Helper.Delete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionDeleteReAdd()
        {
            try
            {
                this.ActionPanel_Helper.DeleteReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionPaste()
        {
            try
            {
                this.ActionPanel_Helper.Paste();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionDisplace()
        {
            try
            {
                // The restore menu item calls the action panel's Restore, the same as the restore
                // hotkey.
                this.ActionPanel_Helper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionSelectAll()
        {
            try
            {
                // The select-all menu item takes the same path as the hotkey and the header
                // checkbox.
                this.HeaderSelectAllChecked();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionUpload()
        {
            try
            {
                // Upload has no hotkey and is reached only from the context menu.
                this.ActionPanel_Helper.Upload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 表头自定义
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void H_Column_Config_Click(object sender, RoutedEventArgs e)
        {
            if (!JWConfiguration.AND)
                return;

            try
            {
                // Builds the list shown in the column dialog from the grid's current columns.
                var _columns = owner.CenterAndroidGrid.Columns;
                int i = 0;
                List<ColumnItem> _list = new List<ColumnItem>();
                foreach (DataGridColumn _column in _columns)
                {
                    i++;
                    // Only columns whose header is a non-blank string are listed, so columns with
                    // control headers such as the checkbox are left out.
                    if (_column.Header.GetType() == typeof(System.String))
                    {
                        var _name = _column.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(_name))
                        {
                            // Each item keeps a reference to its DataGridColumn, so changes made
                            // in the dialog can be written back to that column.
                            ColumnItem _item = new ColumnItem
                            {
                                IsShow = _column.Visibility == Visibility.Visible ? true : false,
                                CanEdit = ExColumn.GetVisible(_column),
                                ColumnName = _column.SortMemberPath,
                                DisplayName = _name,
                                ColumnWidth = _column.ActualWidth,
                                Column = _column,
                                Index = _column.DisplayIndex,
                            };
                            _list.Add(_item);
                        }
                    }
                }
                //重设列表的顺序
                List<ColumnItem> _new_lst = _list.OrderBy(a => a.Index).ToList();
                //绑定数据集合
                ObservableCollection<ColumnItem> _column_lst = new ObservableCollection<ColumnItem>();
                // Only columns marked editable go into the dialog's collection.
                foreach (var item in _new_lst)
                {
                    if (item.CanEdit == true)
                        _column_lst.Add(item);
                }
                // The dialog works on the same collection, and the items are read back from it
                // after it closes.
                SystemColumnOption columnOpion = new SystemColumnOption(ref _column_lst)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };
                var result = columnOpion.ShowDialog();
                // Changes are applied only when the dialog returns true. Cancel or close leaves
                // the columns unchanged.
                if (result == true)
                {
                    foreach (ColumnItem _item in _column_lst)
                    {
                        _item.Column.Visibility = _item.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // The display index from the dialog is shifted by two; for example, dialog
                        // index 0 becomes DisplayIndex 2.
                        _item.Column.DisplayIndex = _item.Index + 2;
                        _item.Column.Width = _item.ColumnWidth;
                        // Writing the header here changes the text that headerMetaFilter_Checked
                        // matches when choosing a filter popup.
                        _item.Column.Header = _item.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the column dialog are logged with a label naming this feature.
                LogHelper.Log.Print.Error("自定义表头", ex);
            }
        }
        #endregion
    }
}
