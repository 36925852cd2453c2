/*
 * Connects the navigation tree control's search box and tree view to a TreeViewHelper and drives
 * searches and loads through it. Typed text is debounced by a timer, ignored while an input-method
 * composition is in progress, and then run as a search task stamped with an increasing sequence
 * number. Loads can run on the caller's thread or on a thread-pool thread, and both paths disable
 * the search box while the helper loads. The helper's completion callback acts only on the newest
 * task: it clears the busy sign, checks the requested indices, brings the first one into view and
 * calls the caller's callback. Other public methods forward node edits and selection queries to
 * the helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.CommEnum;
using Editor.Application.CustomControls.CustomTreeView;
using Editor.Application.Manager;
using Editor.BLL;

namespace Editor.Application.MainWindow
{
    public class NavigateTreeHelper
    {
        /// <summary>
        /// Sequence number incremented by every search or load and copied into the task's Tag, so
        /// completion can ignore stale tasks; if tasks 5 and 6 both finish, only task 6 clears the
        /// busy sign and applies its selection.
        /// </summary>
        private long _SearchIndex = 0;
        /// <summary>
        /// Used as a one-shot debounce; its Tag carries the pending search text from TextChanged to
        /// the Tick handler.
        /// </summary>
        private DispatcherTimer _SearchTimer = null;
        private NavigateTree _Parent;
        /// <summary>
        /// Last busy state sent to BusySign; ToChangBusy compares against it so Begin or End is not
        /// repeated for the same state.
        /// </summary>
        private bool _IsBusy = false;
        /// <summary>
        /// True while an input-method composition is open, so TextChanged does not search on
        /// partial composition text.
        /// </summary>
        private bool _IsIme = false;

        //树形图帮助类
        private TreeViewHelper _TreeViewHelper;

        /// <summary>
        /// The helper must exist before Init runs, because InitTreeView configures it and registers
        /// its callbacks.
        /// </summary>
        public NavigateTreeHelper(NavigateTree aControl)
        {
            _TreeViewHelper = new TreeViewHelper();
            _Parent = aControl;

            Init();
        }

        private void Init()
        {
            try
            {
                // The order Account, Plan, Group is passed through as the item display order.
                InitTreeView(_Parent.MyTreeView, _Parent.MyTreeScrollBar, EDataType.Account, EDataType.Plan, EDataType.Group);
                // Preview handlers track the composition: Start sets the IME flag, Input clears
                // it, and Update clears it when the composition text becomes empty.
                TextCompositionManager.AddPreviewTextInputHandler(_Parent.textBox_Search, OnTextCompositionTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(_Parent.textBox_Search, OnTextCompositionTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(_Parent.textBox_Search, OnTextCompositionTextInputUpdate);
                _SearchTimer = new DispatcherTimer();
                // The delay is read from EditorConfig in milliseconds; every text change restarts
                // the timer, so a search fires only after that much quiet time.
                _SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _SearchTimer.Tick += _SearchTimer_Tick;
                // TextChanged is hooked last because its handler uses the timer created just
                // above.
                _Parent.textBox_Search.TextChanged += _Text_BoxTextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ToChangBusy(bool aBusy)
        {
            try
            {
                // The lock makes the compare-and-set atomic across the UI thread and thread-pool
                // loads started by ToLoadAnsy.
                lock (this)
                {
                    // Equal state returns early, so starting a search while already busy does not
                    // call Begin again.
                    if (_IsBusy == aBusy)
                        return;

                    _IsBusy = aBusy;

                    // The delegate reads _IsBusy when it runs rather than using aBusy, so it shows
                    // the state current at that moment.
                    InvokeHelper.InvokeOnCheck(_Parent, ()=> 
                    {
                        try
                        {
                            if(_Parent.BusySign != null)
                            {
                                if(_IsBusy)
                                    _Parent.BusySign.Begin();
                                else
                                    _Parent.BusySign.End();
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error("", ex);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("树形图显示忙碌状态错误：", ex);
            }
        }

        /// <summary>
        /// 输入法输入文字进行搜索的时候
        /// </summary>
        private void OnTextCompositionTextInput(object sender, TextCompositionEventArgs e)
        {
            // Committed text ends the composition, so later TextChanged events search again.
            _IsIme = false;
        }

        /// <summary>
        /// 刚开始输入文字进行搜索的时候
        /// </summary>
        private void OnTextCompositionTextInputStart(object sender, TextCompositionEventArgs e)
        {
            _IsIme = true;
        }

        /// <summary>
        /// 修改输入法文字进行搜索的时候
        /// </summary>
        private void OnTextCompositionTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An update with empty composition text is treated as the end of the composition;
                // otherwise the flag stays set.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    _IsIme = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("修改输入法文字进行搜索的时候报错：", ex);
            }
        }

        private void _SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                String _Text = (String)_SearchTimer.Tag;
                // Searches run against the tree's current key, so nothing is searched until the
                // tree has one.
                if (_TreeViewHelper != null && _TreeViewHelper.TreeKey != null)
                {
                    ToSearch(_Text);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally keeps the timer one-shot even when the search throws.
                _SearchTimer.Stop();
            }
        }

        private void _Text_BoxTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Changes made during a composition are skipped entirely and do not restart the
                // timer.
                if (_IsIme)
                    return;
                String _Text = _Parent.textBox_Search.Text;
                // Stop followed by Start restarts the interval: with a delay of D ms, three
                // keystrokes 100 ms apart produce one search D ms after the last.
                if (_SearchTimer.IsEnabled)
                {
                    _SearchTimer.Stop();
                }
                // Null or empty text becomes an empty string, which still searches; ToSearch then
                // adds no name filter.
                if (string.IsNullOrEmpty(_Text))
                {
                    _SearchTimer.Tag = string.Empty;
                }
                else
                {
                    _SearchTimer.Tag = _Text.Trim();
                }
                _SearchTimer.Start();

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Runs synchronously on the calling thread; when called from the timer tick, that is the
        /// dispatcher thread.
        /// </summary>
        public void ToSearch(String aText)
        {
            try
            {
                ToChangBusy(true);
                // A new sequence number supersedes any search still in flight.
                _SearchIndex++;
                TreeViewSearchTask mSearchTask = new TreeViewSearchTask();
                mSearchTask.Key = _TreeViewHelper.TreeKey;
                if (!string.IsNullOrEmpty(aText))
                {
                    // A name filter is added only for non-empty text; without it the task searches
                    // by key alone.
                    mSearchTask.Search[TreeViewSearchType.Name] = aText.Trim();
                }
                // A single -1 entry keeps SelectIndex non-empty, which SearchTreeComlpet requires
                // before it clears the busy sign.
                mSearchTask.SelectIndex = new List<long> { -1 };
                mSearchTask.Tag = _SearchIndex;
                SearchTree(mSearchTask);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void ToClearTree()
        {
            try
            {
                // Setting the text raises TextChanged, which restarts the debounce timer unless a
                // composition is open; the later tick searches only if the tree still has a key.
                InvokeHelper.Invoke(_Parent, () =>
                {
                    _Parent.textBox_Search.Text = "";
                });
                ClearTree();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 让树 定位到指定的键值
        /// </summary>
        /// <param name="aKey">定位指定的键</param>
        /// <param name="aSelectIndex">选中的索引值</param>
        /// <param name="aLoadCallback">回调函数</param>
        public void ToLoad(DBKey aKey, List<long> aSelectIndex, Action<DBKey> aLoadCallback = null)
        {
            try
            {
                ToChangBusy(true);
                _SearchIndex++;
                TreeViewSearchTask mSearchTask = new TreeViewSearchTask();
                mSearchTask.Key = aKey;
                mSearchTask.LoadCallback = aLoadCallback;
                // A null or empty selection falls back to the single -1 entry, so completion still
                // passes its non-empty check and clears the busy sign.
                if (aSelectIndex != null && aSelectIndex.Count > 0)
                {
                   mSearchTask.SelectIndex = aSelectIndex;
                }
                else
                {
                    mSearchTask.SelectIndex = new List<long> { -1 };
                }

                mSearchTask.Tag = _SearchIndex;
                SearchTreeThread(mSearchTask);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Queues ToLoad on a thread-pool thread so the caller does not wait; ToLoad logs its own
        /// exceptions, and this try only covers the queuing.
        /// </summary>
        public void ToLoadAnsy(DBKey aKey, List<long> aSelectIndex, Action<DBKey> aLoadCallback = null)
        {
            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                {
                    ToLoad(aKey, aSelectIndex, aLoadCallback);
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void ToUpdateDisplay()
        {
            try
            {
                _TreeViewHelper.UpdateData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shared by searches and loads; the search box is disabled while the helper loads so
        /// typing cannot start another search mid-load.
        /// </summary>
        private void SearchTreeThread(TreeViewSearchTask aSearchTask)
        {
            try
            {
                bool _IsFocused = false;
                InvokeHelper.Invoke(_Parent, () =>
                {
                    // Focus is recorded before disabling, because a disabled WPF element loses
                    // keyboard focus; it is restored after loading.
                    _IsFocused = _Parent.textBox_Search.IsFocused;
                    _Parent.textBox_Search.IsEnabled = false;
                });
                _TreeViewHelper.Loading(aSearchTask);
                InvokeHelper.Invoke(_Parent, () =>
                {
                    _Parent.textBox_Search.IsEnabled = true;
                    if (_IsFocused)
                    {
                        _Parent.textBox_Search.Focus();
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 获取过滤的索引
        /// </summary>
        public void GetFilterIndex(out List<long> oPlanList, out List<long> oGroupList)
        {
            _TreeViewHelper.GetFilterIndex(out oPlanList, out oGroupList);
        }

        /// <summary>
        /// 获取组节点
        /// </summary>
        public List<TreeViewNode> GetGroupNodes(long planIndex)
        {
            return _TreeViewHelper.GetGroupNodes(planIndex);
        }

        /// <summary>
        /// 获取计划节点
        /// </summary>
        public List<TreeViewNode> GetPlanNodes()
        {
            return _TreeViewHelper.GetPlanNodes();
        }

        /// <summary>
        /// 得到选择的组
        /// </summary>
        public List<long> GetSelectGroupIndex()
        {
            List<long> _Result = new List<long>();
            try
            {
                // The helper returns either null, a single long, or a list for the requested type.
                object _Temp = _TreeViewHelper.GetSelectIndex(EDataType.Group);
                if (_Temp == null)
                {
                    return _Result;
                }
                else if (_Temp is long)
                {
                    // A single index is kept only when positive, so 0 or -1 gives an empty list;
                    // 12 gives [12].
                    if ((long)_Temp > 0)
                        _Result.Add((long)_Temp);
                }
                else
                {
                    // Any other result is returned through an as-cast to List<long>.
                    _Result = _Temp as List<long>;
                }
                return _Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return _Result;
            }
        }

        /// <summary>
        /// 得到选择的计划
        /// </summary>
        public List<long> GetSelectPlanIndex()
        {
            List<long> _Result = new List<long>();
            try
            {
                // Same rules as GetSelectGroupIndex, applied to Plan selections.
                object _Temp = _TreeViewHelper.GetSelectIndex(EDataType.Plan);
                if (_Temp == null)
                {
                    return _Result;
                }
                else if (_Temp is long)
                {
                    if ((long)_Temp > 0)
                        _Result.Add((long)_Temp);
                }
                else
                {
                    _Result = _Temp as List<long>;
                }
                return _Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return _Result;
            }
        }

        /// <summary>
        /// 根据索引值得到ITEM
        /// </summary>
        /// <param name="index">索引值</param>
        public TreeViewNode GetTreeNodeByIndex(long index)
        {
            return _TreeViewHelper.GetNodeFromIndex(index);
        }

        /// <summary>
        /// 移动到树节点
        /// </summary>
        /// <param name="aIndex">索引值</param>
        public void ToSelectTreeItem(long aIndex)
        {
            _TreeViewHelper.SelectAndBringIntoItem(aIndex);
        }


        /// <summary>
        /// 移动到树节点
        /// </summary>
        /// <param name="aIndexs">索引值</param>
        public void ToSelectTreeItem(List<long> aIndexs)
        {
            try
            {
                // Each index is checked through the checkbox click path, then the first is
                // scrolled into view; a null or empty list does nothing.
                if (aIndexs != null && aIndexs.Count > 0)
                {
                    foreach (long index in aIndexs)
                    {
                        _TreeViewHelper.ToMultiSelect(TreeViewClickType.Checkbox, index);
                    }
                    _TreeViewHelper.BringInto(aIndexs[0]);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 移动到树节点
        /// </summary>
        /// <param name="aIndex">索引值</param>
        public void ToBringIntotem(long aIndex)
        {
            _TreeViewHelper.BringInto(aIndex);
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="aParentIndex">父索引</param>
        /// <param name="aItemType">数据类型</param>
        /// <param name="aUUID">唯一标识</param>
        /// <param name="aName">名称</param>
        /// <param name="aPause">暂停状态</param>
        /// <param name="aID">ID</param>
        public void ToAddNode(long aParentIndex, EDataType aItemType, long aUUID, string aName, int aPause, long aID)
        {
            try
            {
                // Wraps the separate fields into one TreeViewIndexData so this overload shares the
                // AddNode call of the overload below.
                TreeViewIndexData _Data = new TreeViewIndexData();
                _Data.UUID = aUUID;
                _Data.Name = aName;
                _Data.Pause = aPause;
                _Data.ID = aID;
                _Data.ItemType = aItemType;
                _TreeViewHelper.AddNode(aParentIndex, _Data, false, true);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void ToAddNode(long parentIndex, TreeViewIndexData data)
        {
            _TreeViewHelper.AddNode(parentIndex, data, false, true);
        }


        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="index">索引值</param>
        public void ToRemoveNode(long index)
        {
            _TreeViewHelper.RemoveNode(index);
        }

        /// <summary>
        /// 更改节点名称
        /// </summary>
        /// <param name="index">索引值</param>
        /// <param name="name">新的名称</param>
        public void ToUpdateName(long index, string name)
        {
            _TreeViewHelper.UpdateName(index, name);
        }

        /// <summary>
        /// 修改节点暂停状态
        /// </summary>
        /// <param name="index">索引值</param>
        /// <param name="Pause">暂停</param>
        public void ToUpdatePause(long index, EPause Pause)
        {
            _TreeViewHelper.UpdatePause(index, Pause);
        }

        /// <summary>
        /// 调用查找方法
        /// </summary>
        public void SearchTree(TreeViewSearchTask aSearchTask)
        {
            try
            {
                SearchTreeThread(aSearchTask);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除树
        /// </summary>
        private void ClearTree()
        {
            try
            {
                _TreeViewHelper.ClearControl();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 每一种树的事件

        /// <summary>
        /// 树的内容初始化
        /// </summary>
        /// <param name="aTreeView">目录树</param>
        /// <param name="aScrollBar">目录树的滚动条</param>
        /// <param name="aViewItemTypes">需要加载的数据类型，每种数据类型代表一个Item显示顺序要和数组一致</param>
        private void InitTreeView(CustomTreeView aTreeView, System.Windows.Controls.Primitives.ScrollBar aScrollBar, params EDataType[] aViewItemTypes)
        {
            try
            {
                TreeViewSelectType _SelectType = TreeViewSelectType.Single;
                // A TreeSelectModel value of 1 selects multi-select; any other value falls back to
                // single select.
                switch (EditorConfig.TreeSelectModel)
                {
                    case 1:
                        _SelectType = TreeViewSelectType.Multi;
                        break;
                    default:
                        _SelectType = TreeViewSelectType.Single;
                        break;
                }
                _TreeViewHelper.InitControl(aTreeView, aScrollBar, _SelectType, aViewItemTypes);
                // Completion and selection callbacks are registered here, so results from the
                // helper return through SearchTreeComlpet and OnSelectedChanged.
                _TreeViewHelper.CallbackTreeLoadingComplete = new Action<TreeViewSearchTask>(SearchTreeComlpet);
                _TreeViewHelper.CallbackTreeSelectChanged = new Action<long>(OnSelectedChanged);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 查找结束的时候
        /// </summary>
        private void SearchTreeComlpet(TreeViewSearchTask aSearchTask)
        {
            try
            {
                if (aSearchTask != null)
                {
                    if (aSearchTask.SelectIndex != null && aSearchTask.SelectIndex.Count > 0)
                    {
                        // Tasks whose Tag is not the latest sequence number are ignored, so the
                        // busy sign stays on while a newer task runs.
                        if (aSearchTask.Tag == _SearchIndex)
                        {
                            ToChangBusy(false);

                            // The Tag is checked again inside the lock, so a search started after
                            // the first check keeps this stale task from applying its selection.
                            lock (_TreeViewHelper)
                            {
                                if (aSearchTask.Tag != _SearchIndex)
                                    return;

                                foreach (long i in aSearchTask.SelectIndex)
                                {
                                    _TreeViewHelper.ToMultiSelect(TreeViewClickType.Checkbox, i);
                                }
                                // The first requested index is scrolled into view; for plain
                                // searches this is the -1 entry.
                                _TreeViewHelper.BringInto(aSearchTask.SelectIndex[0]);

                                // The caller's callback runs only after the selection is applied,
                                // and receives the task's key.
                                if (aSearchTask.LoadCallback != null)
                                {
                                    aSearchTask.LoadCallback(aSearchTask.Key);
                                }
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
        /// 树节点被选中
        /// </summary>
        private void OnSelectedChanged(long aSelectIndex)
        {
            try
            {
                // Any selection change shows the tree's current key in the display center, and
                // the selected node's account, plan and group in the navigate bar.
                MainManager.ToDisplayCenter(_TreeViewHelper.TreeKey);
                MainManager.ToSetNavigateBar(aSelectIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion //每一种树的事件
    }
}
