/*
 * Shows a large record set in a DataGrid that only ever holds one screen of rows, with an external
 * ScrollBar (MScrollBar) giving the first record shown. The host supplies data, record ids,
 * per-row copying and selection flags through the public callbacks. The host must assign
 * MScrollBar before calling InitControl, must set SelectIndexDic for selection to work, and then
 * calls UpdateBindingData with the record count. Each scroll, resize or count change bumps
 * LeftScrollToken and queues WaitCallback on the thread pool. WaitCallback fetches the visible
 * window, reshapes ItemsSource on the UI thread and copies each fetched record into the existing
 * row objects. Mouse, Shift, Ctrl and drag gestures edit the shared id set in SelectIndexDic,
 * which is pushed back to the rows through GridSetSelectValue.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading;
using Editor.Domain;
using Pro.Common;
using Editor.Domain.Common;
using System.Collections.Concurrent;
namespace Editor.Application.CustomControls.CustomDataGrid
{
    /// <summary>
    /// 自定义DataGrid 继承原生DataGrid
    /// </summary>
    public class CustomDataGrid : DataGrid
    {
        /// <summary>
        /// First ScrollViewer inside the grid's template, found lazily in the sorting handler and
        /// used to restore the horizontal offset after a reload.
        /// </summary>
        ScrollViewer MScrollViewer = null;
        /// <summary>
        /// 横向位置状态
        /// </summary>
        double MColumnsPosition = 0;
        /// <summary>
        /// 头部区域上下文菜单
        /// </summary>
        public static readonly DependencyProperty HeaderContextMenuProperty = DependencyProperty.Register("HeaderContextMenu", typeof(ContextMenu), typeof(CustomDataGrid), new PropertyMetadata(null));
        /// <summary>
        /// 头部区域上下文菜单（对外公开）
        /// </summary>
        public ContextMenu HeaderContextMenu
        {
            get { return (ContextMenu)GetValue(HeaderContextMenuProperty); }
            set { SetValue(HeaderContextMenuProperty, value); }
        }
        /// <summary>
        /// 鼠标操作状态
        /// </summary>
        private enum GridMouseState
        {
            /// <summary>
            /// runing_Delegate treats only the three *Down values as a drag in progress, so setting
            /// any *Up value ends drag selection and timed auto-scroll.
            /// </summary>
            None = 0,
            LeftDown = 1,
            LeftUp = 2,
            ShiftDown = 3,
            ShiftUp = 4,
            CtrlDown = 5,
            CtrlUp = 6
        }
        /// <summary>
        /// 选择模式
        /// </summary>
        private enum GridSelectMode
        {
            /// <summary>
            /// Single is the only mode and MSelectMode is never assigned, so its default value is
            /// Single and plain clicks always take the single-selection path.
            /// </summary>
            Single = 0
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public CustomDataGrid()
        {
            // -1 marks "no anchor row yet"; BindingDataPostClickPosChanged does nothing while
            // DicIndexPost is negative, and BindingDataClear resets it to -1.
            DicIndexPost = -1;
            // Each instance gets its own pair of strings that serve only as lock objects: the
            // first guards the selection set, the second serializes the background loaders.
            DicIndexPostKey = Pro.Common.MyTools.NewGuid();
            DicIndexPostValue = Pro.Common.MyTools.NewGuid();
            LeftTimeDic = new ConcurrentDictionary<string, object>();
            LeftTimer = new System.Windows.Threading.DispatcherTimer();
            RevisionTimer = new System.Windows.Threading.DispatcherTimer();
            // All three timers are created here but their intervals and Tick handlers are set only
            // in InitControl.
            RightTimer = new System.Windows.Threading.DispatcherTimer();
            //允许排序
            this.CanUserSortColumns = true;
            //不允许添加行
            this.CanUserAddRows = false;
            //列头高度
            this.ColumnHeaderHeight = 32;
            //行高度
            this.RowHeight = 32;
            //无框线
            this.GridLinesVisibility = DataGridGridLinesVisibility.None;
            //显示横向水平滚动条
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            //隐藏垂直滚动条
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            //禁止自动生成列
            this.AutoGenerateColumns = false;
        }
        #region 公开方法
        /// <summary>
        /// 注册表格、滚动条和定时器的事件
        /// </summary>
        public void InitControl()
        {
            // MScrollBar is dereferenced below, so it must be assigned before this runs. Calling
            // InitControl twice would attach every handler twice.
            this.SelectionChanged += new SelectionChangedEventHandler(CustomDataGrid_SelectionChanged);
            this.SizeChanged += new SizeChangedEventHandler(CustomDataGrid_SizeChanged);
            this.PreviewMouseWheel += new MouseWheelEventHandler(CustomDataGrid_PreviewMouseWheel);
            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(CustomDataGrid_PreviewMouseLeftButtonDown);
            this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(CustomDataGrid_PreviewMouseRightButtonDown);
            this.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(CustomDataGrid_PreviewMouseLeftButtonUp);
            this.PreviewMouseDoubleClick += new MouseButtonEventHandler(CustomDataGrid_PreviewMouseDoubleClick);
            this.Sorting += new DataGridSortingEventHandler(CustomDataGrid_Sorting);
            // The scroll bar's own events drive reloads, so both its wheel and its thumb or arrows
            // move the visible window.
            MScrollBar.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(MScrollBar_PreviewMouseLeftButtonUp);
            MScrollBar.PreviewMouseWheel += new MouseWheelEventHandler(MScrollBar_PreviewMouseWheel);
            MScrollBar.ValueChanged += new RoutedPropertyChangedEventHandler<double>(MScrollBar_ValueChanged);
            MScrollBar.Scroll += new System.Windows.Controls.Primitives.ScrollEventHandler(MScrollBar_Scroll);
            // An 80 ms tick moves the window one record while a drag is held below (LeftTimer) or
            // above (RightTimer) the rows, so about 12 rows scroll per second.
            LeftTimer.Interval = new TimeSpan(0, 0, 0, 0, 80);
            LeftTimer.Tick += new EventHandler(LeftTimer_Tick);
            RightTimer.Interval = new TimeSpan(0, 0, 0, 0, 80);
            RightTimer.Tick += new EventHandler(RightTimer_Tick);
            // RevisionTimer polls every 50 ms after a valid click and calls GridEditorLoad once
            // the left button is released.
            RevisionTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
            RevisionTimer.Tick += new EventHandler(RevisionTimer_Tick);
        }
        #endregion
        #region 可对外公开的属性和接口
        /// <summary>
        /// 回调——负责把数据源的数据拷贝到表格实例里更新数据源的数据
        /// </summary>
        public Action<Object, Object> GridCopyItem = null;
        /// <summary>
        /// 回调——根据起始位置从数据源获取数据
        /// </summary>
        public Func<int, int, ObservableCollection<Object>> GridLoadDataByPost = null;
        /// <summary>
        /// 回调——在数据源相应的位置上执行Button.Click命令
        /// </summary>
        public Action<long> GridButtonClick = null;
        /// <summary>
        /// 回调——在数据源相应的位置上执行MouseDoudleClick命令
        /// </summary>
        public Action<int> GridDoubleClick = null;
        /// <summary>
        /// 回调——根据位置从数据源映射出唯一标识符
        /// </summary>
        public Func<int, int, List<long>> GridGetIndexByPost = null;
        /// <summary>
        /// 选中记录集——新增回调
        /// </summary>
        public Action<long> GridSelectAdd = null;
        /// <summary>
        /// 选中记录集——全部清空回调
        /// </summary>
        public Action GridSelectClear = null;
        /// <summary>
        /// 选中记录集——统计数量的回调
        /// </summary>
        public Action GridSelectCountChanged = null;
        /// <summary>
        /// 选中记录集——删除回调
        /// </summary>
        public Action<long> GridSelectRemove = null;
        /// <summary>
        /// 同步数据源的那条记录设置为选中状态
        /// </summary>
        public Action<Object, bool> GridSetSelectValue = null;
        /// <summary>
        /// 编辑器加载回调
        /// </summary>
        public Action GridEditorLoad = null;
        /// <summary>
        /// 数据排序回调
        /// </summary>
        public Action<string, ListSortDirection?> GridSortBindingDataIndex = null;
        /// <summary>
        ///  滚动条控件
        /// </summary>
        public System.Windows.Controls.Primitives.ScrollBar MScrollBar { get; set; }
        /// <summary>  
        /// 记录选中状态下的Index.key0表示数据源的某条记录唯一标识ID,Value表示表示滚动静止之前的选中位置
        /// </summary>
        public System.Collections.Concurrent.ConcurrentDictionary<long, int> SelectIndexDic { get; set; }
        #endregion
        /// <summary>
        /// Lock object for every read and write of SelectIndexDic, so each check-then-add or
        /// check-then-remove and its callback happen as one step.
        /// </summary>
        private string DicIndexPostKey;
        /// <summary>
        /// Lock object held by WaitCallback while it reshapes and fills the rows, so two loaders
        /// never touch the row collection at once.
        /// </summary>
        private string DicIndexPostValue;
        private ConcurrentDictionary<string, object> LeftTimeDic;
        /// <summary>
        /// Auto-scrolls downward during a drag below the last row; it stops itself when the button
        /// is released or sFlag is set.
        /// </summary>
        private DispatcherTimer LeftTimer;
        /// <summary>
        /// 向下滚动定时器的停止标记
        /// </summary>
        private bool sFlag = false;
        /// <summary>
        /// Restarted on each valid click and stopped on its first tick after the left button is
        /// released.
        /// </summary>
        private DispatcherTimer RevisionTimer;
        /// <summary>
        /// 忽略下一次鼠标移动的标记
        /// </summary>
        private bool MLeftScrollValueChanged = false;
        /// <summary>
        /// Largest first-record index: TotalRowNum - ViewRowNum clamped to 0, for example 100
        /// records with 10 visible gives 90. It is kept current only through the ViewRowNum1 and
        /// TotalRowNum1 setters.
        /// </summary>
        private int Maximumval = 0;
        /// <summary>
        /// Copy of MScrollBar.Value written by ValueChanged, so the pool-thread loader can read the
        /// position without touching the control.
        /// </summary>
        private double LeftScrollBarValue = 0.0;
        /// <summary>
        /// Rows that fit on screen, from SizeChanged; this is the most rows a load requests.
        /// </summary>
        private int ViewRowNum = 0;
        private int TotalRowNum = 0;
        /// <summary>
        /// Absolute index of the record in the first visible row, set by each load from the scroll
        /// position. Adding it to a visible row index gives an absolute record position.
        /// </summary>
        private int bVerticalScrollBarMaximum = 0;
        /// <summary>
        /// Auto-scrolls upward during a drag above the first row; it stops on button release or
        /// when isrightadd is set.
        /// </summary>
        private DispatcherTimer RightTimer;
        /// <summary>
        /// 向上滚动定时器的停止标记
        /// </summary>
        private bool isrightadd = false;
        /// <summary>
        /// 当前点击的记录位置
        /// </summary>
        private int DicIndexPost;
        /// <summary>
        /// 数据加载序列号
        /// </summary>
        private long LeftScrollToken;
        /// <summary>
        /// 鼠标操作状态
        /// </summary>
        private GridMouseState MMouseState;
        /// <summary>
        /// 选择模式
        /// </summary>
        private GridSelectMode MSelectMode;
        /// <summary>
        /// 显示记录数
        /// </summary>
        internal int ViewRowNum1
        {
            get { return ViewRowNum; }
            private set
            {
                // Both setters recompute Maximumval, so always assign through ViewRowNum1 and
                // TotalRowNum1 rather than the raw fields.
                ViewRowNum = value;
                Maximumval = TotalRowNum - ViewRowNum;
                if (Maximumval < 0) Maximumval = 0;
            }
        }
        /// <summary>
        /// 记录总数
        /// </summary>
        internal int TotalRowNum1
        {
            get { return TotalRowNum; }
            private set
            {
                // Example: TotalRowNum1 = 5 with 10 visible rows gives 5 - 10 = -5, which is
                // clamped to 0, so the window cannot scroll.
                TotalRowNum = value;
                Maximumval = TotalRowNum - ViewRowNum;
                if (Maximumval < 0) Maximumval = 0;
            }
        }
        /// <summary>
        /// 从指定元素开始向上查找指定类型的元素
        /// </summary>
        private static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            try
            {
                // The walk starts at the element itself, so an element of type T is returned as
                // is. A null start skips the loop and returns null.
                for (UIElement item = element; item != null; item = VisualTreeHelper.GetParent(item) as UIElement)
                {
                    T result = item as T;
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return default(T);
        }
        /// <summary>
        /// 获取鼠标所在位置的指定类型元素
        /// </summary>
        private static T MouseFocus<T>() where T : UIElement
        {
            try
            {
                // Mouse.DirectlyOver is the innermost element under the pointer; climbing from it
                // tells whether the click landed inside a BoxLabel or a Button in a cell.
                return FindVisualParent<T>(Mouse.DirectlyOver as UIElement);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return default(T);
            }
        }
        /// <summary>
        /// 查找指定类型的子元素
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject parent) where T : Visual
        {
            try
            {
                T child = default(T);
                // Depth-first search that returns the first T it meets in child order, descending
                // into each child before trying the next sibling.
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int iX = 0; iX < count; iX++)
                {
                    Visual visual = (Visual)VisualTreeHelper.GetChild(parent, iX);
                    child = visual as T;
                    if (child == null)
                    {
                        child = FindVisualChild<T>(visual);
                    }
                    if (child != null)
                    {
                        break;
                    }
                }
                return child;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return default(T);
            }
        }
        /// <summary>
        /// 按下鼠标左键记录鼠标位置索引
        /// </summary>
        void CustomDataGrid_PreviewMouseLeftButtonDown(object Sender, MouseButtonEventArgs e)
        {
            try
            {
                // Focus goes to the grid first so keyboard state and later key handling belong to
                // this control.
                this.Focus();
                // Clicks on the column header area (Y up to ColumnHeaderHeight) fall to the else
                // branch and only clear the anchor.
                if (Mouse.GetPosition(this).Y > this.ColumnHeaderHeight)
                {
                    // A Shift click keeps the previous DicIndexPost as the range anchor and
                    // selects from it to the clicked row. If the position is not a row, control
                    // falls through to the Ctrl and plain checks.
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        int tmpMpost = GetMPost();//鼠标位置
                        // GetMPost returns -2 above the grid, -3 below the visible rows, or a
                        // visible row index from 0, so the check admits only row indexes.
                        if (tmpMpost != -3 && tmpMpost != -2 && tmpMpost != -1)
                        {//判断位置是否合法
                            MMouseState = GridMouseState.ShiftDown;
                            // The visible index plus bVerticalScrollBarMaximum gives the absolute
                            // record position, for example row 3 with the first record at 40 gives
                            // 43.
                            BindingDataPostClickPosChanged(tmpMpost + bVerticalScrollBarMaximum);
                            return;
                        }
                    }
                    // A Ctrl click always returns here, even on an invalid position, so it never
                    // reaches the plain-click path.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        int tmpMpost = GetMPost();//鼠标位置
                        if (tmpMpost != -3 && tmpMpost != -2 && tmpMpost != -1)
                        {//判断位置是否合法
                            // Unlike Shift, Ctrl moves the anchor to the clicked record, so a
                            // later Shift click ranges from here.
                            DicIndexPost = tmpMpost + bVerticalScrollBarMaximum;
                            if ((DicIndexPost) < TotalRowNum1)
                            {//如果索引位置合法
                                MMouseState = GridMouseState.CtrlDown;
                                BindingDataPostClickPosChanged(tmpMpost + bVerticalScrollBarMaximum);
                            }
                            else
                            {
                                // A click on an empty row below the last record sets DicIndexPost
                                // to TotalRowNum1, which RevisionTimer_Tick reads as "no record
                                // clicked" and then skips the editor load.
                                DicIndexPost = TotalRowNum1;
                            }
                        }
                        return;
                    }
                    // Plain click: it sets the anchor to the clicked record, enters the LeftDown
                    // drag state and resolves what the click means in
                    // BindingDataPostClickPosChanged.
                    int tmpMpost1 = GetMPost();//鼠标位置
                    if (tmpMpost1 != -3 && tmpMpost1 != -2 && tmpMpost1 != -1)
                    {//判断位置是否合法
                        DicIndexPost = tmpMpost1 + bVerticalScrollBarMaximum;
                        if ((DicIndexPost) < TotalRowNum1)
                        {//如果索引位置合法
                            MMouseState = GridMouseState.LeftDown;
                            BindingDataPostClickPosChanged(tmpMpost1 + bVerticalScrollBarMaximum);
                        }
                        else
                        {
                            // Example: 5 records in a 10-row window and a click on visible row 7
                            // gives 7 >= 5, so the anchor becomes 5 and nothing is selected.
                            DicIndexPost = TotalRowNum1;
                        }
                    }
                }
                else
                {
                    // A header click also marks "no record", so a pending RevisionTimer tick will
                    // not open the editor.
                    DicIndexPost = TotalRowNum1;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 鼠标左键放开时记录鼠标状态
        /// </summary>
        void CustomDataGrid_PreviewMouseLeftButtonUp(object Sender, MouseButtonEventArgs e)
        {
            try
            {
                // The modifier is read at release time; any *Up value makes runState false, which
                // ends drag selection in ParentControl_PreviewMouseMove and WaitCallback.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    MMouseState = GridMouseState.ShiftUp;
                    return;
                }
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    MMouseState = GridMouseState.CtrlUp;
                    return;
                }
                // Reached only when neither Shift nor Ctrl is held at release.
                MMouseState = GridMouseState.LeftUp;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 鼠标右键按下时的位置
        /// </summary>
        void CustomDataGrid_PreviewMouseRightButtonDown(object Sender, MouseButtonEventArgs e)
        {
            try
            {
                // The right button only takes focus; it does not change the selection or the
                // anchor.
                this.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 鼠标滚动控制垂直滚动条上下移动
        /// </summary>
        void CustomDataGrid_PreviewMouseWheel(object Sender, MouseWheelEventArgs e)
        {
            try
            {
                // The wheel is ignored while any mouse button is held, so it does not change the
                // window during a drag or a click.
                if (e.Delta == 0 || MouseButtonStatus())
                    return;
                // A positive Delta (wheel away from the user) moves one record toward the start;
                // one notch moves exactly one record whatever its size.
                if (e.Delta > 0)
                {
                    if (MScrollBar.Value > 0)
                    {
                        // Changing Value raises ValueChanged at once, which updates
                        // LeftScrollBarValue before ReloadBindingData queues the load that reads
                        // it.
                        MScrollBar.Value--;
                        ReloadBindingData();
                    }
                }
                else
                {
                    if (MScrollBar.Value < Maximumval)
                    {
                        MScrollBar.Value++;//设置滚动条的value
                        ReloadBindingData();//数据刷新滚动
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 数据源选中改变事件AOP层拦截(选中记录实际上存储在数据源)
        /// </summary>
        void CustomDataGrid_SelectionChanged(object Sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The DataGrid's own selection is emptied on every change, so its highlight never
                // shows. Selected state exists only in SelectIndexDic and the flags set through
                // GridSetSelectValue.
                SelectedItem = null;
                if (SelectedItems.Count > 0)
                {
                    SelectedItems.Clear();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 改变数据表格的高度重新计算数据表格的显示行数
        /// </summary>
        void CustomDataGrid_SizeChanged(object Sender, SizeChangedEventArgs e)
        {
            try
            {

                // Example: height 400 with header 32, a 20 px allowance and rows of 32 gives
                // floor(348 / 32) = 10 rows.
                int newviewrow = Convert.ToInt32(Math.Floor((e.NewSize.Height - this.ColumnHeaderHeight - 20) / this.RowHeight));
                if (newviewrow < 0) newviewrow = 0;
                // Resizes that keep the same row count return here, so no scroll update or reload
                // is queued.
                if (newviewrow == ViewRowNum1)
                {
                    return;
                }
                ViewRowNum1 = newviewrow;
                // The new row count changes Maximumval, so the scroll bar range is refreshed
                // before the reload asks for the new number of rows.
                UpdateBindingScroll();
                ReloadBindingData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 列头排序：升序、降序、取消排序循环切换
        /// </summary>
        void CustomDataGrid_Sorting(object Sender, DataGridSortingEventArgs e)
        {
            try
            {
                lock (this)
                {
                    // Found once and cached; the horizontal offset is saved here because the next
                    // reload restores it in WaitCallback.
                    if (MScrollViewer == null)
                    {
                        MScrollViewer = FindVisualChild<ScrollViewer>(this);
                    }
                    // The offset is put back only after a load finds at least one item; sorting
                    // itself does not reload, so the host's sort callback must start one.
                    MColumnsPosition = MScrollViewer.HorizontalOffset;
                }
                // Each header click cycles none → ascending → descending → none, and the new
                // direction is written back to the column so its header arrow shows it.
                if (e.Column.SortDirection == null)
                {
                    e.Column.SortDirection = ListSortDirection.Ascending;
                    // Marking the event handled stops the DataGrid's built-in sort, so the order
                    // comes only from the host through GridSortBindingDataIndex.
                    e.Handled = true;
                    if (GridSortBindingDataIndex != null)
                    {
                        GridSortBindingDataIndex(e.Column.SortMemberPath, ListSortDirection.Ascending);
                    }
                    return;
                }
                else if (e.Column.SortDirection == ListSortDirection.Ascending)//排序为升序（1->2->3）改为降序（3->2->1）
                {
                    e.Column.SortDirection = ListSortDirection.Descending;
                    e.Handled = true;
                    if (GridSortBindingDataIndex != null)
                    {
                        GridSortBindingDataIndex(e.Column.SortMemberPath, ListSortDirection.Descending);
                    }
                    return;
                }
                else if (e.Column.SortDirection == ListSortDirection.Descending)//排序为降序（3->2->1）改为取消排序
                {
                    e.Column.SortDirection = null;
                    e.Handled = true;
                    if (GridSortBindingDataIndex != null)
                    {
                        // Clearing the sort passes an empty member path and a null direction to
                        // the host.
                        GridSortBindingDataIndex("", null);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 定时控制滚动条向下滚动
        /// </summary>
        private void LeftTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // sFlag is set by ParentControl_PreviewMouseMove once the pointer leaves the area
                // below the rows, so the timer also stops when the pointer moves back.
                if (Mouse.LeftButton == MouseButtonState.Released || sFlag == true)
                {
                    LeftTimer.Stop();
                    return;
                }
                // At Maximumval the last record is already on screen; ticks keep running but do
                // nothing until the timer stops.
                if (MScrollBar.Value < Maximumval)//滚动条value值要小于最大值才可以设置
                {
                    MScrollBar.Value++;//设置滚动条的value
                    ReloadBindingData();//数据刷新滚动
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// 鼠标释放后加载编辑器
        /// </summary>
        private void RevisionTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer keeps ticking while the button is held, so the editor loads only after
                // the click or drag has finished.
                if (Mouse.LeftButton == MouseButtonState.Released)
                {
                    MMouseState = GridMouseState.LeftUp;
                    RevisionTimer.Stop();
                    // DicIndexPost equals TotalRowNum1 when the last press was on the header or
                    // below the last record; in that case the editor is not loaded.
                    if (this.Items != null && DicIndexPost != TotalRowNum1)
                    {
                        if (GridEditorLoad != null) GridEditorLoad();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 滚动条上鼠标左键上提时刷新数据
        /// </summary>
        void MScrollBar_PreviewMouseLeftButtonUp(object Sender, MouseButtonEventArgs e)
        {
            try
            {
                // A release on the scroll bar ends any drag state and queues one more load for the
                // final thumb position.
                MMouseState = GridMouseState.LeftUp;
                ReloadBindingData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 在鼠标监听中滚动滚动条上下移动旁边显示的记录数
        /// </summary>
        void MScrollBar_PreviewMouseWheel(object Sender, MouseWheelEventArgs e)
        {
            try
            {
                // Same one-record step as the grid's own wheel handler, so the wheel works whether
                // the pointer is over the rows or over the scroll bar.
                if (e.Delta == 0 || MouseButtonStatus())
                    return;
                if (e.Delta > 0)
                {
                    if (MScrollBar.Value > 0)
                    {
                        MScrollBar.Value--;
                        ReloadBindingData();
                    }
                }
                else
                {
                    if (MScrollBar.Value < Maximumval)
                    {
                        MScrollBar.Value++;//设置滚动条的value
                        ReloadBindingData();//数据刷新滚动
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 监听滚动条滑点移动
        /// </summary>
        void MScrollBar_Scroll(object Sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Scroll fires repeatedly while the thumb moves; each call bumps the token, so
            // in-flight loads for older positions stop at their next token check.
            ReloadBindingData();
        }
        /// <summary>
        /// 监听滚动条滑点移动
        /// </summary>
        void MScrollBar_ValueChanged(object Sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Raised for every Value change, including those made in code by the wheel, the timers
            // and BindingDataClear.
            LeftScrollBarValue = e.NewValue;//将当前滚动条的value赋值给LeftScrollBarValue
        }
        /// <summary>
        /// 鼠标双击数据表格的任意一格触发的事件
        /// </summary>
        void CustomDataGrid_PreviewMouseDoubleClick(object Sender, MouseButtonEventArgs e)
        {
            try
            {
                // Like the single-click handler, header double clicks are ignored and row
                // positions become absolute by adding bVerticalScrollBarMaximum.
                if (Mouse.GetPosition(this).Y > this.ColumnHeaderHeight)
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        long tmpMpost = GetMPost();//鼠标位置
                        if (tmpMpost != -3 && tmpMpost != -2 && tmpMpost != -1)
                        {//判断位置是否合法
                            if (GridDoubleClick != null)
                            {
                                GridDoubleClick((int)(tmpMpost + bVerticalScrollBarMaximum));
                            }
                            return;
                        }
                    }
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        long tmpMpost = GetMPost();//鼠标位置
                        if (tmpMpost != -3 && tmpMpost != -2 && tmpMpost != -1)
                        {//判断位置是否合法
                            if ((tmpMpost + bVerticalScrollBarMaximum) < TotalRowNum1)
                            {//如果索引位置合法
                                if (GridDoubleClick != null)
                                {
                                    GridDoubleClick((int)(tmpMpost + bVerticalScrollBarMaximum));
                                }
                            }
                        }
                        return;
                    }
                    long tmpMpost1 = GetMPost();//鼠标位置
                    if (tmpMpost1 != -3 && tmpMpost1 != -2 && tmpMpost1 != -1)
                    {//判断位置是否合法
                        if ((tmpMpost1 + bVerticalScrollBarMaximum) < TotalRowNum1)
                        {//如果索引位置合法
                            if (GridDoubleClick != null)
                            {
                                GridDoubleClick((int)(tmpMpost1 + bVerticalScrollBarMaximum));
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
        /// 定时控制滚动条向上滚动
        /// </summary>
        private void RightTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (Mouse.LeftButton == MouseButtonState.Released || isrightadd == true)
                {
                    RightTimer.Stop();
                    return;
                }
                if (MScrollBar.Value > 0)
                {
                    MScrollBar.Value--;
                    ReloadBindingData();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 获取鼠标位置索引
        /// </summary>
        int GetMPost()
        {
            // The helper object carries the input and the result, so the position can be computed
            // through InvokeOnCheck. WaitCallback calls this from a pool thread, and Mouse is a
            // UI-thread API.
            GetMPost_Delegate a = new GetMPost_Delegate();
            a.MDT = this;
            a.resupost = 0;
            // The result is read right after the call, so this relies on InvokeOnCheck having run
            // the action before it returns.
            this.InvokeOnCheck(new Action(a.GetMPost_Method), DispatcherPriority.Normal);
            return a.resupost;
        }
        /// <summary>
        /// 获取滚动条的当前value值！value是动态的
        /// </summary>
        int GetBindingDataMaxIndexCount1()
        {
            try
            {
                int aIndex = 0;
                if (MScrollBar != null)
                {
                    // Floor keeps a fractional thumb position on a whole record, for example 42.7
                    // gives 42; without a scroll bar the window starts at 0.
                    aIndex = Convert.ToInt32(Math.Floor(LeftScrollBarValue));
                }
                // The clamp keeps the window full when Value has gone past a Maximumval that has
                // since shrunk, for example after the record count dropped.
                return aIndex > Maximumval ? Maximumval : aIndex;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return 0;
            }
        }
        /// <summary>
        /// 判断鼠标是否处于按下选择状态
        /// </summary>
        bool runState()
        {
            // Reads MMouseState through the same dispatch pattern as GetMPost, so a pool thread
            // can ask whether a drag selection is in progress.
            runing_Delegate a = new runing_Delegate();
            a.MDT = this;
            a.resu = false;
            this.InvokeOnCheck(new Action(a.runing_Method), DispatcherPriority.Normal);
            return a.resu;
        }
        /// <summary>
        /// 判断按下了鼠标的任一键返回结果
        /// </summary>
        bool MouseButtonStatus()
        {
            // True when the left or right mouse button is held; the wheel handlers, the drag
            // handler and the loader all consult it.
            MouseButtonStatus_Delegate a = new MouseButtonStatus_Delegate();
            a.resu = false;
            this.InvokeOnCheck(new Action(a.MouseButtonStatus_Method), DispatcherPriority.Normal);
            return a.resu;
        }
        /// <summary>
        /// 判断是否按下了Ctrl返回结果
        /// </summary>
        bool IsCtrl()
        {
            IsCtrl_Delegate a = new IsCtrl_Delegate();
            a.resu = false;
            this.InvokeOnCheck(new Action(a.IsCtrl_Method), DispatcherPriority.Normal);
            return a.resu;
        }
        /// <summary>
        /// 判断是否按下Shift 返回结果
        /// </summary>
        bool IsShift()
        {
            IsShift_Delegate a = new IsShift_Delegate();
            a.resu = false;
            this.InvokeOnCheck(new Action(a.IsShift_Method), DispatcherPriority.Normal);
            return a.resu;
        }
        /// <summary>
        /// 鼠标点击了新位置重新设置选中记录
        /// </summary>
        /// bPost=新的位置
        void BindingDataPostClickPosChanged(int bPost)
        {
            try
            {
                // Clamps the position to the last record; with zero records it becomes -1.
                if (TotalRowNum1 <= bPost)
                {
                    bPost = TotalRowNum1 - 1;
                }
                // A negative anchor means no plain or Ctrl click has landed on a row since
                // construction or BindingDataClear, so a Shift click does nothing then.
                if (DicIndexPost >= 0 && this.Items != null)
                {
                    // Stop then Start restarts the 50 ms poll, so the editor load waits for the
                    // release that follows this press.
                    RevisionTimer.Stop();
                    RevisionTimer.Start();
                    // Modifier keys are read again here and not taken from the caller's branch, so
                    // Shift wins over Ctrl when both are held.
                    if (IsShift())
                    {
                        // A Shift click replaces the whole selection with the records from the
                        // anchor to the clicked position, inclusive.
                        DicIndexPosClear();
                        //标记层,下面用循环标记所有有效层
                        ReloadPos(DicIndexPost, bPost);                        
                    }
                    else if (IsCtrl())
                    {
                        if (GridGetIndexByPost != null)
                        {
                            // Asking for the range [bPost, bPost] yields the id of that one
                            // record; if nothing comes back the id falls back to 0.
                            List<long> aLayerList = GridGetIndexByPost(bPost, bPost);
                            long anuid = (aLayerList != null && aLayerList.Count > 0) ? aLayerList[0] : 0;

                            // Ctrl toggles one record: it is removed if present, added otherwise.
                            // The stored value is its visible row index, for example 43 - 40 = 3.
                            if (DicIndexPosTryGetValue(anuid))
                            {
                                DicIndexPosRemove(anuid);
                                if (GridSelectCountChanged != null) GridSelectCountChanged();
                            }
                            else
                            {
                                // The count callback runs after both add and remove, so the host
                                // can refresh a selected-count display.
                                DicIndexPosAdd(anuid, bPost - bVerticalScrollBarMaximum);
                                if (GridSelectCountChanged != null) GridSelectCountChanged();
                            }
                            SelectBindingDataByDicIndexPost();
                        }
                    }
                    else
                    {
                        if (GridGetIndexByPost != null)
                        {
                            // A click inside a BoxLabel in a cell toggles that record like Ctrl,
                            // without clearing the others.
                            Pro.ExControls.Controls.BoxLabel boxct = MouseFocus<Pro.ExControls.Controls.BoxLabel>();
                            if (boxct != null)
                            {
                                // The drag handler then ignores the next mouse move, so a small
                                // hand movement after this click does not clear the set and
                                // rebuild it as a range.
                                MLeftScrollValueChanged = true;
                                List<long> aLayerList = GridGetIndexByPost(bPost, bPost);
                                long anuid = (aLayerList != null && aLayerList.Count > 0) ? aLayerList[0] : 0;
                                if (DicIndexPosTryGetValue(anuid))
                                {
                                    DicIndexPosRemove(anuid);
                                    if (GridSelectCountChanged != null) GridSelectCountChanged();
                                }
                                else
                                {
                                    DicIndexPosAdd(anuid, bPost - bVerticalScrollBarMaximum);
                                    if (GridSelectCountChanged != null) GridSelectCountChanged();
                                }
                                SelectBindingDataByDicIndexPost();
                                return;
                            }
                            if (GridButtonClick != null)
                            {
                                // A click on a Button in a cell only reports that record's id to
                                // GridButtonClick and leaves the selection as it is.
                                Button abtn = MouseFocus<Button>();
                                if (abtn != null)
                                {
                                    List<long> aLayerList = GridGetIndexByPost(bPost, bPost);
                                    long anuid = (aLayerList != null && aLayerList.Count > 0) ? aLayerList[0] : 0;
                                    GridButtonClick(anuid);
                                    return;
                                }
                            }
                            // A plain click replaces the selection with the record at
                            // DicIndexPost, which the caller has already set to this position.
                            if (MSelectMode == GridSelectMode.Single)
                            {//单选模式
                                // Clearing first fires GridSelectClear; the add then fires
                                // GridSelectAdd, so the host sees a reset followed by one new id.
                                DicIndexPosClear();//清空所有选中记录
                                List<long> aLayerList = GridGetIndexByPost(DicIndexPost, DicIndexPost);
                                long anuid = (aLayerList != null && aLayerList.Count > 0) ? aLayerList[0] : 0;
                                DicIndexPosAdd(anuid, DicIndexPost - bVerticalScrollBarMaximum);
                                if (GridSelectCountChanged != null) GridSelectCountChanged();
                                SelectBindingDataByDicIndexPost();
                                return;
                            }
                            MLeftScrollValueChanged = true;
                            List<long> aLayerList1 = GridGetIndexByPost(bPost, bPost);                          
                            long anuid1 = (aLayerList1 != null && aLayerList1.Count > 0) ? aLayerList1[0] : 0;
                            if (DicIndexPosTryGetValue(anuid1))
                            {//如果索引已存在
                                DicIndexPosRemove(anuid1);//移除
                                if (GridSelectCountChanged != null) GridSelectCountChanged();
                            }
                            else
                            {//不存在就新增
                                DicIndexPosAdd(anuid1, bPost - bVerticalScrollBarMaximum);
                                if (GridSelectCountChanged != null) GridSelectCountChanged();
                            }
                            SelectBindingDataByDicIndexPost();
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
        /// 拖动选择滚动到边界时根据相邻两个位置处理选中记录
        /// </summary>
        void BindingDataPostClickPosChanged(int aPost, int bPost)
        {
            try
            {
                // Used by WaitCallback while auto-scrolling a drag: aPost is the record next to
                // the edge and bPost the record just scrolled onto the edge row.
                if (aPost != bPost && GridGetIndexByPost != null)
                {
                    long anuid1 = 0;
                    long bnuid1 = 0;
                    // In both branches anuid1 ends up as the record at bPost and bnuid1 as the
                    // record at aPost, which assumes the ids come back in position order.
                    if (aPost <= bPost)
                    {
                        // Example going down with the first record at 40 in a 10-row window: aPost
                        // = 48 and bPost = 49, so two ids are fetched and list[0] is position 48.
                        List<long> aLayerList1 = GridGetIndexByPost(aPost, bPost);
                        if (aLayerList1 != null && aLayerList1.Count > 1)
                        {
                            bnuid1 = aLayerList1[0];
                            anuid1 = aLayerList1[1];
                        }
                    }
                    else
                    {
                        List<long> aLayerList1 = GridGetIndexByPost(bPost, aPost);
                        anuid1 = aLayerList1[0];
                        bnuid1 = aLayerList1[1];
                    }
                    // The edge record already selected means the drag is moving back over its own
                    // range, so the inner neighbour is deselected.
                    if (DicIndexPosTryGetValue(anuid1))
                    {
                        if (DicIndexPosTryGetValue(bnuid1))
                        {
                            DicIndexPosRemove(bnuid1);
                            if (GridSelectCountChanged != null) GridSelectCountChanged();
                        }
                    }
                    else
                    {
                        // The edge record is added only when its neighbour is selected, so
                        // auto-scroll extends a contiguous run one row per load.
                        if (DicIndexPosTryGetValue(bnuid1))
                        {
                            DicIndexPosAdd(anuid1, bPost + bVerticalScrollBarMaximum);
                            if (GridSelectCountChanged != null) GridSelectCountChanged();
                        }
                    }
                    SelectBindingDataByDicIndexPost();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 选中两个位置之间的所有记录
        /// </summary>
        void ReloadPos(int aPost, int bPost)
        {
            try
            {
                // Without the id callback a range cannot be resolved, so Shift and drag selection
                // do nothing.
                if (GridGetIndexByPost != null)
                {
                    List<long> aLayerList = new List<long>();
                    int post = 0;
                    // The range is put in ascending order, so dragging upward (bPost < aPost)
                    // selects the same records as dragging down.
                    if (bPost <= aPost)
                    {
                        post = bPost;
                        aLayerList = GridGetIndexByPost(bPost, aPost);
                    }
                    else
                    {
                        post = aPost;
                        aLayerList = GridGetIndexByPost(aPost, bPost);
                    }
                    if (aLayerList != null && aLayerList.Count > 0)
                    {
                        // post walks the range in step with the ids, so each id stores its own
                        // visible row index, for example range 42..45 with the first record at 40
                        // stores 2, 3, 4 and 5.
                        foreach (long uuid in aLayerList)
                        {
                            if (!DicIndexPosTryGetValue(uuid))
                            {
                                // Ids already in the set keep their stored value and raise no
                                // second GridSelectAdd.
                                DicIndexPosAdd(uuid, post - bVerticalScrollBarMaximum);
                            }
                            post++;
                        }
                        // The count callback and the row refresh run once per range and not once
                        // per record.
                        if (GridSelectCountChanged != null) GridSelectCountChanged();
                        SelectBindingDataByDicIndexPost();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 根据位置索引设置选中记录
        /// </summary>
        void SelectBindingDataByDicIndexPost()
        {
            try
            {
                if (GridGetIndexByPost != null)
                {
                    // Walks the rows now on screen and sets or clears each one's flag from the
                    // set. This makes one id lookup per row, so it scales with ViewRowNum and not
                    // with the total.
                    for (int iX = 0; iX < this.Items.Count; iX++)
                    {

                        Object Items = this.Items[iX];
                        // Row iX shows absolute record iX + bVerticalScrollBarMaximum, so the id
                        // is looked up at that position.
                        List<long> aLayerList1 = GridGetIndexByPost(iX + bVerticalScrollBarMaximum, iX + bVerticalScrollBarMaximum);
                        long anuid1 = (aLayerList1 != null && aLayerList1.Count > 0) ? aLayerList1[0] : 0;
                        if (DicIndexPosTryGetValue(anuid1))
                        {
                            if (GridSetSelectValue != null) GridSetSelectValue(Items, true);

                        }
                        else
                        {
                            if (GridSetSelectValue != null) GridSetSelectValue(Items, false);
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
        /// 选中记录集新增 参数Key是记录的索引，Value为当前记录在限定范围的显示位置索引
        /// </summary>
        public void DicIndexPosAdd(long uuid, int post)
        {
            // Adding is idempotent: an id already present keeps its first stored position and
            // GridSelectAdd is not raised again.
            lock (DicIndexPostKey)
            {
                if (SelectIndexDic != null)
                {
                    int Value = 0;
                    // The TryGetValue and the indexer write run under the same lock, so another
                    // caller cannot add the same id between them.
                    if (!SelectIndexDic.TryGetValue(uuid, out Value))
                    {
                        SelectIndexDic[uuid] = post;
                        if (GridSelectAdd != null) GridSelectAdd(uuid);
                    }
                }
            }
        }
        /// <summary>
        ///  选中记录集清空
        /// </summary>
        public void DicIndexPosClear()
        {
            lock (DicIndexPostKey)
            {
                if (SelectIndexDic != null)
                {
                    SelectIndexDic.Clear();
                    // GridSelectClear fires on every call, even when the set was already empty.
                    if (GridSelectClear != null) GridSelectClear();
                }
            }
        }
        /// <summary>
        /// 从选中记录集移除
        /// </summary>
        public void DicIndexPosRemove(long uuid)
        {
            lock (DicIndexPostKey)
            {
                if (SelectIndexDic != null)
                {
                    int Value = 0;
                    // GridSelectRemove fires only for ids that were actually present, so the host
                    // gets no callback for unknown ids.
                    if (SelectIndexDic.TryGetValue(uuid, out Value))
                    {
                        int vl = 0;
                        SelectIndexDic.TryRemove(uuid, out vl);
                        if (GridSelectRemove != null) GridSelectRemove(uuid);
                    }
                }
            }
        }
        /// <summary>
        /// 从选中记录集移除
        /// </summary>
        public void DicIndexPosRemove(List<long> uuidList)
        {
            lock (DicIndexPostKey)
            {
                if (SelectIndexDic != null)
                {
                    // The whole list is handled under one lock, so no add or clear runs between
                    // its removals.
                    foreach (long uuid in uuidList)
                    {
                        int Value = 0;
                        if (SelectIndexDic.TryGetValue(uuid, out Value))
                        {
                            int vl = 0;
                            SelectIndexDic.TryRemove(uuid, out vl);
                            if (GridSelectRemove != null) GridSelectRemove(uuid);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 选中记录集存在检查
        /// </summary>
        protected bool DicIndexPosTryGetValue(long uuid)
        {
            // With no SelectIndexDic assigned, every id reads as not selected, so every toggle
            // goes down the add path and the adds do nothing.
            lock (DicIndexPostKey)
            {
                if (SelectIndexDic != null)
                {
                    int Value = 0;
                    if (SelectIndexDic.TryGetValue(uuid, out Value))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 绑定数据清空
        /// </summary>
        public void BindingDataClear()
        {
            try
            {
                // Bumping the token makes any load already queued or running return at its next
                // token check.
                LeftScrollToken++;
                //选中记录集合清空
                DicIndexPosClear();
                //绑定数据源的放置位置置-1
                DicIndexPost = -1;
                //数据绑定的显示位置由第0个位置开始
                bVerticalScrollBarMaximum = 0;
                // Setting Value through the dispatcher lets this be called off the UI thread;
                // ItemsSource and the rows are left as they are until the next load.
                if (MScrollBar != null)
                {
                    this.Dispatcher.Invoke(new Action(() => { MScrollBar.Value = 0; }));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新数据源的数量,他会重新计算滚动条需要移动的最大范围
        /// </summary>
        /// <param name="aTotalCount"></param>
        public void UpdateBindingData(int aTotalCount)
        {
            try
            {
                // The count update sets Maximumval before the load is queued, so the load clamps
                // its window to the new count.
                UpdateBindingScroll(aTotalCount);
                ReloadBindingData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新数据源的数量,他会重新计算滚动条需要移动的最大范围
        /// </summary>
        /// <param name="aTotalCount"></param>
        public void UpdateBindingScroll(int aTotalCount)
        {
            try
            {
                // Going through TotalRowNum1 recomputes Maximumval; unlike UpdateBindingData this
                // overload does not queue a load.
                TotalRowNum1 = aTotalCount;
                UpdateBindingScroll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 数据浏览的重新加载
        /// </summary>
        private void ReloadBindingData()
        {
            try
            {
                // The token is a sequence number: each new request bumps it, and a load continues
                // only while its own number is still the latest.
                LeftScrollToken++;
                // The new token value is passed as the work item's state, so each load knows which
                // request it serves.
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(WaitCallback), LeftScrollToken);///重启一个线程运行数据加载方法
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 在线程中加载当前显示范围的数据
        /// </summary>
        private void WaitCallback(object state)
        {
            // The state is the token captured when this load was queued.
            long vstate = (long)state;//获取线程参数
            try
            {
                int lFirstIndex = GetBindingDataMaxIndexCount1();//获取滚动条value值且是整数值
                // The offset is written before the token check, so even a load that is about to
                // quit moves bVerticalScrollBarMaximum to the current scroll position.
                bVerticalScrollBarMaximum = lFirstIndex;//将滚动条的位置赋值给记录数据表格显示的偏移量bVerticalScrollBarMaximum
                // Checked again after the fetch and once more inside the lock, because the user
                // may scroll while the host is still loading data.
                if (vstate != LeftScrollToken)
                {//线程序列号
                    return;
                }
                // Example: 95 records, 10 visible rows and first record 90 gives min(5, 10) = 5
                // rows, so the last page is not padded.
                int aCount = Math.Min(TotalRowNum1 - lFirstIndex, ViewRowNum1);
                // GridLoadDataByPost must be assigned; if it is not, the call throws inside the
                // try and the load ends with only a log entry.
                ObservableCollection<object> sp = GridLoadDataByPost(lFirstIndex, aCount);//获取数据 
                if (vstate != LeftScrollToken)
                {//线程序列号
                    return;
                }
                // Held for the rest of the load, so a newer load cannot reshape the rows while
                // this one is still copying into them.
                lock (DicIndexPostValue)
                {
                    if (vstate != LeftScrollToken)
                    {
                        return;
                    }
                    if (sp != null)
                    {
                        ObservableCollection<object> sources = null;
                        // The collection bound to the grid is changed only on the UI thread,
                        // through a blocking Invoke.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            sources = this.ItemsSource as ObservableCollection<object>;
                            // The first load binds the fetched collection itself; later loads keep
                            // that collection and reuse its row objects.
                            if (this.ItemsSource == null)
                            {
                                this.ItemsSource = sp;
                                sources = this.ItemsSource as ObservableCollection<object>;
                            }
                            else
                            {
                                //原始表格行数与要显示的记录数之差
                                int tmp = sources.Count - sp.Count;
                                // Example: 10 rows on screen and 5 fetched gives tmp = 5, so the
                                // last five row objects are removed from the end.
                                if (tmp > 0)//如果原始记录行数大于要显示的的记录数
                                {
                                    for (int iX = 0; iX < tmp; iX++)//将最底下的空行数移除
                                    {
                                        sources.RemoveAt(sources.Count - 1);
                                    }
                                }
                                // When more rows are needed, the fetched objects are appended as
                                // they are; the copy loop then copies those onto themselves.
                                if (tmp < 0)//原始记录行数小于要显示的记录行数
                                {//将多出的记录添加到原始数据源的末尾
                                    for (int iX = sources.Count; iX < sp.Count; iX++)
                                    {
                                        sources.Add(sp[iX]);
                                    }
                                }
                            }
                            // The offset saved by the sorting handler is applied once there are
                            // rows to scroll and then reset to 0, so it is applied only once.
                            lock (this)
                            {
                                if (MScrollViewer != null && MColumnsPosition != 0 && this.Items.Count > 0)//在这里使数据表列的横向位置复原
                                {
                                    MScrollViewer.ScrollToHorizontalOffset(MColumnsPosition);
                                    MColumnsPosition = 0;
                                }
                            }
                        }));
                        // Checked after the UI update, so a load that has been replaced does not
                        // copy stale records into rows already reshaped for the newer request.
                        if (vstate != LeftScrollToken)
                        {
                            return;
                        }
                        // Rows keep their object identity and only get new content through
                        // GridCopyItem, so the grid does not have to rebuild its visual rows for
                        // each scroll.
                        for (int iX = 0; iX < sp.Count; iX++)
                        {
                            // These checks make three dispatch calls per row, so extending a drag
                            // selection is evaluated while the rows are copied.
                            if (MouseButtonStatus() && runState() && IsCtrl() == false)//鼠标按下处于选择状态且未按下Ctrl时执行
                            {
                                // With the pointer below the rows (-3) the edge is the last row;
                                // above them (-2) it is the first row. Each load during
                                // auto-scroll therefore extends the selection by one record.
                                int aMPost = GetMPost();
                                //鼠标在表格区域之外拖动选择时
                                if (aMPost == -3 && iX == (sp.Count - 1))
                                {
                                    // Example: first record 41 and 10 rows gives the pair (49,
                                    // 50), the neighbour and the record now on the bottom row.
                                    BindingDataPostClickPosChanged(iX + bVerticalScrollBarMaximum - 1, iX + bVerticalScrollBarMaximum);
                                }
                                if (aMPost == -2 && iX == 0)
                                {
                                    // Going up, the neighbour is one below the new top record, for
                                    // example (40, 39) with the first record at 39.
                                    BindingDataPostClickPosChanged(iX + bVerticalScrollBarMaximum + 1, iX + bVerticalScrollBarMaximum);
                                }
                            }
                            // Each fetched record is copied into the bound row at the same index;
                            // the resizing above makes both collections the same length.
                            if (GridCopyItem != null) GridCopyItem(sources[iX], sp[iX]);
                        }
                        // The flags are refreshed after the copy, so rows that now show other
                        // records also get the right selected state.
                        this.Dispatcher.Invoke(new Action(SelectBindingDataByDicIndexPost));
                    }
                }
                // After the locked section the load sleeps 1 ms and then calls
                // DoEventHelper.DoEvent.
                Thread.Sleep(1);
                DoEventHelper.DoEvent();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新滚动条里面的最大值和最新值
        /// </summary>
        private void UpdateBindingScroll()
        {
            try
            {
                if (MScrollBar != null)
                {
                    // The update goes through BeginInvoke with Background priority, so it uses the
                    // Maximumval and row counts at the time it runs.
                    MScrollBar.BeginInvoke(new Action(() =>
                    {
                        MScrollBar.Maximum = (double)(Maximumval);
                        // The bar is disabled only when more rows fit than exist; with the counts
                        // equal it stays enabled over a range of 0.
                        MScrollBar.IsEnabled = ViewRowNum1 > TotalRowNum1 ? false : true;//如果显示行数不大于记录总行数则启用滚动条
                        double d = 0.05;
                        // With d = 0.05 this gives Range · 0.05 / 0.95, for example 90 → about
                        // 4.74. WPF sizes the thumb as ViewportSize / (Range + ViewportSize), so
                        // the thumb fills about 5% of the track for any count.
                        double tee = (MScrollBar.Maximum - MScrollBar.Minimum) * d / (1 - d);
                        if (tee != MScrollBar.ViewportSize)
                        {
                            MScrollBar.ViewportSize = tee;
                        }
                        // A disabled bar is reset to the start, so a short list is always shown
                        // from its first record.
                        if (MScrollBar.IsEnabled == false)
                        {
                            MScrollBar.Value = 0;
                        }
                    }), DispatcherPriority.Background);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 监听父元素_鼠标移动
        /// </summary>
        public void ParentControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Must be attached by the host to a parent's PreviewMouseMove; InitControl does not
            // wire it. It acts only during a drag started by a valid row press without Ctrl.
            if (MouseButtonStatus() && runState() && IsCtrl() == false && this.Items != null)
            {//鼠标按下、处于选择状态、未按下Ctrl并且绑定源不为空情况下执行
                // A one-shot skip set by a BoxLabel click or a toggle, so the first move after it
                // does not turn the toggle into a range.
                if (MLeftScrollValueChanged == true)
                {
                    MLeftScrollValueChanged = false;
                    return;
                }
                // While neither timer runs the selection is rebuilt as anchor-to-pointer on each
                // move. While one runs, the loader extends it row by row instead.
                if (LeftTimer.IsEnabled == false && RightTimer.IsEnabled == false)
                {
                    DicIndexPosClear();//清空所有选中记录
                }
                // Position -1 is handled with -2 here, so both map to the first visible record.
                int aMPost = GetMPost();//获取鼠标索引
                int aClickPost = -1;
                // Above the grid the range runs to the first visible record, for example
                // bVerticalScrollBarMaximum = 40 gives 40.
                if (aMPost == -2 || aMPost == -1)
                {
                    aClickPost = bVerticalScrollBarMaximum;
                }
                else if (aMPost == -3)
                {
                    // Below the rows the range runs to the last visible record, for example 10
                    // rows with the first record at 40 gives 49.
                    aClickPost = Math.Min(this.Items.Count, ViewRowNum1) - 1 + bVerticalScrollBarMaximum;
                }
                else
                {
                    aClickPost = aMPost + bVerticalScrollBarMaximum;
                }
                // Clamps the end to the last record, for example with 45 records an end of 49
                // becomes 44.
                if (TotalRowNum1 <= aClickPost)
                {
                    aClickPost = TotalRowNum1 - 1;
                }
                // The rebuild runs after the clear above, so the selection follows the pointer
                // both outward and back toward the anchor.
                if (LeftTimer.IsEnabled == false && RightTimer.IsEnabled == false)
                {
                    ReloadPos(DicIndexPost, aClickPost);
                }
                //检查鼠标的位置等于-3
                if (aMPost == -3)
                {
                    // The down timer starts only on the first move below the rows; later moves
                    // there leave it running.
                    if (LeftTimer.IsEnabled == false)
                    {
                        sFlag = false;//允许向下滚动
                        LeftTimer.Start();
                    }
                }
                else
                {
                    // Any position other than below stops downward auto-scroll at once and sets
                    // sFlag, so a tick already queued also stops.
                    sFlag = true;//停止向下滚动
                    LeftTimer.Stop();
                }
                //检查鼠标的坐标等于-2
                if (aMPost == -2)//鼠标位置为-2时（显示数据表格区域的第一行之上）
                {
                    // Same pattern for upward auto-scroll: start once above the grid, and stop
                    // with isrightadd set anywhere else.
                    if (RightTimer.IsEnabled == false)
                    {
                        isrightadd = false;
                        RightTimer.Start();
                    }
                }
                else
                {
                    isrightadd = true;
                    RightTimer.Stop();
                }
            }
        }
        /// <summary>
        /// 获取鼠标位置索引委托
        /// </summary>

        class GetMPost_Delegate
        {
            public CustomDataGrid MDT;
            public int resupost = 0;
            public void GetMPost_Method()
            {
                try
                {
                    // Position relative to the grid, read on the dispatcher thread that owns it.
                    Point location = Mouse.GetPosition(MDT);
                    // A small 1 px margin above the top edge still counts as inside; anything
                    // higher is -2.
                    if (location.Y < -1)
                    {
                        resupost = -2;
                        return;
                    }
                    // Example: rows of 32, header 32 and 10 visible rows put the limit at 352; any
                    // Y below that is -3, even past the last record when fewer records fill the
                    // window.
                    if (location.Y > (double)MDT.RowHeight * (double)MDT.ViewRowNum1 + (double)MDT.ColumnHeaderHeight)
                    {
                        resupost = -3;
                        return;
                    }
                    int upost = 0;
                    // Y inside the header gives a negative pos_y, which falls in the first band
                    // and maps to row 0.
                    double pos_y = location.Y - MDT.ColumnHeaderHeight;
                    // Finds the first band whose bottom edge is at or past pos_y, for example
                    // pos_y 68 with rows of 32 stops at iX = 3 (96) and gives row 2.
                    for (int iX = 1; iX <= MDT.ViewRowNum1; iX++)
                    {
                        if (pos_y <= (MDT.RowHeight) * (double)iX)
                        {
                            upost = iX - 1;
                            break;
                        }
                    }
                    // With ViewRowNum1 = 0 the loop does not run and the result stays row 0.
                    resupost = upost;
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                    resupost = 0;
                }
            }
        }
        /// <summary>
        /// 判断鼠标是否处于按下选择状态委托
        /// </summary>
        class runing_Delegate
        {
            public CustomDataGrid MDT;
            public bool resu = false;
            public void runing_Method()
            {
                try
                {
                    // Only the three *Down states count as a drag in progress; None and the *Up
                    // states return false.
                    if (MDT.MMouseState == GridMouseState.LeftDown || MDT.MMouseState == GridMouseState.CtrlDown || MDT.MMouseState == GridMouseState.ShiftDown)
                    {
                        resu = true;
                    }
                    else
                    {
                        resu = false;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }
        /// <summary>
        /// 判断按下了鼠标的任一键返回结果委托
        /// </summary>
        class MouseButtonStatus_Delegate
        {
            public bool resu = false;
            public void MouseButtonStatus_Method()
            {
                try
                {

                    // Either the left or the right button counts, so a held right button also
                    // blocks wheel scrolling and keeps a drag condition true.
                    if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed)
                    {
                        resu = true;
                    }
                    else
                    {
                        resu = false;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }
        /// <summary>
        /// 判断是否按下了Ctrl返回结果委托
        /// </summary>
        class IsCtrl_Delegate
        {
            public bool resu = false;
            public void IsCtrl_Method()
            {
                try
                {
                    // Either Ctrl key counts; the loader and the drag handler use this to skip
                    // range extension while Ctrl is held.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        resu = true;
                    }
                    else
                    {
                        resu = false;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }
        /// <summary>
        /// 判断是否按下Shift 返回结果委托
        /// </summary>
        class IsShift_Delegate
        {
            public bool resu = false;
            public void IsShift_Method()
            {
                try
                {
                    // Either Shift key counts; BindingDataPostClickPosChanged checks this before
                    // Ctrl, so Shift wins when both are held.
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        resu = true;
                    }
                    else
                    {
                        resu = false;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }
    }
}
