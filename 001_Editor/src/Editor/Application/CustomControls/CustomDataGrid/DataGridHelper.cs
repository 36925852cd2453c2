/*
 * Connects a CustomDataGrid to a lazily filled list of row ids, so that a large result set can be
 * shown without reading every row up front. ToLoadBindingDataIndex hands a query command to a
 * DataGridTask, which streams ids back through Task_CallBack into a JwDataGridIndex. While ids
 * arrive, the scroll range and the first page are refreshed in batches that grow each time. When
 * the grid scrolls, it asks this helper for ids or row objects by position, and row objects are
 * fetched through the GridLoadData callback for just those ids. Selection lives in a
 * ConcurrentDictionary shared with the control, and InitControl must run after construction to
 * wire the callbacks and that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.Common;
using Editor.Domain.Common;
using Editor.Domain.SQL.Model;
using Editor.Application.CustomControls.JwDataGrid;
using Editor.Application.CustomControls.MelviRix;
using System.ComponentModel;
using Editor.Domain.Config;
using System.Collections.Concurrent;

namespace Editor.Application.CustomControls.CustomDataGrid
{
    /// <summary>
    /// 自定义GridView辅助类
    /// </summary>
    public class DataGridHelper
    {
        #region 构造函数与初始化
        /// <summary>
        /// 自定义GridView辅助类
        /// </summary>
        public DataGridHelper(
            UserControl aDataGridParent,
            CustomDataGrid aControl,
            ScrollBar aScrollBar,
            EditorBusySign aBusySign = null)
        {
            // Only stores references and reads the batch sizes from EditorConfig; nothing is
            // attached to the control until InitControl is called.
            try
            {
                mIndex = new JwDataGridIndex();
                mDataGridParent = aDataGridParent;
                mGridControl = aControl;
                mScrollBar = aScrollBar;
                mBusySign = aBusySign;
                // The same dictionary instance is handed to the grid control in InitControl, so
                // selections the control makes are read back here by ToGetSelected and
                // ToGetSelectCount.
                mSelectIndexDic = new ConcurrentDictionary<long, int>();
                // The current batch threshold starts at the per-read count and is doubled by
                // Task_CallBack up to mMaxReadCount; it is reset to the per-read count whenever
                // the grid is cleared or a load completes.
                mReadCountTemp = EditorConfig.DataGridPerReadCount;
                // Used only as the monitor for ToLoadBindingDataIndex, so that two loads cannot
                // clear and reset the index at the same time.
                mLockObj = MyTools.NewGuid();
                mMaxReadCount = EditorConfig.DataGridMaxReadCount;
                mPreReadCount = EditorConfig.DataGridPerReadCount;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        public void InitControl()
        {
            try
            {
                // Wiring is done through InvokeHelper.InvokeOnCheck against the grid control,
                // because it touches WPF elements and event handlers owned by the control's
                // dispatcher.
                InvokeHelper.InvokeOnCheck(
                   mGridControl,
                    () =>
                    {
                        // Mouse moves over the parent are forwarded to the grid control by
                        // mDataGrid_PreviewMouseMove, letting the control react to movement
                        // outside its own bounds.
                        mDataGridParent.PreviewMouseMove += mDataGrid_PreviewMouseMove;
                        mGridControl.SelectIndexDic = mSelectIndexDic;

                        mGridControl.MScrollBar = mScrollBar;
                        mGridControl.InitControl();
                        // Public callbacks such as GridCopyItem, GridSetSelectValue,
                        // GridEditorLoad and the selection callbacks are copied by value here, so
                        // they must be assigned before InitControl; assigning them on this helper
                        // later does not reach the control.
                        mGridControl.GridCopyItem = GridCopyItem;
                        // The control pulls data through these two private methods: one returns
                        // ids for an inclusive position range, the other returns the row objects
                        // to display for a start position and count.
                        mGridControl.GridGetIndexByPost = GetGridDataByPosition;
                        mGridControl.GridLoadDataByPost = LoadDataGridDataByPosition;
                        mGridControl.GridSetSelectValue = GridSetSelectValue;
                        mGridControl.GridSortBindingDataIndex = GridSortBindingDataIndex;
                        mGridControl.GridEditorLoad = GridEditorLoad;
                        mGridControl.GridSelectCountChanged = GridSelectCountSelectChanged;
                        // The control reports a double click by row position;
                        // GridButton_DoubleClick turns that position into a row object before
                        // raising GridDoubleClick.
                        mGridControl.GridDoubleClick = GridButton_DoubleClick;
                        mGridControl.GridButtonClick = GridButtonClick;
                        mGridControl.GridSelectAdd = GridSelectAdd;
                        mGridControl.GridSelectClear = GridSelectClear;
                        mGridControl.GridSelectRemove = GridSelectRemove;
                    });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 无参数的事件委托
        /// </summary>
        public Action GridClearMateInfo { get; set; }
        /// <summary>
        /// 项目复制
        /// </summary>
        public Action<object, object> GridCopyItem { get; set; }
        /// <summary>
        /// 表格行被双击事件
        /// </summary>
        public Action<object> GridDoubleClick { get; set; }
        /// <summary>
        /// 编辑器加载，对表格的编辑框进行自动初始化操作
        /// </summary>
        public Action GridEditorLoad { get; set; }
        /// <summary>
        /// 用来权限控制，对表格数据读取进行过滤
        /// </summary>
        public Func<DBKey, List<long>, SqlColumn[], List<object>> GridLoadData { get; set; }

        /// <summary>
        /// 表格已选中行发生变化
        /// </summary>
        public Action<int, int> GridSelectCountChanged { get; set; }
        /// <summary>
        /// 请求未排序的Index索引
        /// </summary>
        public Func<DBKey, List<SqlWhere>, List<SqlSort>, SqlColumn, DbCommand> GridSelectIndexCommand { get; set; }
        /// <summary>
        /// 设置选中值
        /// </summary>
        public Action<object, bool> GridSetSelectValue { get; set; }
        /// <summary>
        /// 有按钮被点击事件
        /// </summary>
        public Action<long> GridButtonClick { get; set; }
        /// <summary>
        /// 表格被选择一行
        /// </summary>
        public Action<long> GridSelectAdd { get; set; }
        /// <summary>
        /// 表格取消一行选择
        /// </summary>
        public Action<long> GridSelectRemove { get; set; }
        /// <summary>
        /// 表格取消所有选择
        /// </summary>
        public Action GridSelectClear { get; set; }
        /// <summary>
        /// 表格排序事件
        /// </summary>
        public Action<string, ListSortDirection?> GridSortBindingDataIndex { get; set; }
        /// <summary>
        /// 更新编辑器
        /// </summary>
        public Action GridUpdateEditData { get; set; }
        /// <summary>
        /// 更新记录数
        /// </summary>
        public Action GridUpdateRecordCount { get; set; }
        /// <summary>
        /// 默认排序
        /// </summary>
        public List<SqlSort> DefaultSorts { get; set; }
        /// <summary>
        /// 显示列
        /// </summary>
        public SqlColumn[] ShowColumns { get; set; }
        /// <summary>
        /// 唯一标识的列名
        /// </summary>
        public SqlColumn IndexColumn { get; set; }
        /// <summary>
        /// 数据是否完成绑定，false为表格正在读取，true为表格已经读取完成
        /// </summary>
        public bool BindingComplate { get; set; }

        #endregion 构造函数与初始化
        #region 公共方法
        #region 通过Index范围获取数据，Index从0开始，为空安全方法
        /// <summary>
        /// 对DataGrid数据进行增减加载
        /// </summary>
        public void ToBindingDataAddDelete(DBKey key, List<long> addDatas, List<long> deleteuuids)
        {
            try
            {
                // The change is applied only when the key matches the one the current index was
                // loaded for, compared by ToString; changes for any other key, or any call before
                // a load, are ignored.
                if (key != null && mIndex.indexKey != null && mIndex.indexKey.ToString() == key.ToString())
                {
                    if (addDatas != null)
                    {
                        // New ids are put at the front of the index, not the end.
                        mIndex.AddFirst( addDatas);
                    }
                    if (deleteuuids != null)
                    {
                        // Deleted ids are removed both from the index and from the control's
                        // selection and position map, so ToGetSelected no longer returns them.
                        // Neither branch refreshes the display; ToBindingDataUpdate does that.
                        mIndex.Remove(deleteuuids);

                         mGridControl.DicIndexPosRemove(deleteuuids);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 对DataGrid数据进行清理
        /// </summary>
        public void ToBindingDataClear()
        {
            try
            {
                //清空数据
                if (mDataRead != null)
                {
                    // The pending index read is cancelled first, so that no further ids are
                    // appended after the index is emptied.
                    mDataRead.ClearTask();
                }
                // Resets the index, the display and the batch threshold, and marks the binding
                // complete.
                DataGridClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// 对DataGrid数据进行刷新
        /// </summary>
        public void ToBindingDataUpdate(DBKey key)
        {
            try
            {
                // The display is refreshed only for the currently loaded key, using the same
                // ToString comparison as ToBindingDataAddDelete.
                if (key != null && mIndex.indexKey != null && mIndex.indexKey.ToString() == key.ToString())
                {
                    GridRefreshDataGrid();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 公共方法，表格数据绑定

        /// <summary>
        /// 根据数据库的表名和sql对表格进行数据初始化
        /// </summary>
        /// <param name="key">数据库</param>
        /// <param name="wheres">过滤条件</param>
        /// <param name="sorts">排序条件</param>
        public void ToLoadBindingDataIndex(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            try
            {
                {
                    // Shows the busy sign; it is hidden again by the first Task_CallBack or by
                    // DataGridClear.
                    GridSetSelectValueEnable(true);
                    lock (mLockObj)
                    {
                        //关联数据为空时，清除绑定的数据
                        mGridControl.BindingDataClear();
                        //清除显示的名称
                        if (GridClearMateInfo != null)
                        {
                            GridClearMateInfo();
                        }
                        //默认排序不会被重置
                        if (sorts == null || sorts.Count == 0)
                        {
                            // When the caller gives no sort, DefaultSorts is used; an empty list
                            // also counts as no sort.
                            if (DefaultSorts != null)
                            {
                                sorts = DefaultSorts;
                            }
                        }
                        // The index is emptied and tagged with the new key before the task starts,
                        // so the key checks in ToBindingDataAddDelete and ToBindingDataUpdate
                        // already match the new load.
                        mIndex.Clear();
                        mIndex.indexKey = key;
                        if (GridSelectIndexCommand != null)
                        {
                            // The command that returns the row ids is built by the caller through
                            // GridSelectIndexCommand from the key, filters, sorts and IndexColumn;
                            // without that callback no read is started.
                            DbCommand cmd = GridSelectIndexCommand(key, wheres, sorts, IndexColumn);
                            // The reader is created once and reused for later loads, so
                            // TaskIndexColumn keeps the IndexColumn name that was set at the first
                            // load. IndexColumn must be set before the first call.
                            if (mDataRead == null)
                            {
                                mDataRead = new DataGridTask();
                                mDataRead.TaskReadIndex = Task_CallBack;
                                mDataRead.TaskClearIndex = Task_Clear;
                                mDataRead.TaskIndexColumn = IndexColumn.ColumnName;
                            }
                            // Hands the key and command to the reader, which reports each id
                            // through Task_CallBack and a reset through Task_Clear.
                            mDataRead.AddTask(key, cmd);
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
        #region 获取表格对应数据状态
        /// <summary>
        /// 获取Grid所有行ID
        /// </summary>
        public List<long> ToGetIndexAll()
        {
            try
            {
                // Returns an empty list instead of throwing if the index read fails.
                return mIndex.GetAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return new List<long>();
            }
        }

        /// <summary>
        /// 获取Grid的行数
        /// </summary>
        public int ToGetIndexCount()
        {
            try
            {
                return mIndex.GetCount();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// 获取Grid所有选中的行ID
        /// </summary>
        public List<long> ToGetSelected()
        {
            try
            {
                // Copies the ids of the shared selection dictionary into a new list.
                return mSelectIndexDic.Keys.ToList();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return new List<long>();
            }
        }
        /// <summary>
        /// 获取Grid选中行数
        /// </summary>
        public int ToGetSelectCount()
        {
            try
            {
                return mSelectIndexDic.Count;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return 0;
            }
        }
        #endregion
        #region 设置表格对应行状态
        /// <summary>
        /// 清除已选择行
        /// </summary>
        public void ToClearSelect()
        {
            try
            {
                // Selection is cleared through the control, which owns the changes to the shared
                // dictionary.
                mGridControl.DicIndexPosClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置某行为已选择行
        /// </summary>
        /// <param name="index"></param>
        public void ToSetSelect(long index)
        {
            try
            {
                 // The id is added to the control's selection map with 0 as its value.
                 mGridControl.DicIndexPosAdd(index, 0);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #endregion 公共方法
        #region 内部变量定义

        /// <summary>
        /// 数据读取器
        /// </summary>
        DataGridTask mDataRead { get; set; }
        /// <summary>
        /// 表格行索引
        /// </summary>
        JwDataGridIndex mIndex = null;
        /// <summary>
        /// 已选择的项目
        /// </summary>
        ConcurrentDictionary<long, int> mSelectIndexDic = null;
        /// <summary>
        /// 数据的临时读取数量
        /// </summary>
        int mReadCountTemp;
        /// <summary>
        /// 调用对象
        /// </summary>
        private object mLockObj = null;
        /// <summary>
        /// 最大读取数量
        /// </summary>
        private int mMaxReadCount;
        /// <summary>
        /// 每次读取数量
        /// </summary>
        private int mPreReadCount;
        /// <summary>
        /// 表格控件
        /// </summary>
        private CustomDataGrid mGridControl = null;
        /// <summary>
        /// 表格所在的父控件
        /// </summary>
        private UserControl mDataGridParent = null;
        /// <summary>
        /// 表格滚动条
        /// </summary>
        private ScrollBar mScrollBar = null;
        /// <summary>
        /// 加载动画
        /// </summary>
        private EditorBusySign mBusySign = null;
        /// <summary>
        /// 数据加载状态
        /// </summary>
        private bool mLoadDataSignState = false;
        #endregion 内部变量定义

        #region 事件处理
        /// <summary>
        /// 数据索引读取完成事件回调函数
        /// </summary>
        private void Task_CallBack(long index, bool end)
        {
            try
            {
                // Called for each id streamed by the reader; the first call hides the busy sign,
                // and later calls return early in GridSetSelectValueEnable because the state has
                // not changed.
                GridSetSelectValueEnable(false);
                // When end is true the read has finished: the threshold is reset, the scroll range
                // and the display are refreshed once more with the final count, and the index
                // argument is ignored.
                BindingComplate = end;
                if (BindingComplate)
                {
                    mReadCountTemp = mPreReadCount;
                    UpdateBindingScroll();
                    GridRefreshDataGrid();
                    return;
                }
                // An index of -1 adds nothing to the list.
                if (index != -1)
                {
                    // The count is taken before the append, so the batch test below runs on the
                    // number of ids already stored.
                    int c = mIndex.GetCount();
                    mIndex.AddLast(new List<long> { index } );

                    // Refreshes only at batch boundaries to avoid updating the UI for every id.
                    // With a per-read count of 100 and a maximum of 1000, updates happen at counts
                    // 100, 200, 400, 800, 1000, 2000, 3000 and so on.
                    if (c != 0 && c % mReadCountTemp == 0)
                    {
                        UpdateBindingScroll();
                        // Only at the first full batch are the visible rows loaded, so the user
                        // sees the first page early; later batches only extend the scroll range.
                        if (c == mPreReadCount)
                        {
                            GridRefreshDataGrid();
                        }
                        // Doubling the threshold makes refreshes rarer as the list grows, and the
                        // cap keeps them at most mMaxReadCount ids apart.
                        mReadCountTemp = mReadCountTemp * 2;
                        if (mReadCountTemp >= mMaxReadCount)
                        {
                            mReadCountTemp = mMaxReadCount;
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
        /// 数据索引读取清除通知
        /// </summary>
        private void Task_Clear()
        {
            try
            {
                // Called by the reader when it resets, so the display is emptied in the same way
                // as in ToBindingDataClear.
                DataGridClear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 滚动条位置变化发生
        /// </summary>
        private ObservableCollection<object> GridDataLoadByPost(int post, int postRecordCount)
        {
            ObservableCollection<object> result = new ObservableCollection<object>();
            try
            {
                ConcurrentDictionary<long, int> tempIndexDic = new ConcurrentDictionary<long, int>();
                List<long> indexs = new List<long>();
                // The whole range must lie inside the index. For example, with 50 ids, post 45 and
                // count 10, the last position 54 is out of range, so no ids are taken and
                // GridLoadData receives an empty list.
                if (post + postRecordCount - 1 < mIndex.GetCount())
                {
                    indexs = this.mIndex.GetByPosRange(post, postRecordCount);
                }
                if (indexs != null && indexs.Count > 0)
                {
                    for (int i = 0; i < indexs.Count; i++)
                    {
                        tempIndexDic[indexs[i]] = post + i;
                    }
                }
                if (GridLoadData != null)
                {
                    // Row objects come from the caller through GridLoadData, which may filter
                    // them, so the result can have fewer items than the ids requested. They are
                    // returned in the order GridLoadData gives them.
                    List<object> gridDatas = GridLoadData(mIndex.indexKey, indexs, ShowColumns);
                    foreach (var gridData in gridDatas)
                    {
                        result.Add(gridData);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return result;
        }
        private void mDataGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Forwards the parent's mouse move to the grid control with the original sender
                // and arguments.
                mGridControl.ParentControl_PreviewMouseMove(sender, e);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 函数成员

        /// <summary>
        /// 更新数据加载状态
        /// </summary>
        private void UpdateBindingScroll()
        {
            try
            {
                // Passes the current id count to the control so that the scroll range covers all
                // ids read so far, then notifies the record count listener.
                mGridControl.UpdateBindingScroll(mIndex.GetCount());
                if (GridUpdateRecordCount != null)
                {
                    GridUpdateRecordCount();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除数据显示
        /// </summary>
        private void DataGridClear()
        {
            try
            {
                // Hides the busy sign, because nothing is being loaded after a clear.
                GridSetSelectValueEnable(false);
                //清空GRID
                mReadCountTemp = mPreReadCount;
                if (mIndex != null)
                {

                    // Empties the index but keeps its key, so the key checks in
                    // ToBindingDataAddDelete and ToBindingDataUpdate still match the last loaded
                    // key.
                    mIndex.Clear();
                }
                mGridControl.BindingDataClear();
                if (GridClearMateInfo != null)
                {
                    GridClearMateInfo();
                }
                // Marks the binding complete with zero rows, then pushes the empty count to the
                // scroll range and the display.
                BindingComplate = true;
                UpdateBindingScroll();
                GridRefreshDataGrid();
                // Forces a garbage collection after dropping the previous rows and ids.
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// GridSelectSelectValueChange用于标识数据正在加载的时间，启动该方法后当选择GridView的时候不触发相应的事件，只更新对应的Gview状态
        /// </summary>
        /// <param name="state"></param>
        private void GridSetSelectValueEnable(bool state)
        {
            try
            {
                // The state test and change are done under a lock on this helper, since callbacks
                // from the reader and calls from the UI can both change the state.
                lock (this)
                {
                    // If the state has not changed, nothing is dispatched; this keeps the many
                    // Task_CallBack calls from queuing repeated End calls.
                    if (this.mLoadDataSignState == state)
                    {
                        return;
                    }
                    mLoadDataSignState = state;
                    // The busy sign is a UI element, so Begin or End is run through
                    // InvokeHelper.InvokeOnCheck against the grid control, using the state stored
                    // just above.
                    InvokeHelper.InvokeOnCheck(
                      mGridControl,
                       () =>
                       {
                           try
                           {
                               //检测数据是否完成，如果完成，关闭加载动画
                               if (mBusySign != null)
                               {
                                   if (mLoadDataSignState)
                                   {
                                       mBusySign.Begin();
                                   }
                                   else
                                   {
                                       mBusySign.End();
                                   }
                               }
                           }
                           catch (Exception ex)
                           {
                               LogHelper.Log.Print.Error(ex);
                           }
                       });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("GridSetSelectValueEnable", ex);
            }
        }

        /// <summary>
        /// 数据列表样板跳转
        /// </summary>
        /// <param name="index">样板所在行</param>
        private void GridButton_DoubleClick(int index)
        {
            try
            {
                if(GridDoubleClick != null)
                {
                    // Loads exactly one row at the clicked position through the same path as
                    // scrolling, so GridLoadData filtering also applies to double clicks.
                    ObservableCollection<object> tdsStandard = GridDataLoadByPost(index, 1);
                    if (tdsStandard != null && tdsStandard.Count > 0)
                    {
                        // If the position is out of range or GridLoadData returns nothing,
                        // GridDoubleClick is not raised.
                        GridDoubleClick(tdsStandard[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 对DataGrid的滚动条进行滚动时，获取滚动区间段的UUID数据
        /// </summary>
        /// <param name="start">起始值</param>
        /// <param name="end">结束值</param>
        /// <returns>指定区间段的UUID数据</returns>
        private List<long> GetGridDataByPosition(int start, int end)
        {
            try
            {
                List<long> returnIndexs = new List<long>();
                // The end position is inclusive and must be below the count. For example, start 10
                // and end 19 take 10 ids and need at least 20 ids in the index; otherwise an empty
                // list is returned.
                if (this.mIndex != null && this.mIndex.GetCount() > end)
                {
                    int take = end - start + 1;
                    returnIndexs = this.mIndex.GetByPosRange(start , take);
                    return returnIndexs;
                }
                return returnIndexs;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return new List<long>();
            }
        }

        /// <summary>
        /// DataGridView的滚动条位置发生变化时，根据位置进行数据的加载
        /// </summary>
        /// <param name="post">起始位置</param>
        /// <param name="postRecordCount">读取数量</param>
        /// <returns>DataGridView需要显示的数据集合</returns>
        private ObservableCollection<object> LoadDataGridDataByPosition(int post, int postRecordCount)
        {
            ObservableCollection<object> result = new ObservableCollection<object>();
            try
            {
                ConcurrentDictionary<long, int> tempIndexDic = new ConcurrentDictionary<long, int>();
                List<long> indexs = new List<long>();
                // The same range rule as GridDataLoadByPost applies: a range that runs past the
                // last id yields no ids, and GridLoadData is still called with an empty list.
                if (post + postRecordCount - 1 < mIndex.GetCount())
                {
                    indexs = this.mIndex.GetByPosRange(post, postRecordCount);
                }
                if (indexs != null && indexs.Count > 0)
                {
                    for (int i = 0; i < indexs.Count; i++)
                    {
                        tempIndexDic[indexs[i]] = post + i;
                    }
                }
                if (GridLoadData != null)
                {
                    // The row objects returned here are what the control displays for that
                    // position range.
                    List<object> gridDatas = GridLoadData(mIndex.indexKey, indexs, ShowColumns);

                    foreach (var gridData in gridDatas)
                    {
                        result.Add(gridData);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return result;
        }
        /// <summary>
        /// 检测选择数据并且更新
        /// </summary>
        private void GridSelectCountSelectChanged()
        {
            try
            {
                // Reports how many rows are selected and how many ids are indexed, for example for
                // a "selected of total" display.
                int selectCount = mSelectIndexDic.Count;
                int count = mIndex.GetCount();
                if (GridSelectCountChanged != null)
                {
                    GridSelectCountChanged(selectCount, count);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新UI
        /// </summary>
        private void GridRefreshDataGrid()
        {
            try
            {
                // Makes the control reload its visible rows for the current count, which in turn
                // calls LoadDataGridDataByPosition, and then lets the editor and selection count
                // listeners update.
                mGridControl.UpdateBindingData(mIndex.GetCount());
                if (GridUpdateEditData != null)
                {
                    GridUpdateEditData();
                }
                // The count is read again after the control update, so the reported total is the
                // latest value.
                int count = this.mIndex.GetCount();
                int selectCount = mSelectIndexDic.Count;
                if (GridSelectCountChanged != null)
                {
                    GridSelectCountChanged(selectCount, count);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

    }
}
