/*
 * Keeps every row of an in-memory table in a list and feeds a CustomDataGrid, which pulls rows by
 * position through callbacks wired in InitCustomControl. Selection lives in a dictionary keyed by
 * row position, and the grid receives that same dictionary object. Loading copies each source row
 * into a new T through GridCopyItem but does not refresh the grid. ToBindingDataUpdate then pushes
 * the row count and reports selected/total counts through GridSelectCountChanged. The Grid*
 * callbacks should be set before InitControl, because their current values are copied into the
 * grid at that point.
 */
using Editor.Domain.Common;
using Newtonsoft.Json;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;

namespace Editor.Application.CustomControls.CustomDataGrid
{
    //内存模式下的表格处理类，用于加载和处理内存模式下的数据显示
    public class MemoryGridHelper<T> where T : class, new()
    {
        //表格点击回调
        public Action<long> GridButtonClick { get; set; }

        //表格清空回调
        public Action GridClearMateInfo { get; set; }

        //表格拷贝数据回调
        public Action<object, object> GridCopyItem { get; set; }

        //表格双击回调
        public Action<object> GridDoubleClick { get; set; }

        //选择数据追加
        public Action<long> GridSelectAdd { get; set; }

        //选择数据清除
        public Action GridSelectClear { get; set; }

        //选择数据变化通知上层
        public Action<int, int> GridSelectCountChanged { get; set; }

        //选择数据删除
        public Action<long> GridSelectRemove { get; set; }

        //选择数据设置
        public Action<object, bool> GridSetSelectValue { get; set; }

        //表格数据排序回调
        public Action<string, ListSortDirection?> GridSortBindingDataIndex { get; set; }

        //表格记录更新回调
        public Action GridUpdateRecordCount { get; set; }

        //所有数据集合
        private List<T> MGridBindingData;

        //用于多线程访问的锁
        private object MLockIndex;

        //选择数据内容
        private ConcurrentDictionary<long, int> MSelectIndex;

        //自定义数据表格
        private CustomDataGrid MGrid;

        //父控件
        private Control ParentControl;

        //滚动条对象
        private ScrollBar ScrollBar;

