/*
 * Connects a virtualized CustomTreeView and its ScrollBar to an in-memory TreeViewIndex that a
 * TreeViewTask loader fills through callbacks. InitControl must run first: it builds the index and
 * the task, then installs the callbacks. Through them the control asks for rows by position and
 * reports clicks and expand toggles, and the task pushes roots and children into the index. Each
 * row the control receives is a new TreeViewModel built from an index node, so changes to nodes
 * show only after the control asks for data again. Public methods address nodes by a long index,
 * the same value stored as each row's UUID, and they log exceptions rather than throw them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.BLL.Factory;
using Pro.Common;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// Node structure and selection live in TreeIndex and loading lives in TaskData. This class
    /// routes between them and MTree, calls CallbackTreeSelectChanged after selection changes and
    /// CallbackTreeLoadingComplete after a load finishes, and keeps the batch counters that pace
    /// refreshes while loading.
    /// </summary>
    public class TreeViewHelper
    {
        /// <summary>
        /// 树信号,用于外部判定树状态
        /// </summary>
        public DBKey TreeKey;
        /// <summary>
        /// 控制树
        /// </summary>
        private CustomTreeView MTree;
        /// <summary>
        /// 任务批量数量
        /// </summary>
        private int MTask_Batch;
        /// <summary>
        /// 任务批量最大数量,数据超过此值将不再处理
        /// </summary>
        private int MTask_Batch_Max;
        /// <summary>
        /// 树刷新批量
        /// </summary>
        private int MRefresh_Batch;

        /// <summary>
        /// 设置同步滚动条
        /// </summary>
        private ScrollBar MScrollBar;
        /// <summary>
        /// 树状结构
        /// </summary>
        private TreeViewIndex TreeIndex;
        /// <summary>
        /// 异步加载任务列表
        /// </summary>
        private TreeViewTask TaskData;
        /// <summary>
        /// 树选择方式
        /// </summary>
        private TreeViewSelectType MSelectType;
        /// <summary>
        /// 显示项目列表
        /// </summary>
        private List<EDataType> ViewItemType;

        /// <summary>
        /// 加载完成事件
        /// </summary>
        public Action<TreeViewSearchTask> CallbackTreeLoadingComplete;
        /// <summary>
        /// 选择项目发生变化
        /// </summary>
        public Action<long> CallbackTreeSelectChanged;

        /// <summary>
        /// Only the batch sizes are set here. The control, scroll bar, index and task stay null
        /// until InitControl runs, so before then the guarded methods return early or return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeViewHelper()
        {
            // Start value of the scroll-refresh interval used while loading. The add-child
            // callbacks in InitTask raise it to 2 * MRefresh_Batch, and the completion handler
            // sets it back to MRefresh_Batch.
            MTask_Batch = 50;
            // Ceiling for MTask_Batch. With MRefresh_Batch at 50 the raised value is 100, so the
            // cap only matters if these numbers are changed.
            MTask_Batch_Max = 5000;
            // Node count at which the single early data refresh happens during a load, so the
            // first rows appear before the load ends.
            MRefresh_Batch = 50;
        }
        /// <summary>
        /// 根据索引定位显示区域
        /// </summary>
        /// <param name="index"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BringInto(long index)
        {
            // Opens the node's collapsed ancestors, then scrolls so its row sits about a third of
            // a page below the top. Nothing happens without both control and scroll bar, or when
            // the index has no node.
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    var node = TreeIndex.GetNodeFromIndex(index);
                    if (node != null)
                    {
                        var post = -1;
                        if (node.Data.ItemType == EDataType.Account)
                        {
                            post = 0;
                        }
                        else
                        {
                            // A non-account node needs its collapsed ancestors expanded first,
                            // otherwise its row has no place in the flattened list whose position
                            // is read below.
                            SetTreeExpand(TreeIndex, node);
                        }
                        // The expanded row count is pushed to the control before the scroll value
                        // is computed and set.
                        UpdateData();
                        // The row position is always taken from the index here, after expansion,
                        // for the account row as well as other item types.
                        post = TreeIndex.GetPostFromIndex(index);
                        InvokeHelper.Invoke(MTree, () =>
                        {
                            // When all rows fit in one page there is nothing to scroll, so the bar
                            // goes to the top.
                            if (MTree.TotalCount <= MTree.PageSize)
                            {
                                MScrollBar.Value = 0;
                            }
                            else
                            {
                                // Integer third of the page. With PageSize 30, mid is 10: a row at
                                // position 25 gives a scroll value of 15, and a row at position 7
                                // gives 0.
                                var mid = MTree.PageSize / 3;
                                if (post <= mid)
                                {
                                    MScrollBar.Value = 0;
                                }
                                else
                                {
                                    MScrollBar.Value = post - mid;
                                }
                            }
                        }, DispatcherPriority.Normal);
                        // Both refreshes run after the scroll value is set, with the count that
                        // includes the expanded rows.
                        MTree.UpdateBindingScroll(TreeIndex.Count);
                        MTree.UpdateBindingData(TreeIndex.Count);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 清除控件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearControl()
        {
            // Waits for TaskData to report LoadCompleted, then empties the index and the control's
            // bound rows. It then refreshes the control with the count read after the clear.
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    //等待加载完成
                    var stopwatch = new Stopwatch();
                    stopwatch.Start();
                    // Polls every 10 ms and calls DoEventHelper.DoEvent between polls. After 10
                    // seconds it stops waiting and clears even if the load has not completed.
                    while (TaskData.LoadCompleted == false)
                    {
                        Thread.Sleep(10);
                        DoEventHelper.DoEvent();
                        if (stopwatch.Elapsed.TotalSeconds > 10)
                        {
                            break;
                        }
                    }
                    stopwatch.Stop();
                    // The index is cleared before the bound rows, so the two refresh calls below
                    // read TreeIndex.Count after the clear.
                    TreeIndex.Clear();
                    MTree.BindingDataClear();
                    MTree.UpdateBindingScroll(TreeIndex.Count);
                    MTree.UpdateBindingData(TreeIndex.Count);

                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="aTree"></param>
        /// <param name="aBar"></param>
        /// <param name="aSelectType"></param>
        /// <param name="aViewItemTypes"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitControl(CustomTreeView aTree, ScrollBar aBar, TreeViewSelectType aSelectType, params EDataType[] aViewItemTypes)
        {
            // Call this before any other method, because most of them test the control and scroll
            // bar stored here. Each call replaces TreeIndex and TaskData with new instances and
            // installs all callbacks again.
            try
            {
                MTree = aTree;
                MScrollBar = aBar;
                MSelectType = aSelectType;
                // The params array is copied into a list. If no types are passed, the list is
                // empty.
                ViewItemType = aViewItemTypes.ToList();

                //初始化
                TreeIndex = new TreeViewIndex(aSelectType);
                // TaskData gets the same item types. It must exist before InitTask, which assigns
                // its callbacks.
                TaskData = new TreeViewTask(aViewItemTypes);
                //初始化tree控件的绑定事件
                InitControl();
                //初始化task的事件
                InitTask();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 加载树数据
        /// </summary>
        /// <param name="model"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Loading(TreeViewSearchTask model)
        {
            // Stores the search key on both this helper and the index before the load starts. The
            // status lookups in TreeLoadDataByPost and the TreeKey check in the completion handler
            // then use the new key.
            try
            {
                if (MTree == null) return;

                TreeKey = model.Key;
                if (TreeIndex != null) TreeIndex.IndexKey = model.Key;
                // Nodes then arrive through TaskAddRoot, TaskAddChild and TaskAddChilds, and
                // TaskLoadingComplete handles the end. All of these are set in InitTask.
                TaskData.TreeLoading(model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 选择并显示项目
        /// </summary>
        /// <param name="index"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectAndBringIntoItem(long index)
        {
            // Looks the node up by index, then passes its UUID to ToBringIntoSelect and BringInto,
            // while the callback receives the index given by the caller. This method checks only
            // MTree; BringInto also needs the scroll bar and does nothing without it.
            try
            {
                if (MTree != null)
                {
                    var node = TreeIndex.GetNodeFromIndex(index);
                    if (node != null)
                    {
                        TreeIndex.ToBringIntoSelect(node.Data.UUID);
                        BringInto(node.Data.UUID);
                        if (CallbackTreeSelectChanged != null) CallbackTreeSelectChanged(index);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置选择模式
        /// </summary>
        /// <param name="aClickType"></param>
        /// <param name="index"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToMultiSelect(TreeViewClickType aClickType, long index)
        {
            // Forwards the click type and the node's UUID to TreeIndex.ToMultiSelect with true as
            // the third argument. When no node is found, neither the index nor the callback is
            // touched. The control is not refreshed here.
            try
            {
                if (MTree != null)
                {
                    var node = TreeIndex.GetNodeFromIndex(index);
                    if (node != null)
                    {
                        TreeIndex.ToMultiSelect(aClickType, node.Data.UUID, true);
                        if (CallbackTreeSelectChanged != null) CallbackTreeSelectChanged(index);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置单选模式
        /// </summary>
        /// <param name="index"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToSingleSelect(long index)
        {
            // Single-select counterpart: TreeIndex.SingleSelectChanged receives the UUID. Unlike
            // SelectAndBringIntoItem, it neither selects for bringing into view nor scrolls.
            try
            {
                if (MTree != null)
                {
                    var node = TreeIndex.GetNodeFromIndex(index);
                    if (node != null)
                    {
                        TreeIndex.SingleSelectChanged(node.Data.UUID);
                        if (CallbackTreeSelectChanged != null) CallbackTreeSelectChanged(index);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新数据，在树节点结构发生变更时，需要通知控件更新数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateData()
        {
            // Scroll range first, then data, the order used throughout this class. Callers need
            // this after AddNode, RemoveNode, UpdateName or UpdatePause, which change the index
            // without notifying the control.
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    MTree.UpdateBindingScroll(TreeIndex.Count);
                    MTree.UpdateBindingData(TreeIndex.Count);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置树节点的展开状态
        /// </summary>
        /// <param name="treeIndex"></param>
        /// <param name="node"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTreeExpand(TreeViewIndex treeIndex, TreeViewNode node)
        {
            // Recurses upward before expanding, so ancestors open from the top down. Example: root
            // R and child A, both collapsed, above node N. The call on N recurses to A, then to R,
            // which has no parent and returns. Then R is expanded, then A. Recursion stops at the
            // first ancestor that is already expanded.
            try
            {
                if (node == null)
                {
                    return;
                }
                if (node.Parent == null)
                {
                    return;
                }
                var parent = node.Parent as TreeViewNode;
                if (parent.IsExpand == false)
                {
                    SetTreeExpand(treeIndex, parent);
                    treeIndex.ExpandChild(parent.Data.UUID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 获取组节点
        /// </summary>
        /// <param name="planIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TreeViewNode> GetGroupNodes(long planIndex)
        {
            // Returns null both before initialization and on failure, so callers must read null as
            // "no result", not as an empty list.
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    return TreeIndex.GetGroupNodes(planIndex);
                }
                return null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// 获取节点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeViewNode GetNodeFromIndex(long index)
        {
            // node stays null unless the helper is initialized and the lookup succeeds. An
            // exception also leaves it null.
            TreeViewNode node = null;
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    node = TreeIndex.GetNodeFromIndex(index);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return node;
        }
        /// <summary>
        /// 获取计划节点
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TreeViewNode> GetPlanNodes()
        {
            // Same null rules as GetGroupNodes.
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    return TreeIndex.GetPlanNodes();
                }
                return null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// 根据类型获取选择的的索引
        /// </summary>
        /// <param name="ItemType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetSelectIndex(EDataType ItemType)
        {
            // The index's result is returned as an untyped object. The completion handler in
            // InitTask converts the result of this same call with MyConvert.ToLong.
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    return TreeIndex.GetSelectIndex(ItemType);
                }
                return null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// 获取树中过滤的计划
        /// </summary>
        /// <param name="oPlanList"></param>
        /// <param name="oGroupList"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetFilterIndex(out List<long> oPlanList, out List<long> oGroupList)
        {
            // Both out lists are set to null first. Callers get null, not empty lists, when the
            // helper is uninitialized or the index call throws.
            oPlanList = null;
            oGroupList = null;
            try
            {
                if (TreeIndex != null && MTree != null && MScrollBar != null)
                {
                    TreeIndex.GetFilterIndex(out oPlanList, out oGroupList);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return;
            }
        }
        /// <summary>
        /// 添加下属节点
        /// </summary>
        /// <param name="parentIndex"></param>
        /// <param name="data"></param>
        /// <param name="istail"></param>
        /// <param name="select"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNode(long parentIndex, TreeViewIndexData data, bool istail = true, bool select = false)
        {
            // Ignores a parent index of 0 or null data. istail and select go straight to
            // TreeIndex.AddChild. The control is not refreshed, so the caller follows with
            // UpdateData.
            try
            {
                if (parentIndex == 0 || data == null)
                {
                    return;
                }
                TreeIndex.AddChild(parentIndex, data, istail, select);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 移除节点
        /// </summary>
        /// <param name="index"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveNode(long index)
        {
            // Changes only the index. If InitControl has not run, the exception from the null
            // index is logged and dropped.
            try
            {
                TreeIndex.Remove(index);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新节点名称
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateName(long index, string name)
        {
            try
            {
                // Changes the node's data in place. Rows already given to the control are separate
                // TreeViewModel objects, so the new name shows only after the control requests
                // data again.
                var node = TreeIndex.GetNodeFromIndex(index);
                if (node != null) node.Data.Name = name;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新节点暂停
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pause"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdatePause(long index, EPause pause)
        {
            try
            {
                // Stores the enum as an int, the form TreeLoadDataByPost copies into
                // TreeViewModel.Pause.
                var node = TreeIndex.GetNodeFromIndex(index);
                if (node != null) node.Data.Pause = (int)pause;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 初始化树控件，并将事件进行绑定
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitControl()
        {
            // Fills the control's callback slots. This is skipped unless both control and scroll
            // bar are set. The lambdas read the TreeIndex and TreeKey fields when they run, not at
            // wiring time, so a later Loading call's key is seen.
            try
            {
                if (MTree != null && MScrollBar != null)
                {
                    MTree.SelectType = MSelectType;
                    MTree.MScrollBar = MScrollBar;
                    MTree.InitControl();
                    
                    //数据拷贝方法
                    MTree.TreeCopyItem = (target, source) =>
                    {
                        try
                        {
                            // Copies only when both objects are TreeViewModel. Any other pair is
                            // left unchanged.
                            var modelA = target as TreeViewModel;
                            var modelB = source as TreeViewModel;
                            if (modelA != null && modelB != null)
                            {
                                modelA.Copy(modelB);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                            return;
                        }
                    };
                    //根据数据索引，获取对应的数据的索引
                    MTree.TreeGetIndexByPost = (start, end) =>
                    {
                        // Maps the position range start to end to node UUIDs. On an exception, the
                        // UUIDs added before it are still returned.
                        List<long> result = new List<long>();
                        try
                        {
                            foreach (var item in TreeIndex.GetRange(start, end))
                            {
                                result.Add(item.Data.UUID);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                        return result;
                    };
                    //根据数据索引，获取对应数据，同时加载一定数量，因为可能存在滚动问题，导致需要的不仅仅只是一行
                    MTree.TreeLoadDataByPost = (start, length) =>
                    {
                        try
                        {
                            var list = new ObservableCollection<object>();
                            // end is inclusive: start 100 with length 20 asks GetRange for
                            // positions 100 to 119.
                            var end = start + length - 1;
                            foreach (var node in TreeIndex.GetRange(start, end))
                            {
                                var data = new TreeViewModel();
                                // Nodes without Data are skipped, so the collection can hold fewer
                                // than length items.
                                if (node.Data != null)
                                {
                                    data.Index = node.Data.UUID;
                                    data.Title = node.Data.Name;
                                    data.Pause = node.Data.Pause;

                                    // Edit status is looked up each time a row is built, with the
                                    // TreeKey set by Loading. A row therefore shows the status at
                                    // the moment it was requested.
                                    data.Status = (int)TreeEditStatusHelper.GetTreeStatus(TreeKey, node.Data.ItemType, node.Data.UUID);
                                    data.ViewItemType = node.Data.ItemType;

                                    // ViewHasChild depends only on the node's child list in the
                                    // index, not on whether the node is expanded.
                                    if (node.Child != null && node.Child.Count > 0)
                                    {
                                        data.ViewHasChild = true;
                                    }
                                    else
                                    {
                                        data.ViewHasChild = false;
                                    }
                                    list.Add(data);
                                }
                            }
                            return list;
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                            // Returns null, not an empty collection, when building fails.
                            return null;
                        }
                    };
                    //设置选择状态
                    MTree.TreeSetSelectValue = (item) =>
                    {
                        try
                        {
                            var data = item as TreeViewModel;
                            if (data != null)
                            {
                                // Selection state is kept only in TreeIndex. Each model asks for
                                // it by its Index, which holds the node UUID.
                                var status = TreeIndex.GetSelectStatus(data.Index);
                                data.ViewSelected = status;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    };
                    //处理树选择事件
                    MTree.TreeSelectChanged = (type, index) =>
                    {
                        try
                        {
                            // The index is updated before the outside callback, so a handler that
                            // calls GetSelectIndex sees the new selection.
                            TreeIndex.SelectChanged(type, index);
                            if (CallbackTreeSelectChanged != null) CallbackTreeSelectChanged(index);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    };
                    
                    //设置展开状态
                    MTree.TreeSetExpandValue = (item) =>
                    {
                        try
                        {
                            var data = item as TreeViewModel;
                            if (data != null)
                            {
                                // Expand state is read from the index by the model's Index, the
                                // same way as the selection state.
                                var isExpand = TreeIndex.GetExpandStatus(data.Index);
                                data.ViewExpanded = isExpand;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    };
                    //处理树展开事件
                    MTree.TreeExpandChanged = (index) =>
                    {
                        try
                        {
                            // A toggle changes how many rows are visible, so both the scroll range
                            // and the data are refreshed with the new count.
                            TreeIndex.ExpandChanged(index);
                            //更新数据
                            var count = TreeIndex.Count;
                            MTree.UpdateBindingScroll(count);
                            MTree.UpdateBindingData(count);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 初始化异步加载任务
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitTask()
        {
            // These callbacks are how loaded nodes enter TreeIndex. They assume InitControl has
            // already set MTree and TreeIndex.
            TaskData.TaskAddChild = (index, data) =>
            {
                try
                {
                    TreeIndex.AddChild(index, data, true, false);
                    var count = TreeIndex.Count;

                    // MTask_Batch is 50 only until the first child arrives, because each call sets
                    // it to 100. For the rest of the load, the scroll range is pushed at counts
                    // 100, 200, 300 and so on.
                    if (count % MTask_Batch == 0)
                    {
                        MTree.UpdateBindingScroll(count);
                    }
                    // Exactly one data refresh, when the count equals 50. Later rows wait for the
                    // completion handler. The test is for equality, so a count that steps past 50
                    // without landing on it skips this refresh.
                    if (count == MRefresh_Batch)
                    {
                        //初次刷新数据，剩下的由主动更新
                        MTree.UpdateBindingData(count);
                    }
                    //设置批量加载数量
                    MTask_Batch = 2 * MRefresh_Batch;
                    if (MTask_Batch >= MTask_Batch_Max)
                    {
                        MTask_Batch = MTask_Batch_Max;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            };
            TaskData.TaskAddChilds = (index, datas) =>
            {
                try
                {
                    // Same pacing as TaskAddChild, but a whole list is added per call. The count
                    // can step over multiples of MTask_Batch and over 50, and the matching
                    // refreshes are then skipped until completion.
                    TreeIndex.AddChilds(index, datas, true, false);
                    var count = TreeIndex.Count;

                    if (count % MTask_Batch == 0)
                    {
                        MTree.UpdateBindingScroll(count);
                    }
                    if (count == MRefresh_Batch)
                    {
                        //初次刷新数据，剩下的由主动更新
                        MTree.UpdateBindingData(count);
                    }
                    //设置批量加载数量
                    MTask_Batch = 2 * MRefresh_Batch;
                    if (MTask_Batch >= MTask_Batch_Max)
                    {
                        MTask_Batch = MTask_Batch_Max;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            };
            TaskData.TaskAddRoot = (data) =>
            {
                try
                {
                    // After the root is added, ExpandChanged is called with its UUID. This changes
                    // the root's expand state and refreshes the control at once, without waiting
                    // for a batch.
                    TreeIndex.AddRoot(data);
                    //更新数据
                    ExpandChanged(data.UUID);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            };
            TaskData.TaskClearIndex = () =>
            {
                try
                {
                    // Empties the index and the bound rows but does not push the new count to the
                    // control. A later refresh, at the latest the completion handler, does that.
                    TreeIndex.Clear();
                    MTree.BindingDataClear();
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            };
            TaskData.TaskLoadingComplete = (task) =>
            {
                try
                {
                    // With single selection, if TreeKey is set and the selected index converts to
                    // 0, the outside handler receives -1 once the load completes.
                    var is_select = TreeIndex.GetSelectIndex(EDataType.All);
                    //注意：初次加载需要发送一个  计划更新的事件
                    if (is_select != null && MSelectType == TreeViewSelectType.Single)
                    {
                        var index = MyConvert.ToLong(is_select);
                        if (TreeKey != null && index == 0)
                        {
                            if (CallbackTreeSelectChanged != null) CallbackTreeSelectChanged(-1);
                        }
                    }

                    // A full refresh with the final count covers everything added after the early
                    // refresh at 50. Then MTask_Batch returns to 50 for the next load, and the
                    // completion callback runs last.
                    var count = TreeIndex.Count;
                    MTree.UpdateBindingScroll(count);
                    MTree.UpdateBindingData(count);
                    //初始化批量数量
                    MTask_Batch = MRefresh_Batch;
                    //加载完成回调
                    if (CallbackTreeLoadingComplete != null) CallbackTreeLoadingComplete(task);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            };
        }
        /// <summary>
        /// 树控件的展开操作
        /// </summary>
        /// <param name="index"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExpandChanged(long index)
        {
            try
            {
                // Same steps as the TreeExpandChanged callback, used for roots added by the task.
                // The control must already be set, or the exception is logged.
                TreeIndex.ExpandChanged(index);
                //更新数据
                var count = TreeIndex.Count;
                MTree.UpdateBindingScroll(count);
                MTree.UpdateBindingData(count);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
