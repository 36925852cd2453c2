/*
 * Shows the region tree as checkboxes, loads a starting selection into it, keeps parent and child
 * check states in step, and on confirm turns the selection into a PlanRegionEditModel. The tree
 * has a root box, top-level areas, their cities in a four-column grid, and lower-level localities
 * in a popup per city. Each constructor ends in InitWindow, which wires the events and then runs
 * CreateCheckBoxs, InitAccountRegion and InitRegions in that order. CreateCheckBoxs must come
 * first because every later step looks up checkboxList and _AllRegionList, which use the same area
 * codes as keys. Hovering over cities opens their popups, and _MouseMoveRegionCode records which
 * popup is open.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Editor.Application.CustomControls.MelviRix;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.Windows;
using System.ComponentModel;
using Editor.BLL.Factory;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Threading;
using Editor.BLL.EditorDB;
using System.Windows.Threading;
using Editor.BLL;
using System.Linq;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// PlanRegionsEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PlanRegionsEdit : PopupWindow
    {
        /// <summary>
        /// Filled by InitReturnData when the user confirms. The caller reads it after the window
        /// closes, together with ReturnResult, which is true only when InitReturnData succeeded and
        /// false after Cancel.
        /// </summary>
        public PlanRegionEditModel ReturnData = new PlanRegionEditModel();
        public bool ReturnResult = false;

        //checkbox list
        private ConcurrentDictionary<long, CheckBox> checkboxList = new ConcurrentDictionary<long, CheckBox>();

        //上次悬浮选中的region的编码
        private long _MouseMoveRegionCode = 0;

        //popup防止抖动锁
        private string shakePopupLock = MyTools.NewGuid();

        //创建Popup
        private ConcurrentDictionary<long, Popup> _Popups = new ConcurrentDictionary<long, Popup>();

        //all regions
        private RegionEditModel _AllRegions;

        //all region list
        private ConcurrentDictionary<long, RegionEditModel> _AllRegionList = new ConcurrentDictionary<long, RegionEditModel>();
        
        //获取全局数据库key
        private DBKey _key;
        
        //账户的方案区域
        private string _accountRegions = "";

        //正在按账户区域设置选择状态
        private bool _checkBoxAccountChecked = false;

        //获取打开窗口时传入的共用方案区域
        private string origionRegion = string.Empty;

        //设置任务
        private bool _IsBusy = false;

        /// <summary>
        /// 设置任务函数
        /// </summary>
        /// <param name="aValue"></param>
        private void InitBusyValue(bool aValue)
        {
            // Every step runs inside try, so a failure here is logged and never reaches the
            // caller.
            try
            {
                // The lock covers both the check and the set of _IsBusy, so two calls cannot both
                // see the old value and both queue a UI update.
                lock (this)
                {
                    // Returning early when the value has not changed avoids calling BusySign.Begin
                    // or End twice in a row for the same state.
                    if (_IsBusy == aValue)
                    {
                        return;
                    }
                    _IsBusy = aValue;
                    // The delegate reads _IsBusy when it runs on the UI thread, not aValue, so it
                    // reflects the latest state.
                    InvokeHelper.InvokeOnCheck(this, () =>
                    {
                        try
                        {
                            if (BusySign != null)
                            {
                                if (_IsBusy)
                                {
                                    BusySign.Begin();
                                }
                                else
                                {
                                    BusySign.End();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error("InitBusyValue", ex);
                        }
                    }, DispatcherPriority.Normal);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("InitBusyValue", e);
            }
        }

        /// <summary>
        /// 初始化方案区域
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aPlans"></param>
        public PlanRegionsEdit(DBKey aKey, List<long> aPlans)
        {
            // Plan-edit mode. The plans' region string is fetched on a thread-pool thread so the
            // UI thread stays free. The busy sign is shown before the fetch and hidden after it.
            try
            {
                InitializeComponent();
                _key = aKey;
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {

                        // InitBusyValue is called through the dispatcher here because this code is
                        // running on the worker thread.
                        InvokeHelper.Invoke(this, () =>
                        {
                            InitBusyValue(true);
                        }, DispatcherPriority.Normal);
                        // This string is later parsed by InitRegions, so it uses the formats
                        // InitRegions accepts. InitReturnData also deserializes it as a list of
                        // codes to work out additions and deletions.
                        string _Regions = BPlan.GetRegions(_key, aPlans);
                        //初始化原始方案区域
                        origionRegion = _Regions;
                        // InitWindow creates controls, so it has to run on the UI thread. Making
                        // CheckBox_Replace visible is what later lets InitReturnData choose
                        // between Add and Replace; in the other constructor the box stays
                        // collapsed.
                        InvokeHelper.Invoke(this, () =>
                        {
                            InitBusyValue(false);
                            InitWindow(_Regions);
                            CheckBox_Replace.Visibility = Visibility.Visible;
                        }, DispatcherPriority.Normal);

                    }
                    catch (Exception ex4)
                    {
                        LogHelper.Log.Print.Error("PlanRegionsEdit", ex4);

                    }
                });

            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 初始化方案查看单个标签的区域信息
        /// </summary>
        /// <param name="aKey"></param>
        public PlanRegionsEdit(DBKey aKey,string aRegions)
        {
            // View mode for one label's regions. It runs synchronously. Because CheckBox_Replace
            // is collapsed, InitReturnData always takes its Replace branches.
            try
            {
                // _key has to be set before InitWindow, because InitAccountRegion reads it there.
                _key = aKey;
                InitializeComponent();
                //代表查看
                CheckBox_Replace.Visibility = Visibility.Collapsed;
                //将区域保存
                origionRegion = aRegions;

                // aRegions is kept in origionRegion as well as used for the starting selection, so
                // it must be in a format InitRegions understands.
                InitWindow(aRegions);

            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 合并初始化方案区域与查看区域
        /// </summary>
        /// <param name="aRegions"></param>
        private void InitWindow(string aRegions)
        {
            // Events are wired here rather than in the constructors. Because CheckBox_Replace is
            // collapsed in view mode, the same InitReturnData branches behave differently in the
            // two modes.
            this.btnCancle.Click += BtnCancle_Click;
            this.btnSure.Click += BtnSure_Click;
            this.MouseMove += PlanRegionsEdit_MouseMove;
            this.Closing += PlanRegionsEdit_Closing;
            // checkBox_All gets the same handlers as every region box. CreateCheckBoxs gives it
            // the root's Tag of -99, so the handlers resolve it to the root model.
            this.checkBox_All.Checked += CheckBox_Checked;
            this.checkBox_All.Unchecked += CheckBox_Unchecked;
            this.checkBox_Account.Checked += CheckBox_Account_Checked;
            // The checkboxes are built before InitRegions checks any of them. InitAccountRegion
            // also runs first, so a "账户区域" value in InitRegions finds _accountRegions already
            // loaded.
            CreateCheckBoxs();
            InitAccountRegion(_key);
            InitRegions(aRegions);
        }

        /// <summary>
        /// Only checking is handled here; unchecking this box does not change the region boxes.
        /// </summary>
        private void CheckBox_Account_Checked(object sender, RoutedEventArgs e)
        {
            // While this flag is true, the Checked and Unchecked handlers fired by InitRegions
            // leave checkBox_Account alone. Without it, the first region change would immediately
            // untick the account box. The flag is cleared once InitRegions returns.
            _checkBoxAccountChecked = true;
            InitRegions(_accountRegions);
            _checkBoxAccountChecked = false;
        }

        /// <summary>
        /// 读取账户方案
        /// </summary>
        /// <param name="aKey"></param>
        private void InitAccountRegion(DBKey aKey)
        {
            // The account id is parsed from aKey.Key. If the lookup fails, the error is logged and
            // _accountRegions keeps its previous value, which starts as "".
            try
            {
                long _AccountID = MyConvert.ToLong(aKey.Key);
                MAccount mAccount = BAccount.GetByAccountID(aKey, _AccountID);
                // InitReturnData later deserializes this string as a list of codes, and it also
                // compares it with "无区域".
                _accountRegions = mAccount.Regions;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("获取账户的方案区域出现错误：", ex);
            }
        }

        /// <summary>
        /// 获取悬浮选中的控件信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element"></param>
        /// <returns></returns>
        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            // Starts at the element itself, so an element that is already a T is returned as it
            // is. Otherwise it climbs the visual tree and returns null when no ancestor matches or
            // element is null.
            try
            {
                UIElement parent = element;
                while (parent != null)
                {
                    T correctlyTyped = parent as T;
                    if (correctlyTyped != null)
                    {
                        return correctlyTyped;
                    }

                    // A parent that is not a UIElement turns into null here, which ends the walk.
                    parent = VisualTreeHelper.GetParent(parent) as UIElement;

                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return null;
        }

        public static T GetElementUnderMouse<T>() where T:UIElement
        {
            // Mouse.DirectlyOver may be null or not a UIElement; in that case the cast gives null
            // and the result is null.
            return FindVisualParent<T>(Mouse.DirectlyOver as UIElement);
        }

        /// <summary>
        /// Popups are created with StaysOpen set to true. So the popup recorded as open is closed
        /// here, and the record is reset when the window closes.
        /// </summary>
        private void PlanRegionsEdit_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                lock (shakePopupLock)
                {
                    if (_MouseMoveRegionCode > 0 && _Popups.ContainsKey(_MouseMoveRegionCode))
                    {
                        _Popups[_MouseMoveRegionCode].IsOpen = false;
                        _MouseMoveRegionCode = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }



        #region 事件

        private void BtnCancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                this.ReturnResult = false;
                this.Close();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// When InitReturnData returns false, the error has already been logged and the window
        /// stays open.
        /// </summary>
        private void BtnSure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (InitReturnData())
                {
                    this.ReturnResult = true;
                    this.Close();
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Attached only to the MouseEnter event of city checkboxes. Entering another city closes
        /// the recorded popup and opens this city's popup, if it has one. Example: after hovering
        /// city 101, entering 102 closes popup 101, opens 102, and records 102. Entering 102 again
        /// changes nothing.
        /// </summary>
        private void InitPopupMouseMove(object sender,MouseEventArgs e)
        {
            try
            {
                lock (this)
                {
                    CheckBox view = (sender as CheckBox);
                    if (view.Tag != null)
                    {
                        long _RegionCode = MyConvert.ToLong(view.Tag);
                        // Codes of zero or less are ignored. Re-entering the same city does not
                        // toggle its popup, which avoids flicker.
                        if (_RegionCode > 0 && _MouseMoveRegionCode != _RegionCode)
                        {
                            if (_MouseMoveRegionCode > 0 && _Popups.ContainsKey(_MouseMoveRegionCode))
                            {
                                _Popups[_MouseMoveRegionCode].IsOpen = false;
                            }

                            // Cities without localities have no popup entry. For them only the
                            // previous popup is closed, but the city's code is still recorded.
                            if (_Popups.ContainsKey(_RegionCode))
                            {
                                _Popups[_RegionCode].IsOpen = true;
                            }

                            //记录上次鼠标移动选中防止抖动
                            _MouseMoveRegionCode = _RegionCode;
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
        /// 防止popup阻挡鼠标事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Popup_MouseLeave(object sender, MouseEventArgs e)
        {
            // Popup Tags hold their city's code. If the popup being left is the one recorded in
            // _MouseMoveRegionCode, nothing happens. Otherwise the recorded popup is closed and
            // this one is reopened and recorded.
            try
            {
                lock (this)
                {
                    Popup view = (sender as Popup);
                    if (view.Tag != null)
                    {

                        long _RegionCode = MyConvert.ToLong(view.Tag);
                        if (_RegionCode > 0 && _MouseMoveRegionCode != _RegionCode)
                        {

                            if (_MouseMoveRegionCode > 0 && _Popups.ContainsKey(_MouseMoveRegionCode))
                            {
                                _Popups[_MouseMoveRegionCode].IsOpen = false;
                            }
                            if (_Popups.ContainsKey(_RegionCode))
                            {
                                _Popups[_RegionCode].IsOpen = true;
                            }

                            //记录上次鼠标移动选中防止抖动
                            _MouseMoveRegionCode = _RegionCode;
                        }
                    }
                }
            }
            catch (Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Any CheckBox under the pointer that has both Content and Tag counts as a region box and
        /// keeps the current popup open; any other element closes it. Every box built by
        /// CreateCheckBoxs, top-level boxes included, has both, so moving between region boxes does
        /// not close a popup.
        /// </summary>
        private void PlanRegionsEdit_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {

                bool _close = false;
                CheckBox bd = GetElementUnderMouse<CheckBox>();
                if (bd != null)
                {
                    if (bd.Content != null && bd.Tag != null)
                    {
                        _close = false;
                    }
                    else
                    {
                        _close = true;
                    }
                }
                else
                {
                    _close = true;
                }

                lock (shakePopupLock)
                {
                    // Closing also resets _MouseMoveRegionCode to 0, so the next city the pointer
                    // enters opens its popup even if it is the same city as before.
                    if (_close && _MouseMoveRegionCode > 0 && _Popups.ContainsKey(_MouseMoveRegionCode))
                    {
                        _Popups[_MouseMoveRegionCode].IsOpen = false;
                        _MouseMoveRegionCode = 0;
                    }

                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// One handler serves every region box, the root included. A change made by hand clears
        /// checkBox_Account, because the selection no longer stands for the account's regions.
        /// Ticking a box updates its model, ticks each child box (which runs this handler again one
        /// level down), and then lets LoopParent re-evaluate the ancestors.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_checkBoxAccountChecked == false && checkBox_Account.IsChecked == true)
                {
                    checkBox_Account.IsChecked = false;
                }
                // The Tag holds the area code assigned in CreateCheckBoxs. A code that is not in
                // _AllRegionList is ignored.
                long _AreacodeStr = Pro.Common.MyConvert.ToLong((sender as CheckBox).Tag);
                if (_AllRegionList.ContainsKey(_AreacodeStr))
                {
                    RegionEditModel _RegionEditModel = _AllRegionList[_AreacodeStr];

                    _RegionEditModel.IsChecked = true;
                    if (_RegionEditModel.Child != null)
                    {
                        // If some children were not yet checked, LoopParent may make this box
                        // indeterminate while the children are being set one at a time. Once the
                        // last child is checked, LoopParent sets this box back to true, which
                        // raises this handler again; at that point the children are already
                        // checked and do not change.
                        foreach (var item in _RegionEditModel.Child)
                        {

                            // Every child in the model has a checkbox under the same code, because
                            // CreateCheckBoxs adds both together. Localities have a null Child, so
                            // the recursion stops at them.
                            checkboxList[item.Areacode].IsChecked = true;

                        }
                    }
                    if (_RegionEditModel.Parent != null)
                    {
                        var _parentEdit = _RegionEditModel.Parent;
                        LoopParent(_parentEdit, true);
                    }
                }
            }
            catch (Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }


        /// <summary>
        /// Mirror of CheckBox_Checked for unticking. It clears the model, unticks every descendant
        /// through their own Unchecked events, and re-evaluates the ancestors.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_checkBoxAccountChecked == false && checkBox_Account.IsChecked == true)
                {
                    checkBox_Account.IsChecked = false;
                }
                long _AreacodeStr = Pro.Common.MyConvert.ToLong((sender as CheckBox).Tag);
                if (_AllRegionList.ContainsKey(_AreacodeStr))
                {
                    RegionEditModel _RegionEditModel = _AllRegionList[_AreacodeStr];

                    _RegionEditModel.IsChecked = false;
                    if (_RegionEditModel.Child != null)
                    {
                        foreach (var item in _RegionEditModel.Child)
                        {

                            checkboxList[item.Areacode].IsChecked = false;

                        }
                    }
                    if (_RegionEditModel.Parent != null)
                    {
                        var _parent = _RegionEditModel.Parent;
                        LoopParent(_parent, false);
                    }
                }
            }
            catch (Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 递归父级修改选择状态
        /// </summary>
        /// <param name="r"></param>
        /// <param name="b"></param>
        private void LoopParent(RegionEditModel r, bool b)
        {
            // Sets r's box to b when every child's model equals b; otherwise it makes the box
            // indeterminate. It then repeats the check up to the root. Example: a province has
            // cities A (checked) and B (unchecked), and b is true. The values differ, so the
            // province becomes null, and so does the root above it.
            try
            {
                // A node with an empty Child list counts as uniform, so its box simply takes the
                // value b.
                bool _same = true;
                foreach (var item in r.Child)
                {
                    if (item.IsChecked != b)
                    {
                        _same = false;
                        break;
                    }

                }
                CheckBox _regionCheckBox = checkboxList[r.Areacode];
                if (_same)
                {
                    // In this branch the model's IsChecked is not set directly. Changing the box
                    // raises Checked or Unchecked, and that handler updates the model and also
                    // climbs the parents. As a result, ancestors can be evaluated twice; the
                    // second pass finds the values already in place and changes nothing.
                    if (_regionCheckBox.IsChecked != b)
                    {
                        _regionCheckBox.IsChecked = b;
                    }
                }
                else
                {
                    if (_regionCheckBox.IsChecked.HasValue)
                    {
                        // Setting a CheckBox to null raises Indeterminate, not Checked or
                        // Unchecked, and those handlers are not called. That is why the model is
                        // cleared here by hand.
                        _regionCheckBox.IsChecked = null;
                        r.IsChecked = null;
                    }
                }
                if (r.Parent != null)
                {
                    LoopParent(r.Parent, b);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }



        #endregion

        /// <summary>
        /// 获取所有区域信息
        /// </summary>
        private void CreateCheckBoxs()
        {
            // Builds the RegionEditModel tree and the matching checkboxes in a single pass. Each
            // node is registered under its area code in both _AllRegionList and checkboxList.
            // Top-level entries come from RegionDataSource.AreaList. Cities are matched by name
            // through AreaProvinceDic at arealevel 0. Localities are matched by parentareacode at
            // arealevel 1 and placed in a popup per city.
            try
            {
                // The full region list is read once here and then searched with FindAll for both
                // cities and localities.
                List<RegionItem> _AllRegion = RegionFactory.GetAllRegion();
                RegionEditModel _AreaRoot = new RegionEditModel();
                _AreaRoot.Areaname = "全部区域";
                _AreaRoot.Areacode = -99;
                _AreaRoot.Parent = null;
                _AreaRoot.Child = new List<RegionEditModel>();
                _AllRegions = _AreaRoot;

                // The root is registered under -99 so that checkBox_All's Tag resolves to it.
                // InitReturnData reads its IsChecked to tell all, none, or a partial selection
                // apart.
                _AllRegionList[_AreaRoot.Areacode] = _AreaRoot;

                //全部区域
                checkBox_All.Tag = _AreaRoot.Areacode;
                checkBox_All.Content = _AreaRoot.Areaname;
                checkboxList[_AreaRoot.Areacode] = checkBox_All;
                // Every AreaList entry becomes a top-level node with a bold checkbox and a
                // four-column grid. Only entries that pass the check below get any cities; the
                // rest keep an empty Child list.
                foreach (var _item in RegionDataSource.AreaList)
                {
                    RegionEditModel _areaProvince = new RegionEditModel();
                    _areaProvince.Areaname = _item.areaname;
                    _areaProvince.Areacode = _item.areacode;
                    _areaProvince.Parent = _AreaRoot;
                    _areaProvince.Child = new List<RegionEditModel>();
                    _AreaRoot.Child.Add(_areaProvince);
                    _AllRegionList[_areaProvince.Areacode] = _areaProvince;

                    StackPanel _provinceStackPanel = new StackPanel();
                    _provinceStackPanel.Orientation = Orientation.Horizontal;

                    CheckBox _provinceCheckbox = new CheckBox();
                    _provinceCheckbox.Content = _areaProvince.Areaname;
                    _provinceCheckbox.Tag = _areaProvince.Areacode;
                    _provinceCheckbox.HorizontalAlignment = HorizontalAlignment.Left;
                    _provinceCheckbox.Margin = new Thickness(10);
                    _provinceCheckbox.VerticalAlignment = VerticalAlignment.Top;
                    _provinceCheckbox.FontWeight = FontWeights.Bold;
                    _provinceCheckbox.Checked += new RoutedEventHandler(CheckBox_Checked);
                    _provinceCheckbox.Unchecked += new RoutedEventHandler(CheckBox_Unchecked);

                    checkboxList[_areaProvince.Areacode] = _provinceCheckbox;
                    _provinceStackPanel.Children.Add(_provinceCheckbox);

                    Grid _provinceGrid = new Grid();
                    _provinceGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                    _provinceGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                    _provinceGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    _provinceGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    _provinceGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    _provinceGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    _provinceStackPanel.Children.Add(_provinceGrid);

                    // Cities are added only when the entry's name is a key in AreaProvinceDic and
                    // the entry's arealevel is 0.
                    if (RegionDataSource.AreaProvinceDic.ContainsKey(_item.areaname) && _item.arealevel == 0)
                    {
                        //一级区域所有市
                        List<string> _ProvinceName = RegionDataSource.AreaProvinceDic[_item.areaname];

                        List<RegionItem> _AreaCity = new List<RegionItem>();
                        _AreaCity = _AllRegion.FindAll(c => _ProvinceName.Contains(c.areaname) && c.arealevel == 0);//获取一级region下市的集合


                        if (_AreaCity != null && _AreaCity.Count > 0)
                        {
                            // index is the grid row and j the column. j wraps to 0 after 3 and
                            // then index moves down a row. Example: the sixth city, at zero-based
                            // position 5, goes to row 1, column 1.
                            int index = 0;
                            int j = 0;
                            foreach (var c in _AreaCity)
                            {
                                RegionEditModel city = new RegionEditModel();

                                city.Areaname = c.areaname;
                                city.Areacode = c.areacode;
                                city.Parent = _areaProvince;
                                city.Child = new List<RegionEditModel>();

                                _AllRegionList[c.areacode] = city;
                                _areaProvince.Child.Add(city);

                                CheckBox _cityCheckBox = new CheckBox();
                                _cityCheckBox.Width = 80;

                                _cityCheckBox.SetValue(Grid.RowProperty, index);
                                _cityCheckBox.SetValue(Grid.ColumnProperty, j);
                                _cityCheckBox.Content = city.Areaname;
                                _cityCheckBox.Tag = city.Areacode;
                                _cityCheckBox.HorizontalAlignment = HorizontalAlignment.Left;
                                _cityCheckBox.Margin = new Thickness(20, 10, 0, 0);
                                _cityCheckBox.VerticalAlignment = VerticalAlignment.Top;
                                _cityCheckBox.Checked += new RoutedEventHandler(CheckBox_Checked);
                                _cityCheckBox.Unchecked += new RoutedEventHandler(CheckBox_Unchecked);
                                // Only city boxes get this hover handler, because only cities own
                                // locality popups.
                                _cityCheckBox.MouseEnter += new MouseEventHandler(InitPopupMouseMove);
                                checkboxList[city.Areacode] = _cityCheckBox;

                                //input checkboxlist,Cities,Localities
                                _provinceGrid.Children.Add(_cityCheckBox);

                                //创建市下属区县
                                List<RegionItem> _CityLocalities = _AllRegion.FindAll(a => a.parentareacode == c.areacode && a.arealevel == 1);
                                // A popup is created only for cities that have level-1 localities.
                                // _Popups is keyed by city code, so the hover handlers find
                                // nothing for the other cities.
                                if (_CityLocalities != null && _CityLocalities.Count > 0)
                                {
                                    Popup _CityLocalitiesPopup = new Popup();
                                    _CityLocalitiesPopup.MouseLeave += Popup_MouseLeave;
                                    // AllowsTransparency must be true for the Fade animation to
                                    // take effect. StaysOpen is true so outside clicks do not
                                    // close the popup; closing is left to the hover, MouseMove and
                                    // Closing handlers.
                                    _CityLocalitiesPopup.AllowsTransparency = true;
                                    _CityLocalitiesPopup.PopupAnimation = PopupAnimation.Fade;
                                    _CityLocalitiesPopup.StaysOpen = true;
                                    _CityLocalitiesPopup.PlacementTarget = _cityCheckBox;
                                    // The Tag holds the city's code, which Popup_MouseLeave
                                    // compares with _MouseMoveRegionCode.
                                    _CityLocalitiesPopup.Tag = city.Areacode;
                                    RegionsEditPopup _LocalityStackPanel = new RegionsEditPopup();


                                    int I = 0;
                                    int J = 0;
                                    foreach (var _Locality in _CityLocalities)
                                    {
                                        RegionEditModel locality = new RegionEditModel();
                                        locality.Areaname = _Locality.areaname;
                                        locality.Areacode = _Locality.areacode;
                                        locality.Parent = city;
                                        // A null Child marks a leaf. The check handlers skip their
                                        // child loop for it, and GetRegionLeaf returns null for
                                        // it.
                                        locality.Child = null;

                                        _AllRegionList[_Locality.areacode] = locality;
                                        city.Child.Add(locality);

                                        CheckBox check = new CheckBox();
                                        check.SetValue(Grid.RowProperty, I);
                                        check.SetValue(Grid.ColumnProperty, J);
                                        check.Content = locality.Areaname;
                                        check.Tag = locality.Areacode;
                                        check.HorizontalAlignment = HorizontalAlignment.Left;
                                        check.Margin = new Thickness(0, 10, 30, 0);
                                        check.VerticalAlignment = VerticalAlignment.Top;
                                        check.Checked += new RoutedEventHandler(CheckBox_Checked);
                                        check.Unchecked += new RoutedEventHandler(CheckBox_Unchecked);

                                        checkboxList[locality.Areacode] = check;

                                        _LocalityStackPanel.Grid_Container.Children.Add(check);
                                        J = J + 1;
                                        if (J == 4)
                                        {
                                            I = I + 1;
                                            J = 0;
                                        }
                                    }

                                    _CityLocalitiesPopup.Child = _LocalityStackPanel;
                                    // The popup is placed below its city checkbox, which was set
                                    // as PlacementTarget.
                                    _CityLocalitiesPopup.Placement = PlacementMode.Bottom;

                                    _Popups[city.Areacode] = _CityLocalitiesPopup;
                                }
                                j = j + 1;
                                if (j == 4)
                                {
                                    index = index + 1;
                                    j = 0;
                                }
                            }
                        }
                    }

                    StackPanel_Container.Children.Add(_provinceStackPanel);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// 初始化选择状态
        /// </summary>
        /// <param name="aRegions"></param>
        private void InitRegions(string aRegions)
        {
            // Accepts four forms. Null or empty leaves all boxes as they are. "[-1]" ticks the
            // root, which cascades to every box. "账户区域" ticks the account box, which reloads this
            // method with the account's stored string. Anything else is read as a JSON list of
            // codes.
            try
            {
                if (string.IsNullOrEmpty(aRegions))
                {
                    return;
                }
                if (aRegions == "[-1]")
                {
                    checkBox_All.IsChecked = true;
                }
                else if (aRegions == "账户区域")
                {
                    checkBox_Account.IsChecked = true;
                }
                else
                {
                    // Every box, the root included, is cleared before the listed codes are
                    // applied. Each clear raises Unchecked and cascades, so no earlier selection
                    // survives.
                    foreach (var item in checkboxList.Values)
                    {
                        item.IsChecked = false;
                    }

                    // Each tick cascades both ways. For example, "[101]" where 101 is a city ticks
                    // all of its localities and updates its province and the root. Codes without a
                    // checkbox are skipped.
                    foreach (var item in Editor.Domain.Common.JsonHelper.Deserialize<List<long>>(aRegions))
                    {
                        if (checkboxList.ContainsKey(item))
                        {
                            checkboxList[item].IsChecked = true;
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        //接收获取输入的方案区域后返回的编辑效果与删除的区域
        private bool InitReturnData()
        {
            // First encodes the selection as a string. The account box gives "账户区域", a checked
            // root gives "[-1]", an unchecked root gives "", and an indeterminate root gives a
            // sorted JSON list of collected codes. That string is then turned into ReturnData.
            try
            {
                string returnJsonObj = string.Empty;
                List<long> regionLeaf = new List<long>();
                //检索账户
                if (checkBox_Account.IsChecked == true)
                {
                    returnJsonObj = "账户区域";
                }//检索全国
                else if (_AllRegions.IsChecked == true)
                {
                    returnJsonObj = "[-1]";
                }
                else if (_AllRegions.IsChecked == false)//无区域
                {
                    returnJsonObj = "";
                }
                else//检索单独区域
                {
                    // A checked top-level node with no children adds its own code. For all others,
                    // GetRegionLeaf adds codes from below. Example: a fully checked province with
                    // cities A and B reports A and B. A province whose city C is partly ticked,
                    // with locality x checked, reports x.
                    foreach (var item in _AllRegions.Child)
                    {
                        if (item.IsChecked == true && (item.Child == null || item.Child.Count == 0))
                        {
                            regionLeaf.Add(item.Areacode);
                        }
                        List<long> _itemLeaf = GetRegionLeaf(item);
                        if (_itemLeaf != null && _itemLeaf.Count > 0)
                        {
                            regionLeaf.AddRange(_itemLeaf);
                        }
                    }
                    if (regionLeaf != null && regionLeaf.Count > 0)
                    {
                        regionLeaf.Sort();
                    }
                    returnJsonObj = Editor.Domain.Common.JsonHelper.SerializeObject(regionLeaf);
                }

                List<long> allRegions = new List<long>();
                //获取所有区域编码
                foreach (var item in BLL.Factory.RegionFactory.GetAllRegion())
                {
                    allRegions.Add(item.areacode);
                }

                //账户区域
                List<long> accountRegion = Editor.Domain.Common.JsonHelper.Deserialize<List<long>>(_accountRegions);

                //选择账户作为编辑结果时
                if (returnJsonObj.Equals("账户区域"))
                {
                    // Choosing the account always produces a Replace. The account's list is used,
                    // or an empty list when the account's stored regions equal "无区域".
                    ReturnData.EditType = PlanEditType.Replace;
                    //处理账户无区域时的处理
                    if (_accountRegions.Equals("无区域"))
                    {
                        returnJsonObj = "[]";
                    }
                    ReturnData.ReplaceRegion = returnJsonObj.Equals("[]") ? new List<long>() : accountRegion;
                }
                else if (!returnJsonObj.Equals(""))
                {
                    // "[-1]" is replaced by the account's list, so that "all regions" is compared
                    // as the account's concrete codes.
                    List<long> newRegion = Editor.Domain.Common.JsonHelper.Deserialize<List<long>>(returnJsonObj);
                    if (returnJsonObj.Equals("[-1]"))
                    {
                        newRegion = accountRegion;
                    }

                    //使用共用区域时 增删共用区域
                    if (CheckBox_Replace.Visibility == Visibility.Visible && CheckBox_Replace.IsChecked == false)
                    {
                        // Add mode, used when CheckBox_Replace is visible and unchecked. Only
                        // differences from the regions the window opened with are sent. Example:
                        // old [1,2,3] and new [2,3,4] give CommonRegionDelete [1] and
                        // CommonRegionAdd [4]. When there were no old regions, the whole new list
                        // is sent as additions.
                        ReturnData.EditType = PlanEditType.Add;
                        List<long> oldRegion = Editor.Domain.Common.JsonHelper.Deserialize<List<long>>(origionRegion);
                        if (oldRegion != null && oldRegion.Count > 0)
                        {
                            List<long> deleteRegion = oldRegion.FindAll(a => !newRegion.Contains(a));
                            if (deleteRegion != null && deleteRegion.Count > 0)
                            {
                                if (ReturnData.CommonRegionDelete == null)
                                {
                                    ReturnData.CommonRegionDelete = new List<long>();
                                }
                                ReturnData.CommonRegionDelete.AddRange(deleteRegion);
                            }
                        }
                        if (newRegion != null && newRegion.Count > 0)
                        {
                            List<long> addRegion = new List<long>();
                            if (oldRegion == null || oldRegion.Count == 0)
                            {
                                addRegion = newRegion;
                            }
                            else
                            {
                                addRegion = newRegion.FindAll(a => !oldRegion.Contains(a));
                            }
                            if (addRegion != null && addRegion.Count > 0)
                            {
                                if (ReturnData.CommonRegionAdd == null)
                                {
                                    ReturnData.CommonRegionAdd = new List<long>();
                                }
                                ReturnData.CommonRegionAdd.AddRange(addRegion);
                            }
                        }
                    }
                    else
                    {
                        // Replace mode. Except is applied in both directions, ignoring order and
                        // duplicates. If the selection matches the account's codes exactly, the
                        // explicit list is collapsed to "[-1]". Example: account [5,6] with
                        // selection [6,5] leaves both differences empty, so ReplaceRegion becomes
                        // [-1].
                        ReturnData.EditType = PlanEditType.Replace;
                        IEnumerable<long> except = accountRegion.Except(newRegion);
                        IEnumerable<long> increment = newRegion.Except(accountRegion);
                        if ((except == null || except.Count() == 0) && (increment == null || increment.Count() == 0))
                        {
                            returnJsonObj = "[-1]";
                        }
                        //替换提交
                        ReturnData.ReplaceRegion = Editor.Domain.Common.JsonHelper.Deserialize<List<long>>(returnJsonObj);
                    }
                }
                else
                {
                    //使用共用区域时 删除全部共用区域
                    if (CheckBox_Replace.Visibility == Visibility.Visible && CheckBox_Replace.IsChecked == false)
                    {
                        // With nothing selected in Add mode, every original region is sent for
                        // deletion. If there were no original regions, EditType is not set by this
                        // branch.
                        List<long> oldValue = Editor.Domain.Common.JsonHelper.Deserialize<List<long>>(origionRegion);
                        if (oldValue != null && oldValue.Count > 0)
                        {
                            ReturnData.EditType = PlanEditType.Add;
                            ReturnData.CommonRegionDelete = oldValue;
                        }
                    }
                    else
                    {
                        // In Replace mode the empty string is passed to JsonHelper.Deserialize as
                        // it is. ReplaceRegion is whatever that call returns for "".
                        ReturnData.EditType = PlanEditType.Replace;
                        ReturnData.ReplaceRegion = Editor.Domain.Common.JsonHelper.Deserialize<List<long>>(returnJsonObj);
                    }
                }
                // True lets BtnSure_Click close the window. The catch below logs the error and
                // returns false, so the window stays open.
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("返回方案编辑区域时出错：", ex);
            }
            return false;
        }

        /// <summary>
        /// 获取区域深层次ID
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        private List<long> GetRegionLeaf(RegionEditModel r)
        {
            // Returns null for a missing node or one without children; callers check for that.
            // Otherwise it collects the codes of checked children without descending into them. It
            // recurses only into indeterminate children and skips unchecked ones, so a fully
            // checked city contributes its own code rather than its localities' codes.
            List<long> region = new List<long>();
            try
            {
                if (r == null || r.Child== null || r.Child.Count == 0)
                {
                    return null;
                }
                foreach (RegionEditModel c in r.Child)
                {
                    if (c.IsChecked == true)
                    {
                        region.Add(c.Areacode);
                    }
                    if(c.IsChecked == null)
                    {
                        var _regionChild = GetRegionLeaf(c);
                        if (_regionChild != null && _regionChild.Count >0)
                        {
                            region.AddRange(_regionChild);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return region;        
        }
    }
}
