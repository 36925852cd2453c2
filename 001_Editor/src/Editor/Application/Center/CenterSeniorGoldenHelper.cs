/*
 * Runs the grid view for SeniorGolden records: it wires the grid, its context menu, hotkeys,
 * header filters, text search and select-all box to a DataGridHelper and to the action and edit
 * panel helpers, which read the selection and group key back through delegates. Every display
 * request goes into a LIFOTaskTimer queue, and OnTimerBeatCenter handles each task. It compares
 * the requested group key, report filter, sort list and filter SQL with the values it last used,
 * rebuilds the row index only when one of them changed, and otherwise just refreshes the bound
 * rows. State shared across these methods is mGroupKey (written under lock), mNeedReload, the sort
 * pair mSortColumn/mRecordSorts and the static mRecordReportFilter, which the load and
 * index-command callbacks read. Filter edits are stored in FilterManager and then applied by
 * asking for a redisplay of the current group.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.Common;
using Pro.ExControls.UserControls.Filter;
using Editor.Application.AppSystem;
using Editor.Domain.Common;
using Editor.Domain.SQL.Enum;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Model;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Common.Filter;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Domain.EditorDB;
using Editor.BLL.EditorDB;
using Editor.Domain.Common.Report;
using Editor.Domain.Config;
using Editor.Application.Center.Convert;


namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorGoldenHelper
    /// </summary>
    public class CenterSeniorGoldenHelper
    {
  /// <summary>
        /// 数据列表帮助类
        /// </summary>
        private DataGridHelper mDataGridHelper;

        /// <summary>
        /// 操作面板控制器
        /// </summary>
        private SeniorGoldenActionHelper mActionHelper;

        /// <summary>
        /// 编辑面板控制器
        /// </summary>
        private SeniorGoldenEditHelper mEditHelper;

        /// <summary>
        /// 搜索控件
        /// </summary>
        private CenterSeniorGolden mControl;
        /// <summary>
        /// 表头搜索的筛选控件
        /// </summary>
        private PopupFilter mPopFilter = new PopupFilter();

        /// <summary>
        /// 单击表头排序条件
        /// </summary>
        private List<SqlSort> mSortColumn = DataGridConfig.SeniorGolden.DefaultSort;

        /// <summary>
        /// 当前页面的组的 Key
        /// </summary>
        private DBKey mGroupKey;

        /// <summary>
        /// 数据检索的报告筛选条件
        /// </summary>
        public static GridReportFilter mRecordReportFilter = new GridReportFilter();
        /// <summary>
        /// 数据检索的排序条件
        /// </summary>
        private List<SqlSort> mRecordSorts = DataGridConfig.SeniorGolden.DefaultSort;

        /// <summary>
        /// 数据检索的搜索条件
        /// </summary>
        private List<SqlWhere> mRecordWheres;

        /// <summary>
        /// 需要重新加载
        /// </summary>
        private bool mNeedReload;

        /// <summary>
        /// 主显示队列
        /// </summary>
        private LIFOTaskTimer mTaskTimer;

        //自定义命令
        #region 自定义命令

        /// <summary>
        /// 撤销删除
        /// </summary>
        private RoutedCommand mCommandUndo = new RoutedCommand();
        /// <summary>
        /// 复制
        /// </summary>
        private RoutedCommand mCommandCopy = new RoutedCommand();

        /// <summary>
        /// 剪切
        /// </summary>
        private RoutedCommand mCommandCut = new RoutedCommand();

        /// <summary>
        /// 删除
        /// </summary>
        private RoutedCommand mCommandDelete = new RoutedCommand();


        /// <summary>
        /// 粘贴
        /// </summary>
        private RoutedCommand mCommandPaste = new RoutedCommand();

        /// <summary>
        /// 还原
        /// </summary>
        private RoutedCommand mCommandRestore = new RoutedCommand();

        /// <summary>
        /// 全选
        /// </summary>
        private RoutedCommand mCommandSelectAll = new RoutedCommand();
        #endregion
        /// <summary>
        /// 是否正在清空状态
        /// </summary>
        private bool mIsClearing;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl"></param>
        public CenterSeniorGoldenHelper(CenterSeniorGolden aControl)
        {
            // The control must be stored before InitData runs, because every later step reads the
            // grid, panels, menus and bindings from it.
            mControl = aControl;
            // Any exception inside InitData is logged and the steps after it are not run, so a
            // failure leaves part of the wiring unattached.
            InitData();
        }
        /// <summary>
        /// 控件初始化方法
        /// </summary>
        private void InitData()
        {
            // The order of steps matters: the timer and panel helpers are created first, then
            // every grid callback and the DefaultSorts, ShowColumns and IndexColumn settings are
            // assigned, and only then is InitControl called, so the grid helper starts with its
            // callbacks and columns already in place.
            try
            {
                //冻结列数为操作、创建时间列
                mControl.CenterSeniorGoldenGrid.FrozenColumnCount = 4;
                //冻结列的最大宽度
                for (int i = 0; i < mControl.CenterSeniorGoldenGrid.FrozenColumnCount; i++)
                {
                    // Caps each of the first FrozenColumnCount (four) columns at 600 wide. This
                    // expects the grid to declare at least four columns; otherwise indexing throws
                    // and the rest of InitData is skipped through the catch below.
                    mControl.CenterSeniorGoldenGrid.Columns[i].MaxWidth = 600;
                }

                //创建新的队列
                mTaskTimer = new LIFOTaskTimer(OnTimerBeatCenter);
                //创建操作面板的帮助类
                mActionHelper = new SeniorGoldenActionHelper(mControl.ActionPanel_SeniorGolden);
                //创建编辑面板的帮助类
                mEditHelper = new SeniorGoldenEditHelper(mControl.Edit_SeniorGolden);
                //主列表的帮助类
                mDataGridHelper = new DataGridHelper(mControl, mControl.CenterSeniorGoldenGrid,
                                            mControl.MyScrollBar, mControl.BusySign);
                //全选复选框被勾选
                mControl.SelectAllCheck.Checked += new RoutedEventHandler(CenterSelectAll_Checked);
                //复选框被取消勾选
                mControl.SelectAllCheck.Unchecked += new RoutedEventHandler(CenterSelectAll_Unchecked);
                //列表复制事件
                mDataGridHelper.GridCopyItem = new Action<object, object>(CenterCopyItem);
                //列表双击事件
                mDataGridHelper.GridDoubleClick = new Action<object>(CenterGridDoubleClick);

                // When the grid helper reports that the editor has loaded, the edit panel is
                // filled for the current mGroupKey through ToLoadEditData.
                mDataGridHelper.GridEditorLoad = new Action(CenterGridEditorLoad);
                //主列表数据加载
                mDataGridHelper.GridLoadData = new Func<DBKey, List<long>, SqlColumn[], List<object>>(CenterSeniorGoldenLoadData);
                //主列表选中项发生变化
                mDataGridHelper.GridSelectCountChanged = new Action<int, int>(CenterGridSelectCountChanged);
                //主列表查询索引命令
                mDataGridHelper.GridSelectIndexCommand = new Func<DBKey, List<SqlWhere>, List<SqlSort>, SqlColumn,
                    DbCommand>(CenterSeniorGoldenSelectIndexCommand);
                //主列表选中项  数据方法
                mDataGridHelper.GridSetSelectValue = new Action<object, bool>(CenterGridSetSelectValue);
                //表头排序
                mDataGridHelper.GridSortBindingDataIndex = new Action<string, ListSortDirection?>(CenterGridSortDataIndex);
                //主控件数据初始化 --检索
                mDataGridHelper.GridUpdateEditData = new Action(CenterGridUpdateEditData);
                //主控件数据刷新 - 计数
                mDataGridHelper.GridUpdateRecordCount = new Action(CenterGridUpdateRecordCount);
                //更新编辑面板 不选数据
                mDataGridHelper.GridClearMateInfo = new Action(CenterGridClearMateInfo);

                //表头排序条件
                mDataGridHelper.DefaultSorts = mRecordSorts;
                //界面显示的列
                mDataGridHelper.ShowColumns = DataGridConfig.SeniorGolden.GridShowColumns.ToArray();
                //索引列
                mDataGridHelper.IndexColumn = DataGridConfig.SeniorGolden.IndexColumn;
                //初始化数据
                mDataGridHelper.InitControl();

                //过滤条件清空事件
                mControl.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_ClearAll_Click);
                //点击头部关闭按钮
                mControl.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(FilterCloseHeaderSearch);
                // Closing the plain text search and closing the template search each remove one
                // kind of filter in FilterManager and then redisplay the current group, as the
                // header-close handler does.
                mControl.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(FilterCloseTextSearch);
                mControl.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(FilterTemplateSearch);
                /*  表头筛选按钮事件*/
                mControl.CenterSeniorGoldenGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(CenterDataGrid_TemplateButton_Check));

                //搜索文本框输入搜索文本事件
                mControl.TextBox_Search.Search += new RoutedEventHandler(CenterSearch_Click);

                //复制
                this.mControl.Menu_Copy.Click += new RoutedEventHandler(mControl_Menu_Copy);
                //剪切
                this.mControl.Menu_Cut.Click += new RoutedEventHandler(mControl_Menu_Cut);
                //粘贴
                this.mControl.Menu_Paste.Click += new RoutedEventHandler(mControl_Menu_Paste);
                //删除
                this.mControl.Menu_Delete.Click += new RoutedEventHandler(mControl_Menu_Delete);
                //删除再加载
                this.mControl.Menu_DeleteReAdd.Click += new RoutedEventHandler(mControl_Menu_DeleteReAdd);
                //还原
                this.mControl.Menu_Restore.Click += new RoutedEventHandler(mControl_Menu_Restore);
                //上传
                this.mControl.Menu_Upload.Click += new RoutedEventHandler(mControl_Menu_Upload);
                //本页选中
                this.mControl.Menu_SelectAll.Click += new RoutedEventHandler(mControl_Menu_SelectAll);
                //导出
                this.mControl.Menu_Export.Click += new RoutedEventHandler(mControl_Menu_Export);
                //列配置
                this.mControl.h_Column_Config.Click += new RoutedEventHandler(mMainGird_SettingColumn_Click);
                //定义快捷键
                HotkeyModel hg = null;

                // Each hotkey block follows one pattern. It looks up the configured gesture and
                // gives the command binding (h_) its RoutedCommand and Executed handler. It then
                // copies Key and Modifiers onto the input binding (i_) and points that binding at
                // the same command, so pressing the gesture runs the handler.
                hg = HotkeyManager.GetHotkey(Business.StaticString.Center_SelectAll);

                // A null result means no gesture is configured for this action, so neither binding
                // gets a command and the shortcut stays inactive.
                if (hg != null)
                {
                    //全选
                    this.mControl.h_SelectAll.Command = mCommandSelectAll;
                    // The select-all hotkey runs the same code as checking the select-all box, so
                    // rows are selected and the edit panel reloads in the same way.
                    this.mControl.h_SelectAll.Executed += new ExecutedRoutedEventHandler(mControl_HotkeySelectAll);

                    this.mControl.i_SelectAll.Key = hg.Key;
                    this.mControl.i_SelectAll.Modifiers = hg.Modifier;
                    // The input binding must use the very same command instance as the command
                    // binding. A different RoutedCommand would not be matched to this Executed
                    // handler.
                    this.mControl.i_SelectAll.Command = this.mControl.h_SelectAll.Command;
                }


                // The undo gesture is bound to mControl_RestoreDel, which calls
                // mActionHelper.Restore(). The restore gesture further down ends in that same
                // call.
                hg = HotkeyManager.GetHotkey(Business.StaticString.Center_Undo);
                if (hg != null)
                {
                    //撤销删除
                    this.mControl.h_Undo.Command = mCommandUndo;
                    this.mControl.h_Undo.Executed += new ExecutedRoutedEventHandler(mControl_RestoreDel);

                    this.mControl.i_Undo.Key = hg.Key;
                    this.mControl.i_Undo.Modifiers = hg.Modifier;
                    this.mControl.i_Undo.Command = this.mControl.h_Undo.Command;
                }

                // The delete gesture leads to mActionHelper.DeleteClick(), which is the same call
                // the Delete context-menu item reaches through DataDelete.
                hg = HotkeyManager.GetHotkey(Business.StaticString.Center_Delete);
                if (hg != null)
                {
                    //删除
                    this.mControl.h_Delete.Command = mCommandDelete;
                    this.mControl.h_Delete.Executed += new ExecutedRoutedEventHandler(mControl_HotkeyDelete);

                    this.mControl.i_Delete.Key = hg.Key;
                    this.mControl.i_Delete.Modifiers = hg.Modifier;
                    this.mControl.i_Delete.Command = this.mControl.h_Delete.Command;
                }

                hg = HotkeyManager.GetHotkey(Business.StaticString.Center_Restore);
                if (hg != null)
                {
                    //还原
                    this.mControl.h_Restore.Command = mCommandRestore;
                    this.mControl.h_Restore.Executed += new ExecutedRoutedEventHandler(mControl_HotkeyRestore);

                    this.mControl.i_Restore.Key = hg.Key;
                    this.mControl.i_Restore.Modifiers = hg.Modifier;
                    this.mControl.i_Restore.Command = this.mControl.h_Restore.Command;
                }
                // Copy, paste and cut are wired the same way. Each gesture leads to the matching
                // action-helper call that the context menu also reaches.
                hg = HotkeyManager.GetHotkey(Business.StaticString.Center_Copy);
                if (hg != null)
                {
                    //复制
                    this.mControl.h_Copy.Command = mCommandCopy;
                    this.mControl.h_Copy.Executed += new ExecutedRoutedEventHandler(mControl_HotkeyCopy);
                    this.mControl.i_Copy.Key = hg.Key;
                    this.mControl.i_Copy.Modifiers = hg.Modifier;
                    this.mControl.i_Copy.Command = this.mControl.h_Copy.Command;
                }

                hg = HotkeyManager.GetHotkey(Business.StaticString.Center_Paste);
                if (hg != null)
                {
                    //粘贴
                    this.mControl.h_Paste.Command = mCommandPaste;
                    this.mControl.h_Paste.Executed += new ExecutedRoutedEventHandler(mControl_HotkeyPaste);
                    this.mControl.i_Paste.Key = hg.Key;
                    this.mControl.i_Paste.Modifiers = hg.Modifier;
                    this.mControl.i_Paste.Command = this.mControl.h_Paste.Command;
                }

                hg = HotkeyManager.GetHotkey(Business.StaticString.Center_Cut);
                if (hg != null)
                {
                    //剪切
                    this.mControl.h_Cut.Command = mCommandCut;
                    this.mControl.h_Cut.Executed += new ExecutedRoutedEventHandler(mControl_HotkeyCut);
                    this.mControl.i_Cut.Key = hg.Key;
                    this.mControl.i_Cut.Modifiers = hg.Modifier;
                    this.mControl.i_Cut.Command = this.mControl.h_Cut.Command;
                }

                // The edit and action helpers keep no reference to the grid. They pull the
                // selection through these delegates when they need it, so each call sees the
                // grid's selection as it is at that moment.
                mEditHelper.GetSelectedUuid =
                        new Func<List<long>>(
                             YoutubePromotion_SelectedUuid
                        );

                mActionHelper.GetSelectedUuid = new Func<List<long>>(
                     YoutubePromotion_SelectedUuid
                     );

                // The action helper can ask for every id in the loaded index, not only the
                // selected ones, through DataGridHelper.ToGetIndexAll.
                mActionHelper.GetAllUuid = new Func<List<long>>(
                     YoutubePromotion_GetAllUuid
                     );

                // The key delegate returns whatever mGroupKey holds when it is called. That is
                // null before the first display and again after ToCleanMain.
                mActionHelper.GetKey =
                     new Func<DBKey>(YoutubePromotion_Key);
            }
            catch (Exception ae)
            {
                // Setup errors are only logged. The control stays usable, but any hooks after the
                // failing step are missing.
                LogHelper.Log.Print.Error(ae);
            }
        }

        #region Help 把Bind 转化成数据
        /// <summary>
        /// 获取选中的项目
        /// </summary>
        /// <returns></returns>
        private List<long> YoutubePromotion_SelectedUuid()
        {
            // Returns the selected ids kept by the grid helper, which tracks selection by index id
            // rather than by row object.
            return mDataGridHelper.ToGetSelected();
        }
        private List<long> YoutubePromotion_GetAllUuid()
        {
            return mDataGridHelper.ToGetIndexAll();
        }
        private DBKey YoutubePromotion_Key()
        {
            // Reads mGroupKey without the lock used by the display beat. The beat changes the
            // key's fields in place, so callers holding this reference see later group changes.
            return mGroupKey;
        }

        #endregion

        #region 快捷键
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aParameter"></param>
        private void mControl_HotkeySelectAll(object aSender, ExecutedRoutedEventArgs aParameter)
        {
            try
            {
                // The Checked handler ignores both arguments, so passing nulls runs the full
                // select-all path.
                CenterSelectAll_Checked(null, null);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 撤销删除
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aParameter"></param>
        private void mControl_RestoreDel(object aSender, ExecutedRoutedEventArgs aParameter)
        {
            try
            {
                // Undo and the restore hotkey both end in Restore(), so they act the same.
                mActionHelper.Restore();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }


        /// <summary>
        ///  删除
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aParameter"></param>
        private void mControl_HotkeyDelete(object aSender, ExecutedRoutedEventArgs aParameter)
        {
            try
            {
                mActionHelper.DeleteClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aParameter"></param>
        private void mControl_HotkeyRestore(object aSender, ExecutedRoutedEventArgs aParameter)
        {
            try
            {
                mActionHelper.Restore();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aParameter"></param>
        private void mControl_HotkeyCopy(object aSender, ExecutedRoutedEventArgs aParameter)
        {
            try
            {
                mActionHelper.CopyClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aParameter"></param>
        private void mControl_HotkeyPaste(object aSender, ExecutedRoutedEventArgs aParameter)
        {
            try
            {
                mActionHelper.PasteClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }
        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aParameter"></param>
        private void mControl_HotkeyCut(object aSender, ExecutedRoutedEventArgs aParameter)
        {
            try
            {
                mActionHelper.CutClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }
        #endregion

        #region 上下文菜单
        /// <summary>
        /// 右键菜单复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_Copy(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each context-menu handler forwards to a Data* helper that catches and logs on
                // its own. The outer try here only catches what escapes that helper.
                DataCopy();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 右键菜单剪切
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_Cut(object sender, RoutedEventArgs e)
        {
            try
            {
                DataCut();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 右键菜单删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_Delete(object sender, RoutedEventArgs e)
        {
            try
            {
                DataDelete();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        ///  右键菜单删除再新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_DeleteReAdd(object sender, RoutedEventArgs e)
        {
            try
            {
                DataDeleteReWrite();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 右键菜单粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_Paste(object sender, RoutedEventArgs e)
        {
            try
            {
                DataPaste();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 右键菜单还原
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_Restore(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRestore();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }


        /// <summary>
        /// 右键菜单上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_Upload(object sender, RoutedEventArgs e)
        {
            try
            {
                DataUpload();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 右键菜单选择所有页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_SelectAll(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSelectAll();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }

        /// <summary>
        /// 右键菜单导出excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mControl_Menu_Export(object sender, RoutedEventArgs e)
        {
            try
            {
                DataExport();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        #endregion

        #region 全选按钮、右键设置表头

        /// <summary>
        /// 主列表填充时全部选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // mIsClearing is true only while SetSelectAllCheck is assigning IsChecked.
                // Returning here keeps a programmatic change of the box from re-running select-all
                // and reloading the panels again.
                if (mIsClearing)
                {
                    return;
                }

                //主列表是否已经加载完毕
                bool tcomplate = mDataGridHelper.BindingComplate;
                //清除选中数据
                mDataGridHelper.ToClearSelect();

                //获取到了主列表的所有数据
                List<long> data = mDataGridHelper.ToGetIndexAll();
                //数据不为空
                if (data != null && data.Count > 0)
                {
                    //循环数据  选中
                    foreach (long i in data)
                    {
                        // Selection is cleared first and then every id in the whole index is
                        // marked. The result is exactly the index, whatever was selected before.
                        mDataGridHelper.ToSetSelect(i);
                    }
                }
                //更新显示
                mDataGridHelper.ToBindingDataUpdate(mGroupKey);
                //更新编辑面板
                mEditHelper.ToLoadData(mGroupKey);
                //更新全选框状态
                if (tcomplate)
                {
                    // tcomplate was read before selecting. If binding had finished, the box shows
                    // checked. While rows are still binding it is set to null, the indeterminate
                    // state, instead.
                    SetSelectAllCheck(true);
                }
                else
                {
                    SetSelectAllCheck(null);
                }

            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 主列表非填充时全部清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (mIsClearing)
                {
                    return;
                }

                // Work is done only when something is selected. Unchecking with nothing selected
                // leaves selection, panels and box state untouched.
                if (mDataGridHelper.ToGetSelectCount() != 0)
                {
                    //清除选中数据
                    mDataGridHelper.ToClearSelect();
                    //更新显示
                    mDataGridHelper.ToBindingDataUpdate(mGroupKey);
                    //更新编辑面板
                    mEditHelper.ToLoadData(mGroupKey);
                    // The box is reset through SetSelectAllCheck so the resulting Unchecked event
                    // is ignored by the mIsClearing guard.
                    SetSelectAllCheck(false);
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }

        /// <summary>
        /// 清除过滤条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_ClearAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // All filter kinds for SeniorGolden are closed in FilterManager. The redisplay
                // then builds its filter SQL without them, which differs from mRecordWheres and
                // triggers an index reload.
                FilterManager.CloseAll(EDataType.SeniorGolden);
                MainManager.ToDisplayCenter(mGroupKey);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 关闭部分搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterCloseHeaderSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's string form is used as the header-search key. The raising control
                // must therefore turn into the same uuid that CenterDataGrid_FilterSure stored
                // with SetHeaderSearch.
                FilterManager.CloseHeaderSearch(EDataType.SeniorGolden, sender.ToString());
                MainManager.ToDisplayCenter(mGroupKey);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 关闭普通检索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterCloseTextSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterManager.CloseTextSearch(EDataType.SeniorGolden);
                MainManager.ToDisplayCenter(mGroupKey);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 关闭模板检索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterTemplateSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterManager.CloseTemplateSearch(EDataType.SeniorGolden);
                MainManager.ToDisplayCenter(mGroupKey);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 表头检索事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterDataGrid_TemplateButton_Check(object sender, RoutedEventArgs e)
        {
            try
            {
                // This handler is attached to the grid for every bubbling ToggleButton.Checked
                // event. Only the toggle named PART_FilterTemplate continues, and its Tag must
                // hold the owning DataGridColumnHeader.
                ToggleButton toggle = e.OriginalSource as ToggleButton;
                if (toggle != null && toggle.Name == "PART_FilterTemplate")
                {
                    DataGridColumnHeader header = toggle.Tag as DataGridColumnHeader;
                    if (header == null)
                    {
                        return;
                    }
                    DataGridColumn column = header.Column;
                    if (column == null)
                    {
                        return;
                    }
                    // The header text is matched exactly against the lowercase case labels below.
                    // A header whose text differs falls into the default branch.
                    string displayname = column.Header.ToString();
                    ConcurrentDictionary<string, MHeaderSearch> optionHeaderSearch = new ConcurrentDictionary<string, MHeaderSearch>();

                    // Header searches are limited to four per data type. With three stored,
                    // another can be added; once four or more exist, only a tip popup is shown and
                    // Sure_Delegate is not set.
                    if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorGolden,
                        out optionHeaderSearch) && optionHeaderSearch != null && optionHeaderSearch.Count >= 4)
                    {
                        mPopFilter.Popup("", displayname, toggle, FilterEnum.TipFilter, 2, false);
                        return;
                    }

                    // Sure_Delegate is set before any Popup call, so confirming the popup reaches
                    // CenterDataGrid_FilterSure with the search name passed as the first Popup
                    // argument.
                    mPopFilter.Sure_Delegate = CenterDataGrid_FilterSure;
                    // Each header text maps to a search field name and a filter kind. Enum and
                    // edit-state filters first get an item source, text filters get the
                    // search-sign source, and date and digit filters need only the name. Most
                    // calls pass 2 as the fifth argument; impression, click, Ctr, Cpc and the
                    // default pass 0.
                    switch (displayname)
                    {
                        case "googleid":
                            mPopFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
                            mPopFilter.Popup(nameof(JW_SeniorGolden.OnlineStatus), displayname, toggle, FilterEnum.EnumFilter, 2,false);
                            break;
                        case "entitystatus":
                            mPopFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
                            mPopFilter.Popup(nameof(JW_SeniorGolden.Pause), displayname, toggle, FilterEnum.EnumFilter, 2,false);
                            break;
                        case "campaignid":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup(nameof(JW_SeniorGolden.PlanID), displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "entityid":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup(nameof(JW_SeniorGolden.ID), displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        // The creation-time search name is written as the literal "create_time"
                        // rather than through nameof, so renaming a model property does not change
                        // it.
                        case "createtime":
                            mPopFilter.Popup("create_time", displayname, toggle, FilterEnum.DateFilter, 2, false);
                            break;
                        case "totalcost":
                            mPopFilter.Popup(nameof(JW_SeniorGoldenRpt.Cost), displayname, toggle, FilterEnum.DigitFilter, 2, false);
                            break;
                        case "totalimpression":
                            mPopFilter.Popup(nameof(JW_SeniorGoldenRpt.Impression), displayname, toggle, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "totalclick":
                            mPopFilter.Popup(nameof(JW_SeniorGoldenRpt.Click), displayname, toggle, FilterEnum.DigitFilter, 0, false);
                            break;
                        // Ctr and Cpc also go in as literal names. CenterDataGrid_FilterSure gives
                        // a search name an empty table name only when it is in UnionColumns or
                        // ReportColumns.
                        case "totalctr":
                            mPopFilter.Popup("Ctr", displayname, toggle, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "totalcpc":
                            mPopFilter.Popup("Cpc", displayname, toggle, FilterEnum.DigitFilter, 0, false);
                            break;
                        case "fgid":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("fg_id", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "keyword":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("keyword", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "urlpath1":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("url_path1", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "urlpath2":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("url_path2", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "finalurlsuffix":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("final_url_suffix", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "trackingtemplate":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("tracking_template", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "finalurl":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("final_url", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "destinationurl":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("destination_url", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        case "trackingurl":
                            mPopFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
                            mPopFilter.Popup("tracking_url", displayname, toggle, FilterEnum.TextFilter, 2, false);
                            break;
                        // Any header not listed, such as the edit-state column, gets the tag
                        // filter on the edit state (LocalStatus).
                        default:
                            mPopFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
                            // Only this branch passes true as the last Popup argument, and it
                            // alone uses FilterEnum.EditStateFilter.
                            mPopFilter.Popup(nameof(JW_SeniorGolden.LocalStatus), displayname, toggle, FilterEnum.EditStateFilter, 0,true);
                            break;

                    }

                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }

        /// <summary>
        /// 表头检索对话框确定
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="sign"></param>
        /// <param name="values"></param>
        /// <param name="FilterEnum"></param>
        /// <param name="displayname"></param>
        private void CenterDataGrid_FilterSure(string uuid, FilterSign sign, List<FilterItem> values, FilterEnum FilterEnum, string displayname)
        {
            // The popup's items and sign are turned back into the domain's CommonControlItem list
            // and ESqlSearchSign before the search item is built.
            List<CommonControlItem> tdatas = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
            ESqlSearchSign tsign = HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);
            //添加一个
            MHeaderSearchItem msearch = new MHeaderSearchItem();
            // Union and report columns get an empty TableName, while every other column carries
            // JW_SeniorGolden.TableName. CenterGridSortDataIndex splits columns the same way for
            // sorting.
            if (DataGridConfig.SeniorGolden.UnionColumns.Contains(uuid) || DataGridConfig.SeniorGolden.ReportColumns.Contains(uuid))
            {
                msearch.TableName = "";
            }
            else
            {
                msearch.TableName = JW_SeniorGolden.TableName;
            }

            msearch.SearchName = uuid;
            msearch.SearchType = EDataType.SeniorGolden;
            msearch.SearchSign = tsign;
            msearch.ValueList = new List<object>();
            msearch.TextList = new List<string>();

            // Items that are null or have a null Value are skipped. For each item kept, a value
            // and its text are added together, so ValueList[i] and TextList[i] always describe the
            // same choice.
            foreach (CommonControlItem dm in tdatas)
            {
                if (dm != null && dm.Value != null)
                {
                    msearch.ValueList.Add(dm.Value);
                    msearch.TextList.Add(dm.Text.ToString());
                }
            }

            // The label depends on the sign. IsTrue with text "A" gives the display name, then 为,
            // then " A ". Between needs two values and otherwise leaves the label empty. Any other
            // sign joins all texts: values "a" and "b" become 【a 、 b】 after the display name and
            // the sign's attached text.
            string tname = "";
            switch (tsign)
            {
                case ESqlSearchSign.IsTrue:
                    if (msearch.ValueList.Count >= 1)
                    {
                        tname = string.Format("{0}为 {1} ", displayname, msearch.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.IsFalse:
                    if (msearch.ValueList.Count >= 1)
                    {
                        tname = string.Format("{0}不为 {1} ", displayname, msearch.TextList[0]);
                    }
                    break;
                case ESqlSearchSign.Between:
                    if (msearch.ValueList.Count > 1)
                    {
                        tname = string.Format("{0}在 {1} 到 {2} 之间", displayname, msearch.TextList[0], msearch.TextList[1]);
                    }
                    break;
                default:
                    if (msearch.ValueList.Count > 0)
                    {
                        string tout = string.Join(" 、 ", msearch.TextList.ToArray());
                        tname = string.Format("{0}{1}【{2}】", displayname, tsign.GetAttachBinderData(), tout);
                    }
                    break;
            }

            MHeaderSearch twheres = new MHeaderSearch();
            twheres.Name = tname;
            twheres.SearchItems = new List<MHeaderSearchItem>() { msearch };
            // The Uuid is the search name, and FilterCloseHeaderSearch and
            // ClearReportSortAndHeader use this same key to remove the search later.
            twheres.Uuid = uuid;

            //添加显示排序条件
            FilterManager.SetHeaderSearch(EDataType.SeniorGolden, twheres, uuid, tname);
            //刷新显示
            MainManager.ToDisplayCenter(mGroupKey);
        }


        /// <summary>
        /// 搜索文本框 - 进行搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //获取选中模式
                bool tmodel;
                //精确选中
                if (mControl.TextBox_Search.IsExact)
                {
                    tmodel = true;
                }
                else
                {
                    tmodel = false;
                }

                // Exact mode comes from the text box. Non-empty lines are stored as a text search.
                // Null or zero lines close the text search instead of storing an empty one.
                List<string> tsery = mControl.TextBox_Search.GetLines();
                if (tsery != null && tsery.Count > 0)
                {
                    FilterManager.SetTextSearch(EDataType.SeniorGolden, tsery, tmodel);
                }
                else
                {
                    FilterManager.CloseTextSearch(EDataType.SeniorGolden);
                }
                //刷新显示
                DBKey tothe = YoutubePromotion_Key();
                // A redisplay is requested only when a group is shown. Before the first display or
                // after a clear, the filter stays stored and applies on the next display.
                if (tothe != null)
                {
                    MainManager.ToDisplayCenter(tothe);
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }
        #endregion

        #region 主列表事件
        /// <summary>
        /// 清除编辑成员
        /// </summary>
        private void CenterGridClearMateInfo()
        {
            try
            {
                // Used when the grid has nothing to show. The edit panel loads with a null key,
                // the counters show 0 of 0, and the box is set unchecked under the mIsClearing
                // guard.
                mEditHelper.ToLoadData(null);
                mActionHelper.SetShowCount(0, 0);

                SetSelectAllCheck(false);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 主列表拷贝菜单事件
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CenterCopyItem(object a, object b)
        {
            try
            {
                MSeniorGolden group = a as MSeniorGolden;
                MSeniorGolden data = b as MSeniorGolden;
                // Both arguments are expected to be MSeniorGolden. Any other type leaves group
                // null, and the call throws into the catch below and is only logged.
                group.Copy(data);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }
        /// <summary>
        /// 主列表双击进行树型定位
        /// </summary>
        /// <param name="a"></param>
        private void CenterGridDoubleClick(object a)
        {
            try
            {
                // Rows that are not MSeniorGolden are ignored. For a matching row, the tree is
                // located by the row's GroupUUID.
                MSeniorGolden group = a as MSeniorGolden;
                if (group != null)
                {
                    /*须用组UUID进行树定位*/
                    MainManager.ToSelectTreeItem(group.GroupUUID);
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 编辑面板加载完成
        /// </summary>
        private void CenterGridEditorLoad()
        {
            ToLoadEditData();
        }

        /// <summary>
        /// 主列表数据加载
        /// </summary>
        /// <param name="pKey"></param>
        /// <param name="aUUIDs"></param>
        /// <param name="aColumns"></param>
        /// <returns></returns>
        private List<object> CenterSeniorGoldenLoadData(DBKey pKey, List<long> aUUIDs, SqlColumn[] aColumns)
        {
            // Rows are loaded with the static mRecordReportFilter. Its show flag and start and end
            // dates are those the display beat last copied from FilterManager.ReportFilter.
            return BSeniorGolden.GridLoadData(pKey, aUUIDs, mRecordReportFilter, aColumns);
        }


        /// <summary>
        ///  主列表选中项发生变化
        /// </summary>
        /// <param name="select">选中数</param>
        /// <param name="total">总数</param>
        private void CenterGridSelectCountChanged(int select, int total)
        {
            try
            {
                mActionHelper.SetShowCount(select, total);

                // The box follows the counts. 0 of 10 or 0 of 0 gives unchecked, 10 of 10 gives
                // checked, and 3 of 10 gives null, the indeterminate state.
                if (total == 0 || select == 0)
                {
                    SetSelectAllCheck(false);
                }
                else
                {
                    if (select == total)
                    {
                        SetSelectAllCheck(true);
                    }
                    else
                    {
                        SetSelectAllCheck(null);
                    }
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 主列表查询索引命令
        /// </summary>
        /// <param name="pKey"></param>
        /// <param name="aWheres"></param>
        /// <param name="aSorts"></param>
        /// <param name="pColumn"></param>
        /// <returns></returns>
        private DbCommand CenterSeniorGoldenSelectIndexCommand(DBKey pKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn pColumn)
        {
            // The index query uses the same static report filter as row loading, together with the
            // where and sort lists the grid helper passes in.
            return BSeniorGolden.GridSelectIndexCommand(pKey, mRecordReportFilter, aWheres, aSorts, pColumn);
        }

        /// <summary>
        /// 主列表选中项  数据方法
        /// </summary>
        /// <param name="select">选中与否</param>
        private void CenterGridSetSelectValue(object a, bool select)
        {
            try
            {
                MSeniorGolden data = a as MSeniorGolden;
                // Selection is kept on the row model's ProSelected flag. A row that is not
                // MSeniorGolden makes data null, and the exception is logged.
                data.ProSelected = select;
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }
        /// <summary>
        /// 表头排序
        /// </summary>
        /// <param name="aDataIndex"></param>
        /// <param name="sortDirection"></param>
        private void CenterGridSortDataIndex(string aDataIndex, ListSortDirection? sortDirection)
        {
            try
            {
                // An empty column name or a null direction means the sort was cleared, so the
                // default sort list is used again.
                if (String.IsNullOrEmpty(aDataIndex) || !sortDirection.HasValue)
                {
                    mSortColumn = DataGridConfig.SeniorGolden.DefaultSort;
                }
                else
                {
                    mSortColumn = new List<SqlSort>();

                    ESqlOrder orderModel = ESqlOrder.Asc;
                    // orderModel starts as Asc, so any direction other than the two handled cases
                    // sorts ascending.
                    switch (sortDirection)
                    {
                        case ListSortDirection.Ascending:
                            orderModel = ESqlOrder.Asc;
                            break;
                        case ListSortDirection.Descending:
                            orderModel = ESqlOrder.Desc;
                            break;
                    }

                    // The sku column expands into two sorts on the record table, sku_header and
                    // then sku_number, both in the chosen direction. Descending gives sku_header
                    // DESC, sku_number DESC.
                    if (aDataIndex == "sku")
                    {
                        SqlSort ssort = new SqlSort();
                        ssort.ColumnName = "sku_header";
                        ssort.Order = orderModel;
                        ssort.TableName = JW_SeniorGolden.TableName;
                        mSortColumn.Add(ssort);

                        SqlSort ssku = new SqlSort();
                        ssku.ColumnName = "sku_number";
                        ssku.Order = orderModel;
                        ssku.TableName = JW_SeniorGolden.TableName;
                        mSortColumn.Add(ssku);
                    }
                    else
                    {
                        SqlSort ssort = new SqlSort();
                        ssort.ColumnName = aDataIndex;
                        ssort.Order = orderModel;
                        if (DataGridConfig.SeniorGolden.UnionColumns.Contains(aDataIndex) || DataGridConfig.SeniorGolden.ReportColumns.Contains(aDataIndex))
                        {
                            ssort.TableName = "";
                        }
                        else
                        {
                            ssort.TableName = JW_SeniorGolden.TableName;
                        }

                        mSortColumn.Add(ssort);
                    }
                }
                // Sorting only replaces mSortColumn and queues a display. The beat finds that
                // mRecordSorts no longer matches it and rebuilds the index in the new order.
                ToDisplayCenter(mGroupKey);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }



        /// <summary>
        /// 主列表更新数据
        /// </summary>
        private void CenterGridUpdateEditData()
        {
            try
            {
                // The edit panel is emptied only when nothing is selected. With a selection it
                // keeps its current content.
                if (mDataGridHelper.ToGetSelectCount() == 0)
                {
                    mEditHelper.ToLoadData(null);
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }



        /// <summary>
        /// 主列表更新列数
        /// </summary>
        private void CenterGridUpdateRecordCount()
        {
            try
            {
                // Shows the selected count against the total number of ids in the loaded index.
                mActionHelper.SetShowCount(mDataGridHelper.ToGetSelectCount(), mDataGridHelper.ToGetIndexCount());
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 编辑面板加载数据
        /// </summary>
        private void ToLoadEditData()
        {
            try
            {
                // The edit panel loads for the current group key. Like the other loads here, it is
                // null before any group has been displayed.
                mEditHelper.ToLoadData(mGroupKey);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }


        }
        /// <summary>
        /// 复制
        /// </summary>
        private  void DataCopy()
        {
            try
            {
                mActionHelper.CopyClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 剪切
        /// </summary>
        private void DataCut()
        {
            try
            {
                mActionHelper.CutClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 删除
        /// </summary>
        private void DataDelete()
        {
            try
            {
                mActionHelper.DeleteClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 删除再新增
        /// </summary>
        private void DataDeleteReWrite()
        {
            try
            {
                mActionHelper.DeleteReAddClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 粘贴
        /// </summary>
        private void DataPaste()
        {
            try
            {
                mActionHelper.PasteClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 还原
        /// </summary>
        private void DataRestore()
        {
            try
            {
                mActionHelper.Restore();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 全选
        /// </summary>
        private void DataSelectAll()
        {
            try
            {
                // The context-menu select-all reuses the checkbox handler, so the menu, the hotkey
                // and the box all take one path.
                CenterSelectAll_Checked(null, null);
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 上传
        /// </summary>
        private void DataUpload()
        {
            try
            {
                mActionHelper.UploadClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        /// <summary>
        /// 导出
        /// </summary>
        internal void DataExport()
        {
            try
            {
                // Export is internal so other classes in this assembly can start it, and it is
                // passed straight to the action helper.
                mActionHelper.ExportClick();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }
        #endregion

        /// <summary>
        /// 设置Select_check
        /// </summary>
        /// <param name="value"></param>
        private void SetSelectAllCheck(bool? value)
        {
            if (this.mControl != null)
            {
                // mIsClearing is raised around the assignment so the Checked and Unchecked
                // handlers fired by the change return at once. A null value shows the
                // indeterminate state.
                InvokeHelper.Invoke(mControl, () =>
                {
                    mIsClearing = true;
                    mControl.SelectAllCheck.IsChecked = value;
                    mIsClearing = false;
                }, DispatcherPriority.Normal);

            }
        }
        /// <summary>
        /// 刷新列表的新增与删除数据
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aAddDatas"></param>
        /// <param name="aDeleteUuids"></param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            // Passed straight to the grid helper so rows added or deleted elsewhere update in
            // place without a full reload.
            mDataGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
        }
        /// <summary>
        /// 显示隐藏Report列
        /// </summary>
        /// <param name="aShow">true 显示</param>
        public void ShowReportColumn(bool aShow)
        {
            try
            {
                // Hiding report columns first removes their sorts and header searches, then
                // collapses the five report columns. Each Visibility is assigned only when it
                // actually differs.
                InvokeHelper.InvokeOnCheck(this.mControl, () =>
                {
                    Visibility v = Visibility.Collapsed;
                    if (aShow)
                    {
                        v = Visibility.Visible;
                    }
                    else
                    {
                        v = Visibility.Collapsed;
                        // Clearing before hiding means no sort or filter is left on a column the
                        // user can no longer see.
                        this.ClearReportSortAndHeader();
                    }

                    if (this.mControl.RCost.Visibility != v)
                    {
                        this.mControl.RCost.Visibility = v;
                    }
                    if (this.mControl.RClick.Visibility != v)
                    {
                        this.mControl.RClick.Visibility = v;
                    }
                    if (this.mControl.RImpression.Visibility != v)
                    {
                        this.mControl.RImpression.Visibility = v;
                    }
                    if (this.mControl.RCtr.Visibility != v)
                    {
                        this.mControl.RCtr.Visibility = v;
                    }
                    if (this.mControl.RCpc.Visibility != v)
                    {
                        this.mControl.RCpc.Visibility = v;
                    }
                }, DispatcherPriority.Normal);

            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 清除报告的排序和头部的图标
        /// </summary>
        public void ClearReportSortAndHeader()
        {
            try
            {
                if (mRecordSorts != null)
                {
                    // Sorts whose column is a report column are removed. If nothing remains, the
                    // default sort is used; for example, a list with only totalcost DESC becomes
                    // the default. The beat makes mRecordSorts and mSortColumn the same list, so
                    // this removal can change both.
                    mRecordSorts.RemoveAll(s => DataGridConfig.SeniorGolden.ReportColumns.Contains(s.ColumnName));
                }
                if (mRecordSorts == null || mRecordSorts.Count == 0)
                {
                    mRecordSorts = DataGridConfig.SeniorGolden.DefaultSort;
                    if (mSortColumn == null || mSortColumn.Count == 0) mSortColumn = mRecordSorts;
                }
                // Each report column that has a stored header search for SeniorGolden is closed
                // through the same key CenterDataGrid_FilterSure used. No redisplay is requested
                // here.
                if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorGolden) && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorGolden] != null)
                {
                    foreach (string uuid in DataGridConfig.SeniorGolden.ReportColumns)
                    {
                        if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorGolden].ContainsKey(uuid))
                        {
                            FilterManager.CloseHeaderSearch(EDataType.SeniorGolden, uuid);
                        }
                    }
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }


        /// <summary>
        /// 设置需要重新加载
        /// </summary>
        public void SetNeedReload()
        {
            try
            {
                // Only raises the flag. The next display task with a key consumes it and rebuilds
                // the index even if nothing else changed.
                mNeedReload = true;
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }

        /// <summary>
        /// 添加清空主页面数据的任务到队列
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (this.mControl != null)
                {
                    // A task with a null parameter is the clear signal. OnTimerBeatCenter runs
                    // ToCleanMain for it.
                    LIFOTaskState lifoTaskState = new LIFOTaskState(null);
                    mTaskTimer.AddTask(lifoTaskState);
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// 显示主页面数据
        /// </summary>
        /// <param name="akey"></param>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (this.mControl != null)
                {
                    // A null key queues the same clear task. A real key is wrapped as the only
                    // element of an object[], which is the shape OnTimerBeatCenter reads.
                    if (akey == null)
                    {
                        LIFOTaskState lifoTaskState = new LIFOTaskState(null);
                        mTaskTimer.AddTask(lifoTaskState);
                    }
                    else
                    {
                        LIFOTaskState lifoTaskState = new LIFOTaskState(new object[] { akey });
                        mTaskTimer.AddTask(lifoTaskState);
                    }
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        /// <summary>
        /// Clears the view at once instead of through the queue, then polls BindingComplate every
        /// 10 ms. The calling thread is held until the grid helper reports binding done, with no
        /// timeout.
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                this.ToCleanMain();
                while (!mDataGridHelper.BindingComplate)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }

        private void ToCleanMain()
        {
            try
            {
                // mGroupKey is written under the same lock the display beat holds while it updates
                // the key.
                lock (this)
                {
                    mGroupKey = null;
                }
                // Setting the reload flag makes the next display rebuild the index even if the
                // same group key comes back.
                SetNeedReload();
                mDataGridHelper.ToBindingDataClear();
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }
        }
        /// <summary>
        /// 主列队
        /// </summary>
        /// <param name="state"></param>
        private void OnTimerBeatCenter(LIFOTaskState state)
        {
            try
            {
                // A task with a parameter is a display request, and one without is a clear
                // request. Cancelled tasks return before any field changes.
                if (state != null && state.TaskParam != null)
                {
                    if (state.TaskCancel)
                    {
                        return;
                    }

                    // TaskParam must be an object[] whose element 0 is a DBKey, as ToDisplayCenter
                    // builds it.
                    DBKey agroupKey = ((object[])state.TaskParam)[0] as DBKey;
                    //数据加载
                    bool tcomplate = false;
                    // The reload flag is used once: it is cleared here and forces this beat to
                    // rebuild the index.
                    if (mNeedReload)
                    {
                        mNeedReload = false;
                        tcomplate = true;
                    }


                    // A different group key from the one shown also forces a rebuild.
                    if (!tcomplate && !DataGridCompare.CompareDBKey(agroupKey, mGroupKey))
                    {
                        tcomplate = true;
                    }

                    // The existing mGroupKey object has its fields overwritten rather than being
                    // replaced. A new DBKey is made only when the field is null.
                    lock (this)
                    {
                        if (mGroupKey == null)
                        {
                            mGroupKey = new DBKey();
                        }
                        if (agroupKey != null)
                        {
                            mGroupKey.DBType = agroupKey.GetDBType();
                            mGroupKey.Key = agroupKey.Key;
                        }
                    }
                    // The report filter is compared first, and its three fields are then copied on
                    // every beat. The static copy always matches FilterManager after the beat.
                    if (!tcomplate && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
                    {
                        tcomplate = true;
                    }
                    mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

                    if (!tcomplate && !DataGridCompare.CompareSqlSort(mRecordSorts, mSortColumn))
                    {
                        tcomplate = true;
                    }

                    // After the comparison the requested sort becomes the recorded one, so both
                    // fields refer to the same list.
                    mRecordSorts = mSortColumn;

                    //搜索条件
                    List<SqlWhere> tgridmaters = FilterManager.GetFilterSql(EDataType.SeniorGolden);
                    //条件判断
                    if (!tcomplate && !DataGridCompare.CompareSqlWhere(mRecordWheres, tgridmaters))
                    {
                        // The filter SQL is rebuilt from FilterManager on each beat. Any
                        // difference from the last recorded list triggers a rebuild, and the new
                        // list is recorded either way.
                        tcomplate = true;
                    }
                    mRecordWheres = tgridmaters;

                    //加载Idex数据
                    if (tcomplate)
                    {
                        // With any change, the index is reloaded with the new wheres and sorts.
                        // Without one, only the bound rows refresh. For example, a header click on
                        // the same group gives a new sort list and so a reload. The edit panel
                        // reloads in both cases.
                        mDataGridHelper.ToLoadBindingDataIndex(mGroupKey, mRecordWheres, mRecordSorts);
                    }
                    else
                    {
                        mDataGridHelper.ToBindingDataUpdate(mGroupKey);
                    }
                    mEditHelper.ToLoadData(mGroupKey);
                }
                else
                {
                    if (state.TaskCancel)
                    {
                        return;
                    }
                    // An uncancelled task without a key clears the key, raises the reload flag and
                    // empties the grid.
                    ToCleanMain();
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error(ae);
            }

        }

        /// <summary>
        /// 列设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mMainGird_SettingColumn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int i = 0;
                List<ColumnItem> columnItems = new List<ColumnItem>();
                foreach (DataGridColumn column in mControl.CenterSeniorGoldenGrid.Columns)
                {
                    i++;
                    // Only columns whose header is a string that is non-empty after trimming are
                    // gathered. Header templates and blank headers are never offered.
                    if (column.Header.GetType() == typeof(string))
                    {
                        string header = column.Header.ToString().Trim();
                        if (!string.IsNullOrEmpty(header))
                        {
                            ColumnItem item = new ColumnItem()
                            {
                                IsShow = column.Visibility == Visibility.Visible ? true : false,
                                CanEdit = Pro.ExControls.AttachedProperty.ExColumn.GetVisible(column),
                                ColumnName = column.SortMemberPath,
                                DisplayName = header,
                                ColumnWidth = column.ActualWidth,
                                Column = column,
                                Index = column.DisplayIndex
                            };
                            columnItems.Add(item);
                        }
                    }
                }

                // Items are sorted by current DisplayIndex so the dialog lists them in the grid's
                // visual order. Only those whose ExColumn visible property is true are passed on.
                List<ColumnItem> tcolumnItems = columnItems.OrderBy(a => a.Index).ToList();
                ObservableCollection<ColumnItem> items = new ObservableCollection<ColumnItem>();
                foreach (ColumnItem column in tcolumnItems)
                {
                    if (column.CanEdit)
                    {
                        items.Add(column);
                    }
                }

                // The dialog receives the collection by ref and edits the same ColumnItem objects,
                // and the loop below reads them after it closes.
                SystemColumnOption optionWindow = new SystemColumnOption(ref items)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                if (optionWindow.ShowDialog().Value)
                {
                    foreach (ColumnItem item in items)
                    {
                        item.Column.Visibility = item.IsShow ? Visibility.Visible : Visibility.Collapsed;
                        // Confirmed settings are written back to each column: visibility, width
                        // and header text, and DisplayIndex as the item's Index plus 2. An item
                        // with Index 0 goes to display position 2.
                        item.Column.DisplayIndex = item.Index + 2;
                        item.Column.Width = item.ColumnWidth;
                        item.Column.Header = item.DisplayName;
                    }
                }
            }
            catch (Exception ae)
            {
                LogHelper.Log.Print.Error("点击设置表头：", ae);
            }
        }
    }
}
