/*
 * Connects a CenterSeniorDetail view to a DataGridHelper, a SeniorDetailActionHelper and a
 * SeniorDetailEditHelper, and routes menu clicks, hotkeys, the select-all checkbox and the filter
 * controls to them. The grid helper calls back into this class through delegates to build the row
 * index command and to load rows through BSeniorDetail, and to report selection, sorting, copy and
 * double-click. Each display request becomes a task on a LIFOTaskTimer whose callback,
 * RefrashData, compares the requested key, report filter, sort and filter conditions with the last
 * applied ones. It then either rebuilds the grid index or only refreshes the bound rows. Filter
 * changes are written to FilterManager and then trigger a redisplay through MainManager. The
 * current key, the NeedReload flag and the pending and applied sort lists are shared across these
 * paths, and Init must finish before any of them run.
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
using Editor.BLL.EditorDB;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.TaskQueue;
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
    /// 交互逻辑类
    /// </summary>
    public class CenterSeniorDetailHelper
    {
        /// <summary>
        /// 表格助手
        /// </summary>
        private DataGridHelper mGridHelper = null;
        /// <summary>
        /// 操作助手
        /// </summary>
        private SeniorDetailActionHelper mActionHelper = null;
        /// <summary>
        /// 编辑助手
        /// </summary>
        private SeniorDetailEditHelper mEditHelper = null;

        /// <summary>
        /// 资源对象
        /// </summary>
        private CenterSeniorDetail mControl = null;
        /// <summary>
        /// 定义 过滤器
        /// </summary>
        private PopupFilter mPopupFilter = new PopupFilter();

        /// <summary>
        /// 筛选的排序
        /// </summary>
        private List<SqlSort> mFilterSort = DataGridConfig.SeniorDetail.DefaultSort;
        /// <summary>
        /// 当前单位的KEY
        /// </summary>
        private DBKey mCurrentUnitKey = null;
        /// <summary>
        /// 报表的筛选
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();
        /// <summary>
        /// 筛选条件
        /// </summary>
        private List<SqlSort> mFilterSQLSort = DataGridConfig.SeniorDetail.DefaultSort;
        /// <summary>
        /// 筛选条件
        /// </summary>
        private List<SqlWhere> mFilterSQLWhere = null;

        /// <summary>
        /// 构造类
        /// </summary>
        /// <param name="aControl">控件</param>
        public CenterSeniorDetailHelper(CenterSeniorDetail aControl)
        {
            // The control must be stored before Init runs, because Init reads every child element
            // through this field.
            mControl = aControl;
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            if (true)
            {
                // An exception anywhere in the wiring below is only logged, and every later step
                // in the block is then skipped, so helpers, timer or handlers created after the
                // failing step stay unset.
                try
                {
                    // Freezes the first four columns so they stay visible while scrolling
                    // horizontally; the grid needs at least that many columns or the indexing
                    // below throws.
                    mControl.CenterSeniorDetailGrid.FrozenColumnCount = 4;

                    // The loop bound reads the frozen count back, so changing the number above
                    // also changes how many columns get the 600 width cap.
                    for (int i = 0; i < mControl.CenterSeniorDetailGrid.FrozenColumnCount; i++)
                    {
                        mControl.CenterSeniorDetailGrid.Columns[i].MaxWidth = 600;
                    }


                    // Every display or clear request from this class is queued on this timer, and
                    // its callback is the only caller of RefrashData here; it must exist before
                    // ToDisplayCenter or ToClearDisplayCenter is called.
                    mTimer = new LIFOTaskTimer((task) =>
                    {
                        RefrashData(task);
                    });

                    mActionHelper = new SeniorDetailActionHelper(mControl.ActionPanel_SeniorDetail);
                    mEditHelper = new SeniorDetailEditHelper(mControl.Edit_SeniorDetail);
                    // The grid helper also receives the scroll bar and busy sign, so it drives
                    // scrolling and the loading indicator itself.
                    mGridHelper = new DataGridHelper(mControl, mControl.CenterSeniorDetailGrid, mControl.MyScrollBar, mControl.BusySign);

                    // Checking or unchecking the header checkbox by hand selects or clears every
                    // row; programmatic changes are filtered out through mIsChanged.
                    mControl.SelectAllCheck.Checked += mCheckBox_Checked;
                    mControl.SelectAllCheck.Unchecked += mCheckBox_Unchecked;
                    // Each callback below is assigned before InitControl at the end of this block,
                    // so the grid helper can use any of them once it is initialised.
                    mGridHelper.GridCopyItem = (current, copy) =>
                    {
                        GridCopyItem(current, copy);
                    };

                    mGridHelper.GridDoubleClick = (item) =>
                    {
                        GridDoubleClick(item);
                    };
                    mGridHelper.GridEditorLoad = () => 
                    {
                        GridEditorLoad();
                    };
                    // Row loading and index building go through this class so that the static
                    // report filter can be added to each BSeniorDetail query.
                    mGridHelper.GridLoadData = (akey, aUUIDs, showColumn) =>
                    {
                        return GridLoadData(akey, aUUIDs,showColumn);
                    };
                    mGridHelper.GridSelectCountChanged = (select, count) =>
                    {
                        GridSelectCountChanged(select, count);
                    };
                    mGridHelper.GridSelectIndexCommand = (aKey, awhere, asorts, column) =>
                    {
                        return GridSelectIndexCommand(aKey, awhere, asorts, column);
                    };
                    mGridHelper.GridSetSelectValue = (item, flag) =>
                    {
                        GridSetSelectValue(item, flag);
                    };
                    mGridHelper.GridSortBindingDataIndex = (propertyString, sortDirection) =>
                    {
                        GridSort(propertyString, sortDirection);
                    };
                    mGridHelper.GridUpdateEditData = () =>
                    {
                        GridUpdateEditData();
                    };
                    mGridHelper.GridUpdateRecordCount = () =>
                    {
                        GridUpdateRecordCount();
                    };
                    mGridHelper.GridClearMateInfo = () =>
                    {
                        ClearMateInfo();
                    };
                    // Gives the grid helper the list instance mFilterSQLSort holds now; later
                    // reassignments of mFilterSQLSort do not change what the helper has.
                    mGridHelper.DefaultSorts = mFilterSQLSort;
                    // ToArray gives the helper its own array, separate from the configured list.
                    mGridHelper.ShowColumns = DataGridConfig.SeniorDetail.GridShowColumns.ToArray();
                    mGridHelper.IndexColumn = DataGridConfig.SeniorDetail.IndexColumn;
                    mGridHelper.InitControl();

                    // The four close events of the filter label each remove one kind of filter for
                    // this data type and then request a redisplay.
                    mControl.Filter_LabelControl.FilterClearEvent += Filter_FilterClearEvent;
                    mControl.Filter_LabelControl.FilterHeaderCloseEvent += Filter_FilterHeaderCloseEvent;
                    mControl.Filter_LabelControl.FilterTextCloseEvent += Filter_FilterTextCloseEvent;
                    mControl.Filter_LabelControl.FilterTemplateCloseEvent += Filter_FilterTemplateCloseEvent ;

                    // A class handler on the grid receives Checked from every ToggleButton inside
                    // it, header filter toggles included; GridHeaderFilterEvent keeps only the one
                    // named Filter_Toggle.
                    mControl.CenterSeniorDetailGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridHeaderFilterEvent));
                    mControl.TextBox_Search.Search += TextBox_Search_Search;

  

                    // Each context-menu item forwards to a Menu_* method that catches and logs its
                    // own errors, so these outer catches only see failures of the call itself.
                    mControl.Menu_Copy.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_CopyClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };
       

                    mControl.Menu_Cut.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_CutClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };
              

                    mControl.Menu_Delete.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_DeleteClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };
      

                    mControl.Menu_DeleteReAdd.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_DeleteReAddClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };
    

                    mControl.Menu_Paste.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_PasteClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };
     

                    mControl.Menu_Restore.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_RestoreClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };
   

                    mControl.Menu_SelectAll.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_SelectAllClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };

                    mControl.Menu_Export.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_ExportClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };

                    mControl.Menu_Upload.Click += (a, b) =>
                    {
                        try
                        {
                            Menu_UploadClick();
                        }
                        catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    };

                    // No try block is needed here because GridColumnConfigClick catches and logs
                    // its own errors.
                    mControl.h_Column_Config.Click += (a, b) =>
                    {
                        GridColumnConfigClick();
                    };

                    //获取热键
                    HotkeyModel aModel = null;

                    // Each hotkey is used as a pair: the plain binding acts as the command binding
                    // that handles the command, and the R-prefixed one as a key binding that
                    // raises it with the configured key and modifiers. If no hotkey is configured,
                    // neither binding is set and the action has no shortcut.
                    aModel = HotkeyManager.GetHotkey(HotKeyConfig.HotkeyName.SeniorDetailSelectAll);
                    if (aModel != null)
                    {
                        mControl.SelectAllItemKeyBind.Command = mSelectAllCommand;
                        mControl.SelectAllItemKeyBind.Executed += mSelectAllCommandExecuted;

                        mControl.RSelectAllItemKeyBind.Key = aModel.Key;
                        mControl.RSelectAllItemKeyBind.Modifiers = aModel.Modifier;
                        mControl.RSelectAllItemKeyBind.Command = mControl.SelectAllItemKeyBind.Command;
                    }

                    // In this class, adding a row is reached only through this hotkey, since no
                    // menu item calls Button_Add_Execute.
                    aModel = HotkeyManager.GetHotkey(HotKeyConfig.HotkeyName.SeniorDetailAdd);
                    if (aModel != null)
                    {
                        mControl.AddItemKeyBind.Command = mAddCommand;
                        mControl.AddItemKeyBind.Executed += mAddCommandExecuted;

                        mControl.RAddItemKeyBind.Key = aModel.Key;
                        mControl.RAddItemKeyBind.Modifiers = aModel.Modifier;
                        mControl.RAddItemKeyBind.Command = mControl.AddItemKeyBind.Command;
                    }

                    aModel = HotkeyManager.GetHotkey(HotKeyConfig.HotkeyName.SeniorDetailDelete);
                    if (aModel != null)
                    {
                        mControl.DeleteItemKeyBind.Command = mDeleteCommand;
                        mControl.DeleteItemKeyBind.Executed += mDeleteCommandExecuted;

                        mControl.RDeleteItemKeyBind.Key = aModel.Key;
                        mControl.RDeleteItemKeyBind.Modifiers = aModel.Modifier;
                        mControl.RDeleteItemKeyBind.Command = mControl.DeleteItemKeyBind.Command;
                    }

                    aModel = HotkeyManager.GetHotkey(HotKeyConfig.HotkeyName.SeniorDetailRestore);
                    if (aModel != null)
                    {
                        mControl.RestoreItemKeyBind.Command = mRestoreCommand;
                        mControl.RestoreItemKeyBind.Executed += mRestoreCommandExecuted;

                        mControl.RRestoreItemKeyBind.Key = aModel.Key;
                        mControl.RRestoreItemKeyBind.Modifiers = aModel.Modifier;
                        mControl.RRestoreItemKeyBind.Command = mControl.RestoreItemKeyBind.Command;
                    }

                    aModel = HotkeyManager.GetHotkey(HotKeyConfig.HotkeyName.SeniorDetailCopy);
                    if (aModel != null)
                    {
                        mControl.CopyItemKeyBind.Command = mCopyCommand;
                        mControl.CopyItemKeyBind.Executed += mCopyCommandExecuted;

                        mControl.RCopyItemKeyBind.Key = aModel.Key;
                        mControl.RCopyItemKeyBind.Modifiers = aModel.Modifier;
                        mControl.RCopyItemKeyBind.Command = mControl.CopyItemKeyBind.Command;
                    }

                    aModel = HotkeyManager.GetHotkey(HotKeyConfig.HotkeyName.SeniorDetailPaste);
                    if (aModel != null)
                    {
                        mControl.PasteItemKeyBind.Command = mPasteCommand;
                        mControl.PasteItemKeyBind.Executed += mPasteCommandExecuted;

                        mControl.RPasteItemKeyBind.Key = aModel.Key;
                        mControl.RPasteItemKeyBind.Modifiers = aModel.Modifier;
                        mControl.RPasteItemKeyBind.Command = mControl.PasteItemKeyBind.Command;
                    }

                    aModel = HotkeyManager.GetHotkey(HotKeyConfig.HotkeyName.SeniorDetailCut);
                    if (aModel != null)
                    {
                        mControl.CutItemKeyBind.Command = mCutCommand;
                        mControl.CutItemKeyBind.Executed += mCutCommandExecuted;

                        mControl.RCutItemKeyBind.Key = aModel.Key;
                        mControl.RCutItemKeyBind.Modifiers = aModel.Modifier;
                        mControl.RCutItemKeyBind.Command = mControl.CutItemKeyBind.Command;
                    }
                    // The helpers pull the selection, the full index and the current key through
                    // these delegates, so they read the state at the time of the call and do not
                    // keep a copy.
                    mEditHelper.GetSelectedUuid = () =>
                    {
                        return GetSelectedUuid();
                    };
                    mActionHelper.GetSelectedUuid = () =>
                    {
                        return GetSelectedUuid();
                    };
                    mActionHelper.GetAllUuid = () =>
                    {
                        return GetAllUuid();
                    };

                    mActionHelper.GetKey = () =>
                    {
                        return GetKey();
                    };
                }
                catch (Exception E)
                {
                    LogHelper.Log.Print.Error(E);
                }
            }
        }
        /// <summary>
        /// Returns the ids of the selected rows as the grid helper tracks them.
        /// </summary>
        private List<long> GetSelectedUuid()
        {
            return mGridHelper.ToGetSelected();
        }

        /// <summary>
        /// Returns every id in the grid helper's current index, which reflects the last filters and
        /// sort applied.
        /// </summary>
        private List<long> GetAllUuid()
        {
            return mGridHelper.ToGetIndexAll();
        }

        /// <summary>
        /// Returns the field object itself and takes no lock; it is null before the first
        /// key-bearing task has run and after ClearCenter.
        /// </summary>
        private DBKey GetKey()
        {
            return mCurrentUnitKey;
        }


        #region 事件处理 菜单

        /// <summary>
        /// The menu handlers mirror the hotkey handlers and share the same action helper calls, so
        /// a menu item and its shortcut do the same thing.
        /// </summary>
        private void Menu_CopyClick()
        {
            try
            {
                mActionHelper.Button_Copy_Execute();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void Menu_CutClick()
        {
            try
            {
                mActionHelper.Button_Cut_Execute();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void Menu_DeleteClick()
        {
            try
            {
                mActionHelper.Button_Delete_Execute();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void Menu_DeleteReAddClick()
        {
            try
            {
                mActionHelper.Button_DeleteReAdd_Execute();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void Menu_PasteClick()
        {
            try
            {
                mActionHelper.Button_Paste_Execute();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Restore uses the action helper's Restore and not a Button_*_Execute method, unlike the
        /// other menu items.
        /// </summary>
        private void Menu_RestoreClick()
        {
            try
            {
                mActionHelper.Restore();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Select-all is handled in this class and not by the action helper, because it works on
        /// the grid helper's index and selection.
        /// </summary>
        private void Menu_SelectAllClick()
        {
            try
            {
                SelectAll();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void Menu_UploadClick()
        {
            try
            {
                mActionHelper.Button_Upload_Execute();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Internal so that other classes in the assembly can start an export without going through
        /// the menu.
        /// </summary>
        internal void Menu_ExportClick()
        {
            try
            {
                mActionHelper.Button_Export_Execute();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 设置栏位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridColumnConfigClick(object sender = null, RoutedEventArgs e = null)
        {
            if (true)
            {
                try
                {
                    var count = 0;
                    List<ColumnItem> List = new List<ColumnItem>();
                    foreach (var item in mControl.CenterSeniorDetailGrid.Columns)
                    {
                        count++;
                        // Only columns with a plain string header that is not blank after trimming
                        // are offered; columns with any other header type are never shown in the
                        // dialog.
                        if (item.Header.GetType() == typeof(System.String))
                        {
                            string strHeader = item.Header.ToString().Trim();
                            if (!string.IsNullOrEmpty(strHeader))
                            {
                                ColumnItem aItem = new ColumnItem();
                                // IsShow is true exactly when the column is Visible; both
                                // Collapsed and Hidden count as not shown.
                                aItem.IsShow = ((item.Visibility != Visibility.Visible)?(0):(1)) != 0;
                                // The ExColumn.GetVisible attached value decides whether a column
                                // appears in the dialog at all, see the CanEdit filter below.
                                aItem.CanEdit = ExColumn.GetVisible(item);
                                aItem.ColumnName = item.SortMemberPath;
                                aItem.DisplayName = strHeader;
                                aItem.ColumnWidth = item.ActualWidth;
                                aItem.Column = item;
                                aItem.Index = item.DisplayIndex;
                                List.Add(aItem);

                            }
                        }
                    }
                    // Sorting by the current DisplayIndex lists the columns in the dialog in their
                    // on-screen order.
                    List<ColumnItem> TList = List.OrderBy(c => c.Index).ToList();
                    ObservableCollection<ColumnItem> aCol = new ObservableCollection<ColumnItem>();

                    foreach (var item in TList)
                    {
                        if (item.CanEdit)
                            aCol.Add(item);
                    }

                    // The dialog edits the same ColumnItem objects, each holding its
                    // DataGridColumn, so the changes can be applied straight to the grid columns
                    // afterwards.
                    SystemColumnOption option = new SystemColumnOption(ref aCol);
                    option.Owner = System.Windows.Application.Current.MainWindow;
                    option.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    bool? setValue = option.ShowDialog();

                    // The new settings are applied only when the dialog returns true; cancelling
                    // leaves every column as it was.
                    if ((bool)setValue)
                    {
                        foreach (var item in aCol)
                        {
                            item.Column.Visibility = (item.IsShow) ? (Visibility.Visible) : (Visibility.Collapsed);
                            // The dialog index is shifted by two when written back; for example,
                            // an item the dialog leaves at Index 3 ends up at DisplayIndex 5.
                            item.Column.DisplayIndex = item.Index + 2;
                            item.Column.Width = item.ColumnWidth;
                            // Writing DisplayName back into Header also changes the text that
                            // GridHeaderFilterEvent matches to choose a filter.
                            item.Column.Header = item.DisplayName;
                        }
                    }
                }
                catch (Exception E)
                {
                    LogHelper.Log.Print.Error("打开【设置栏位】出错", E);
                }
            }
        }
        #endregion


        #region 变量

        /// <summary>
        /// 排序的值
        /// </summary>
        private bool mSortValue = false;

        /// <summary>
        /// 最后异步加载的任务
        /// </summary>
        private LIFOTaskTimer mTimer = null;

        /// <summary>
        /// 热键命令
        /// </summary>
        private RoutedCommand mAddCommand = new RoutedCommand();
        /// <summary>
        /// These commands are private to this instance and are tied to their handlers only when the
        /// matching hotkey is configured in Init.
        /// </summary>
        private RoutedCommand mCopyCommand = new RoutedCommand();
        private RoutedCommand mCutCommand = new RoutedCommand();
        private RoutedCommand mDeleteCommand = new RoutedCommand();
        private RoutedCommand mPasteCommand = new RoutedCommand();
        private RoutedCommand mRestoreCommand = new RoutedCommand();
        private RoutedCommand mSelectAllCommand = new RoutedCommand();

        /// <summary>
        /// 正在修改全选框的状态
        /// </summary>
        private bool mIsChanged = false;

        #endregion

        #region 值

        /// <summary>
        /// 设置是需要重新加载
        /// </summary>
        public void SetNeedReload()
        {
            // Only sets the flag; nothing reloads until the next key-bearing task reaches
            // RefrashData, which reads and clears it.
            try
            {
                NeedReload = true;
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 设置是需要重新加载
        /// </summary>
        private bool NeedReload
        {
            // Backed by mSortValue; when true, the next RefrashData with a key rebuilds the grid
            // index even if the key, report filter, sort and filter conditions are unchanged.
            get
            {
                return mSortValue;
            }
            set
            {
                mSortValue = value;
            }
        }
        #endregion
        /// <summary>
        /// 进入
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (mControl != null)
                {
                    // A task without a parameter makes RefrashData take its clear branch.
                    LIFOTaskState task = new LIFOTaskState(null);
                    mTimer.AddTask(task);
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 进入
        /// </summary>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (mControl != null)
                {
                    // A null key is queued as a clear task, the same as ToClearDisplayCenter.
                    if (akey == null)
                    {
                        LIFOTaskState task = new LIFOTaskState(null);
                        mTimer.AddTask(task);
                    }
                    else
                    {
                        // The key is wrapped in an object array because RefrashData reads its
                        // first element as the DBKey.
                        LIFOTaskState task = new LIFOTaskState(new object[] { akey });
                        mTimer.AddTask(task);
                    }
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 进入
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Unlike ToClearDisplayCenter, this clears right away on the caller's thread
                // without going through the task timer.
                ClearCenter();

                // Polls every 10 ms and has no timeout, so the method returns only once the grid
                // helper reports BindingComplate as true.
                while (!mGridHelper.BindingComplate)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 进入
        /// </summary>
        private void ClearCenter()
        {
            try
            {
                // The key is written under the same lock that RefrashData uses when it updates the
                // key.
                lock (this)
                {
                    mCurrentUnitKey = null;
                }
                // Forces the next key-bearing task to rebuild the index, even for the key that was
                // shown before the clear.
                NeedReload = true;
                mGridHelper.ToBindingDataClear();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="obj">加载任务</param>
        private void RefrashData(LIFOTaskState obj)
        {
            if (true)
            {
                try
                {
                    // Tasks carrying a parameter take the load path; a task without one clears the
                    // view.
                    if (obj != null && obj.TaskParam != null)
                    {
                        // A task cancelled before it runs does nothing, so an older request cannot
                        // overwrite the view.
                        if (obj.TaskCancel)
                            return;
                        DBKey aKey = (obj.TaskParam as object[])[0] as DBKey;

                        // NeedReload is read and cleared in one step, so a SetNeedReload call
                        // causes exactly one forced rebuild.
                        bool NeedLoadRun = false;
                        if (NeedReload)
                        {
                            NeedReload = false;
                            NeedLoadRun = true;
                        }
                        // Each check below runs only while no rebuild has been decided yet, but
                        // the value it compares is still recorded, so the stored state is brought
                        // up to date on every run.
                        if (!NeedLoadRun && !DataGridCompare.CompareDBKey(aKey, mCurrentUnitKey))
                        {
                            NeedLoadRun = true;
                        }
                        lock (this)
                        {
                            // The key object is created once and then changed in place, so anyone
                            // holding the reference from GetKey sees the new values; the
                            // comparison above is made against the previous key before this
                            // update.
                            if (mCurrentUnitKey == null)
                            {
                                mCurrentUnitKey = new DBKey();
                            }
                            if (aKey != null)
                            {
                                mCurrentUnitKey.DBType = aKey.GetDBType();
                                mCurrentUnitKey.Key = aKey.Key;
                            }
                        }

                        // The static report filter is compared with FilterManager's and then
                        // overwritten field by field, so GridLoadData and GridSelectIndexCommand
                        // use the report settings from this run.
                        if (!NeedLoadRun && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                        {
                            NeedLoadRun = true;
                        }
                        mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                        mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                        mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                        //排序
                        if (!NeedLoadRun && !DataGridCompare.CompareSqlSort(mFilterSQLSort, mFilterSort))
                        {
                            NeedLoadRun = true;
                        }
                        mFilterSQLSort = mFilterSort;

                        //筛选
                        List<SqlWhere> TFilterSQLWhere = FilterManager.GetFilterSql(EDataType.SeniorDetail);
                        // On the first run the stored conditions are null, and the comparison
                        // helper decides whether that counts as a change.
                        if (!NeedLoadRun && !DataGridCompare.CompareSqlWhere(mFilterSQLWhere, TFilterSQLWhere))
                        {
                            NeedLoadRun = true;
                        }
                        mFilterSQLWhere = TFilterSQLWhere;

                        // Example: the same key, the same filters and no NeedReload only refresh
                        // the bound rows, while a new header sort makes the two sort lists differ
                        // and rebuilds the index with the new key, conditions and sort.
                        if (NeedLoadRun) // 重新加载
                        {
                            mGridHelper.ToLoadBindingDataIndex(mCurrentUnitKey, mFilterSQLWhere, mFilterSQLSort); 
                        }
                        else
                        {
                            mGridHelper.ToBindingDataUpdate(mCurrentUnitKey);
                        }
                        // The edit panel is reloaded on both paths so that it follows the current
                        // key and selection.
                        mEditHelper.ToLoadData(mCurrentUnitKey);
                    }
                    else
                    {
                        if (obj.TaskCancel)
                            return;
                        // The clear branch is reached by tasks queued with a null key and by
                        // ToClearDisplayCenter.
                        ClearCenter();
                    }
                }
                catch (Exception E)
                {
                    LogHelper.Log.Print.Error(E);
                }

            }
        }

        /// <summary>
        /// 增删数据处理
        /// </summary>
        /// <param name="aKey">当前key</param>
        /// <param name="aAddDatas">添加数据</param>
        /// <param name="aDeleteUuids">删除数据uuid</param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes straight to the grid helper so rows added or removed elsewhere show up
            // without rebuilding the whole index.
            mGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }

        #region 报表

        /// <summary>
        /// 显示报表栏目
        /// </summary>
        /// <param name="aShow">显示</param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The work runs through InvokeHelper on the control's dispatcher, because it
                // changes column visibility.
                InvokeHelper.InvokeOnCheck(mControl, () =>
                {
                    Visibility showValue = Visibility.Collapsed;
                    if (aShow)
                    {
                        showValue = Visibility.Visible;
                    }
                    else
                    {
                        // Before the report columns are hidden, their sort entries and header
                        // filters are removed so that hidden columns no longer affect the query.
                        showValue = Visibility.Collapsed;
                        ClearReportSortAndHeader();
                    }
                    // Each of the five report columns is written only when its visibility differs,
                    // which avoids needless layout changes.
                    if (mControl.RCost.Visibility != showValue)
                    {
                        mControl.RCost.Visibility = showValue;
                    }
                    if (mControl.RClick.Visibility != showValue)
                    {
                        mControl.RClick.Visibility = showValue;
                    }
                    if (mControl.RImpression.Visibility != showValue)
                    {
                        mControl.RImpression.Visibility = showValue;
                    }
                    if (mControl.RCtr.Visibility != showValue)
                    {
                        mControl.RCtr.Visibility = showValue;
                    }
                    if (mControl.RCpc.Visibility != showValue)
                    {
                        mControl.RCpc.Visibility = showValue;
                    }
                }, DispatcherPriority.Normal);

            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 清空报表的排序和报表的筛选
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            if (true)
            {
                try
                {
                    //排序
                    if (mFilterSQLSort != null)
                    {
                        // Removes every sort entry whose column is one of the configured report
                        // columns and keeps the others.
                        mFilterSQLSort.RemoveAll(s=>DataGridConfig.SeniorDetail.ReportColumns.Contains(s.ColumnName));
                    }
                    // Example: if the only sort was on a report column, the list is now empty and
                    // falls back to the default sort.
                    if (mFilterSQLSort == null || mFilterSQLSort.Count == 0)
                    {
                        mFilterSQLSort = DataGridConfig.SeniorDetail.DefaultSort;
                        // The pending sort is replaced only when it is null or empty, so a
                        // non-empty pending sort is kept.
                        if (mFilterSort == null || mFilterSort.Count == 0) mFilterSort = mFilterSQLSort;
                    }
                    // Header filters on report columns are closed only when this data type has a
                    // header filter dictionary; no redisplay is requested here, so the caller must
                    // start one.
                    if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorDetail) && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorDetail] != null)
                    {
                        //筛选
                        foreach (var item in DataGridConfig.SeniorDetail.ReportColumns)
                        {
                            if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorDetail].ContainsKey(item))
                            {
                                FilterManager.CloseHeaderSearch(EDataType.SeniorDetail, item);
                            }
                        }
                    }
                }
                catch (Exception E)
                {
                    LogHelper.Log.Print.Error(E);
                }
            }
        }

        #endregion


        #region ActionHelper

        /// <summary>
        /// Reached only through the Add hotkey's command binding.
        /// </summary>
        private void mAddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Button_Add_Execute();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void mCopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Button_Copy_Execute();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void mCutCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Button_Cut_Execute();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void mDeleteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Button_Delete_Execute();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void mPasteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mActionHelper.Button_Paste_Execute();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void mRestoreCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Uses the same Restore call as the Restore menu item.
                mActionHelper.Restore();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void mSelectAllCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                SelectAll();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }
        #endregion

        #region SelectAll CheckBox

        /// <summary>
        /// Runs the full select-all path; when SetSelectAllValue has just checked the box,
        /// SelectAll returns early through mIsChanged.
        /// </summary>
        private void mCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectAll();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// Clears the selection only when the user unchecks the box; programmatic unchecks return
        /// early through mIsChanged.
        /// </summary>
        private void mCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckedUnSelectAll();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 修改全选框的状态
        /// </summary>
        private void SetSelectAllValue(bool? value)
        {
            if (mControl != null)
            {
                // mIsChanged is true while IsChecked is assigned, so the Checked and Unchecked
                // handlers raised by that assignment return without acting; null shows the box as
                // indeterminate.
                InvokeHelper.Invoke(mControl, () =>
                {
                    mIsChanged = true;
                    mControl.SelectAllCheck.IsChecked = value;
                    mIsChanged = false;
                }, DispatcherPriority.Normal);
            }
        }

        #endregion

        /// <summary>
        /// 全选数据
        /// </summary>
        private void SelectAll()
        {
            if (true)
            {
                try
                {
                    // Returns at once when the call comes from the programmatic checkbox update,
                    // which prevents a select-all loop.
                    if (mIsChanged)
                        return;
                    // The binding state is read before selecting; if binding is still in progress,
                    // the box is later set to indeterminate instead of checked.
                    bool isAll = mGridHelper.BindingComplate;
                    // Clears and then marks every id in the current index, so the result is the
                    // full filtered set even if some rows are not loaded yet.
                    mGridHelper.ToClearSelect();
                    List<long> indexAll = mGridHelper.ToGetIndexAll();
                    if (indexAll != null && indexAll.Count > 0)
                    {
                        foreach (var item in indexAll)
                        {
                            mGridHelper.ToSetSelect(item);
                        }
                    }
                    // Refreshes the bound rows so they show their selection, and reloads the edit
                    // panel for the new selection.
                    mGridHelper.ToBindingDataUpdate(mCurrentUnitKey);
                    mEditHelper.ToLoadData(mCurrentUnitKey);

                    if (isAll)
                    {
                        SetSelectAllValue(true);
                    }
                    else
                    {
                        SetSelectAllValue(null);
                    }
                }
                catch (Exception E)
                {
                    LogHelper.Log.Print.Error(E);
                }
            }
        }

        /// <summary>
        /// 全选反选
        /// </summary>
        private void CheckedUnSelectAll()
        {
            try
            {
                if (mIsChanged)
                    return;
                // Does nothing when no row is selected, which also leaves the checkbox state as it
                // is.
                if (mGridHelper.ToGetSelectCount() != 0)
                {
                    mGridHelper.ToClearSelect();
                    mGridHelper.ToBindingDataUpdate(mCurrentUnitKey);
                    mEditHelper.ToLoadData(mCurrentUnitKey);

                    SetSelectAllValue(false);
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 筛选按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterClear();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void Filter_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)//过滤关闭
        {
            try
            {
                // The sender's string form is used as the header search name to close for this
                // data type.
                FilterHeaderClear(sender.ToString());
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void Filter_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTextClear();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void Filter_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterTemplateClear();
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 点击筛选按钮
        /// </summary>
        private void GridHeaderFilterEvent(object sender, RoutedEventArgs e)
        {
            if (true)
            {
                try
                {
                    // Only the header filter toggle is handled: named Filter_Toggle, with its
                    // column header in Tag; any other toggle in the grid is ignored.
                    ToggleButton tb = e.OriginalSource as ToggleButton;
                    if (tb != null)
                    {
                        if (tb.Name == "Filter_Toggle")
                        {
                            DataGridColumnHeader dataGridColumnHeader = tb.Tag as DataGridColumnHeader;
                            if (dataGridColumnHeader == null)
                                return;

                            DataGridColumn column = dataGridColumnHeader.Column;
                            if (column == null)
                                return;

                            string searchName = column.SortMemberPath.ToLower();
                            string searchHeader = column.Header.ToString();
                            ConcurrentDictionary<string, MHeaderSearch> aHeader = new ConcurrentDictionary<string, MHeaderSearch>();
                            if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorDetail, out aHeader))
                            {
                                if (aHeader != null)
                                {
                                    // Example: with four or more header filters already active for
                                    // this data type, the popup shows only a tip with no search
                                    // name, and no new filter can be added until one is closed.
                                    if (aHeader.Count >= 4)
                                    {
                                        mPopupFilter.Popup("", searchHeader, tb, FilterEnum.TipFilter, (int)(ShowFixedType.LeftUp), false);
                                        return;
                                    }
                                }
                            }
                            // Confirming any popup calls FilterChangeSort, which stores the filter
                            // and requests a redisplay; the delegate is set again on each click.
                            mPopupFilter.Sure_Delegate = (searchName1, SearchSign, values, filterType, showName) => { FilterChangeSort(searchName1, SearchSign, values, filterType, showName); };
                            // Dispatch uses the displayed header text, so a header renamed in the
                            // column dialog matches no case and opens no popup. Enum filters set
                            // FilterItemSource and text filters set FilterSignSource on the shared
                            // popup, while digit filters set neither and reuse whatever sources
                            // the popup still holds.
                            switch (searchHeader)
                            {
                                case "状态":
                                    {
                                        mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                                        mPopupFilter.Popup(nameof(JW_SeniorDetail.OnlineStatus), searchHeader, tb, FilterEnum.EnumFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "投放":
                                    {
                                        mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                                        mPopupFilter.Popup(nameof(JW_SeniorDetail.Pause), searchHeader, tb, FilterEnum.EnumFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "关键词":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        // Dotted names point into related models, while nameof
                                        // names refer to properties of JW_SeniorDetail.
                                        mPopupFilter.Popup("KeyWordTopBudgetModel.KeyWord", searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "推广名称":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup(nameof(JW_SeniorDetail.Name), searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "创意标题":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup(nameof(JW_SeniorDetail.Title), searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "计划日预算":
                                case "计划情景预算":
                                    {
                                        mPopupFilter.Popup("CampaignTopBudgetModel.Budget", searchHeader, tb, FilterEnum.DigitFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "推广日消耗":
                                case "推广情景消耗":
                                    {
                                        mPopupFilter.Popup("UnitLocalizedInfo.CostAverage", searchHeader, tb, FilterEnum.DigitFilter, (int)(ShowFixedType.NonFixed), false);
                                        break;
                                    }
                                case "推广情景出价":
                                    {
                                        mPopupFilter.Popup("KeyWordOperationBudgetModel.CostAverage", searchHeader, tb, FilterEnum.DigitFilter, (int)(ShowFixedType.NonFixed), false);
                                        break;
                                    }
                                case "推广情景排名出价":
                                    {
                                        mPopupFilter.Popup("KeyWordOperationBudgetModel.LinearBudget", searchHeader, tb, FilterEnum.DigitFilter, (int)(ShowFixedType.NonFixed), false);
                                        break;
                                    }
                                case "推广情景排名":
                                    {
                                        mPopupFilter.Popup("KeyWordOperationBudgetModel.LinearPosition", searchHeader, tb, FilterEnum.DigitFilter, (int)(ShowFixedType.NonFixed), false);
                                        break;
                                    }
                                case "步长":
                                    {
                                        mPopupFilter.Popup("KeyWordOperationBudgetModel.LinearStep", searchHeader, tb, FilterEnum.DigitFilter, (int)(ShowFixedType.NonFixed), false);
                                        break;
                                    }
                                case "关键词搜索量":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup("KeyWordTopBudgetModel.SearchCount", searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "ftc匹配":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup("KeyWordTopBudgetModel.FuzzyCount", searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "匹配模式":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup("KeyWordTopBudgetModel.MatchScope", searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "创意描述":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup(nameof(JW_SeniorDetail.DescText), searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "访问URL":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup(nameof(JW_SeniorDetail.TargetUrl), searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "移动访问URL":
                                    {
                                        mPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                                        mPopupFilter.Popup("CreativeMaster.PhonePathUrl", searchHeader, tb, FilterEnum.TextFilter, (int)(ShowFixedType.LeftUp), false);
                                        break;
                                    }
                                case "标签":
                                    {
                                        mPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                                        // The tag column searches the local status and is the only
                                        // case that passes true as the last argument.
                                        mPopupFilter.Popup(nameof(JW_SeniorDetail.LocalStatus), searchHeader, tb, FilterEnum.EditStateFilter, (int)(ShowFixedType.NonFixed), true);
                                        break;
                                    }
                            }
                        }
                    }
                }
                catch (Exception E)
                {
                    LogHelper.Log.Print.Error(E);
                }
            }
        }

        /// <summary>
        /// 表头筛选排序
        /// </summary>
        /// <param name="searchName">筛选的名称</param>
        /// <param name="SearchSign">筛选的标志</param>
        /// <param name="values">筛选值</param>
        /// <param name="filterType">筛选的类型</param>
        /// <param name="showName">显示的文本</param>
        private void FilterChangeSort(string searchName, FilterSign SearchSign, List<FilterItem> values, FilterEnum filterType, string showName)
        {
            if (true)
            {
                //筛选
                List<CommonControlItem> tValues = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
                // The popup's items and sign are converted into control items and a SQL search
                // sign before the header search item is built.
                ESqlSearchSign tSqlSearchSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(SearchSign);
                MHeaderSearchItem aItem = new MHeaderSearchItem();
                // Union and report columns get an empty table name and all others the
                // JW_SeniorDetail table, the same rule GridSort uses for sort entries.
                if (DataGridConfig.SeniorDetail.UnionColumns.Contains(searchName) || DataGridConfig.SeniorDetail.ReportColumns.Contains(searchName))
                {
                    aItem.TableName = "";
                }
                else
                {
                    aItem.TableName = JW_SeniorDetail.TableName;
                }
                aItem.SearchName = searchName;
                aItem.SearchType = EDataType.SeniorDetail;
                aItem.SearchSign = tSqlSearchSign;

                aItem.ValueList = new List<object>();
                aItem.TextList = new List<string>();
                foreach (var item in tValues)
                {
                    // Items with a null Value are skipped, and each kept item adds one value and
                    // one text, so the two lists stay the same length and in the same order.
                    if (item != null && item.Value != null)
                    {
                        aItem.ValueList.Add(item.Value);
                        aItem.TextList.Add(item.Text.ToString());
                    }
                }
                string strHeader = "";
                // The label depends on the sign: Like and LeftLike use the first text, Between
                // needs at least two values and uses the first two, and any other sign joins all
                // texts with " 或 ". If there are too few values, the label stays empty.
                switch (tSqlSearchSign)
                {
                    case ESqlSearchSign.Like:
                        if (aItem.ValueList.Count >= 1)
                        {
                            strHeader = string.Format("{0} 包含 '{1}'", showName, aItem.TextList[0]);
                        }
                        break;
                    case ESqlSearchSign.LeftLike:
                        if (aItem.ValueList.Count >= 1)
                        {
                            strHeader = string.Format("{0} 左匹配 '{1}'", showName, aItem.TextList[0]);
                        }
                        break;
                    case ESqlSearchSign.Between:
                        if (aItem.ValueList.Count > 1)
                        {
                            strHeader = string.Format("{0} 在 '{1}' 和 '{2}' 之间", showName, aItem.TextList[0], aItem.TextList[1]);
                        }
                        break;
                    default:
                        if (aItem.ValueList.Count > 0)
                        {
                            string aVauleText = string.Join(" 或 ", aItem.TextList.ToArray());
                            // Example: showName "推广名称" with texts "a" and "b" becomes the name,
                            // the sign's attached text, then 'a 或 b'.
                            strHeader = string.Format("{0} {1} '{2}'", showName, tSqlSearchSign.GetAttachBinderData(), aVauleText);
                        }
                        break;
                }
                MHeaderSearch aHeader = new MHeaderSearch();
                aHeader = new MHeaderSearch();
                aHeader.Name = strHeader;
                aHeader.SearchItems = new List<MHeaderSearchItem>() { aItem };
                // The search name is used as the header's id, which ties this header filter to its
                // column.
                aHeader.Uuid = searchName;

                FilterManager.SetHeaderSearch(EDataType.SeniorDetail, aHeader, searchName, strHeader);
                // The filter is stored in FilterManager first, so the redisplay requested through
                // MainManager can read it in RefrashData.
                MainManager.ToDisplayCenter(mCurrentUnitKey);
            }
        }

        /// <summary>
        /// 搜索的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                var isExact = false;
                if (mControl.TextBox_Search.IsExact)
                {
                    isExact = true;
                }
                else
                {
                    isExact = false;
                }
                List<string> strings = mControl.TextBox_Search.GetLines();
                // Non-empty lines set the text search and exact-match flag; an empty box removes
                // the text search.
                if (strings != null && strings.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorDetail, strings, isExact);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorDetail);
                }

                // A redisplay is requested only when a key exists; the filter close handlers below
                // pass the current key even when it is null.
                DBKey aKey = GetKey();
                if (aKey!=null)
                {
                    MainManager.ToDisplayCenter(aKey);
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        private void ClearMateInfo()
        {
            try
            {
                // Resets the edit panel, shows zero selected out of zero, and unchecks select-all,
                // which matches an empty grid.
                mEditHelper.ToLoadData(null);
                mActionHelper.ChangeRecordCount(0, 0);
                SetSelectAllValue(false);
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }


        /// <summary>
        ///grid 复制 
        /// </summary>
        /// <param name="current">当前的</param>
        /// <param name="copy">需要设置的</param>
        private void GridCopyItem(object current, object copy)
        {
            try
            {
                // Both arguments are cast to MSeniorDetail; if either is not one, the failure is
                // caught and logged and nothing is copied.
                var tCurrent = current as MSeniorDetail;
                var tCopy = copy as MSeniorDetail;
                tCurrent.Copy(tCopy);
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }


        /// <summary>
        ///grid 双击点击
        /// </summary>
        /// <param name="item">双击的数据</param>
        private void GridDoubleClick(object item)
        {
            try
            {
                // Double-clicking a row selects its group in the tree through MainManager, using
                // the row's GroupUUID; items of any other type are ignored.
                MSeniorDetail tItem = (item as MSeniorDetail);
                if (tItem!=null)
                {
                    MainManager.ToSelectTreeItem(tItem.GroupUUID);
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// Grid编辑完毕
        /// </summary>
        private void GridEditorLoad()
        {
            // After an edit, only the edit panel is reloaded; the grid rows are left as they are.
            GridRefreshData();
        }

        /// <summary>
        /// Grid加载数据
        /// </summary>
        /// <param name="aDBKey">当前的单位</param>
        /// <param name="aUUIDs">需要加载的UUID</param>
        private List<object> GridLoadData(DBKey aDBKey,List<long> aUUIDs, SqlColumn[] showColumn)
        {
            // Adds the report filter recorded by the last RefrashData, so loaded rows use the same
            // report dates as the index query.
            return BSeniorDetail.GridLoadData(aDBKey, aUUIDs, mRecordReportFilter, showColumn);
        }

        private void GridSelectCountChanged(int select, int count)
        {
            try
            {
                // Example: no rows, or none selected, unchecks the box; 10 of 10 checks it; 3 of
                // 10 makes it indeterminate.
                mActionHelper.ChangeRecordCount(select, count);
                if (count == 0 || select == 0)
                {
                    SetSelectAllValue(false);
                }
                else if (select == count)
                {
                    SetSelectAllValue(true);
                }
                else
                {
                    SetSelectAllValue(null);
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// Grid索引
        /// </summary>
        /// <param name="aKey">关键字</param>
        /// <param name="aWheres">筛选条件</param>
        /// <param name="aSorts">排序条件</param>
        /// <param name="showColumn">索引列</param>
        /// <returns></returns>
        private DbCommand GridSelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn showColumn)
        {
            // The index query also receives the recorded report filter, so filtering and sorting
            // on report columns use the same dates as row loading.
            return BSeniorDetail.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, showColumn);
        }

        /// <summary>
        /// Grid设置选中状态
        /// </summary>
        /// <param name="item">当前数据</param>
        /// <param name="flag">选中</param>
        private void GridSetSelectValue(object item, bool flag)
        {
            // A non-MSeniorDetail item makes the cast null, and the error is caught and logged
            // without changing any selection.
            try
            {
                (item as MSeniorDetail).ProSelected = flag;
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// Grid的排序
        /// </summary>
        /// <param name="propertyString"></param>
        /// <param name="sortDirection"></param>
        private void GridSort(string propertyString, ListSortDirection? sortDirection)
        {
            if (true)
            {
                try
                {
                    // An empty property or a missing direction restores the default sort list.
                    if (string.IsNullOrEmpty(propertyString) || !sortDirection.HasValue)
                    {
                        mFilterSort = DataGridConfig.SeniorDetail.DefaultSort;
                    }
                    else
                    {
                        mFilterSort = new List<SqlSort>();
                        //排序
                        ESqlOrder tOrder = ESqlOrder.Asc;
                        switch (sortDirection)
                        {
                            case ListSortDirection.Ascending:
                                {
                                    tOrder = ESqlOrder.Asc;
                                    break;
                                }
                            case ListSortDirection.Descending:
                                {
                                    tOrder = ESqlOrder.Desc;
                                    break;
                                }
                            default:
                                {
                                    tOrder = ESqlOrder.Asc;
                                    break;
                                }
                        }

                        // The Account column sorts by CreateTime and then UUID on the main table,
                        // both in the chosen direction.
                        if (propertyString == "Account")
                        {
                            SqlSort aDate = new SqlSort();
                            aDate.ColumnName = "CreateTime";
                            aDate.Order = tOrder;
                            aDate.TableName = JW_SeniorDetail.TableName;
                            mFilterSort.Add(aDate);

                            SqlSort AUUID = new SqlSort();
                            AUUID.ColumnName = "UUID";
                            AUUID.Order = tOrder;
                            AUUID.TableName = JW_SeniorDetail.TableName;
                            mFilterSort.Add(AUUID);
                        }
                        else
                        {
                            SqlSort aParam = new SqlSort();
                            aParam.ColumnName = propertyString;
                            aParam.Order = tOrder;
                            // Example: a descending sort on a report or union column gives one
                            // entry with an empty table name; any other column is qualified with
                            // the JW_SeniorDetail table.
                            if (DataGridConfig.SeniorDetail.UnionColumns.Contains(propertyString) || DataGridConfig.SeniorDetail.ReportColumns.Contains(propertyString))
                            {
                                aParam.TableName = "";
                            }
                            else
                            {
                                aParam.TableName = JW_SeniorDetail.TableName;
                            }
                            mFilterSort.Add(aParam);
                        }
                    }
                    // This queues a task on this class's own timer; RefrashData then sees the
                    // pending sort differ from the applied one and rebuilds the index. If no key
                    // is set yet, a clear task is queued instead.
                    ToDisplayCenter(mCurrentUnitKey);
                }
                catch (Exception E)
                {
                    LogHelper.Log.Print.Error(E);
                }
            }
        }

        /// <summary>
        /// Grid更新编辑数据
        /// </summary>
        private void GridUpdateEditData()
        {
            try
            {
                // The edit panel is cleared only when no row is selected; otherwise it keeps its
                // current data.
                if (mGridHelper.ToGetSelectCount() == 0)
                {
                    mEditHelper.ToLoadData(null);
                }
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }


        /// <summary>
        ///  grid 更新数据总量
        /// </summary>
        private void GridUpdateRecordCount()
        {
            try
            {
                // Sends the selected count and the size of the current index to the action panel.
                mActionHelper.ChangeRecordCount(mGridHelper.ToGetSelectCount(), mGridHelper.ToGetIndexCount());
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        ///  grid 刷新数据 
        /// </summary>
        private void GridRefreshData()
        {
            try
            {
                // Reloads the edit panel for the current key; a null key is passed on unchanged.
                mEditHelper.ToLoadData(mCurrentUnitKey);
            }
            catch (Exception E)
            {
                LogHelper.Log.Print.Error(E);
            }
        }

        /// <summary>
        /// 全部删除处理
        /// </summary>
        private void FilterClear()
        {
            // Removes every filter kind for this data type before the redisplay, so the next
            // RefrashData sees changed conditions.
            FilterManager.CloseAll(EDataType.SeniorDetail);
            MainManager.ToDisplayCenter(mCurrentUnitKey);
        }

        /// <summary>
        /// 表头的关闭处理
        /// </summary>
        private void FilterHeaderClear(string searchName)
        {
            // Closes only the header filter with the given search name and keeps the others.
            FilterManager.CloseHeaderSearch(EDataType.SeniorDetail, searchName);
            MainManager.ToDisplayCenter(mCurrentUnitKey);
        }

        /// <summary>
        /// 搜索框的关闭处理
        /// </summary>
        private void FilterTextClear()
        {
            // Removes the text search, matching the empty-box case in the search handler.
            FilterManager.CloseTextSearch(EDataType.SeniorDetail);
            MainManager.ToDisplayCenter(mCurrentUnitKey);
        }

        /// <summary>
        /// 状态的关闭处理
        /// </summary>
        private void FilterTemplateClear()
        {
            // Removes only the template filter and leaves the header and text filters in place.
            FilterManager.CloseTemplateSearch(EDataType.SeniorDetail);
            MainManager.ToDisplayCenter(mCurrentUnitKey);
        }
    }
}
