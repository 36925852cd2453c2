/*
 * Shows a long tree as a fixed page of DataGrid rows whose contents are refilled from outside
 * delegates, with an external ScrollBar choosing the first logical row shown. Scroll, wheel and
 * resize events call RefreshData, which bumps a generation counter and queues UpdateControlsValue
 * on the thread pool. That worker loads one page through TreeLoadDataByPost and copies it into the
 * rows already bound through TreeCopyItem. Clicks turn the mouse Y position into a row slot with
 * GainLogicalIndex and add startIndex to get a logical index. TreeGetIndexByPost maps that index
 * to a long id for TreeSelectChanged or TreeExpandChanged, and TreeSetSelectValue and
 * TreeSetExpandValue then restyle every bound row.
 */
using Editor.Domain;
using Editor.Domain.Common;
using Pro.Common;
using Pro.ExControls.Controls;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Editor.Application.CustomControls.CustomTreeView
{
    public class CustomTreeView : DataGrid
    {
        /// <summary>
        /// Called as (target row, freshly loaded record) for each row of a page, on the worker
        /// thread that runs UpdateControlsValue.
        /// </summary>
        public System.Action<object, object> TreeCopyItem;
        /// <summary>
        /// Takes (start logical index, row count) and returns that slice of records; returning null
        /// leaves the rows unchanged.
        /// </summary>
        public Func<int, int, ObservableCollection<object>> TreeLoadDataByPost;
        public System.Action<long> TreeExpandChanged;
        /// <summary>
        /// Takes (from, to) logical indexes; the shown callers pass the same index twice and use
        /// only element 0, falling back to 0 when the list is null or empty.
        /// </summary>
        public Func<int, int, List<long>> TreeGetIndexByPost;
        public System.Action<TreeViewClickType, long> TreeSelectChanged;
        public System.Action<object> TreeSetSelectValue;
        public System.Action<object> TreeSetExpandValue;
        public TreeViewSelectType SelectType;
        /// <summary>
        /// Logical index of the last left click; set to TotalCount when the click lands on the
        /// header strip or below the last item.
        /// </summary>
        private int selectIndex = -1;
        /// <summary>
        /// Generation counter: each refresh or clear bumps it, and queued page loads that carry an
        /// older number stop at their next check.
        /// </summary>
        private long dataRoomNo = 0;
        /// <summary>
        /// Per-instance string used as the lock object, so that page loads of one control copy rows
        /// one at a time.
        /// </summary>
        private string objLock = MyTools.NewGuid();
        private ConcurrentDictionary<string, object> dictControls = new ConcurrentDictionary<string, object>();
        private string name = MyTools.NewGuid();
        /// <summary>
        /// Logical index of the item shown in the first grid row; a row slot plus this gives the
        /// index passed to the delegates.
        /// </summary>
        private int startIndex = 0;
        private ScrollBar mScrollBar;
        /// <summary>
        /// Largest allowed start index, TotalCount minus PageSize clamped at 0; e.g. 100 items with
        /// 20 visible rows give 80, which is also the scrollbar maximum.
        /// </summary>
        private int msPageSize = 0;
        /// <summary>
        /// Last value reported by MScrollBar.ValueChanged, read by GetnewIndex on the worker
        /// thread.
        /// </summary>
        private double position = 0.0;
        /// <summary>
        /// Holds the control's height from SizeChanged, which SetHScrollBar divides by RowHeight to
        /// size the page.
        /// </summary>
        private double width = 0.0;
        private int pagesize;
        private int pageIndex;

        /// <summary>
        /// External vertical scrollbar; it has to be assigned before InitControl, which subscribes
        /// to its events.
        /// </summary>
        public ScrollBar MScrollBar
        {
            get
            {
                return this.mScrollBar;
            }
            set
            {
                this.mScrollBar = value;
            }
        }

        /// <summary>
        /// Rows that fit in the visible area; both setters recompute msPageSize, so PageSize and
        /// TotalCount may be set in either order.
        /// </summary>
        internal int PageSize
        {
            get
            {
                return this.pagesize;
            }

            private set
            {
                this.pagesize = value;
                this.msPageSize = this.TotalCount - this.pagesize;
                if (this.msPageSize >= 0)
                    return;
                this.msPageSize = 0;
            }
        }

        internal int TotalCount
        {
            get
            {
                return this.pageIndex;
            }

            private set
            {
                this.pageIndex = value;
                this.msPageSize = this.TotalCount - this.pagesize;
                if (this.msPageSize >= 0)
                    return;
                this.msPageSize = 0;
            }
        }

        /// <summary>
        /// Rows are a fixed 25 units high and there is no header height, so the position checks
        /// against ColumnHeaderHeight compare Y with 0. The grid's own vertical scrollbar is
        /// disabled because vertical paging goes through MScrollBar.
        /// </summary>
        public CustomTreeView()
        {
            this.CanUserSortColumns = true;
            this.CanUserAddRows = false;
            this.ColumnHeaderHeight = 0.0;
            this.RowHeight = 25.0;
            this.GridLinesVisibility = DataGridGridLinesVisibility.None;
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.AutoGenerateColumns = false;
            this.SelectionMode = DataGridSelectionMode.Single;
            this.HeadersVisibility = DataGridHeadersVisibility.None;
        }

        /// <summary>
        /// Wires the grid and MScrollBar handlers; calling it again would subscribe every handler a
        /// second time.
        /// </summary>
        public void InitControl()
        {
            this.SelectionChanged += new SelectionChangedEventHandler(this.customDataGrid_SelectionChanged);

            this.SizeChanged += new SizeChangedEventHandler(this.CustomTreeView_SizeChanged);
            this.PreviewMouseWheel += new MouseWheelEventHandler(this.CustomTreeView_PreviewMouseWheel);
            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.CustomTreeView_PreviewMouseLeftButtonDown);
            this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(this.CustomTreeView_PreviewMouseRightButtonDown);
            this.PreviewMouseDoubleClick += new MouseButtonEventHandler(this.CustomTreeView_PreviewMouseDoubleClick);
            this.PreviewMouseUp += new MouseButtonEventHandler(this.CustomTreeView_PreviewMouseUp);

            this.MScrollBar.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.scrollBar_PreviewMouseLeftButtonUp);
            this.MScrollBar.PreviewMouseWheel += new MouseWheelEventHandler(this.MScrollBar_PreviewMouseWheel);
            this.MScrollBar.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.CustomTreeView_ValueChanged);
            this.MScrollBar.Scroll += new ScrollEventHandler(this.MScrollBar_Scroll);
        }

        /// <summary>
        /// Walks up the visual tree from the given element, itself included, and returns the first
        /// T found. It returns null when the walk reaches a parent that is not a UIElement, or when
        /// an exception is logged.
        /// </summary>
        private static T FindVisualParent<T>(UIElement a) where T : UIElement
        {
            try
            {
                UIElement uiElement = a;
                while (uiElement != null)
                {
                    T obj = uiElement as T;
                    if ((object)obj != null)
                        return obj;
                    uiElement = VisualTreeHelper.GetParent((DependencyObject)uiElement) as UIElement;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return default(T);
        }

        /// <summary>
        /// Starts the walk at the element directly under the mouse, so callers can tell whether the
        /// pointer is over a CheckBox or BoxLabel inside a row.
        /// </summary>
        private static T FindVisualParent<T>() where T : UIElement
        {
            try
            {
                return FindVisualParent<T>(Mouse.DirectlyOver as UIElement);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return default(T);
            }
        }

        private void CustomTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Focus();
                // A click on the header strip, or on empty space below the last item, sets
                // selectIndex to TotalCount and does not select anything.
                if (Mouse.GetPosition((IInputElement)this).Y <= this.ColumnHeaderHeight)
                {
                    this.selectIndex = this.TotalCount;
                }
                else
                {
                    int gainLogicalIndex = this.GainLogicalIndex();
                    // -1, -2 and -3 are GainLogicalIndex's codes for the top edge, above the grid
                    // and below the page area.
                    if (gainLogicalIndex == -3 || gainLogicalIndex == -2 || gainLogicalIndex == -1)
                        return;
                    this.selectIndex = gainLogicalIndex + this.startIndex;
                    if (this.selectIndex >= this.TotalCount)
                    {
                        this.selectIndex = this.TotalCount;
                        return;
                    }
                    // Selection is handled on button down, while expanding through a row CheckBox
                    // is handled in PreviewMouseUp.
                    this.SetSelectedIndex(gainLogicalIndex + this.startIndex);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void CustomTreeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void CustomTreeView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // The wheel is ignored while a mouse button is held, and each notch moves the page
                // by exactly one row within 0..msPageSize. Setting Value raises ValueChanged,
                // which updates position before the queued load reads it.
                if (e.Delta == 0 || this.CheckMouseDown())
                    return;
                if (e.Delta > 0)
                {
                    if (this.MScrollBar.Value <= 0.0)
                        return;
                    this.MScrollBar.Value -= 1.0;
                    this.RefreshData();
                }
                else
                {
                    if (this.MScrollBar.Value >= (double)this.msPageSize)
                        return;
                    this.MScrollBar.Value += 1.0;
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clears the DataGrid's built-in selection at once, so that selection shows only through
        /// TreeSetSelectValue on the bound items.
        /// </summary>
        private void customDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                this.SelectedItem = null;
                if (this.SelectedItems.Count > 0)
                    this.SelectedItems.Clear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void CustomTreeView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Stores the new height, then recomputes how many rows fit and reloads the page.
                this.width = e.NewSize.Height;
                this.SetHScrollBar();
                this.RefreshData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void scrollBar_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.RefreshData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same one-row stepping as the grid's wheel handler, so the wheel behaves the same over
        /// the scrollbar.
        /// </summary>
        private void MScrollBar_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (e.Delta == 0 || this.CheckMouseDown())
                    return;
                if (e.Delta > 0)
                {
                    if (this.MScrollBar.Value <= 0.0)
                        return;
                    this.MScrollBar.Value -= 1.0;
                    this.RefreshData();
                }
                else
                {
                    if (this.MScrollBar.Value >= (double)this.msPageSize)
                        return;
                    this.MScrollBar.Value += 1.0;
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Reloads on every Scroll event; older queued loads cancel themselves through the
        /// generation check.
        /// </summary>
        private void MScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.RefreshData();
        }

        private void CustomTreeView_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.position = e.NewValue;
        }

        private void CustomTreeView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Double-clicks on a row CheckBox or BoxLabel do not toggle expansion, because
                // those parts are handled by the click handlers.
                if (FindVisualParent<CheckBox>() != null)
                    return;
                if (FindVisualParent<BoxLabel>() != null)
                    return;
                if (Mouse.GetPosition((IInputElement)this).Y > this.ColumnHeaderHeight)
                {
                    int gainLogicalIndex = this.GainLogicalIndex();
                    // Skips clicks outside the rows, clicks past the last item, and the case where
                    // no expand handler is set.
                    if (gainLogicalIndex == -3 || gainLogicalIndex == -2 || (gainLogicalIndex == -1 || gainLogicalIndex + this.startIndex >= this.TotalCount) || this.TreeExpandChanged == null)
                        return;
                    int index = gainLogicalIndex + this.startIndex;
                    List<long> logicalAction = this.TreeGetIndexByPost(index, index);
                    long flag = logicalAction != null && logicalAction.Count > 0 ? logicalAction[0] : 0L;
                    this.TreeExpandChanged(flag);
                    this.RefreshExpandItemState();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void CustomTreeView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (Mouse.GetPosition((IInputElement)this).Y <= this.ColumnHeaderHeight)
                    return;
                int gainLogicalIndex = this.GainLogicalIndex();
                if (gainLogicalIndex == -3 || gainLogicalIndex == -2 || gainLogicalIndex == -1)
                    return;
                int index = gainLogicalIndex + this.startIndex;
                // A release over a row CheckBox toggles expansion of the logical item under the
                // mouse.
                if (index < this.TotalCount && FindVisualParent<CheckBox>() != null)
                {
                    List<long> logicalAction = this.TreeGetIndexByPost(index, index);
                    long flag = logicalAction != null && logicalAction.Count > 0 ? logicalAction[0] : 0L;
                    if (this.TreeExpandChanged == null)
                        return;
                    this.TreeExpandChanged(flag);
                    this.RefreshExpandItemState();
                    return;
                }
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Converts the mouse Y into a row slot within the page, or -2 above the grid and -3 below
        /// the page area. E.g. RowHeight 25 and Y 30: the loop fails at 0 and at 25 and stops at 50
        /// (index 2), giving slot 1. Y 0 stops at index 0 and gives -1. A logged exception gives
        /// slot 0.
        /// </summary>
        private int GainLogicalIndex()
        {
            int resupost = 0;

            InvokeHelper.InvokeOnCheck(this, () =>
            {
                try
                {
                    Point point = Mouse.GetPosition((IInputElement)this);
                    if (point.Y < -1.0)
                    {
                        resupost = -2;
                    }
                    else if (point.Y > this.RowHeight * PageSize + this.ColumnHeaderHeight)
                    {
                        resupost = -3;
                    }
                    else
                    {
                        int num = 0;
                        // The loop runs to PageSize inclusive, so any Y that passed the -3 test
                        // stops at some index and gets a slot.
                        for (int index = 0; index <= PageSize; ++index)
                        {
                            if (point.Y - this.ColumnHeaderHeight <= this.RowHeight * (double)index)
                            {
                                num = index - 1;
                                break;
                            }
                        }
                        resupost = num;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    resupost = 0;
                }
            }, DispatcherPriority.Normal);
            return resupost;
        }

        /// <summary>
        /// Turns the scroll position into a start index by flooring it and capping it at
        /// msPageSize, e.g. 12.7 gives 12. It returns 0 when MScrollBar is null or an exception is
        /// logged.
        /// </summary>
        private int GetnewIndex()
        {
            try
            {
                int index = 0;
                if (this.MScrollBar != null)
                    index = Convert.ToInt32(Math.Floor(this.position));
                return index > this.msPageSize ? this.msPageSize : index;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Reports whether either Ctrl key is down, which makes a click a Ctrl selection.
        /// </summary>
        private bool CheckOtherControlFocus()
        {
            bool resu = false;

            InvokeHelper.InvokeOnCheck(this, () =>
            {
                try
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        resu = true;
                    else
                        resu = false;
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }, DispatcherPriority.Normal);

            return resu;
        }

        private bool CheckMouseDown()
        {
            bool resu = false;
            InvokeHelper.InvokeOnCheck(this, () =>
            {
                try
                {
                    if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed)
                        resu = true;
                    else
                        resu = false;
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }, DispatcherPriority.Normal);

            return resu;
        }

        /// <summary>
        /// Clamps the index to the last item, then reports the click as Checkbox when over a
        /// BoxLabel, as Ctrl when Ctrl is held, and otherwise as Default. Each case ends by
        /// restyling the rows.
        /// </summary>
        private void SetSelectedIndex(int a)
        {
            try
            {
                if (this.TotalCount <= a)
                    a = this.TotalCount - 1;
                if (this.selectIndex < 0 || this.Items == null || this.TreeGetIndexByPost == null)
                    return;
                // Clicks on a row CheckBox leave selection unchanged.
                if (FindVisualParent<CheckBox>() != null)
                    return;
                if (FindVisualParent<BoxLabel>() != null)
                {
                    List<long> logicalAction = this.TreeGetIndexByPost(a, a);
                    long flag = logicalAction != null && logicalAction.Count > 0 ? logicalAction[0] : 0L;
                    if (this.TreeSelectChanged == null)
                        return;
                    this.TreeSelectChanged(TreeViewClickType.Checkbox, flag);
                    this.RefreshSelectItemState();
                }
                else if (this.CheckOtherControlFocus())
                {
                    List<long> logicalAction = this.TreeGetIndexByPost(a, a);
                    long flag = logicalAction != null && logicalAction.Count > 0 ? logicalAction[0] : 0L;
                    if (this.TreeSelectChanged == null)
                        return;
                    this.TreeSelectChanged(TreeViewClickType.Ctrl, flag);
                    this.RefreshSelectItemState();
                }
                else
                {
                    List<long> logicalAction = this.TreeGetIndexByPost(a, a);
                    long flag = logicalAction != null && logicalAction.Count > 0 ? logicalAction[0] : 0L;
                    if (this.TreeSelectChanged == null)
                        return;
                    this.TreeSelectChanged(TreeViewClickType.Default, flag);
                    this.RefreshSelectItemState();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Lets the owner re-apply the selected look to every bound row after the selection has
        /// changed.
        /// </summary>
        private void RefreshSelectItemState()
        {
            try
            {
                if (this.TreeGetIndexByPost == null)
                    return;
                for (int index = 0; index < this.Items.Count; ++index)
                {
                    object obj = this.Items[index];
                    if (this.TreeSetSelectValue != null)
                        this.TreeSetSelectValue(obj);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Lets the owner re-apply the expand state to every bound row after a toggle.
        /// </summary>
        private void RefreshExpandItemState()
        {
            try
            {
                if (this.TreeGetIndexByPost == null)
                    return;
                for (int index = 0; index < this.Items.Count; ++index)
                {
                    object obj = this.Items[index];
                    if (this.TreeSetExpandValue != null)
                        this.TreeSetExpandValue(obj);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Resets paging to the top and bumps the generation so that pending loads for the old data
        /// are dropped. The rows already bound are left until the next load replaces them.
        /// </summary>
        public void BindingDataClear()
        {
            try
            {
                ++this.dataRoomNo;
                this.selectIndex = -1;
                this.startIndex = 0;
                if (this.MScrollBar == null)
                    return;
                InvokeHelper.Invoke(this, () =>
                {
                    MScrollBar.Value = 0.0;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Sets the new item count, resizes the scrollbar range, then loads the page at the current
        /// position.
        /// </summary>
        public void UpdateBindingData(int aTotalCount)
        {
            try
            {
                this.UpdateBindingScroll(aTotalCount);
                this.RefreshData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Updates only the count and the scrollbar range, without loading any rows.
        /// </summary>
        public void UpdateBindingScroll(int aTotalCount)
        {
            try
            {
                this.TotalCount = aTotalCount;
                this.SetHScrollBar();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 使用后台线程加载数据的刷新方
        /// </summary>
        private void RefreshData()
        {
            try
            {
                ++this.dataRoomNo;
                // The generation number is boxed as a long, and UpdateControlsValue unboxes it as
                // long.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateControlsValue), this.dataRoomNo);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Runs on a pool thread and checks the generation again after each slow step, so only the
        /// newest request changes rows.
        /// </summary>
        private void UpdateControlsValue(object roomNo)
        {
            long _state = (long)roomNo;
            try
            {
                this.startIndex = this.GetnewIndex();
                if (_state != this.dataRoomNo)
                    return;
                // The last page can be short: 100 items, start 90 and PageSize 20 ask for 10
                // records.
                int addQty = Math.Min(this.TotalCount - this.startIndex, this.PageSize);
                ObservableCollection<object> records = this.TreeLoadDataByPost(this.startIndex, addQty);
                if (_state != this.dataRoomNo)
                    return;
                // The lock keeps two loads from resizing the collection and copying rows at the
                // same time.
                lock (this.objLock)
                {
                    if (_state != this.dataRoomNo)
                        return;
                    if (records != null)
                    {
                        ObservableCollection<object> sources = null;
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            sources = this.ItemsSource as ObservableCollection<object>;
                            // On the first load the returned collection itself becomes
                            // ItemsSource, so the copy loop below copies each record onto itself.
                            if (this.ItemsSource == null)
                            {
                                this.ItemsSource = records;
                                sources = (this.ItemsSource as ObservableCollection<object>);
                                return;
                            }
                            // Trims rows from the end or appends the extra new records so that the
                            // bound collection has exactly records.Count items before values are
                            // copied by position.
                            int a = sources.Count - records.Count;
                            if (a > 0)
                                for (int index = 0; index < a; ++index)
                                    sources.RemoveAt(sources.Count - 1);
                            if (a < 0)
                                for (int index = sources.Count; index < records.Count; ++index)
                                    sources.Add(records[index]);
                        }));
                        if (_state != this.dataRoomNo)
                            return;
                        // The copy runs on this worker thread, not inside the Dispatcher call.
                        for (int index = 0; index < records.Count; ++index)
                        {
                            this.TreeCopyItem(sources[index], records[index]);
                        }
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.RefreshSelectItemState();
                            this.RefreshExpandItemState();
                        }));
                    }
                }
                Thread.Sleep(1);
                DoEventHelper.DoEvent();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Sizes the page and the scrollbar from the stored height. E.g. a height of 260 with
        /// RowHeight 25 gives floor(10.4) = 10 rows. The scrollbar is enabled only when the items
        /// do not all fit, and it returns to 0 when disabled.
        /// </summary>
        private void SetHScrollBar()
        {
            try
            {
                if (this.MScrollBar == null)
                    return;
                InvokeHelper.Invoke(this.MScrollBar, () =>
                {
                    int num1 = int.Parse(Math.Floor((this.width - this.ColumnHeaderHeight) / this.RowHeight).ToString());
                    if (num1 < 0)
                        num1 = 0;
                    this.PageSize = num1;
                    this.MScrollBar.Maximum = (double)this.msPageSize;
                    int num2 = this.PageSize > this.TotalCount ? 0 : 1;
                    MScrollBar.IsEnabled = num2 != 0;
                    double num3 = 0.05;
                    // WPF sizes the thumb as ViewportSize / (range + ViewportSize), so
                    // range*0.05/0.95 always makes the thumb 5% of the track; a range of 80 gives
                    // a viewport of about 4.21.
                    double num4 = (MScrollBar.Maximum - MScrollBar.Minimum) * num3 / (1.0 - num3);
                    if (num4 != MScrollBar.ViewportSize)
                        MScrollBar.ViewportSize = num4;
                    if (MScrollBar.IsEnabled)
                        return;
                    MScrollBar.Value = 0.0;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
