/*
 * Drives the senior-booth center grid by wiring a DataGridHelper, an action panel helper and an
 * edit panel helper to the CenterSeniorBooth view, and by routing menu clicks, hotkeys, header
 * filters and the search box into them. Display requests from ToDisplayCenter,
 * ToClearDisplayCenter and sort changes are queued on a LIFOTaskTimer whose callback is LoadData.
 * LoadData compares the requested key, report filter, sorts and filter SQL with the ones the
 * previous load used, then either rebuilds the row index or only refreshes bound rows. Filter
 * edits go through FilterManager and MainManager.ToDisplayCenter, which brings the request back
 * into this queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Pro.ExControls.UserControls;
using Editor.Application.CustomControls.CustomDataGrid;
using Pro.Common;
using Pro.ExControls;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.SQL.Model;
using Editor.Domain.SQL;
using Editor.Domain.Common.Filter;
using Editor.Domain.CommEnum;
using Editor.Application.CustomControls;
using Editor.BLL.EditorDB;
using Editor.BLL;
using Editor.Domain.EditorDB;
using System.Collections.ObjectModel;
using Editor.Domain.SQL.Enum;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using Pro.ExControls.UserControls.Filter;
using Editor.Application.Manager;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Application.Center.Convert;
using Editor.Domain.Common.Report;
using Editor.Application.AppSystem;
using Editor.Domain.Common.TaskQueue;

namespace Editor.Application.Center
{
    /// <summary>
    /// 中心高级展位界面助手
    /// </summary>
    public class CenterSeniorBoothHelper
    {
        #region 定义

        /// <summary>
        /// 数据表格助手
        /// </summary>
        private DataGridHelper _mDataGridHelper;

        /// <summary>
        /// 操作面板接口
        /// </summary>
        private SeniorBoothActionHelper _mActionHelper;

        /// <summary>
        /// 属性面板接口
        /// </summary>
        private SeniorBoothEditHelper _mEditHelper;

        /// <summary>
        /// 控件操作
        /// </summary>
        private CenterSeniorBooth _mControl;

        /// <summary>
        /// 搜索框控件
        /// </summary>
        private PopupFilter _mPopFilter;

        /// <summary>
        /// 表格排序序列
        /// </summary>
        private List<SqlSort> _mGridSqlSorts;
        #endregion
        #region 变量
        /// <summary>
        /// 当前选中节点
        /// </summary>
        private DBKey _mDBkey;

        /// <summary>
        /// 统计Filter
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();

        /// <summary>
        /// 中心之前排序条件
        /// </summary>
        private List<SqlSort> _mCenterSorts;

        /// <summary>
        /// 中心之前SQL条件
        /// </summary>
        private List<SqlWhere> _mCenterWheres;

        /// <summary>
        /// 是否需要重新加载
        /// </summary>
        private Boolean _mNeedReload;

        #endregion
        #region 线程
        /// <summary>
        /// 任务队列
        /// </summary>
        private LIFOTaskTimer _mTimerPackage;
        #endregion

        #region Hotkey
        /// <summary>
        /// Each RoutedCommand below is paired in InitControl with one CommandBinding and one
        /// KeyBinding on the view. A key gesture is routed to the CommandBinding that holds the
        /// same command object, so every instance must stay bound to a single menu action for its
        /// shortcuts to stay apart.
        /// </summary>
        private RoutedCommand _mCommandSearch = new RoutedCommand();
        private RoutedCommand _mCommandCreate = new RoutedCommand();
        private RoutedCommand _mCommandCopyHotkey = new RoutedCommand();
        private RoutedCommand _mCommandEdit = new RoutedCommand();
        private RoutedCommand _mCommandMaterial = new RoutedCommand();
        private RoutedCommand _mCommandDelete = new RoutedCommand();
        private RoutedCommand _mCommandSystemOption = new RoutedCommand();

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl"></param>
        public CenterSeniorBoothHelper(CenterSeniorBooth aControl)
        {
            // Every later step reads parts of the view, so the control is stored before anything
            // else runs.
            _mControl = aControl;
            _mPopFilter = new PopupFilter();
            // Both sort lists start from the configured default. _mGridSqlSorts holds the sort
            // last requested from a grid header, and _mCenterSorts holds the sort the last load
            // actually used. LoadData compares the two to decide whether the row index must be
            // rebuilt.
            _mGridSqlSorts = DataGridConfig.SeniorBooth.DefaultSort;
            _mCenterSorts = DataGridConfig.SeniorBooth.DefaultSort;
            // Builds the helpers and wires events, delegates and hotkeys. Any exception inside it
            // is logged, and the constructor still returns normally.
            InitControl();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitControl()
        {
            // All setup sits in one try block. If one step throws, the exception is logged and
            // every later step is skipped, so the remaining helpers, events and hotkeys stay
            // unwired.
            try
            {
                // Freezes the first four columns and caps the maximum width of each frozen column
                // at 600. The loop indexes Columns directly, so the grid needs at least four
                // columns at this point.
                _mControl.CenterSeniorBoothGrid.FrozenColumnCount = 4;
                for (int i = 0; i < _mControl.CenterSeniorBoothGrid.FrozenColumnCount; i++)
                {
                    _mControl.CenterSeniorBoothGrid.Columns[i].MaxWidth = 600;
                }

                //初始化任务队列
                _mTimerPackage = new LIFOTaskTimer(LoadData);

                // 构造操作面板
                _mActionHelper = new SeniorBoothActionHelper(_mControl.ActionPanel_SeniorBooth);
                // 构造属性面板
                _mEditHelper = new SeniorBoothEditHelper(_mControl.Edit_SeniorBooth);

                // The grid helper receives the view, the grid, the scroll bar and the busy
                // indicator. Each Grid* delegate assigned below is a callback through which it
                // asks this class for booth-specific work: loading rows, building the index query,
                // copying rows, and reporting selection and record counts.
                _mDataGridHelper = new DataGridHelper(_mControl,
                  _mControl.CenterSeniorBoothGrid,
                  _mControl.MyScrollBar,
                  _mControl.BusySign);

                // 编辑头部的全选框
                _mControl.SelectAllCheck.Checked += new RoutedEventHandler(SelectAllCheck_Checked);
                // Checked runs SelectIndexAll and Unchecked runs CancelAll. When
                // SetSelectControlValue changes the box from code, it raises _mIsProgressSet, so
                // both handlers return at once instead of reselecting or clearing rows.
                _mControl.SelectAllCheck.Unchecked += new RoutedEventHandler(SelectAllCheck_Unchecked);
                // 复制事件
                _mDataGridHelper.GridCopyItem = GridCopy;
                // 定位事件
                _mDataGridHelper.GridDoubleClick = GridDoubleClick;
                // 编辑事件
                _mDataGridHelper.GridEditorLoad = GridEditorLoad;
                // 加载数据事件
                _mDataGridHelper.GridLoadData = GridLoadData;
                // 更改选中行事件
                _mDataGridHelper.GridSelectCountChanged = GridSelectCountChanged;
                // 获取选中行SQL事件
                _mDataGridHelper.GridSelectIndexCommand = GridSelectIndexCommand;
                // 改变选中行事件
                _mDataGridHelper.GridSetSelectValue = GridSetSelectValue;
                // Header sort clicks reach GridSortBindingDataIndex. It rebuilds _mGridSqlSorts
                // and queues a display, and the changed sort then makes LoadData rebuild the
                // index.
                _mDataGridHelper.GridSortBindingDataIndex = GridSortBindingDataIndex;
                // 改变属性面板事件
                _mDataGridHelper.GridUpdateEditData = GridUpdateEditData;
                // 改变操作面板事件
                _mDataGridHelper.GridUpdateRecordCount = GridUpdateRecordCount;
                // 清除素材库数据
                _mDataGridHelper.GridClearMateInfo = GridClearMateInfo;

                // The default sorts, visible columns and index column are assigned before the
                // helper's own InitControl call. DefaultSorts receives the same list object that
                // _mCenterSorts holds.
                _mDataGridHelper.DefaultSorts = _mCenterSorts;
                _mDataGridHelper.ShowColumns = DataGridConfig.SeniorBooth.GridShowColumns.ToArray();
                _mDataGridHelper.IndexColumn = DataGridConfig.SeniorBooth.IndexColumn;
                _mDataGridHelper.InitControl();

                // 筛选条件
                _mControl.Filter_LabelControl.FilterClearEvent += Filter_ClearEvent;

                // Closing a header, text or template chip in the filter label clears only that
                // filter in FilterManager, then redisplays the current key.
                _mControl.Filter_LabelControl.FilterHeaderCloseEvent += Filter_HeaderCloseEvent;
                _mControl.Filter_LabelControl.FilterTextCloseEvent += Filter_TextCloseEvent;
                _mControl.Filter_LabelControl.FilterTemplateCloseEvent += Filter_TemplateCloseEvent;

                // AddHandler at grid level catches Checked events that bubble up from toggle
                // buttons inside the column headers. Column_Checked then reacts only to the button
                // named FilterBtn.
                _mControl.CenterSeniorBoothGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(Column_Checked));
                // The search box's Search event applies or closes the text search for this data
                // type.
                _mControl.TextBox_Search.Search += TextBox_Search_Search;


                // 菜单绑定复制操作
                _mControl.Menu_Copy.Click += Menu_Copy_Click;
                // 菜单绑定剪切操作
                _mControl.Menu_Cut.Click += Menu_Cut_Click;
                // 菜单绑定粘贴操作
                _mControl.Menu_Paste.Click += Menu_Paste_Click;
                // 菜单绑定删除操作
                _mControl.Menu_Delete.Click += Menu_Delete_Click;
                // 菜单绑定删除并添加操作
                _mControl.Menu_DeleteReAdd.Click += Menu_DeleteReAdd_Click;
                // 菜单绑定还原操作
                _mControl.Menu_Restore.Click += Menu_Restore_Click;
                // 菜单绑定上传操作
                _mControl.Menu_Upload.Click += Menu_Upload_Click;
                // 菜单绑定全选操作
                _mControl.Menu_SelectAll.Click += Menu_SelectAll_Click;
                //菜单绑定导出事件
                _mControl.Menu_Export.Click += new RoutedEventHandler(Menu_Export_Click);
                // 中心列表自定义列按钮
                _mControl.h_Column_Config.Click += Column_Config_Click;

                // Each block below looks up a configured gesture by menu name. When HotkeyManager
                // returns null, the CommandBinding and KeyBinding for that menu are left unset, so
                // that shortcut does nothing.
                HotkeyModel hotkey;
                // 菜单查找快捷键
                hotkey = null;
                hotkey = HotkeyManager.GetHotkey("Menu_Search");
                if (hotkey != null)
                {
                    // The command is put on the CommandBinding first, and the KeyBinding then
                    // copies it from there, so both refer to the same command object.
                    _mControl.Binding_Search.Command = _mCommandSearch;
                    _mControl.Binding_Search.Executed += Cmd_Search;

                    _mControl.Key_Search.Key = hotkey.Key;
                    _mControl.Key_Search.Modifiers = hotkey.Modifier;
                    _mControl.Key_Search.Command = _mControl.Binding_Search.Command;
                }
                // 菜单新建快捷键
                hotkey = null;
                hotkey = HotkeyManager.GetHotkey("Menu_Create");
                if (hotkey != null)
                {
                    _mControl.Binding_Create.Command = _mCommandCreate;
                    _mControl.Binding_Create.Executed += Cmd_Create;

                    _mControl.Key_Create.Key = hotkey.Key;
                    _mControl.Key_Create.Modifiers = hotkey.Modifier;
                    _mControl.Key_Create.Command = _mControl.Binding_Create.Command;
                }
                hotkey = null;
                // The copy hotkey runs Cmd_Copy, which calls the action helper's CopyElement.
                hotkey = HotkeyManager.GetHotkey("Menu_CopyHotkey");
                if (hotkey != null)
                {
                    _mControl.Binding_CopyHotkey.Command = _mCommandCopyHotkey;
                    _mControl.Binding_CopyHotkey.Executed += Cmd_Copy;

                    _mControl.Key_CopyHotkey.Key = hotkey.Key;
                    _mControl.Key_CopyHotkey.Modifiers = hotkey.Modifier;
                    _mControl.Key_CopyHotkey.Command = _mControl.Binding_CopyHotkey.Command;
                }

                // 菜单取消已删除
                hotkey = null;
                hotkey = HotkeyManager.GetHotkey("Menu_Restore");
                if (hotkey != null)
                {
                    // The restore binding uses the _mCommandDelete instance, and the delete
                    // binding below uses _mCommandSystemOption. Each instance is still bound to
                    // exactly one menu, so the two gestures do not trigger each other's handler.
                    _mControl.Binding_Restore.Command = _mCommandDelete;
                    _mControl.Binding_Restore.Executed += Cmd_Restore;

                    _mControl.Key_Restore.Key = hotkey.Key;
                    _mControl.Key_Restore.Modifiers = hotkey.Modifier;
                    _mControl.Key_Restore.Command = _mControl.Binding_Restore.Command;
                }

                hotkey = null;
                hotkey = HotkeyManager.GetHotkey("Menu_Edit");
                if (hotkey != null)
                {
                    _mControl.Binding_Edit.Command = _mCommandEdit;
                    // The edit hotkey is wired to Cmd_Copy, the same handler as the copy hotkey,
                    // so both gestures run CopyElement.
                    _mControl.Binding_Edit.Executed += Cmd_Copy;

                    _mControl.Key_Edit.Key = hotkey.Key;
                    _mControl.Key_Edit.Modifiers = hotkey.Modifier;
                    _mControl.Key_Edit.Command = _mControl.Binding_Edit.Command;
                }

                hotkey = null;
                hotkey = HotkeyManager.GetHotkey("Menu_Material");
                if (hotkey != null)
                {
                    _mControl.Binding_Material.Command = _mCommandMaterial;
                    // The material hotkey is wired to Cmd_Paste, which calls the action helper's
                    // PasteElement.
                    _mControl.Binding_Material.Executed += Cmd_Paste;

                    _mControl.Key_Material.Key = hotkey.Key;
                    _mControl.Key_Material.Modifiers = hotkey.Modifier;
                    _mControl.Key_Material.Command = _mControl.Binding_Material.Command;
                }
                hotkey = null;
                hotkey = HotkeyManager.GetHotkey("Menu_Delete");
                if (hotkey != null)
                {
                    _mControl.Binding_Delete.Command = _mCommandSystemOption;
                    // The delete gesture runs Cmd_Delete, which calls the action helper's
                    // DeleteElement.
                    _mControl.Binding_Delete.Executed += Cmd_Delete;

                    _mControl.Key_Delete.Key = hotkey.Key;
                    _mControl.Key_Delete.Modifiers = hotkey.Modifier;
                    _mControl.Key_Delete.Command = _mControl.Binding_Delete.Command;
                }

                // 获取选择栏SQL事件
                _mEditHelper.GetSelectedUuid = GetSelectControl;
                // 获取选择栏SQL事件
                _mActionHelper.GetSelectedUuid = GetSelectControl;
                // 获取拥有栏SQL事件
                _mActionHelper.GetAllUuid = GetAllControl;
                // 获取GetDBKey
                _mActionHelper.GetKey = GetDBKey;
            }
            catch (Exception ex)
            {
                // Setup failures are only logged. The view stays usable, but every part wired
                // after the failing step is inert.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取选中数据
        /// </summary>
        /// <returns></returns>
        private List<long> GetSelectControl()
        {
            // Returns the ids the grid helper reports as selected. The edit and action helpers
            // pull this list through their GetSelectedUuid delegates when they act on the
            // selection.
            return _mDataGridHelper.ToGetSelected();
        }

        /// <summary>
        /// 获取全选数据
        /// </summary>
        /// <returns></returns>
        private List<long> GetAllControl()
        {
            // Returns the helper's whole row index, meaning every row matching the current
            // filters. The action helper reads it through GetAllUuid.
            return _mDataGridHelper.ToGetIndexAll();
        }

        /// <summary>
        /// 获取当前选择节点
        /// </summary>
        /// <returns></returns>
        private DBKey GetDBKey()
        {
            // Returns the live _mDBkey object and not a copy. LoadData updates that object in
            // place under lock(this), so a holder sees later key changes; ClearMateInfo sets the
            // field to null.
            return _mDBkey;
        }

        #region Hotkey
        /// <summary>
        /// Each context-menu handler calls its matching On* method. That method has its own try
        /// block, so the outer catch here only sees exceptions that escape it.
        /// </summary>
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OnCopy();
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
                OnCutor();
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
                OnDelete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OnDblAdd();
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
                OnPaste();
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
                OnUnDelete();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OnSelAll();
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
                OnChoose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// The export menu item calls OnExport, which asks the action helper to export.
        /// </summary>
        private void Menu_Export_Click(object sender, RoutedEventArgs aEventArgs)
        {
            try
            {
                OnExport();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Delete(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the action helper's delete for the delete hotkey.
            try
            {
                _mActionHelper.DeleteElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Search(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The search hotkey selects every indexed row through SelectIndexAll. It does not
                // open a search box.
                SelectIndexAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Cut(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Runs the action helper's cut.
                _mActionHelper.CutElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Paste(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Runs the action helper's paste.
                _mActionHelper.PasteElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Create(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The create hotkey asks the action helper to add a new element.
                _mActionHelper.AddElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Copy(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Runs the action helper's copy for both the copy and the edit hotkeys.
                _mActionHelper.CopyElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 取消已删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Restore(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Runs the action helper's restore for the restore hotkey.
                _mActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 数据表格
        /// <summary>
        /// 设置全选框状态
        /// </summary>
        /// <param name="value"></param>
        private void SetSelectControlValue(Nullable<bool> value)
        {
            // Without a view there is no checkbox to set, so the call is ignored.
            if (_mControl == null)
            {
                return;
            }
            // _mIsProgressSet is true only while IsChecked is written here. The Checked and
            // Unchecked handlers read it and return, so showing the selection state does not
            // itself select or clear every row. A null value gives the indeterminate state, used
            // when only part of the rows is selected.
            InvokeHelper.Invoke(_mControl, () =>
            {
                _mIsProgressSet = true;
                _mControl.SelectAllCheck.IsChecked = value;
                
                _mIsProgressSet = false;
            });
        }

        /// <summary>
        /// 全部选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking the header box selects all indexed rows, unless the change came from
                // SetSelectControlValue.
                SelectIndexAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Guard flag read by SelectIndexAll and CancelAll. It is set and cleared only inside
        /// SetSelectControlValue.
        /// </summary>
        private bool _mIsProgressSet;
        /// <summary>
        /// 是否需要重新加载
        /// </summary>
        private bool NeedReload
        {
            // NeedReload only wraps _mNeedReload. LoadData and ClearMateInfo read and write the
            // field directly.
            get { return _mNeedReload; }
            set { _mNeedReload = value; }
        }

        /// <summary>
        /// 设置需要重新加载
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Makes the next LoadData rebuild the index even if the key, filters, sorts and
                // report filter are all unchanged. LoadData clears the flag once it has consumed
                // it.
                NeedReload = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        /// <summary>
        /// Clears through the task queue instead of at once. A task with a null parameter reaches
        /// LoadData's clear branch, which runs ClearMateInfo.
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (this._mControl != null)
                {
                    LIFOTaskState task = new LIFOTaskState(null);
                    // Queues the clear request on the same timer that handles display requests.
                    _mTimerPackage.AddTask(task);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 显示中心高级展位
        /// </summary>
        /// <param name="akey"></param>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
               
                // Requests are ignored until a view exists.
                if (this._mControl != null)
                {
                    // A null key queues the same clear request as ToClearDisplayCenter. Any other
                    // key is queued for LoadData, which reads the task parameter as an object
                    // array whose first element is the key.
                    if (akey == null)
                    {
                        LIFOTaskState task = new LIFOTaskState(null);
                        _mTimerPackage.AddTask(task);
                    }
                    else
                    {
                        LIFOTaskState task = new LIFOTaskState(akey);
                        _mTimerPackage.AddTask(task);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Clears at once, bypassing the queue, then polls every 10 ms until the grid helper
        /// reports BindingComplate. The method returns only after the cleared binding has finished,
        /// and the calling thread is blocked the whole time.
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                ClearMateInfo();
                while (!_mDataGridHelper.BindingComplate)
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
        /// 清除素材信息
        /// </summary>
        private void ClearMateInfo()
        {
            try
            {
                // Only the key assignment is locked, matching the lock in LoadData that creates or
                // updates _mDBkey.
                lock (this)
                {
                    this._mDBkey = null;
                }
                // Marks a reload, so the next display rebuilds the index instead of only updating
                // rows that have just been cleared.
                this._mNeedReload = true;
                _mDataGridHelper.ToBindingDataClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 数据加载
        /// </summary>
        /// <param name="state"></param>
        private void LoadData(LIFOTaskState state)
        {
            try
            {
                // A state with a parameter is a display request. A null parameter falls to the
                // else branch, which handles the clear request.
                if (state != null && state.TaskParam != null)
                {

                    // A cancelled task returns before any state changes. It neither consumes
                    // _mNeedReload nor moves _mDBkey.
                    if (state.TaskCancel)
                    {
                        return;
                    }
                    // The cast "as DBKey" gives null for any element that is not a DBKey. A null
                    // key then leaves the stored key as it was further down.
                    DBKey key = ((object[])state.TaskParam)[0] as DBKey;
                    bool tNeedReload = false;
                    // The one-shot reload flag is consumed here, so each SetNeedReload or
                    // ClearMateInfo call forces exactly one full reload.
                    if (this._mNeedReload)
                    {
                        this._mNeedReload = false;
                        tNeedReload = true;
                    }
                    if (!tNeedReload)
                    {
                        // The requested key is compared with _mDBkey before _mDBkey is overwritten
                        // below. Comparing afterwards would always find the two equal and miss a
                        // node change.
                        if (!DataGridCompare.CompareDBKey(key, this._mDBkey))
                        {
                            tNeedReload = true;
                        }
                    }
                    // _mDBkey is kept as one object and updated in place under the lock, so
                    // references handed out by GetDBKey stay current. After a clear it is first
                    // recreated empty. A null requested key leaves its DBType and Key as they
                    // were.
                    lock (this)
                    {
                        if (this._mDBkey == null)
                        {
                            this._mDBkey = new DBKey();
                        }
                        if (key != null)
                        {
                            this._mDBkey.DBType = key.GetDBType();
                            this._mDBkey.Key = key.Key;
                        }
                    }
                    if (!tNeedReload)
                    {
                        // The static report-filter snapshot is compared with FilterManager's live
                        // filter before being overwritten. The three fields are then copied in, so
                        // GridLoadData and GridSelectIndexCommand use exactly the values this load
                        // saw.
                        if (!DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                        {
                            tNeedReload = true;
                        }
                    }

                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    if (!tNeedReload)
                    {
                        // A new header sort shows up as _mGridSqlSorts differing from
                        // _mCenterSorts. After the check, the requested sort becomes the current
                        // one, so the next request with the same sort does not reload again.
                        if (!DataGridCompare.CompareSqlSort(_mCenterSorts, _mGridSqlSorts))
                        {
                            tNeedReload = true;
                        }
                    }
                    _mCenterSorts = _mGridSqlSorts;
                    // The filter SQL for this data type is rebuilt on every load and compared with
                    // the one the previous load used.
                    List<SqlWhere> tCenterWhere = FilterManager.GetFilterSql(EDataType.SeniorBooth);
                    if (!tNeedReload)
                    {
                        if (!DataGridCompare.CompareSqlWhere(_mCenterWheres, tCenterWhere))
                        {
                            tNeedReload = true;
                        }
                    }
                    _mCenterWheres = tCenterWhere;
                    // Example: selecting another node with unchanged filters gives a key mismatch,
                    // so the index is rebuilt with the current wheres and sorts. Reselecting the
                    // same node with nothing changed only refreshes bound rows through
                    // ToBindingDataUpdate. The edit panel is reloaded in both cases.
                    if (tNeedReload)
                    {
                        _mDataGridHelper.ToLoadBindingDataIndex(this._mDBkey, this._mCenterWheres, _mCenterSorts);
                    }
                    else
                    {
                        _mDataGridHelper.ToBindingDataUpdate(_mDBkey);
                    }
                    _mEditHelper.ToLoadData(this._mDBkey);
                }
                else
                {
                    // On a clear request, a cancelled task is dropped. Otherwise the key is
                    // nulled, a reload is marked and the grid is emptied.
                    if (state.TaskCancel)
                    {
                        return;
                    }
                    this.ClearMateInfo();
                }
            }
            catch (Exception ex)
            {
                // Any failure during a load is logged, and the grid keeps whatever it last showed.
                LogHelper.Log.Print.Error(ex);
            }
        }
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passes added and deleted ids straight to the grid helper. This skips the task queue
            // and changes neither _mDBkey nor the reload flag.
            _mDataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }


        #region 显示/隐藏报表列
        /// <summary>
        /// 显示/隐藏报表列
        /// </summary>
        /// <param name="aShow"></param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // The visibility changes are made inside InvokeHelper.InvokeOnCheck, using the
                // view.
                InvokeHelper.InvokeOnCheck(this._mControl, () =>
                {
                    Visibility tVisibility = Visibility.Collapsed;
                    // Hiding also removes report-column sorts and header searches first, so hidden
                    // columns no longer affect ordering or filtering.
                    if (aShow)
                    {
                        tVisibility = Visibility.Visible;
                    }
                    else
                    {
                        tVisibility = Visibility.Collapsed;
                        ClearReportSortAndHeader();
                    }
                    // Each of the five report columns is written only when its visibility differs
                    // from the target value.
                    if (_mControl.RCost.Visibility != tVisibility)
                    {
                        _mControl.RCost.Visibility = tVisibility;
                    }
                    if (_mControl.RClick.Visibility != tVisibility)
                    {
                        _mControl.RClick.Visibility = tVisibility;
                    }
                    if (_mControl.RImpression.Visibility != tVisibility)
                    {
                        _mControl.RImpression.Visibility = tVisibility;
                    }
                    if (_mControl.RCtr.Visibility != tVisibility)
                    {
                        _mControl.RCtr.Visibility = tVisibility;
                    }
                    if (_mControl.RCpc.Visibility != tVisibility)
                    {
                        _mControl.RCpc.Visibility = tVisibility;
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// 清除报表排序和头部搜索
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                // Removes every sort on a report column from the current sort list. RemoveAll
                // changes the list in place.
                if (this._mCenterSorts != null)
                {
                    this._mCenterSorts.RemoveAll(s => DataGridConfig.SeniorBooth.ReportColumns.Contains(s.ColumnName));
                }
                // Example: a single sort on a report column leaves an empty list, so the default
                // sort is restored. _mGridSqlSorts takes that list only when it is itself null or
                // empty; otherwise the grid's requested sort stays.
                if (this._mCenterSorts == null || this._mCenterSorts.Count == 0)
                {
                    this._mCenterSorts = DataGridConfig.SeniorBooth.DefaultSort;
                    if (_mGridSqlSorts == null || _mGridSqlSorts.Count == 0) _mGridSqlSorts = this._mCenterSorts;
                }

                // Header searches on report columns are closed one by one. The dictionary checks
                // keep CloseHeaderSearch from running for columns that have no search set.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorBooth) && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorBooth] != null)
                {
                    foreach (String tCloumnName in DataGridConfig.SeniorBooth.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorBooth].ContainsKey(tCloumnName))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.SeniorBooth, tCloumnName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }




        #region SelectAll
        /// <summary>
        /// 取消选择状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unchecking the header box clears the selection, unless SetSelectControlValue
                // made the change.
                CancelAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 选择所有列
        /// </summary>
        private void SelectIndexAll()
        {
            try
            {
                // Skips when the checkbox change came from SetSelectControlValue and not from the
                // user.
                if (_mIsProgressSet)
                {
                    return;
                }
                // BindingComplate is read before selecting. While binding is still running the
                // index may not hold every row yet, so the checkbox is set to indeterminate
                // instead of checked.
                bool tAllSelected = _mDataGridHelper.BindingComplate;
                // The selection is cleared first, then each index entry is selected. A null or
                // empty index leaves nothing selected.
                _mDataGridHelper.ToClearSelect();
                List<long> tAllData = _mDataGridHelper.ToGetIndexAll();
                if (tAllData != null && tAllData.Count > 0)
                {
                    foreach (long tData in tAllData)
                    {
                        _mDataGridHelper.ToSetSelect(tData);
                    }
                }
                // Refreshes the bound rows and the edit panel so both reflect the new selection.
                _mDataGridHelper.ToBindingDataUpdate(_mDBkey);
                _mEditHelper.ToLoadData(_mDBkey);
                if (tAllSelected)
                {
                    SetSelectControlValue(true);
                }
                else
                {
                    SetSelectControlValue(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消所有选择
        /// </summary>
        private void CancelAll()
        {
            try
            {
                if (_mIsProgressSet)
                {
                    return;
                }
                // Does nothing when nothing is selected, so the panels are not reloaded and the
                // checkbox is not rewritten.
                if (_mDataGridHelper.ToGetSelectCount() != 0)
                {
                    _mDataGridHelper.ToClearSelect();
                    _mDataGridHelper.ToBindingDataUpdate(_mDBkey);
                    _mEditHelper.ToLoadData(_mDBkey);
                    // Unchecks the header box under the guard, so CancelAll is not entered again.
                    SetSelectControlValue(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 菜单

        /// <summary>
        /// 清除筛选条件事件
        /// </summary>
        private void Filter_ClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clear button drops every filter for this data type and redisplays.
                FilterClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 关闭头部搜索事件
        /// </summary>
        private void Filter_HeaderCloseEvent(object obj, RoutedEventArgs e)
        {
            try
            {
                // The event sender carries the column name, and its ToString is used as the header
                // search key.
                CloseHeaderSearch(obj.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 关闭文本搜索事件
        /// </summary>
        private void Filter_TextCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing the text-search chip removes the text filter and redisplays.
                CloseTextSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 关闭模板搜索事件
        /// </summary>
        private void Filter_TemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing the template chip removes the template filter and redisplays.
                CloseTemplateSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除筛选条件
        /// </summary>
        private void FilterClear()
        {
            // Closes every filter for this data type, then calls MainManager.ToDisplayCenter with
            // the current key. The three close methods below follow the same close-then-redisplay
            // pattern for one filter each.
            FilterManager.CloseAll(EDataType.SeniorBooth);
            MainManager.ToDisplayCenter(_mDBkey);

        }
        /// <summary>
        /// 关闭头部搜索
        /// </summary>
        /// <param name="tColumnName"></param>
        private void CloseHeaderSearch(string tColumnName)
        {
            // Closes only the named column's header search.
            FilterManager.CloseHeaderSearch(EDataType.SeniorBooth, tColumnName);
            MainManager.ToDisplayCenter(_mDBkey);

        }
        /// <summary>
        /// 关闭文本搜索
        /// </summary>
        private void CloseTextSearch()
        {
            // Closes the text search for this data type.
            FilterManager.CloseTextSearch(EDataType.SeniorBooth);
            MainManager.ToDisplayCenter(_mDBkey);
        }

        /// <summary>
        /// 关闭模板搜索
        /// </summary>
        private void CloseTemplateSearch()
        {
            // Closes the template search for this data type.
            FilterManager.CloseTemplateSearch(EDataType.SeniorBooth);
            MainManager.ToDisplayCenter(_mDBkey);
        }

        /// <summary>
        /// 计算列头名称哈希
        /// </summary>
        /// <param name="aText"></param>
        /// <returns></returns>
        private static uint ComputeHeaderHash(string aText)
        {
            // Computes a 32-bit FNV-1a hash over the string's UTF-16 chars. It starts at the
            // offset basis 2166136261 and, for each char, XORs the char in and multiplies by the
            // prime 16777619, wrapping modulo 2^32. Null gives 0, and an empty string gives the
            // offset basis. Example: "a" (97) gives 3826002220.
            uint tHash = 0;
            if (aText != null)
            {
                tHash = 2166136261u;
                for (int i = 0; i < aText.Length; i++)
                {
                    // The XOR comes before the multiply in each step. Reordering or changing these
                    // steps would change every hash, and none of the case constants in
                    // Column_Checked would match any more.
                    tHash = unchecked((aText[i] ^ tHash) * 16777619u);
                }
            }
            return tHash;
        }

        /// <summary>
        /// 列头搜索
        /// </summary>
        private void Column_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the header's FilterBtn toggle is handled. Other toggle buttons whose
                // Checked event bubbles through the grid are ignored.
                ToggleButton button = e.OriginalSource as ToggleButton;
                if (button != null && button.Name == "FilterBtn")
                {
                    // The button's Tag must hold the column header. A missing header, or a header
                    // without a column, ends the handler without a popup.
                    DataGridColumnHeader header = button.Tag as DataGridColumnHeader;
                    if (header == null)
                    {
                        return;
                    }
                    var tColumn = header.Column;
                    if (tColumn == null)
                    {
                        return;
                    }
                    var tSortMemberPath = tColumn.SortMemberPath.ToLower();
                    var tHeaderName = tColumn.Header.ToString();
                    ConcurrentDictionary<String, MHeaderSearch> tHeaderSearch = new ConcurrentDictionary<string, MHeaderSearch>();
                    // When four or more header searches already exist for this data type, a
                    // TipFilter popup is shown in place of a new filter.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorBooth, out tHeaderSearch))
                    {
                        if (tHeaderSearch != null && tHeaderSearch.Count >= 4)
                        {
                            _mPopFilter.Popup("", tHeaderName, button, FilterEnum.TipFilter, 2, false);
                            return;
                        }
                    }
                    // Sure_Delegate is set before each popup, so confirming the popup calls
                    // PopFilter with the chosen values.
                    _mPopFilter.Sure_Delegate = PopFilter;
                    // The header text is hashed, and each case constant matches one header text.
                    // Renaming a column header changes its hash; the case must then take the new
                    // text's ComputeHeaderHash value, or the button opens nothing.
                    uint tHash = ComputeHeaderHash(tHeaderName);
                    switch (tHash)
                    {
                        // Enum filters use a fixed JW_SeniorBooth property name as the search tag
                        // and a converted item list as the choices. Text, date and digit filters
                        // use the column's SortMemberPath instead.
                        case 2924077720u:
                            // 枚举筛选
                            _mPopFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                            _mPopFilter.Popup(nameof(JW_SeniorBooth.OnlineStatus), tHeaderName, button, FilterEnum.EnumFilter, 2, false);
                            break;
                        case 790839849u:
                            // 枚举筛选
                            _mPopFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                            _mPopFilter.Popup(nameof(JW_SeniorBooth.Pause), tHeaderName, button, FilterEnum.EnumFilter, 2, false);
                            break;
                        // Text filters also load FilterSignSource with the header search signs
                        // before opening.
                        case 3044113588u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 1674675051u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 990848506u:
                            // 日期筛选
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.DateFilter, 2, false);
                            break;
                        // This digit filter passes 2 as the fifth Popup argument. The four digit
                        // cases below pass 0.
                        case 4156988768u:
                            // 纯数字筛选
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.DigitFilter, 2, false);
                            break;
                        case 2609321693u:
                            // 纯数字筛选
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.DigitFilter, 0, false);
                            break;
                        case 1716387134u:
                            // 纯数字筛选
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.DigitFilter, 0, false);
                            break;
                        case 3382067675u:
                            // 纯数字筛选
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.DigitFilter, 0, false);
                            break;
                        case 807701678u:
                            // 纯数字筛选
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.DigitFilter, 0, false);
                            break;
                        case 283146202u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 1266414992u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 1398022425u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 571078921u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 1564441563u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 1293330340u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 2253498664u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 2856525178u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 766923049u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 617437207u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 948339013u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        case 3321761642u:
                            // 文本筛选
                            _mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            _mPopFilter.Popup(tColumn.SortMemberPath, tHeaderName, button, FilterEnum.TextFilter, 2, false);
                            break;
                        // The only case that passes true as the last argument. It opens an
                        // EditStateFilter on LocalStatus with the tag source as choices.
                        case 621580159u:
                            // 标签
                            _mPopFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                            _mPopFilter.Popup(nameof(JW_SeniorBooth.LocalStatus), tHeaderName, button, FilterEnum.EditStateFilter, 0, true);
                            break;
                        // Header texts whose hash matches no case open no popup.
                        default:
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
        /// 弹出头部搜索
        /// </summary>
        private void PopFilter(string tag, FilterSign sign, List<FilterItem> values, FilterEnum arg, string header)
        {
            // The popup's items and sign are converted back to control items and a SQL search
            // sign.
            var controlItems = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            var tSign = HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);
            MHeaderSearchItem tHeaderItem = new MHeaderSearchItem();
            // Union and report columns get an empty table name, and all other columns get the
            // booth table's name. GridSortBindingDataIndex applies the same rule to sorts.
            if (DataGridConfig.SeniorBooth.UnionColumns.Contains(tag) || DataGridConfig.SeniorBooth.ReportColumns.Contains(tag))
            {
                tHeaderItem.TableName = "";
            }
            else
            {
                tHeaderItem.TableName = JW_SeniorBooth.TableName;
            }
            tHeaderItem.SearchName = tag;
            tHeaderItem.SearchType = Domain.CommEnum.EDataType.SeniorBooth;
            tHeaderItem.SearchSign = tSign;
            tHeaderItem.ValueList = new List<object>();
            tHeaderItem.TextList = new List<string>();
            foreach (var item in controlItems)
            {
                // Items without a value are skipped for both lists, so ValueList and TextList stay
                // the same length and index-aligned.
                if (item != null && item.Value != null)
                {
                    tHeaderItem.ValueList.Add(item.Value);
                    tHeaderItem.TextList.Add(item.Text.ToString());
                }
            }
            string message = "";
            // Builds the chip label. The null-check signs need at least one item and format only
            // the header; Between needs two; any other sign joins all texts. Example: header H,
            // sign text S, texts A and B gives "H S A、B". With too few items the label stays
            // empty.
            switch (tSign)
            {
                case ESqlSearchSign.IsNull:
                    if (tHeaderItem.ValueList.Count >= 1)
                    {
                        message = String.Format("{0} 不为空", header, tHeaderItem.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.IsNotNull:
                    if (tHeaderItem.ValueList.Count >= 1)
                    {
                        message = String.Format("{0} 为空", header, tHeaderItem.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    if (tHeaderItem.ValueList.Count > 1)
                    {
                        message = String.Format("{0} 介于 {1} ~ {2}", header, tHeaderItem.TextList[0], tHeaderItem.TextList[1]);
                    }
                    break;
                default:
                    if (tHeaderItem.ValueList.Count > 0)
                    {
                        var MessageValue = string.Join("、", tHeaderItem.TextList.ToArray());
                        message = String.Format("{0} {1} {2}", header, tSign.GetAttachBinderData(), MessageValue);
                    }
                    break;
            }
            // The group header is keyed by the tag, so its Uuid is the searched column name.
            MHeaderSearch tGorupHeader = new MHeaderSearch();
            tGorupHeader = new MHeaderSearch();
            tGorupHeader.Name = message;
            tGorupHeader.SearchItems = new List<MHeaderSearchItem> { tHeaderItem };
            tGorupHeader.Uuid = tag;
            // Stores the search under the column tag, then redisplays the current key so LoadData
            // sees the changed wheres and rebuilds the index.
            FilterManager.SetHeaderSearch(EDataType.SeniorBooth, tGorupHeader, tag, message);
            MainManager.ToDisplayCenter(_mDBkey);
        }


        /// <summary>
        /// 文本框搜索
        /// </summary>
        private void TextBox_Search_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                bool tExactly;
                // Copies the box's exact-match setting for the text search.
                if (this._mControl.TextBox_Search.IsExact)
                {
                    tExactly = true;
                }
                else
                {
                    tExactly = false;
                }
                List<string> tTexts = this._mControl.TextBox_Search.GetLines();
                // Non-empty lines set a text search, and a null or empty line list closes it.
                if (tTexts != null && tTexts.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorBooth, tTexts, tExactly);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorBooth);
                }
                var tKey = GetDBKey();
                // Redisplays only when a current key exists. Without one, the search is stored and
                // takes effect at the next display.
                if (tKey != null)
                {
                    MainManager.ToDisplayCenter(tKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 列表事件
        /// <summary>
        /// 列表更新选择状态事件
        /// </summary>
        private void GridSetSelectValue(object data, bool value)
        {
            // The grid helper keeps selection on the row object. If data is not an MSeniorBooth,
            // the cast gives null, the property set throws and the exception is logged.
            try
            {
                (data as MSeniorBooth).ProSelected = value;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清理素材库数据
        /// </summary>
        private void GridClearMateInfo()
        {
            try
            {
                // Empties the edit panel, resets both counts to zero and unchecks the header box.
                this._mEditHelper.ToLoadData(null);
                this._mActionHelper.SetRecordCoutInfo(0, 0);
                SetSelectControlValue(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        private void GridCopy(object data, object newData)
        {
            try
            {
                // Calls Copy on the first row with the second as its argument. MSeniorBooth.Copy
                // decides which object receives the values.
                var tData = data as MSeniorBooth;
                var tNewData = newData as MSeniorBooth;
                tData.Copy(tNewData);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 定位事件
        /// </summary>
        /// <returns></returns>
        private void GridDoubleClick(object data)
        {
            try
            {
                var tdata = data as MSeniorBooth;
                // Rows other than MSeniorBooth are ignored. Otherwise the tree selects the row's
                // group.
                if (tdata != null)
                {
                    MainManager.ToSelectTreeItem(tdata.GroupUUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载属性面板
        /// </summary>
        /// <returns></returns>
        private void GridEditorLoad()
        {
            // Reloads the edit panel with the current key when the grid asks for it.
            UpdateEditPanel();
        }

        /// <summary>
        /// 加载中心数据
        /// </summary>
        /// <returns></returns>
        private List<object> GridLoadData(DBKey aKey, List<Int64> aUUIDs, SqlColumn[] aColumns)
        {
            // Row loads use the static report-filter snapshot taken in LoadData, so report values
            // match the filter that decided the last reload.
            return BSeniorBooth.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="aWheres"></param>
        /// <param name="aSorts"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private DbCommand GridSelectIndexCommand(DBKey key, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn column)
        {
            // The index query receives the same snapshot plus the wheres, sorts and column passed
            // in by the grid helper.
            return BSeniorBooth.GridSelectIndexCommand(key, mRecordReportFilter, aWheres, aSorts, column);
        }

        /// <summary>
        /// 选择条数改变
        /// </summary>
        /// <returns></returns>
        private void GridSelectCountChanged(int allCount, int SelectedCount)
        {
            try
            {
                // Passes the total count first and the selected count second to the action panel.
                this._mActionHelper.SetRecordCoutInfo(allCount, SelectedCount);

                // Example: 10 rows with 10 selected checks the box; 3 selected gives
                // indeterminate; 0 selected, or an empty grid, unchecks it.
                if (SelectedCount == 0 || allCount == 0)
                {
                    SetSelectControlValue(false);
                }
                else if (allCount == SelectedCount)
                {
                    SetSelectControlValue(true);
                }
                else
                {
                    SetSelectControlValue(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 表格排序
        /// </summary>
        /// <returns></returns>
        private void GridSortBindingDataIndex(string tSortName, ListSortDirection? sortDirection)
        {
            try
            {
                // A missing column name or direction, such as a cleared sort, falls back to the
                // default sort.
                if (string.IsNullOrEmpty(tSortName) || sortDirection == null)
                {
                    _mGridSqlSorts = DataGridConfig.SeniorBooth.DefaultSort;
                }
                else
                {
                    _mGridSqlSorts = new List<SqlSort>();
                    ESqlOrder order = ESqlOrder.Asc;
                    // A null direction was handled above, so this switch only maps the two real
                    // directions; any other value becomes ascending.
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
                    // A createtime sort gets adduid as a second key in the same direction.
                    // Example: descending gives createtime Desc, then adduid Desc.
                    if (tSortName == "createtime")
                    {
                        SqlSort tSort = new SqlSort();
                        tSort.ColumnName = "createtime";
                        tSort.Order = order;
                        tSort.TableName = JW_SeniorBooth.TableName; //表名称
                        _mGridSqlSorts.Add(tSort);

                        SqlSort tSort2 = new SqlSort();
                        tSort2.ColumnName = "adduid";
                        tSort2.Order = order;
                        tSort2.TableName = JW_SeniorBooth.TableName; //表名称
                        _mGridSqlSorts.Add(tSort2);
                    }
                    else
                    {
                        SqlSort tSort = new SqlSort();
                        tSort.ColumnName = tSortName;
                        tSort.Order = order;
                        // Same table-name rule as PopFilter: union and report columns get an empty
                        // name.
                        if (DataGridConfig.SeniorBooth.UnionColumns.Contains(tSortName) ||
                            DataGridConfig.SeniorBooth.ReportColumns.Contains(tSortName))
                        {
                            tSort.TableName = "";
                        }
                        else
                        {
                            tSort.TableName = JW_SeniorBooth.TableName;
                        }
                        _mGridSqlSorts.Add(tSort);

                    }
                }
                // Queues a display with the current key, and LoadData then finds _mGridSqlSorts
                // differing from _mCenterSorts and rebuilds the index. When _mDBkey is null, the
                // queued task is a clear request instead.
                ToDisplayCenter(_mDBkey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新属性面板数据
        /// </summary>
        /// <returns></returns>
        private void GridUpdateEditData()
        {
            try
            {
                // The edit panel is emptied only when the selection drops to zero; otherwise it is
                // left as it is.
                if (this._mDataGridHelper.ToGetSelectCount() == 0)
                {
                    this._mEditHelper.ToLoadData(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新操作面板事件
        /// </summary>
        /// <returns></returns>
        private void GridUpdateRecordCount()
        {
            try
            {
                // Passes the selected count first and the index count second to SetRecordCoutInfo.
                this._mActionHelper.SetRecordCoutInfo(this._mDataGridHelper.ToGetSelectCount(), this._mDataGridHelper.ToGetIndexCount());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 属性面板

        /// <summary>
        /// 更新属性面板
        /// </summary>
        /// <returns></returns>
        private void UpdateEditPanel()
        {
            try
            {
                // Reloads the edit panel for the current key. The edit helper reads the selection
                // through GetSelectedUuid.
                this._mEditHelper.ToLoadData(this._mDBkey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 操作面板

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        private void OnDelete()
        {
            try
            {
                // Runs the action helper's delete for the context menu.
                _mActionHelper.DeleteElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 剪切
        /// </summary>
        /// <returns></returns>
        private void OnCutor()
        {
            try
            {
                // Runs the action helper's cut for the context menu.
                _mActionHelper.CutElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 复制ID
        /// </summary>
        /// <returns></returns>

        private void OnCopy()
        {
            try
            {
                // Runs the action helper's copy for the context menu.
                _mActionHelper.CopyElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴为新
        /// </summary>
        /// <returns></returns>
        private void OnPaste()
        {
            try
            {
                // Runs the action helper's paste for the context menu.
                _mActionHelper.PasteElement();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消已删除
        /// </summary>
        /// <returns></returns>
        private void OnUnDelete()
        {
            try
            {
                // Runs the action helper's restore for the context menu.
                _mActionHelper.Restore();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除重添
        /// </summary>
        /// <returns></returns>
        private void OnDblAdd()
        {
            try
            {
                // Runs the action helper's DeleteAndReAdd for the context menu.
                _mActionHelper.DeleteAndReAdd();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 提取素材
        /// </summary>
        /// <returns></returns>
        private void OnChoose()
        {
            try
            {
                // Runs the action helper's upload for the context menu.
                _mActionHelper.Upload();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选 
        /// </summary>
        /// <returns></returns>
        private void OnSelAll()
        {
            try
            {
                // Selects all indexed rows through SelectIndexAll, with the same checkbox rules.
                SelectIndexAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }



        #endregion
        #region 自定义列配置
        /// <summary>
        /// 中心列表自定义列按钮
        /// </summary>
        ///<param name="sender"></param>
        ///<param name="e">事件参数</param>
        private void Column_Config_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int tNum = 0;
                List<ColumnItem> ColumnItemSource = new List<ColumnItem>();
                // Collects only columns whose header is a non-blank string. Columns with any other
                // header type are never offered in the dialog.
                foreach (DataGridColumn column in this._mControl.CenterSeniorBoothGrid.Columns)
                {
                    tNum++;
                    if (column.Header.GetType() == typeof(String))
                    {
                        var tHeader = ((column.Header as String)).Trim();
                        if (!String.IsNullOrEmpty(tHeader))
                        {
                            ColumnItem item = new ColumnItem();
                            item.IsShow = column.Visibility == Visibility.Visible ? true : false;
                            // CanEdit comes from the column's attached ExColumn Visible value.
                            // IsShow comes from its current Visibility.
                            item.CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(column);
                            item.ColumnName = column.SortMemberPath;
                            item.DisplayName = tHeader;
                            item.ColumnWidth = column.ActualWidth;
                            item.Column = column;
                            item.Index = column.DisplayIndex;
                            ColumnItemSource.Add(item);
                        }
                    }

                }
                // Columns are sorted by DisplayIndex, and only editable ones are put into the
                // collection the dialog edits.
                var OrderResult = ColumnItemSource.OrderBy(a => a.Index).ToList();
                var tColumnSource = new ObservableCollection<ColumnItem>();
                foreach (var item in OrderResult)
                {
                    if (item.CanEdit)
                    {
                        tColumnSource.Add(item);
                    }
                }
                // The dialog works on the collection's items. When it returns true, each item's
                // visibility, position, width and header are written back to its column; otherwise
                // the columns are left unchanged.
                SystemColumnOption options = new SystemColumnOption(ref tColumnSource);
                options.Owner = System.Windows.Application.Current.MainWindow;
                options.WindowStartupLocation = WindowStartupLocation.CenterOwner;//居中父窗体显示 
                if (options.ShowDialog().Value)
                {
                    foreach (ColumnItem item in tColumnSource)
                    {
                        item.Column.Visibility = item.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // The dialog's Index is shifted by two when written back to DisplayIndex.
                        item.Column.DisplayIndex = item.Index + 2;
                        item.Column.Width = item.ColumnWidth;
                        item.Column.Header = item.DisplayName;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while building or applying the column dialog is logged with its own
                // message.
                LogHelper.Log.Print.Error("列表自定义列菜单初始化失败！", ex);
            }
        }
        #endregion

        /// <summary>
        /// 导出
        /// </summary>
        internal void OnExport()
        {
            try
            {
                // Delegates export to the action helper, and any exception is logged.
                this._mActionHelper.Export();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