        /// <summary>
        /// 构造参数
        /// </summary>
        /// <param name="aControl">数据表格</param>
        public MemoryGridHelper(Control aDataGridParent, CustomDataGrid aControl, ScrollBar aScrollBar)
        {
            // Created empty here so the null checks in the public methods pass from the start.
            MGridBindingData = new List<T>();

            // Only ToLoadBindingDataIndex takes this lock; the other methods read and change the
            // list without it.
            MLockIndex = MyTools.NewGuid();

            // Keys are positions in MGridBindingData. ToSetSelect stores 0 as the value.
            MSelectIndex = new ConcurrentDictionary<long, int>();
            try
            {
                ParentControl = aDataGridParent;
                MGrid = aControl;
                ScrollBar = aScrollBar;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        #region 公共方法
        /// <summary>
        /// 初始化对象
        /// </summary>
        public void InitControl()
        {
            try
            {
                // The grid and its dispatcher priority go to InvokeHelper together with
                // InitCustomControl. Each call subscribes PreviewMouseMove again, so a second call
                // adds a second handler.
                InvokeHelper.InvokeOnCheck(MGrid, new Action(InitCustomControl), DispatcherPriority.Normal);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="aModel"></param>
        public void ToRemoveBindingData(T aModel)
        {
            if (MGridBindingData != null)
            {
                // Removal compares with Equals. Selection keys are not shifted here, and the grid
                // only sees the change after ToBindingDataUpdate.
                MGridBindingData.Remove(aModel);
            }
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="aModel"></param>
        public void ToInsertBindingData(T aModel)
        {
            if (MGridBindingData != null)
            {
                // Inserting at the front shifts every existing row position by one, so the
                // selection keys are moved by one as well.
                MGridBindingData.Insert(0, aModel);
                // The selection is snapshotted, cleared and rewritten with every key moved up by
                // one, keeping the values. For example, selected positions {0, 3} become {1, 4}.
                KeyValuePair<long, int>[] selected = MSelectIndex.ToArray();
                MSelectIndex.Clear();
                foreach (KeyValuePair<long, int> item in selected)
                {
                    MSelectIndex[item.Key + 1] = item.Value;
                }
            }
        }

        /// <summary>
        /// 清空表格数据
        /// </summary>
        public void ToBindingDataClear()
        {
            try
            {
                ThreadClearTable();
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void ToBindingDataUpdate()
        {
            try
            {
                if (MGridBindingData != null)
                {
                    // Pushes the current row count to the grid and reports selected/total counts.
                    ThreadSetControlPropertyValue();
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 清除所有选择
        /// </summary>
        public void ToClearSelect()
        {
            try
            {
                // Clearing goes through the grid rather than through MSelectIndex directly.
                MGrid.DicIndexPosClear();
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 获取表格的选择记录数量
        /// </summary>
        /// <returns></returns>
        public int ToGetSelectCount()
        {
            try
            {
                return MSelectIndex.Count;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return 0;
            }
        }

        /// <summary>
        /// 获取选择数据
        /// </summary>
        /// <returns></returns>
        public List<T> ToGetSelectedDatas()
        {
            try
            {
                List<T> datas = null;
                // With nothing selected this returns null rather than an empty list. Rows come in
                // dictionary enumeration order, not in row order.
                if (MSelectIndex != null && MSelectIndex.Count > 0)
                {
                    List<long> indexlist = MSelectIndex.Keys.ToList();
                    datas = new List<T>();
                    foreach (long index in indexlist)
                    {
                        int intIndex = MyConvert.ToInt(index);
                        // Positions past the end are skipped; for example, key 10 with 8 rows adds
                        // nothing.
                        if (MGridBindingData.Count > intIndex)
                        {
                            T model = MGridBindingData[intIndex];
                            datas.Add(model);
                        }
                    }
                }
                return datas;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 获取所有的内存数据
        /// </summary>
        /// <returns></returns>
        public List<T> ToGetAllDatas()
        {
            // Returns the live list, not a copy. A later ToLoadBindingDataIndex clears that list
            // and swaps in a new one.
            return MGridBindingData;
        }

        /// <summary>
        /// 新数据填充表格
        /// </summary>
        /// <param name="aSource"></param>
        public void ToLoadBindingDataIndex(List<T> aSource)
        {
            try
            {
                lock (MLockIndex)
                {
                    //数据表格清空
                    MGrid.BindingDataClear();

                    //清除表格动态关联属性数据
                    if (GridClearMateInfo != null)
                    {
                        GridClearMateInfo();
                    }

                    //复制数据到内存集合
                    List<T> oldDatas = new List<T>();
                    // If GridCopyItem is unset, the first row throws. The error is logged, the
                    // grid has already been cleared and the old rows stay. An empty source simply
                    // leaves an empty list.
                    for (int i = 0; i < aSource.Count; i++)
                    {
                        T t = new T();
                        GridCopyItem(t, aSource[i]);
                        oldDatas.Add(t);
                    }
                    // Selection keys are not touched here, and the new count reaches the grid only
                    // through a later ToBindingDataUpdate.
                    MGridBindingData.Clear();
                    MGridBindingData = oldDatas;
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 设置选择的数据
        /// </summary>
        /// <param name="index"></param>
        public void ToSetSelect(long index)
        {
            try
            {
                // Selection is added through the grid, with 0 as the value.
                MGrid.DicIndexPosAdd(index, 0);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 清空表格数据
        /// </summary>
        private void ThreadClearTable()
        {
            try
            {
                //清空表格数据
                MGridBindingData.Clear();
                //UI展示清空
                MGrid.BindingDataClear();

                if (GridClearMateInfo != null)
                {
                    GridClearMateInfo();
                }

                //刷新数据展示条数信息
                UpdateDataCount();
                // The list is emptied first, so the scroll range, the record count callback and
                // the selected/total report all see 0 rows.
                ThreadSetControlPropertyValue();
                GC.Collect();
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 获取指定位置的数据
        /// </summary>
        private ObservableCollection<object> GetModelsByIndices(int aIndex, int aCount)
        {
            ObservableCollection<object> source = new ObservableCollection<object>();
            try
            {
                // GetRange throws when the range runs past the end. The error is logged and an
                // empty collection is returned.
                List<T> datas = MGridBindingData.GetRange(aIndex, aCount);
                if (datas != null && datas.Count > 0)
                {
                    foreach (T model in datas)
                    {
                        source.Add(model);
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
            return source;
        }

        /// <summary>
        /// 父控件鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParentControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                MGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 刷新数据的绑定数据
        /// </summary>
        private void ThreadSetControlPropertyValue()
        {
            try
            {
                //更新表格显示数据
                MGrid.UpdateBindingData(MGridBindingData.Count);

                //更新选择条数
                int selectCount = MSelectIndex.Count;
                int totalCount = MGridBindingData.Count;

                //选择数据变化
                if (GridSelectCountChanged != null)
                {
                    GridSelectCountChanged(selectCount, totalCount);
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 刷新数据的显示条数
        /// </summary>
        private void UpdateDataCount()
        {
            try
            {
                MGrid.UpdateBindingScroll(MGridBindingData.Count);

                if (GridUpdateRecordCount != null)
                {
                    GridUpdateRecordCount();
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 选择控件双击
        /// </summary>
        private void MGrid_DoubleClick(int index)
        {
            try
            {
                if (GridDoubleClick != null)
                {
                    ObservableCollection<object> models = GetModelsByIndices(index, 1);
                    if (models != null && models.Count > 0)
                    {
                        GridDoubleClick(models[0]);
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 获取索引号
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private List<long> MGrid_GetIndexByPost(int index, int count)
        {
            try
            {
                List<long> positions = new List<long>();
                // The upper bound is inclusive: index 2 and count 5 give positions 2, 3, 4 and 5.
                // When count is below index, the list is empty.
                for (int i = index; i <= count; i++)
                {
                    positions.Add(i);
                }
                return positions;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return new List<long>();
            }
        }

        /// <summary>
        /// 将当前选择的记录数展示到Ui上
        /// </summary>
        private void UpdateSelectCountToUi()
        {
            try
            {
                int intSelectCount = MSelectIndex.Count;
                int intTotalCount = MGridBindingData.Count;

                //选择数据变化
                GridSelectCountChanged(intSelectCount, intTotalCount);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 获取某个位置的内存数据
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<object> MGrid_GetDataByPost(int aBeginIndex, int aCount)
        {
            ObservableCollection<object> result = new ObservableCollection<object>();
            try
            {
                // Requests past the end are clipped; for example, begin 95 and count 10 with 100
                // rows yield 5 items. Each item is a new T filled by GridCopyItem, so the grid
                // receives separate objects rather than the stored rows.
                int intEndIndex = aBeginIndex + aCount;
                for (int i = aBeginIndex; i < intEndIndex; i++)
                {
                    if (MGridBindingData.Count > i)
                    {
                        T tempModel = new T();
                        GridCopyItem(tempModel, MGridBindingData[i]);
                        result.Add(tempModel);
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error("获取某个位置的内存数据:", error);
            }
            return result;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitCustomControl()
        {
            //表格控件初始化
            ParentControl.PreviewMouseMove += ParentControl_PreviewMouseMove;
            // The grid gets the same dictionary object, so selections it records appear in
            // ToGetSelectCount and ToGetSelectedDatas.
            MGrid.SelectIndexDic = MSelectIndex;
            MGrid.MScrollBar = ScrollBar;
            // The selection dictionary and scroll bar are assigned before the grid's own
            // initialisation runs.
            MGrid.InitControl();

            //将动态数据的关联对象属性传递给MGrid
            MGrid.GridCopyItem = GridCopyItem;

            //选择事件
            MGrid.GridGetIndexByPost = MGrid_GetIndexByPost;
            //动态数据获取回调
            MGrid.GridLoadDataByPost = MGrid_GetDataByPost;

            MGrid.GridSetSelectValue = GridSetSelectValue;
            MGrid.GridSortBindingDataIndex = GridSortBindingDataIndex;
            // Grid selection changes pass through UpdateSelectCountToUi, which adds the current
            // selected and total counts.
            MGrid.GridSelectCountChanged = UpdateSelectCountToUi;
            MGrid.GridDoubleClick = MGrid_DoubleClick;
            MGrid.GridButtonClick = GridButtonClick;
            MGrid.GridSelectAdd = GridSelectAdd;
            MGrid.GridSelectClear = GridSelectClear;
            MGrid.GridSelectRemove = GridSelectRemove;
        }
        #endregion
    }
}
