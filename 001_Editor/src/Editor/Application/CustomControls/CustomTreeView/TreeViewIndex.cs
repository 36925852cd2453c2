/*
 * Keeps the rows of a tree view (an account root, its plans, and their groups or keywords) as one
 * doubly linked list of TreeViewNode. Only the rows that are currently visible can be reached from
 * Head, while IndexDict maps the UUID of every added node to its node, whether that node is shown
 * or hidden. Each parent node's Child is another TreeViewIndex that marks where that parent's
 * children start and end in the shared list and how many there are, while the top-level Count is
 * the number of visible rows. AddRoot runs first and AddChild or AddChilds then link rows in;
 * ExpandNode and CollapseNode splice a child span in and out, the Remove methods unlink rows, and
 * GetAt, GetRange and GetPostFromIndex turn positions into nodes and back. Selection is kept apart
 * from the list, in the single or multi mode chosen at construction: one key in
 * SelectIndexSingleDict, or SelectIndexMultiDict mapping a parent's UUID to the UUIDs of its
 * selected children, together with the m_AllSelect flag.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using log4net;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// TreeView 索引类
    /// </summary>
    public class TreeViewIndex
    {
        /// <summary>
        /// Passed to BGroup.GetIndex in GetMultiSelectIndex together with the ids of selection
        /// entries that are empty. While it is null that lookup is skipped, and those ids add
        /// nothing to the result. It is public and is not assigned anywhere in this class, so the
        /// owner has to set it before keyword selections are read.
        /// </summary>
        public DBKey IndexKey;

        /// <summary>
        /// 记录某个节点是否是展开状态
        /// </summary>
        private ConcurrentDictionary<long, TreeViewNode> ExpandStatus = null;

        /// <summary>
        /// 索引字典
        /// </summary>
        private ConcurrentDictionary<long, TreeViewNode> IndexDict = null;

        /// <summary>
        /// 多选节点存储字典 [计划，分组，设备]
        /// </summary>
        private ConcurrentDictionary<long, ConcurrentDictionary<long, long>> SelectIndexMultiDict = null;

        /// <summary>
        /// 是否全选
        /// </summary>
        private bool m_AllSelect = false;

        /// <summary>
        /// 单选节点存储字典
        /// </summary>
        private ConcurrentDictionary<long, long> SelectIndexSingleDict = null;

        /// <summary>
        /// 多线程锁
        /// </summary>
        private object lockobj = null;

        /// <summary>
        /// 树节点的头部
        /// </summary>
        private TreeViewNode Head = null;

        /// <summary>
        /// 计划列表
        /// </summary>
        private List<long> PlanList = null;

        /// <summary>
        /// 树节点的数量
        /// </summary>
        public int Count;

        /// <summary>
        /// 选择类型 0 单选 1 多选
        /// </summary>
        private TreeViewSelectType m_SelectType;

        /// <summary>
        /// 树节点的尾部
        /// </summary>
        private TreeViewNode tail = null;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="model"></param>
		public TreeViewIndex(TreeViewSelectType model)
        {
            //记录某个节点是否是展开状态
            ExpandStatus = new ConcurrentDictionary<long, TreeViewNode>();

            //索引字典
            IndexDict = new ConcurrentDictionary<long, TreeViewNode>();

            //多选节点存储字典
            SelectIndexMultiDict = new ConcurrentDictionary<long, ConcurrentDictionary<long, long>>();

            //单选节点存储字典
            SelectIndexSingleDict = new ConcurrentDictionary<long, long>();

            //多线程锁
            lockobj = MyTools.NewGuid();

            //计划列表
            PlanList = new List<long>();

            //初始化节点个数 应该设置为总节点个数
            Count = 0;

            //初始化头部
            Head = null;

            //初始化尾巴
            tail = null;

            //选择类型
            m_SelectType = model;
        }

        /// <summary>
        /// 插入某个索引下的索引
        /// </summary>
        /// <param name="parentIndex"></param>
        /// <param name="data"></param>
        /// <param name="istail"></param>    
		public TreeViewNode  AddChild(long parentIndex, TreeViewIndexData data, bool istail = true, bool select = false)
        {
            // Looks the parent up by UUID and hands the work to AddChildNode, returning the new
            // node. It returns null when the parent is not in IndexDict, when its entry is null,
            // or when anything throws. The whole call holds the lock on this instance, which is
            // the same lock AddChilds and Remove take, so an insert and a removal on one index do
            // not interleave; AddChildNode then also locks the parent node.
            TreeViewNode parentnode = null;
            try
            {
                lock (this)
                {
                    if (IndexDict.TryGetValue(parentIndex, out parentnode))
                    {
                        if (parentnode != null)
                        {
                            TreeViewNode node = AddChildNode(parentnode, data, istail, select);
                            return node;
                        }
                        return null;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 添加子节点的N个数据
        /// </summary>
        /// <param name="parentIndex"></param>
        /// <param name="datas"></param>
        /// <param name="istail"></param>
        /// <param name="select"></param>
        public void AddChilds(long parentIndex, List<TreeViewIndexData> datas, bool istail = true, bool select = false)
        {
            // Nothing is added while App.IsClosing is set. Every item goes under the same parent
            // with the same istail and select flags, in list order, under one lock on this
            // instance; an unknown parent is skipped without a log entry. With istail false each
            // item becomes the new first child, so items a, b and c end up shown as c, b, a.
            if (App.IsClosing)
            {
                return;
            }
            TreeViewNode parentnode = null;
            try
            {
                lock (this)
                {
                    if (IndexDict.TryGetValue(parentIndex, out parentnode) && parentnode != null)
                    {
                        foreach (TreeViewIndexData data in datas)
                        {
                            AddChildNode(parentnode, data, istail, select);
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
        /// 加载根节点
        /// </summary>
        /// <param name="data"></param>
        public void AddRoot(TreeViewIndexData data)
        {
            // The root is the account row, and an index holds only one: a non-empty index is
            // cleared before the new root becomes both Head and tail.
            if (App.IsClosing == false)
            {
                try
                {
                    if (Count != 0)
                    {
                        Clear();
                    }
                    TreeViewNode node = new TreeViewNode(data);
                    if (Count == 0 || Head == null)
                    {
                        Head = node;
                        tail = node;
                    }
                    else
                    {
                        Head.Previous = node;
                        node.Next = Head;
                        node.Previous = null;
                        Head = node;
                    }
                    // The root is registered in IndexDict like any other row, so later AddChild
                    // calls can use its UUID as the parent index; Count is 1 afterwards.
                    IndexDict[data.UUID] = node;
                    Count++;
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 插入某个索引下的索引的内部逻辑
        /// </summary>
        /// <param name="node"></param>
        /// <param name="datas"></param>
        /// <param name="istail"></param>
        private TreeViewNode  AddChildNode(TreeViewNode node, TreeViewIndexData datas, bool istail = true, bool select = false)
        {
            // Links a new row under node in the shared list and records it in IndexDict. The
            // outcome depends on whether node is expanded. Under an expanded parent the row is
            // spliced into the visible list and this index's Count grows by one. Under a collapsed
            // parent the row only joins the parent's hidden child chain and Count stays the same.
            // In both cases node.Child.Count counts direct children. When select is set in multi
            // mode, ToMultiSelect is applied to the new row with the Checkbox click type; for a
            // new plan this selects every plan, by PlanSelectChanged's rule.
            try
            {
                lock (node)
                {
                    //树实例
                    switch (datas.ItemType)
                    {
                        //计划
                        case EDataType.Plan:
                            {
                                // Plan ids are recorded in PlanList on the index this method runs
                                // on. AddChild and AddChilds always call it on the top-level
                                // index, so every plan id collects in one list whatever its
                                // parent. The Keyword case below records nothing.
                                if (istail)
                                {
                                    PlanList.Add(datas.UUID);
                                }
                                else
                                {
                                    PlanList.Insert(0, datas.UUID);
                                }
                            }
                            break;

                        //设备
                        case EDataType.Keyword:
                            {
                                break;
                            }
                    }

                    TreeViewNode newNode;

                    //父节点不收缩
                    if (node.IsExpand)
                    {
                        //父节点之前无字节点
                        if (node.Child == null || node.Child.Count == 0)
                        {
                            // This is the first child of an expanded parent. A fresh TreeViewIndex
                            // is created to hold the span's Head, tail and Count, and a Child that
                            // exists but has Count 0 is replaced in the same way. The child is
                            // linked directly after node, because the span of an expanded parent
                            // starts right after the parent's own row.
                            node.Child = new TreeViewIndex(m_SelectType);
                            TreeViewNode child = new TreeViewNode(datas);
                            //设置child的父节点
                            child.Parent = node;
                            // When node already had a following row, the child is spliced between
                            // node and that row, and the links of both neighbours are fixed in
                            // both directions.
                            if (node.Next != null)
                            {
                                node.Next.Previous = child;
                                child.Next = node.Next;
                                node.Next = child;
                                child.Previous = node;
                            }
                            else
                            {
                                node.Next = child;
                                child.Previous = node;
                                child.Next = null;
                                // node was the last row, so the new child becomes the tail of the
                                // whole list.
                                tail = child;
                            }
                            node.Child.Head = child;
                            node.Child.tail = child;
                            // Count is the number of visible rows in this index, while
                            // node.Child.Count is the number of node's direct children, which is
                            // now 1.
                            Count++;
                            node.Child.Count++;
                            IndexDict[datas.UUID] = child;
                            // Checkbox is passed rather than Default, so ToMultiSelect adds to the
                            // current selection instead of clearing it first.
                            if (select && m_SelectType == TreeViewSelectType.Multi)
                            {
                                ToMultiSelect(TreeViewClickType.Checkbox, datas.UUID, true);
                            }
                            return child;
                        }
                        else //父节点之前有字节点
                        {
                            //从后方插入
                            newNode = new TreeViewNode(datas);
                            //设置child的父节点
                            newNode.Parent = node;
                            // When appending after existing children, the new row has to go after
                            // the last row of node's visible span. That is the last child itself,
                            // unless that child is expanded and shows children of its own.
                            if (istail)
                            {
                                //如果锚点的子节点没有子节点或者无子节点
                                if (node.Child.tail.Child == null || node.Child.tail.Child.Count == 0)
                                {
                                    // The last child shows nothing under it, so the new row
                                    // follows it directly. If that child was also the last row of
                                    // the list, the new row becomes the list tail.
                                    if (node.Child.tail.Next == null)
                                    {
                                        newNode.Next = node.Child.tail.Next;
                                        node.Child.tail.Next = newNode;
                                        newNode.Previous = node.Child.tail;
                                        tail = newNode;
                                    }
                                    else
                                    {
                                        newNode.Next = node.Child.tail.Next;
                                        node.Child.tail.Next.Previous = newNode;
                                        node.Child.tail.Next = newNode;
                                        newNode.Previous = node.Child.tail;
                                    }
                                    node.Child.tail = newNode;
                                    Count++;
                                    node.Child.Count++;
                                    IndexDict[datas.UUID] = newNode;
                                    if (select && m_SelectType == TreeViewSelectType.Multi)
                                    {
                                        ToMultiSelect(TreeViewClickType.Checkbox, datas.UUID, true);
                                    }
                                    return newNode;
                                }
                                //如果锚点的子节点有子节点并且是个折叠节点
                                if (node.Child.tail.IsExpand)
                                {
                                    // The last child is expanded and has children, so its own
                                    // children are shown after it and the new row goes after the
                                    // last of them. For example, adding plan P3 under the account
                                    // while plan P2 is expanded with groups G1 and G2 gives the
                                    // order P2, G1, G2, P3. Only one level below the last child is
                                    // checked.
                                    if (node.Child.tail.Child.tail.Next == null)
                                    {
                                        newNode.Next = node.Child.tail.Child.tail.Next;
                                        node.Child.tail.Child.tail.Next = newNode;
                                        newNode.Previous = node.Child.tail.Child.tail;
                                        tail = newNode;
                                    }
                                    else
                                    {
                                        //向后移动树节点
                                        newNode.Next = node.Child.tail.Child.tail.Next;
                                        // Rows already follow the span, so the Previous link of
                                        // the next row is pointed at the new row before the
                                        // forward links change.
                                        node.Child.tail.Child.tail.Next.Previous = newNode;
                                        node.Child.tail.Child.tail.Next = newNode;
                                        newNode.Previous = node.Child.tail.Child.tail;
                                    }
                                }
                                else
                                {
                                    // The last child is collapsed, so its children are hidden and
                                    // the new row goes right after the child's own row.
                                    if (node.Child.tail.Next == null)
                                    {
                                        newNode.Next = node.Child.tail.Next;
                                        node.Child.tail.Next = newNode;
                                        newNode.Previous = node.Child.tail;
                                        tail = newNode;
                                    }
                                    else
                                    {
                                        newNode.Next = node.Child.tail.Next;
                                        node.Child.tail.Next.Previous = newNode;
                                        node.Child.tail.Next = newNode;
                                        newNode.Previous = node.Child.tail;
                                    }
                                }
                                // Wherever the row was linked, it becomes the new tail of node's
                                // child span and adds one visible row.
                                node.Child.tail = newNode;
                                Count++;
                                node.Child.Count++;
                                IndexDict[datas.UUID] = newNode;
                                if (select && m_SelectType == TreeViewSelectType.Multi)
                                {
                                    ToMultiSelect(TreeViewClickType.Checkbox, datas.UUID, true);
                                }
                                return newNode;
                            }
                            else
                            {
                                // This inserts at the front. node is expanded and has children, so
                                // node.Next is its first child and is not null. The new row goes
                                // between node and that child and becomes the Head of the span.
                                node.Next.Previous = newNode;
                                newNode.Next = node.Next;
                                node.Next = newNode;
                                newNode.Previous = node;
                                node.Child.Head = newNode;
                                Count++;
                                node.Child.Count++;
                                IndexDict[datas.UUID] = newNode;
                                if (select && m_SelectType == TreeViewSelectType.Multi)
                                {
                                    ToMultiSelect(TreeViewClickType.Checkbox, datas.UUID, true);
                                }
                                return newNode;
                            }
                        }
                    }
                    else//不是展开状态就按照折叠方式设计子节点
                    {
                        //是否存在子节点
                        if (node.Child == null || node.Child.Count == 0)
                        {
                            // This is the first child of a collapsed parent. The child gets
                            // Previous = node and Next = node.Next, so it points into the list,
                            // but node.Next itself is left alone. The child therefore cannot be
                            // reached from Head, and this index's Count does not change.
                            // ExpandNode later splices the span in after node.
                            node.Child = new TreeViewIndex(m_SelectType);
                            TreeViewNode child = new TreeViewNode(datas);
                            child.Parent = node;
                            child.Previous = node;
                            //把原先被折叠的子节点设置出来

                            child.Next = node.Next;
                            node.Child.Head = child;
                            node.Child.tail = child;
                            node.Child.Count++;

                            IndexDict[datas.UUID] = child;
                            if (select && m_SelectType == TreeViewSelectType.Multi)
                            {
                                ToMultiSelect(TreeViewClickType.Checkbox, datas.UUID, true);
                            }
                            return child;
                        }


                        //如果是从尾部插入
                        if (istail)
                        {
                            // The row is appended to the hidden chain after the current last
                            // child. The row after the span keeps its Previous link, because the
                            // span is not in the visible list yet.
                            newNode = new TreeViewNode(datas);
                            newNode.Parent = node;
                            newNode.Previous = node.Child.tail;
                            newNode.Next = node.Child.tail.Next;
                            node.Child.tail.Next = newNode;
                            node.Child.tail = newNode;
                            node.Child.Count++;
                            IndexDict[datas.UUID] = newNode;
                            if (select && m_SelectType == TreeViewSelectType.Multi)
                            {
                                ToMultiSelect(TreeViewClickType.Checkbox, datas.UUID, true);
                            }
                            return newNode;
                        }
                        else//从头部插入
                        {
                            // The row is prepended to the hidden chain. It takes over the old
                            // head's Previous link and becomes the span's Head, and node's own
                            // links are left untouched.
                            newNode = new TreeViewNode(datas);
                            newNode.Parent = node;
                            newNode.Previous = node.Child.Head.Previous;
                            newNode.Next = node.Child.Head;
                            node.Child.Head.Previous = newNode;
                            node.Child.Head = newNode;
                            node.Child.Count++;
                            IndexDict[datas.UUID] = newNode;
                            if (select && m_SelectType == TreeViewSelectType.Multi)
                            {
                                ToMultiSelect(TreeViewClickType.Checkbox, datas.UUID, true);
                            }
                            return newNode;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as a null node, the same result AddChild
                // gives for an unknown parent.
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // Empties the index: the selection, the expansion records, IndexDict, PlanList and the
            // linked list. While App.IsClosing is set it returns at once and leaves everything as
            // it is.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                // The selection state is reset under lockobj, which is the lock every selection
                // method takes. The other collections are cleared outside that lock.
                lock(lockobj)
                {
                SelectIndexSingleDict.Clear();
                SelectIndexMultiDict.Clear();
				m_AllSelect =false;
                }
                ExpandStatus.Clear();
                IndexDict.Clear();
                PlanList.Clear();

                //等效于delete head
                TreeViewNode p = Head;
                // Walks from Head along Next until it reaches a null link, setting each node's
                // Data to null and moving Head along, so for rows A, B and C all three lose their
                // Data and Head ends up null. The walk ends only at a null Next, not at tail.
                while (p != null)
                {
                    p.Data = null;
                    p = p.Next;
                    Head = null;
                    Head = p;
                }
                Head = null;
                tail = null;
                Count = 0;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // A full garbage collection is forced on every call that gets past the closing
                // check, including each Clear on a child index.
                GC.Collect();
            }
        }

        /// <summary>
        /// 获取TreeView中被选中的计划Index和分组Index
        /// </summary>
        public object GetSelectIndex(EDataType ItemType)
        {
            // The return type follows the mode. Single mode returns a boxed long from
            // GetSingleSelectIndex, which is 0 when nothing matches. Multi mode returns a
            // List<long> from GetMultiSelectIndex. Any other mode returns null. Callers therefore
            // cast according to the mode the index was built with.
            switch (m_SelectType)
            {
                case TreeViewSelectType.Single:
                    return GetSingleSelectIndex(ItemType);

                case TreeViewSelectType.Multi:
                    return GetMultiSelectIndex(ItemType);

                default: return null;
            }
        }

        /// <summary>
        /// 获取某个节点的选中状态 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
		public bool? GetSelectStatus(long index)
        {
            // In multi mode, null means partly selected, true means fully selected and false means
            // not selected. Single mode only returns true or false, and any other mode reports
            // false.
            switch (m_SelectType)
            {
                case TreeViewSelectType.Single:
                    return GetSingleSelectStatus(index);

                case TreeViewSelectType.Multi:
                    return GetMultiSelectStatus(index);

                default: return false;
            }
        }

        /// <summary>
        /// 改变某个索引的选中状态
        /// </summary>
        /// <param name="ClickType"></param>
        /// <param name="index"></param>
        public void SelectChanged(TreeViewClickType ClickType,long index)
        {
            // In single mode a click always replaces the one selected row. In multi mode the click
            // type decides whether the existing selection is dropped before the row is toggled.
            // Any other mode does nothing.
            switch (m_SelectType)
            {
                case TreeViewSelectType.Single:
                    SingleSelectChanged(index);
                    break;

                case TreeViewSelectType.Multi:
                    MultiSelectChanged(ClickType,index);
                    break;
            }
        }

        /// <summary>
        /// 让某个节点变成选中的状态
        /// </summary>
        /// <param name="index"></param>
        public void ToBringIntoSelect(long index)
        {
            // Unlike SelectChanged, multi mode here always selects and never toggles. Passing
            // Default clears the earlier selection first, so the row's selection replaces whatever
            // was selected before.
            switch (m_SelectType)
            {
                case TreeViewSelectType.Single:
                    SingleSelectChanged(index);
                    break;

                case TreeViewSelectType.Multi:
                    ToMultiSelect(TreeViewClickType.Default, index,true);
                    break;
            }
        }

        /// <summary>
        /// 多选情况下的获取被选中的目标节点
        /// </summary>
        /// <param name="itemType"></param>
        private List<long> GetMultiSelectIndex(EDataType itemType)
        {
            // Reads the multi-selection under lockobj. It always returns a list, which is empty
            // when nothing applies or when an error is logged.
            List<long> result = new List<long>();
            try
            {
                lock (lockobj)
                {
                    switch (itemType)
                    {
                        case EDataType.Plan:
                            // For Plan the result holds at most one id, the UUID of the first row
                            // in the list (Head). It is returned whenever any entry exists or the
                            // all-select flag is set.
                            if (SelectIndexMultiDict.Count > 0 || m_AllSelect)
                            {
                                if (Head != null)
                                {
                                    result.Add(Head.Data.UUID);
                                }
                            }
                            break;

                        case EDataType.Group:

                            // For Group the result is every key of SelectIndexMultiDict, meaning
                            // each parent that has a selection entry, in the dictionary's own
                            // order.
                            if (SelectIndexMultiDict.Count > 0)
                            {
                                result.AddRange(SelectIndexMultiDict.Keys.ToList());
                            }
                            break;

                        case EDataType.Keyword:

                            if (SelectIndexMultiDict.Count > 0)
                            {
                                // For Keyword the selected child ids of every entry are gathered.
                                // Entries that exist but are empty are collected separately.
                                // PlanSelectChanged and GroupSelectChanged leave such an entry
                                // when the parent had no Keyword rows to copy.
                                List<long> emptyGroups = new List<long>();
                                foreach (long s in SelectIndexMultiDict.Keys)
                                {
                                    if (SelectIndexMultiDict.ContainsKey(s))
                                    {
                                        if (SelectIndexMultiDict[s].Keys.Count > 0)
                                        {
                                            result.AddRange(SelectIndexMultiDict[s].Keys.ToList());
                                        }
                                        else
                                        {
                                            emptyGroups.Add(s);
                                        }
                                    }
                                }
                                // The ids of the empty entries are handed, together with IndexKey,
                                // to BGroup.GetIndex, and any ids it returns are appended. When
                                // IndexKey is null, or when nothing comes back, those entries add
                                // nothing.
                                if (emptyGroups.Count > 0 && IndexKey != null)
                                {
                                    List<long> temp = BGroup.GetIndex(IndexKey, emptyGroups);
                                    if (temp != null && temp.Count > 0)
                                    {
                                        result.AddRange(temp);
                                    }
                                }
                            }
                            break;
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
        /// 获取当前TreeView被选中的节点索引
        /// </summary>
        /// <returns></returns>
        public void GetFilterIndex(out List<long> oPlanList, out List<long> oGroupList)
        {
            // While App.IsClosing is set, both out lists are null, so callers must check them.
            // Otherwise both start empty and are filled from the multi-selection under lockobj.
            if (App.IsClosing)
            {
                oPlanList = null;
                oGroupList = null;
                return;
            }
            oPlanList = new List<long>();
            oGroupList = new List<long>();
            try
            {
                lock (lockobj)
                {
                    if (SelectIndexMultiDict.Count > 0)
                    {
                        foreach (long s in SelectIndexMultiDict.Keys)
                        {
                            // Only keys that still have a node in IndexDict are used. A node with
                            // a Child index adds the ids of its selected children to oGroupList,
                            // and a node with no Child index adds its own id to oPlanList.
                            if (IndexDict.ContainsKey(s))
                            {
                                TreeViewNode node = IndexDict[s];
                                if (SelectIndexMultiDict.ContainsKey(s))
                                {
                                    if (node.Child != null)
                                    {
                                        oGroupList.AddRange(SelectIndexMultiDict[s].Keys.ToList());
                                    }
                                    else
                                    {
                                        oPlanList.Add(s);
                                    }
                                }
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("GetFilterIndex", ex);
            }
        }

        /// <summary>
        /// 获取某个节点的选中状态
        /// </summary>
        /// <param name="index"></param>
        private bool? GetMultiSelectStatus(long index)
        {
            // Chooses the status rule by the node's item type. Unknown ids, Account rows and any
            // other type report false, and so does any exception.
            try
            {
                TreeViewNode node = null;
                if (IndexDict.TryGetValue(index, out node))
                {
                    switch (node.Data.ItemType)
                    {
                        case EDataType.Plan:
                            return GetPlanSelectStatus(node);
                        case EDataType.Group:
                            return GetGroupSelectStatus(node);
                        case EDataType.Keyword:
                            return GetDeviceSelectStatus(node);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 获取某个计划的选中状态
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool? GetPlanSelectStatus(TreeViewNode node)
        {
            // The result describes all plans together, not just the one passed in. With no plans
            // it is the all-select flag, with no selection entries it is false, and otherwise it
            // depends on each plan's status taken in PlanList order.
            bool? result = false;
            try
            {
                //没有分组
                if (PlanList != null && PlanList.Count > 0)
                {
                    if (SelectIndexMultiDict.Count > 0)
                    {

                        // Plans are checked on a copy of PlanList, each one through
                        // GetGroupSelectStatus. The loop stops at the first plan that is not fully
                        // selected, meaning false or null. A plan id that is missing from
                        // IndexDict leaves loop as it was, so a missing first plan stops the loop
                        // with false.
                        bool? loop = false;
                        List<long> temp = new List<long>();
                        temp.AddRange(PlanList);
                        for (int i = 0; i < temp.Count; i++)
                        {
                            TreeViewNode child = null;
                            if (IndexDict.TryGetValue(temp[i], out child))
                            {
                                loop = GetGroupSelectStatus(child);
                            }
                            if (loop.GetValueOrDefault() == false && loop.HasValue || !loop.HasValue)
                                break;
                        }
                        // Any selection that does not fully cover every plan reports null (partly
                        // selected), even when no plan has an entry of its own. For example, P1
                        // fully selected and P2 not selected gives null, while both fully selected
                        // gives true.
                        if (loop.GetValueOrDefault() == false && loop.HasValue || !loop.HasValue)
                        {
                            result = null;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    //没有计划自动就是全选了
                    result = m_AllSelect;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// 获取某个设备节点的选中状态
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool? GetDeviceSelectStatus(TreeViewNode node)
        {
            // A keyword row is selected exactly when its parent's entry in SelectIndexMultiDict
            // holds the row's own id. A missing entry or a missing id gives false. A row without a
            // Parent throws inside the try, and the exception is logged with false returned.
            bool? result = false;
            try
            {
                lock (lockobj)
                {
                    ConcurrentDictionary<long, long> temp = new ConcurrentDictionary<long, long>();

                    long index = node.Parent.Data.UUID;
                    long childIndex = node.Data.UUID;

                    if (SelectIndexMultiDict.TryGetValue(index, out temp))
                    {
                        if (temp.ContainsKey(childIndex))
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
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
        /// 获取某个分组节点的选中状态
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool? GetGroupSelectStatus(TreeViewNode node)
        {
            bool? result = false;
            try
            {
                lock (lockobj)
                {
                    ConcurrentDictionary<long, long> temp = new ConcurrentDictionary<long, long>();

                    long index = node.Data.UUID;

                    // With an entry present, the node is fully selected when the entry holds as
                    // many ids as the node has direct children, or when the entry is empty and the
                    // node has no Child index. Any other count is a partial selection and returns
                    // null. For example, a plan with 3 groups and 2 ids in its entry gives null,
                    // and 3 ids gives true. No entry gives false.
                    if (SelectIndexMultiDict.TryGetValue(index, out temp))
                    {
                        if ((temp.Count == 0 && node.Child == null) || (temp.Count == node.Child.Count))
                        {
                            result = true;
                        }
                        else
                        {
                            result = null;
                        }
                    }
                    else
                    {
                        result = false;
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
        /// 多选情况下改变某个节点的选中状态
        /// </summary>
        /// <param name="ClickType"></param>
        /// <param name="index"></param>
        public void MultiSelectChanged(TreeViewClickType ClickType,long index)
        {
            // Toggles one row in multi mode. A Default click first drops the whole selection and
            // the all-select flag, so only the clicked row's change survives. Other click types
            // keep what was already selected.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                //ctrl机制会主动当前的选中节点
                if (ClickType == TreeViewClickType.Default)
                {
                    SelectIndexMultiDict.Clear();
                    m_AllSelect = false;
                }
                TreeViewNode node = null;
                if (IndexDict.TryGetValue(index, out node))
                {
                    //获取当前节点的状态
                    EDataType itemType = node.Data.ItemType;

                    bool? status;
                    switch (itemType)
                    {
                        case EDataType.Plan:
                            status = GetPlanSelectStatus(node);
                            // A row whose status is exactly false is selected, and a row that is
                            // true or partly selected (null) is deselected. The same rule is
                            // applied to plans, groups and keywords below.
                            if (status.GetValueOrDefault() == false && status.HasValue)
                            {
                                PlanSelectChanged(TreeViewClickType.Ctrl,node, true);
                            }
                            else
                            {
                                PlanSelectChanged(TreeViewClickType.Ctrl, node, false);
                            }
                            break;

                        case EDataType.Group:
                            status = GetGroupSelectStatus(node);
                            if (status.GetValueOrDefault() == false && status.HasValue)
                            {
                                GroupSelectChanged(TreeViewClickType.Ctrl, node, true);
                            }
                            else
                            {
                                GroupSelectChanged(TreeViewClickType.Ctrl, node, false);
                            }
                            break;

                        case EDataType.Keyword:
                            status = GetDeviceSelectStatus(node);
                            if (status.GetValueOrDefault() == false && status.HasValue)
                            {
                                DeviceSelectChanged(TreeViewClickType.Ctrl, node, true);
                            }
                            else
                            {
                                DeviceSelectChanged(TreeViewClickType.Ctrl, node, false);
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

        /// <summary>
        /// 删除记录的某个索引
        /// </summary>
        /// <param name="index"></param>
        private void unSelect(long index)
        {
            // Drops the selection tied to one row that is being removed. Remove calls it while the
            // row is still in IndexDict, because the row's type is read from there. Nothing
            // happens while App.IsClosing is set or for an unknown id.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                lock (lockobj)
                {
                    TreeViewNode node = null;
                    if (IndexDict.TryGetValue(index, out node)) 
                    {
                        if(node==null||node.Data==null)
                        {
                            return ;
                        }
                        EDataType type = node.Data.ItemType;
                        switch (type)
                        {
                            case EDataType.Plan:

                                // Removing a plan drops the entire multi-selection and the
                                // all-select flag, not only that plan's part.
                                SelectIndexMultiDict.Clear();
                                m_AllSelect = false;
                                break;

                            case EDataType.Group:

                                ConcurrentDictionary<long, long> removed;
                                // A group's own entry is removed, and all of its selected child
                                // ids go with it.
                                SelectIndexMultiDict.TryRemove(node.Data.UUID, out removed);
                                break;

                            case EDataType.Keyword:
                                long parentIndex = node.Parent.Data.UUID;
                                long childIndex = node.Data.UUID;

                                // A keyword's id is taken out of its parent's entry, and the entry
                                // stays even if it becomes empty.
                                if (SelectIndexMultiDict.ContainsKey(parentIndex))
                                {
                                    if (SelectIndexMultiDict[parentIndex].ContainsKey(childIndex))
                                    {
                                        long result = 0;
                                        SelectIndexMultiDict[parentIndex].TryRemove(childIndex, out result);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 让多选选择框变成选中状态
        /// </summary>
        /// <param name="ClickType"></param>
        /// <param name="index"></param>
        /// <param name="selected"></param>
        public void ToMultiSelect(TreeViewClickType ClickType,long index, bool selected)
        {
            // Sets a row's multi-selection instead of toggling it. Inside this class, AddChildNode
            // calls it with Checkbox when adding rows, and ToBringIntoSelect calls it with
            // Default.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                // The selection is dropped first only for a Default click that selects; a Default
                // deselect keeps the rest of the selection. The single & evaluates both sides but
                // gives the same result as && here.
                if (ClickType == TreeViewClickType.Default&selected==true)
                {
                    SelectIndexMultiDict.Clear();
                    m_AllSelect = false;
                }
                TreeViewNode node = null;
                if (IndexDict.TryGetValue(index, out node))
                {
                    switch (node.Data.ItemType)
                    {
                        case EDataType.Plan:
                            PlanSelectChanged(ClickType, node, selected);
                            break;

                        case EDataType.Group:
                            GroupSelectChanged(ClickType, node, selected);
                            break;

                        case EDataType.Keyword:
                            DeviceSelectChanged(ClickType, node, selected);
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
        /// 改变计划的选中状态
        /// </summary>
        /// <param name="clickType"></param>
        /// <param name="node"></param>
        /// <param name="selected"></param>
        private void PlanSelectChanged(TreeViewClickType clickType, TreeViewNode node, bool selected)
        {
            // Selecting any plan selects all of them, and deselecting any plan clears the whole
            // multi-selection. The only thing checked about the node is that it is not null.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                lock (lockobj)
                {
                    if (node != null)
                    {
                        if (selected == true)
                        {
                            // Selecting rebuilds the state from scratch. The all-select flag is
                            // set and every existing entry is dropped, and then each plan in
                            // PlanList gets a new entry.
                            m_AllSelect = true;
                            SelectIndexMultiDict.Clear();
                            //遍历所有的计划
                            if (PlanList != null && PlanList.Count > 0)
                            {
                                foreach (long s in PlanList)
                                {
                                    // Each plan gets an entry even if its node is missing or has
                                    // no children. An empty entry therefore marks a plan for which
                                    // nothing was copied.
                                    SelectIndexMultiDict[s] = new ConcurrentDictionary<long, long>();
                                    TreeViewNode groupNode = null;
                                    if (IndexDict.TryGetValue(s, out groupNode))
                                    {
                                        //获取计划节点下的所有设备节点
                                        TreeViewNode deviceNode = null;
                                        if (groupNode.Child != null && groupNode.Child.Count > 0)
                                        {
                                            deviceNode = groupNode.Child.Head;
                                            // Child ids are copied by walking the shared list from
                                            // the plan's first child, stopping at the first row
                                            // that is not a Keyword or at the end. For example, a
                                            // plan whose children K1 and K2 are followed by the
                                            // next plan gets the entry {K1, K2}. If the plan's
                                            // first child is a Group row, nothing is copied.
                                            while (deviceNode != null&&deviceNode.Data.ItemType==EDataType.Keyword)
                                            {
                                                SelectIndexMultiDict[s][deviceNode.Data.UUID] = deviceNode.Data.UUID;
                                                deviceNode = deviceNode.Next;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Deselecting clears every entry and the flag, the same result
                            // unSelect gives for a plan.
                            SelectIndexMultiDict.Clear();
                            m_AllSelect = false;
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
        /// 改变设备的选中状态
        /// </summary>
        /// <param name="clickType"></param>
        /// <param name="node"></param>
        /// <param name="selected"></param>
        private void DeviceSelectChanged(TreeViewClickType clickType, TreeViewNode node, bool selected)
        {
            // Adds or removes one keyword id in its parent's entry under lockobj. Nothing happens
            // for a null node, for a node without a Parent, or while App.IsClosing is set.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                lock (lockobj)
                {
                    if (node != null && node.Parent != null)
                    {
                        if (selected == true)
                        {
                            ConcurrentDictionary<long, long> temp = new ConcurrentDictionary<long, long>();
                            long parentIndex = node.Parent.Data.UUID;//父索引index
                            long childIndex = node.Data.UUID;//子索引index

                            // Selecting into an existing entry adds the id once. Selecting the
                            // same row a second time returns without any change.
                            if (SelectIndexMultiDict.TryGetValue(parentIndex, out temp))
                            {
                                //如果还没有添加
                                if (!temp.ContainsKey(childIndex))
                                {
                                    temp[childIndex] = childIndex;
                                }
                                else//已经添加过
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // When the parent has no entry yet, one is created that holds just
                                // this id.
                                SelectIndexMultiDict[parentIndex] = new ConcurrentDictionary<long, long>();
                                SelectIndexMultiDict[parentIndex][childIndex] = childIndex;
                            }
                        }
                        else
                        {
                            ConcurrentDictionary<long, long> temp = new ConcurrentDictionary<long, long>();
                            long parentIndex = node.Parent.Data.UUID;//父索引index
                            long childIndex = node.Data.UUID;//子索引index

                            // Deselecting an id that is not in the parent's entry returns without
                            // any change.
                            if (SelectIndexMultiDict.TryGetValue(parentIndex, out temp))
                            {
                                //如果存在选中的才能删除
                                if (temp.ContainsKey(childIndex))
                                {
                                    long result = 0;
                                    temp.TryRemove(childIndex, out result);
                                    //如果去掉选中状态后，该集合为空，则将其从字典中减去
                                    if (temp.Count == 0)
                                    {
                                        ConcurrentDictionary<long, long> removed = new ConcurrentDictionary<long, long>();
                                        SelectIndexMultiDict.TryRemove(parentIndex, out removed);
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                SelectIndexMultiDict[parentIndex] = new ConcurrentDictionary<long, long>();
                                SelectIndexMultiDict[parentIndex][childIndex] = childIndex;
                            }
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
        /// 改变分组的选中状态
        /// </summary>
        /// <param name="clickType"></param>
        /// <param name="node"></param>
        /// <param name="selected"></param>
        private void GroupSelectChanged(TreeViewClickType clickType, TreeViewNode node, bool selected)
        {
            // Selects or deselects a whole parent row under lockobj. Selecting creates the row's
            // entry filled with its Keyword children, and deselecting removes the entry.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                lock (lockobj)
                {
                    if (node != null)
                    {
                        if (selected == true)
                        {
                            long index = node.Data.UUID;
                            ConcurrentDictionary<long, long> temp = new ConcurrentDictionary<long, long>();

                            // An existing entry is kept unchanged, and nothing is added to it.
                            if (SelectIndexMultiDict.ContainsKey(index))
                            {
                                return;
                            }
                            SelectIndexMultiDict[index] = new ConcurrentDictionary<long, long>();

                            TreeViewNode selectNode = null;
                            if (node.Child != null && node.Child.Count > 0)
                            {
                                selectNode = node.Child.Head;
                                // This is the same walk as in PlanSelectChanged: it goes from the
                                // first child along Next until a row that is not a Keyword, or the
                                // end of the list.
                                while (selectNode != null && selectNode.Data.ItemType == EDataType.Keyword)
                                {
                                    SelectIndexMultiDict[index][selectNode.Data.UUID] = selectNode.Data.UUID;
                                    selectNode = selectNode.Next;
                                }
                            }
                        }
                        else
                        {
                            long index = node.Data.UUID;
                            ConcurrentDictionary<long, long> temp = new ConcurrentDictionary<long, long>();
                            // Deselecting a row that has no entry returns without any change.
                            if (SelectIndexMultiDict.ContainsKey(index))
                            {
                                SelectIndexMultiDict.TryRemove(index, out temp);
                            }
                            else
                            {
                                return;
                            }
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
        /// 统计计划节点的个数
        /// </summary>
        /// <returns></returns>
        private int GetSingleSelectCount()
        {
            // Returns the number of keys in the single-selection dictionary, which
            // SingleSelectChanged keeps at zero or one.
            int count = 0;
            try
            {
                lock (lockobj)
                {
                    if (SelectIndexSingleDict.Count > 0)
                    {
                        count = SelectIndexSingleDict.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                 LogHelper.Log.Print.Error(ex);
            }
            return count;
        }

        /// <summary>
        /// 单选情况下获取TreeView被选中的树节点索引
        /// </summary>
        /// <returns></returns>
        private long GetSingleSelectIndex(EDataType itemType)
        {
            // Returns the selected row's UUID only if that row is still in IndexDict and is of the
            // requested type; otherwise it returns 0.
            long result = 0;
            try
            {
                lock (lockobj)
                {
                    if (SelectIndexSingleDict.Count > 0)
                    {
                        // Single() expects exactly one key. With more than one it would throw, the
                        // error would be logged, and 0 would be returned.
                        long selectedIndex = SelectIndexSingleDict.Keys.Single();
                        TreeViewNode selectedNode = null;
                        if (IndexDict.TryGetValue(selectedIndex, out selectedNode))
                        {
                            if (itemType == selectedNode.Data.ItemType)
                            {
                                result = selectedNode.Data.UUID;
                            }
                        }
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
        /// 判断一个索引是否选中
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool GetSingleSelectStatus(long index)
        {
            // Returns true only when the id is both a known row and the selected key. An id that
            // was selected but has since left IndexDict reads as false.
            try
            {
                lock (lockobj)
                {
                    TreeViewNode temp = null;
                    if (IndexDict.TryGetValue(index, out temp))
                    {
                        if (SelectIndexSingleDict.ContainsKey(index))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 改变单选
        /// </summary>
        /// <param name="index"></param>
        public void SingleSelectChanged(long index)
        {
            // Replaces any earlier choice with this id, so at most one key is kept. The id is not
            // checked against IndexDict, and the call is not skipped while App.IsClosing is set.
            try
            {
                lock (lockobj)
                {
                    SelectIndexSingleDict.Clear();
                    SelectIndexSingleDict[index] = index;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 单选情况下删除索引
        /// </summary>
        /// <param name="index"></param>
        private void SingleUnSelect(long index)
        {
            // If the id is a known row, the single selection is cleared, whether or not this id
            // was the selected one. An unknown id changes nothing.
            try
            {
                lock (lockobj)
                {
                    TreeViewNode node = null;
                    if (IndexDict.TryGetValue(index, out node))
                    {
                        SelectIndexSingleDict.Clear();
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 确保展开节点被加入了字典（保证是展开父节点）
        /// </summary>
        /// <param name="index"></param>
        public void CollapsedChild(long index)
        {
            // Collapses the row with this id through CollapseNode. Unknown ids and null entries
            // are ignored.
            try
            {
                TreeViewNode node = null;
                if (IndexDict.TryGetValue(index, out node))
                {
                    if (node != null)
                    {
                        // Only account and plan rows can collapse. Groups have no children.
                        if (node.Data.ItemType == EDataType.Account || node.Data.ItemType == EDataType.Plan)
                        {
                            CollapseNode(node);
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
        /// 切换某个节点的展开状态
        /// </summary>
        /// <param name="index"></param>
        public void ExpandChanged(long index)
        {
            // The toggle goes by ExpandStatus rather than by the node's IsExpand flag, so the two
            // have to be kept in step. ExpandNode adds the id and CollapseNode removes it; a node
            // recorded in ExpandStatus but not marked IsExpand would never change.
            if (ExpandStatus.ContainsKey(index))
            {
                CollapsedChild(index);
            }
            else
            {
                ExpandChild(index);
            }
        }

        /// <summary>
        /// 展开某个子节点
        /// </summary>
        /// <param name="index"></param>
        public void ExpandChild(long index)
        {
            // Expands the row with this id through ExpandNode, but only for Account and Plan rows.
            // Other types, unknown ids and null entries are ignored.
            try
            {
                TreeViewNode node = null;
                if (IndexDict.TryGetValue(index, out node))
                {
                    if (node != null)
                    {
                        if (node.Data.ItemType == EDataType.Account || node.Data.ItemType == EDataType.Plan)
                        {
                            ExpandNode(node);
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
        /// 是否是展开节点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetExpandStatus(long index)
        {
            // Reports whether the id is recorded in ExpandStatus. A plan that was expanded while
            // it had no children is recorded as well.
            bool result = false;
            try
            {
                if (ExpandStatus.ContainsKey(index))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// 收缩某个树节点
        /// </summary>
        /// <param name="node"></param>
        private void CollapseNode(TreeViewNode node)
        {
            // Takes node's child span out of the visible list and lowers Count. Nothing happens
            // unless node is expanded, or while App.IsClosing is set.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                if (node.IsExpand)
                {
                    //更新索引状态
                    if (ExpandStatus.ContainsKey(node.Data.UUID))
                    {
                        TreeViewNode temp;
                        ExpandStatus.TryRemove(node.Data.UUID, out temp);
                    }
                    node.IsExpand = false;


                    //没有子树节点
                    if (node.Child == null || node.Child.Count == 0)
                    {
                        // With no children there is nothing to unlink. The node has still been
                        // marked collapsed and dropped from ExpandStatus.
                        return;
                    }
                    //有子树节点
                    if (node.Data.ItemType == EDataType.Account)
                    {
                        // Collapsing the account row collapses every expanded plan and then cuts
                        // the list down to the account row alone. Count becomes 1 however many
                        // rows were visible before.
                        foreach (TreeViewNode s in ExpandStatus.Values)
                        {
                            CollapsedChild(s.Data.UUID);
                        }
                        node.Next = null;
                        Head = node;
                        tail = node;
                        Count = 1;
                    }
                    else
                    {
                        // A plan's span is cut out by pointing node past its last child and
                        // pointing the following row back at node. If the span ended the list,
                        // node becomes the tail.
                        node.Next = node.Child.tail.Next;
                        if (node.Child.tail.Next != null)
                        {
                            node.Child.tail.Next.Previous = node;
                        }
                        else
                        {
                            tail = node;
                        }
                        // The detached span keeps its end links pointing at node and at node's new
                        // Next, so the chain stays whole for ExpandNode to splice back in later.
                        node.Child.Head.Previous = node;
                        node.Child.tail.Next = node.Next;
                        // Only the direct children are subtracted. For example, collapsing a plan
                        // with 4 groups when Count is 12 leaves 8.
                        Count -= node.Child.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 展开某个树节点
        /// </summary>
        /// <param name="node"></param>
        private void ExpandNode(TreeViewNode node)
        {
            // Splices node's hidden child span into the visible list right after node and raises
            // Count. Nothing happens if node is already expanded, or while App.IsClosing is set.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                // node is recorded in ExpandStatus and marked expanded before the child check. A
                // node with no children therefore still counts as expanded, and later AddChildNode
                // calls link its new children straight into the visible list.
                if (node.IsExpand == false)
                {
                    //更新索引状态
                    ExpandStatus[node.Data.UUID] = node;
                    node.IsExpand = true;



                    //没有子树节点
                    if (node.Child == null || node.Child.Count == 0)
                    {
                        return;
                    }
                    //有子树节点
                    node.Child.Head.Previous = node;

                    // The span's first child is pointed back at node and its last child forward at
                    // node's old Next, replacing whatever links the hidden chain held before.
                    node.Child.tail.Next = node.Next;

                    if (node.Next != null)
                    {
                        // If node was the last row, the span's last child becomes the list tail.
                        node.Next.Previous = node.Child.tail;
                    }
                    else
                    {
                        tail = node.Child.tail;
                    }
                    // Finally node points at its first child, which makes the span reachable from
                    // Head.
                    node.Next = node.Child.Head;

                    //账户才需要计算被折叠的节点
                    if (node.Data.ItemType == EDataType.Account)
                    {
                        // Expanding the account row adds the child counts of every node in
                        // ExpandStatus, including the account row itself. For example, with 3 plans
                        // and one expanded plan holding 2 groups, Count grows from 1 to 6.
                        foreach (TreeViewNode s in ExpandStatus.Values)
                        {
                            Count += s.Child.Count;
                        }
                    }
                    else
                    {
                        // Expanding a plan adds only its direct children. For example, 5 visible
                        // rows plus a plan with 3 groups gives 8.
                        Count += node.Child.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取从头开始的第N个元素
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TreeViewNode GetAt(int index)
        {
            // Finds the row at a zero-based position by walking from whichever end is nearer,
            // using Count. For example, with Count 10, index 3 takes three Next steps from Head,
            // and index 7 takes 10 - (7 + 1) = 2 Previous steps from tail. A negative index
            // returns Head.
            TreeViewNode p = null;
            try
            {
                if (index < Count / 2)
                {
                    p = Head;
                    for (int i = 0; i < index; i++)
                    {
                        if (p == null)
                        {
                            return p;
                        }
                        p = p.Next;
                    }
                }
                else
                {
                    // An index past the last row makes loopNum negative, so the tail itself is
                    // returned. A null link met on the way returns null.
                    int loopNum = Count - (index + 1);
                    p = tail;
                    for (int i = 0; i < loopNum; i++)
                    {
                        if (p == null)
                        {
                            return p;
                        }
                        p = p.Previous;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return p;
        }

        /// <summary>
        /// 获取某个计划下的所有分组节点集合
        /// </summary>
        /// <param name="planIndex"></param>
        /// <returns></returns>
        public List<TreeViewNode> GetGroupNodes(long planIndex)
        {
            // Returns the direct children of a row, read from its Child index as positions 0 to
            // Count - 1 of that span. For example, a plan with 3 groups calls GetRange(0, 2),
            // which walks 3 rows from the span's Head along Next. An unknown id, a missing Child
            // index or an empty one gives an empty list.
            List<TreeViewNode> result = new List<TreeViewNode>();
            try
            {
                TreeViewNode node = GetNodeFromIndex(planIndex);
                if (node != null && node.Child != null)
                {
                    if (node.Child.Count > 0)
                    {
                        result = node.Child.GetRange(0, node.Child.Count - 1);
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
        /// 通过特定的索引获取对应的树节点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TreeViewNode GetNodeFromIndex(long index)
        {
            // A plain lookup in IndexDict that returns the node, or null when the id is unknown or
            // the lookup throws. Hidden rows are found as well.
            try
            {
                if (IndexDict.ContainsKey(index))
                {
                    return IndexDict[index];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取所有的计划节点的集合
        /// </summary>
        /// <returns></returns>
        public List<TreeViewNode> GetPlanNodes()
        {
            // Returns plan nodes in PlanList order, skipping ids that have no node in IndexDict.
            // Hidden and visible plans are both included.
            List<TreeViewNode> result = new List<TreeViewNode>();
            try
            {
                if (PlanList != null && PlanList.Count > 0)
                {
                    foreach (long s in PlanList)
                    {
                        TreeViewNode node = GetNodeFromIndex(s);
                        if (node != null)
                        {
                            result.Add(node);
                        }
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
        /// 返回某个节点在TreeView显示列表中的索引号
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetPostFromIndex(long index)
        {
            // Computes a row's position in the visible list from the tree structure rather than by
            // walking the list. It returns -1 for unknown ids and for types not handled below.
            int result = -1;
            TreeViewNode node = null;
            if (IndexDict.TryGetValue(index, out node))
            {
                switch (node.Data.ItemType)
                {
                    case EDataType.Account:
                        // The account row is always treated as the first visible row.
                        result = 0;
                        break;

                    case EDataType.Plan:

                        //当前节点的前方有几个节点
                        int TempPost = 1;
                        // The order of PlanList has to match the order of plan rows in the list,
                        // which is why AddChildNode inserts into it at the same end as the node.
                        foreach (long s in PlanList)
                        {
                            // For example, with plans A and B where A is expanded with 2 children,
                            // B's position is 1, plus 1 for A, plus 2 for A's children, which
                            // gives 4. Whether the account itself is expanded is not considered.
                            if (index == s)
                            {
                                break;
                            }
                            else
                            {
                                TempPost++;
                                TreeViewNode ActiveNode = null;

                                if (IndexDict.TryGetValue(s, out ActiveNode))
                                {
                                    if (ActiveNode.IsExpand && ActiveNode.Child != null)
                                    {
                                        TempPost += ActiveNode.Child.Count;
                                    }
                                }
                            }
                        }
                        result = TempPost;
                        break;

                    case EDataType.Group:

                        // A group's row is its plan's row plus one, plus one for each group
                        // sibling linked before it. For example, if the plan is at 5 and the
                        // group is the third child, it is at 8.
                        int PlanPost = GetPostFromIndex(node.Parent.Data.UUID);

                        TreeViewNode p = node.Parent.Child.Head;

                        int GroupPost = PlanPost + 1;

                        //寻找当前节点前面有多少个节点
                        while (p != null)
                        {
                            // The walk also stops at the first node that is not a group. This
                            // marks the end of the plan's child span in the shared list.
                            if (p.Data.UUID == index || p.Data.ItemType != EDataType.Group)
                            {
                                break;
                            }
                            p = p.Next;
                            GroupPost++;
                        }
                        result = GroupPost;
                        break;
                }
            }
            else
            {
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// 获取树节点指定范围内的树节点
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<TreeViewNode> GetRange(int begin, int end)
        {
            // Collects the rows at positions begin to end inclusive. It first reaches begin from
            // the nearer end, exactly as GetAt does, and then follows Next. For example, with
            // Count 10, GetRange(6, 8) starts 3 steps back from tail and returns the rows at 6, 7
            // and 8.
            TreeViewNode p = null;
            List<TreeViewNode> result = new List<TreeViewNode>();
            try
            {
                if (begin < Count / 2)
                {
                    p = Head;
                    for (int i = 0; i < begin; i++)
                    {
                        if (p == null)
                        {
                            return result;
                        }
                        p = p.Next;
                    }
                }
                else
                {
                    int loopNum = Count - (begin + 1);
                    p = tail;
                    for (int i = 0; i < loopNum; i++)
                    {
                        if (p == null)
                        {
                            return result;
                        }
                        p = p.Previous;
                    }
                }

                // end is inclusive, so end - begin + 1 rows are attempted. An end before begin
                // gives an empty list, and the list comes back shorter when a null link is met.
                for (int i = begin; i <= end; i++)
                {
                    if (p == null)
                    {
                        return result;
                    }
                    result.Add(p);
                    p = p.Next;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// 获取某个节点的父节点
        /// </summary>
        /// <param name="aNode"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public TreeViewNode GetParent(TreeViewNode aNode, int level)
        {
            // Climbs level steps up through Parent. A level of 0 or less returns aNode itself, and
            // running out of parents returns null.
            TreeViewNode lNode = aNode;
            for (int i = 0; i < level; i++)
            {
                if (lNode != null)
                {
                    lNode = lNode.Parent;
                }
                else
                {
                    return null;
                }
            }
            return lNode;
        }

        /// <summary>
        /// 删除树节点
        /// </summary>
        /// <param name="index"></param>
        public void Remove(long index)
        {
            // Removes one row and everything tied to it: first the links and counts through the
            // type-specific method, then the selection, the PlanList entry, the expansion record,
            // and finally the IndexDict entry. The whole call holds the lock on this instance,
            // like AddChild does.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                lock (this)
                {
                    TreeViewNode node = null;
                    if (IndexDict.TryGetValue(index, out node))
                    {
                        if (node != null)
                        {
                            //在内存中移除树节点
                            switch (node.Data.ItemType)
                            {
                                // Each type goes to its own unlinking method: Account to
                                // RemovePlan, Plan to RemoveGroup, and Group to RemoveDevice.
                                case EDataType.Account:
                                    RemovePlan(node);
                                    break;

                                case EDataType.Plan:
                                    RemoveGroup(node);
                                    break;

                                case EDataType.Group:
                                    RemoveDevice(node);
                                    break;
                            }
                        }
                        else
                        {
                            return;
                        }

                        // The selection is dropped while the node is still in IndexDict, because
                        // unSelect and SingleUnSelect look it up there.
                        switch (m_SelectType)
                        {
                            case TreeViewSelectType.Single:
                                SingleUnSelect(index);
                                break;

                            case TreeViewSelectType.Multi:
                                unSelect(index);
                                break;
                        }

                        //把计划的index索引也删除
                        if (PlanList.Contains(index))
                        {
                            // Only plan ids are kept in PlanList, so for other rows this finds
                            // nothing.
                            PlanList.Remove(index);
                        }

                        //折叠状态的索引也移除
                        node = null;

                        // A removed plan that was expanded also leaves ExpandStatus, so the
                        // account's collapse and expand loops no longer visit it.
                        if (ExpandStatus.ContainsKey(index))
                        {
                            ExpandStatus.TryRemove(index, out node);
                        }

                        //总的索引也需要移除
                        node = null;
                        // IndexDict is cleaned last. For a plan, RemoveGroup has already removed
                        // its Group child ids, and after an account removal Clear has already
                        // emptied it.
                        if (IndexDict.ContainsKey(index))
                        {
                            IndexDict.TryRemove(index, out node);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除计划
        /// </summary>
        /// <param name="removeNode"></param>
        private void RemovePlan(TreeViewNode removeNode)
        {
            // A non-null argument clears everything, so the later steps in Remove find empty
            // dictionaries and do nothing.
            try
            {
                if (removeNode != null)
                {
                    // Removing the account root empties the whole index, because every plan and
                    // group hangs under that one root.
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除设备 
        /// </summary>
        /// <param name="removeNode"></param>
        private void RemoveDevice(TreeViewNode removeNode)
        {
            // Unlinks one row of type Group from its parent's child span. When the parent is
            // expanded, the row leaves the visible list and Count drops by one. When the parent is
            // collapsed, only the hidden chain and the parent's child count change.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                if (removeNode != null && removeNode.Parent != null)
                {
                    if (removeNode.Parent.IsExpand) //父节点不是折叠状态
                    {
                        // For the only child, the row is cut out of the list and the parent gets a
                        // fresh empty Child index. The parent's next AddChildNode call is then
                        // treated as a first child.
                        if (removeNode.Parent.Child.Count == 1) //只有一个子节点
                        {
                            removeNode.Previous.Next = removeNode.Next;
                            // If the row was last, its Previous becomes the list tail; otherwise
                            // the next row is pointed back past it.
                            if (removeNode.Next == null || removeNode == tail)
                            {
                                tail = removeNode.Previous;
                            }
                            else
                            {
                                removeNode.Next.Previous = removeNode.Previous;
                            }
                            removeNode.Parent.Child = new TreeViewIndex(m_SelectType);
                            removeNode = null;
                        }
                        else //父节点不止一个子节点
                        {
                            // When the group is the head of its parent's span, the parent's
                            // Child.Head moves to the next row.
                            if (removeNode == removeNode.Parent.Child.Head)
                            {
                                removeNode.Previous.Next = removeNode.Next;
                                removeNode.Next.Previous = removeNode.Previous;

                                removeNode.Parent.Child.Head = removeNode.Next;
                            }
                            else if (removeNode == removeNode.Parent.Child.tail)
                            {
                                // For the last of several children, the row before it becomes the
                                // span's tail, and also the list tail if the removed row ended the
                                // whole list.
                                removeNode.Previous.Next = removeNode.Next;
                                if (removeNode.Next != null)
                                {
                                    removeNode.Next.Previous = removeNode.Previous;
                                }
                                removeNode.Parent.Child.tail = removeNode.Previous;

                                if (removeNode == tail)
                                {
                                    tail = removeNode.Previous;
                                }
                            }
                            else
                            {
                                // A middle child has neighbours on both sides, so the two links
                                // are joined over it.
                                removeNode.Previous.Next = removeNode.Next;
                                removeNode.Next.Previous = removeNode.Previous;
                            }

                            removeNode.Parent.Child.Count -= 1;
                            removeNode = null;
                        }
                        // One visible row is removed only when the parent was expanded. A hidden
                        // group never counted in Count.
                        Count--;
                    }
                    else //父节点是折叠状态
                    {
                        // Under a collapsed parent the row is only in the hidden chain, so Count
                        // is left alone. The only child is dropped by giving the parent a fresh
                        // empty Child index.
                        if (removeNode.Parent.Child.Count == 1) //只有一个子节点
                        {
                            removeNode.Parent.Child = new TreeViewIndex(m_SelectType);
                            removeNode = null;
                        }
                        else //父节点不止一个子节点
                        {
                            // The row is the first hidden child when its Previous is the parent or
                            // when it is the span's Head. In that case the Head moves on and no
                            // forward link needs to change.
                            if (removeNode.Previous == removeNode.Parent || removeNode == removeNode.Parent.Child.Head)
                            {
                                removeNode.Parent.Child.Head = removeNode.Next;
                            }
                            else
                            {
                                removeNode.Previous.Next = removeNode.Next;
                            }
                            // When the row is the last hidden child, the span's tail moves back to
                            // the previous row; otherwise the next row's Previous skips over it.
                            // For example, removing G2 from hidden G1, G2, G3 leaves G1 and G3
                            // linked to each other in both directions.
                            if (removeNode.Next == null || removeNode == removeNode.Parent.Child.tail)
                            {
                                removeNode.Parent.Child.tail = removeNode.Previous;
                            }
                            else
                            {
                                removeNode.Next.Previous = removeNode.Previous;
                            }
                            removeNode.Parent.Child.Count -= 1;
                            removeNode = null;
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
        /// 删除分组
        /// </summary>
        /// <param name="removeNode"></param>
        private void RemoveGroup(TreeViewNode removeNode)
        {
            // Unlinks one Plan row together with its child groups. The groups' ids leave IndexDict
            // first. How the list is then repaired depends on whether the parent is expanded and
            // whether the plan itself shows its children.
            if (App.IsClosing)
            {
                return;
            }
            try
            {
                if (removeNode != null && removeNode.Parent != null)
                {
                    //移除整个分组
                    if (removeNode.Child != null && removeNode.Child.Count > 0)
                    {
                        TreeViewNode childRemoveNode = null;
                        childRemoveNode = removeNode.Child.Head;
                        // Group keys are removed from IndexDict first, while the plan's child
                        // links are still intact enough to walk them.
                        while (childRemoveNode != null && childRemoveNode.Data.ItemType == EDataType.Group)
                        {
                            TreeViewNode result = null;
                            IndexDict.TryRemove(childRemoveNode.Data.UUID, out result);
                            childRemoveNode = childRemoveNode.Next;
                        }
                    }
                    if (removeNode.Parent.IsExpand) //父节点不是折叠状态，如果当前节点是展开状态，那么包含它和它下面的所有节点都应该移除掉
                    {
                        // An expanded plan with groups is removed together with its group rows,
                        // so the visible list closes over the whole span from the plan to its
                        // last group.
                        if (removeNode.IsExpand && removeNode.Child != null && removeNode.Child.Count > 0)
                        {
                            // When the plan is the parent's only child, the list jumps from the
                            // row before the plan straight past its last group. Both the plan's
                            // child index and the parent's child index are then cleared.
                            if (removeNode.Parent.Child.Count == 1) //只有一个子节点
                            {
                                removeNode.Previous.Next = removeNode.Child.tail.Next;
                                if (removeNode.Child.tail.Next == null || removeNode.Child.tail == tail)
                                {
                                    tail = removeNode.Previous;
                                }
                                else
                                {
                                    removeNode.Child.tail.Next.Previous = removeNode.Previous;
                                }
                                // The plan row and all its visible groups leave the list. For
                                // example, with 3 groups, Count drops by 4.
                                Count -= (removeNode.Child.Count + 1);

                                removeNode.Parent.Child.Count--;
                                removeNode.Child.Clear();
                                removeNode.Parent.Child.Clear();
                                removeNode = null;
                            }
                            else //父节点不止一个子节点
                            {
                                // In the head case, the row after the span becomes the parent's
                                // new first child. That row exists, because the plan is not the
                                // last of several children.
                                if (removeNode == removeNode.Parent.Child.Head)
                                {
                                    removeNode.Previous.Next = removeNode.Child.tail.Next;

                                    removeNode.Child.tail.Next.Previous = removeNode.Previous;

                                    removeNode.Parent.Child.Head = removeNode.Child.tail.Next;
                                }
                                else if (removeNode == removeNode.Parent.Child.tail)
                                {
                                    removeNode.Previous.Next = removeNode.Child.tail.Next;
                                    if (removeNode.Child.tail.Next != null)
                                    {
                                        removeNode.Child.tail.Next.Previous = removeNode.Previous;
                                    }
                                    // For the new span tail: if the row before the plan is a
                                    // sibling plan, that plan becomes the tail. Otherwise the row
                                    // before is a group of the expanded sibling, and that group's
                                    // parent becomes the tail. For example, removing P3 from P1,
                                    // P2, G1, G2, P3 makes P2 the tail, because P3's Previous is
                                    // G2, whose Parent is P2.
                                    removeNode.Parent.Child.tail = removeNode.Previous.Parent == removeNode.Parent ? removeNode.Previous : removeNode.Previous.Parent;

                                    if (removeNode.Child.tail.Next == null || removeNode.Child.tail == tail)
                                    {
                                        tail = removeNode.Previous;
                                    }
                                }
                                else
                                {
                                    removeNode.Previous.Next = removeNode.Child.tail.Next;
                                    removeNode.Child.tail.Next.Previous = removeNode.Previous;
                                }
                                Count -= (removeNode.Child.Count + 1);

                                removeNode.Parent.Child.Count--;
                                // The removed span's end links are cut, so the detached groups no
                                // longer point into the live list.
                                removeNode.Child.Head.Previous = null;
                                removeNode.Child.tail.Next = null;
                                removeNode.Child.Clear();
                                removeNode = null;
                            }
                        }
                        else
                        {
                            // A collapsed plan, or a plan without children, occupies only its
                            // own row.
                            if (removeNode.Parent.Child.Count == 1) //只有一个子节点
                            {
                                // For a collapsed plan that is the only child, the plan row alone
                                // is cut out, and the parent gets a fresh empty Child index.
                                removeNode.Previous.Next = removeNode.Next;
                                if (removeNode.Next == null || removeNode == tail)
                                {
                                    tail = removeNode.Previous;
                                }
                                else
                                {
                                    removeNode.Next.Previous = removeNode.Previous;
                                }
                                removeNode.Parent.Child = new TreeViewIndex(m_SelectType);
                                removeNode = null;
                            }
                            else //父节点不止一个子节点
                            {
                                if (removeNode == removeNode.Parent.Child.Head)
                                {
                                    removeNode.Previous.Next = removeNode.Next;
                                    removeNode.Next.Previous = removeNode.Previous;

                                    removeNode.Parent.Child.Head = removeNode.Next;
                                }
                                else if (removeNode == removeNode.Parent.Child.tail)
                                {
                                    removeNode.Previous.Next = removeNode.Next;
                                    if (removeNode.Next != null)
                                    {
                                        removeNode.Next.Previous = removeNode.Previous;
                                    }
                                    // This uses the same tail rule as for an expanded plan: a
                                    // sibling plan just before it becomes the tail, or else the
                                    // plan that owns the group row just before it.
                                    removeNode.Parent.Child.tail = removeNode.Previous.Parent == removeNode.Parent ? removeNode.Previous : removeNode.Previous.Parent;

                                    if (removeNode == tail)
                                    {
                                        tail = removeNode.Previous;
                                    }
                                }
                                else
                                {
                                    removeNode.Previous.Next = removeNode.Next;
                                    removeNode.Next.Previous = removeNode.Previous;
                                }

                                removeNode.Parent.Child.Count -= 1;
                                removeNode = null;
                            }
                            // Only the plan's own row was visible, so Count falls by one.
                            Count--;
                        }
                    }
                    else //父节点是折叠状态,当前节点一定也是折叠状态
                    {
                        if (removeNode.Child != null && removeNode.Child.Count > 0)
                        {
                            // A hidden child span still links on to the next row; cut it so Clear stops at the
                            // last child.
                            removeNode.Child.tail.Next = null;
                            removeNode.Child.Clear();
                        }
                        // Under a collapsed parent nothing is visible, so Count is left alone.
                        // When the plan is the only child, the parent's child index is cleared.
                        if (removeNode.Parent.Child.Count == 1) //只有一个子节点
                        {
                            removeNode.Parent.Child.Clear();
                        }
                        else //父节点不止一个子节点
                        {
                            // The same head, tail and middle rules used for a hidden group in
                            // RemoveDevice repair the hidden chain around the plan.
                            if (removeNode.Previous == removeNode.Parent || removeNode == removeNode.Parent.Child.Head)
                            {
                                removeNode.Parent.Child.Head = removeNode.Next;
                            }
                            else
                            {
                                removeNode.Previous.Next = removeNode.Next;
                            }
                            if (removeNode.Next == null || removeNode == removeNode.Parent.Child.tail)
                            {
                                removeNode.Parent.Child.tail = removeNode.Previous;
                            }
                            else
                            {
                                removeNode.Next.Previous = removeNode.Previous;
                            }
                            removeNode.Parent.Child.Count -= 1;
                            removeNode = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
