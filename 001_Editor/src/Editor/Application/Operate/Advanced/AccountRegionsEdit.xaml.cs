/*
 * Shows a window where the user ticks regions in a tree. The tree has a nationwide root, the areas
 * listed in RegionDataSource.AreaList, the level-0 provinces that AreaProvinceDic names for each
 * area, and the level-1 subregions of each province, which appear in a popup when the mouse enters
 * that province's box. LoadRegion builds a RegionEditModel per node in RegionDic and a CheckBox
 * per node in CheckBoxDic, both keyed by area code, and LoadRegions then ticks the boxes named by
 * the incoming string. The Checked and Unchecked handlers push a change down to the child boxes
 * and up through AllChecked, which makes each ancestor checked, unchecked or indeterminate. On
 * confirm, the model tree is read back into ReturnData as "全国" or as a sorted JSON list of codes
 * gathered by Travel, while CurrentKey tracks the single open popup that the mouse handlers and
 * Closing shut.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Domain.Common;
using System.Windows.Controls.Primitives;
using System.Linq;
using Editor.BLL;
using Editor.BLL.Factory;
using Pro.ExControls.Windows;
using Pro.Common;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// AccountRegionsEdit.xaml 的交互逻辑
    /// </summary>
    public partial class AccountRegionsEdit : PopupWindow
    {
        #region 属性
        /// <summary>
        /// Result text once confirmed: "全国" when the root is fully ticked, otherwise a sorted JSON
        /// array of area codes; it is left empty when nothing was chosen.
        /// </summary>
        public string ReturnData = "";
        /// <summary>
        /// True only after confirm has produced a non-empty ReturnData; cancel and an empty
        /// selection leave it false.
        /// </summary>
        public bool ReturnResult = false;

        /// <summary>
        /// Every checkbox in the window, keyed by the area code stored in its Tag, including
        /// checkBox_All under -99; the handlers look up boxes here to tick children and to set an
        /// ancestor's state.
        /// </summary>
        private ConcurrentDictionary<long, CheckBox> CheckBoxDic = new ConcurrentDictionary<long, CheckBox>();//保存界面各种checkbox 控件列表

        /// <summary>
        /// Area code of the province whose popup is open, or 0 when none is; only codes above zero
        /// are tracked, so the root's -99 never takes part.
        /// </summary>
        private long CurrentKey = 0;
        /// <summary>
        /// Lock object for the paths that close the open popup on mouse move and on window closing.
        /// </summary>
        string lock_PopupClose = MyTools.NewGuid();

        /// <summary>
        /// Popup of level-1 subregions per province code; a province without subregions has no
        /// entry.
        /// </summary>
        private ConcurrentDictionary<long, Popup> PopDic = new ConcurrentDictionary<long, Popup>();

        /// <summary>
        /// Synthetic root for the whole country, code -99, whose model IsChecked decides the
        /// confirm result.
        /// </summary>
        private RegionEditModel AllRegion;
        /// <summary>
        /// Model for every node, keyed by area code; a later node with the same code replaces the
        /// earlier entry, here and in CheckBoxDic.
        /// </summary>
        private ConcurrentDictionary<long, RegionEditModel> RegionDic = new ConcurrentDictionary<long, RegionEditModel>();
        #endregion
        #region 构造函数/加载
        /// <summary>
        /// 构造函数
        /// </summary>
        public AccountRegionsEdit(string aRegions)
        {
            // Any failure while building is logged and swallowed, so the window can still be shown
            // with a partly built tree.
            try
            {
                this.InitializeComponent();
                Init(aRegions);
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        #endregion

        private void Init(string aRegions)
        {
            // The handlers are wired before loading, so ticking boxes in LoadRegions already runs
            // the cascade. LoadRegion must run first, because LoadRegions only ticks boxes that
            // are already registered in CheckBoxDic.
            InvokeHelper.Invoke(this, () =>
            {
                //取消
                this.btnCancle.Click += new RoutedEventHandler(btnCancle_Click);
                //确定
                this.btnSure.Click += new RoutedEventHandler(btnSure_Click);
                //窗口鼠标移动事件
                this.MouseMove += new MouseEventHandler(AccountRegionsEdit_MouseMove);
                //窗口关闭事件
                this.Closing += new System.ComponentModel.CancelEventHandler(AccountRegionsEdit_Closing);

                //全选
                this.checkBox_All.Checked += new RoutedEventHandler(checkBox_Checked);
                this.checkBox_All.Unchecked += new RoutedEventHandler(checkBox_Unchecked);

                //加载区域字典
                LoadRegion();
                LoadRegions(aRegions);
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Collects the codes to report below a node. Each fully checked child gives its own code
        /// and each indeterminate child is walked recursively, so a fully ticked branch is reported
        /// once at its top. Example: an area whose province P1 is checked, P2 is indeterminate with
        /// subregion S1 checked, and P3 is unchecked gives [P1, S1].
        /// </summary>
        List<long> Travel(RegionEditModel aModel)
        {
            List<long> rst = new List<long>();
            try
            {
                // Returns null for a null node or one without children, such as a subregion whose
                // Child is null; a node whose children are all unchecked gives an empty list.
                if (aModel == null || aModel.Child == null || aModel.Child.Count == 0) return null;

                foreach (var item in aModel.Child)
                {
                    if (item.IsChecked == true)
                    {
                        rst.Add(item.Areacode);
                    }

                    // Only an indeterminate child is walked; a checked child's own code already
                    // stands for its whole branch, and an unchecked one adds nothing.
                    if (item.IsChecked == null)
                    {
                        List<long> lst = Travel(item);
                        if (lst != null && lst.Count > 0)
                        {
                            rst.AddRange(lst);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // On an exception the codes gathered so far are still returned.
                LogHelper.Log.Print.Error(e1);
            }
            return rst;
        }

        #region 加载区域
        /// <summary>
        /// Builds the region tree and its controls in one pass. Each area becomes a bold checkbox
        /// in a horizontal StackPanel, its provinces fill a four-column grid beside it, and each
        /// province's subregions go into a Popup that is not opened yet.
        /// </summary>
        private void LoadRegion()
        {
            try
            {
                // Full region list from RegionFactory; below, provinces are found in it by name
                // and subregions by parent code.
                var list = RegionFactory.GetAllRegion();

                this.AllRegion = new RegionEditModel();
                this.AllRegion.Areaname = "全国";
                // -99 keeps the root apart from real area codes, and being negative it is ignored
                // by the popup logic, which acts only on codes above zero.
                this.AllRegion.Areacode = -99;
                this.AllRegion.Parent = null;
                this.AllRegion.Child = new List<RegionEditModel>();

                this.RegionDic[AllRegion.Areacode] = AllRegion;

                // The Tag carries the code that the Checked and Unchecked handlers use to find
                // this node in RegionDic.
                this.checkBox_All.Tag = AllRegion.Areacode;
                this.checkBox_All.Content = AllRegion.Areaname;
                this.CheckBoxDic[AllRegion.Areacode] = this.checkBox_All;

                // Areas come from RegionDataSource.AreaList, not from the RegionFactory list; each
                // one becomes a child of the root and gets its own row in StackPanel_Container.
                foreach (var item in RegionDataSource.AreaList)
                {
                    var model = new RegionEditModel();
                    model.Areaname = item.areaname;
                    model.Areacode = item.areacode;
                    model.Parent = this.AllRegion;
                    model.Child = new List<RegionEditModel>();

                    this.AllRegion.Child.Add(model);

                    this.RegionDic[model.Areacode] = model;


                    StackPanel stackpanel = new StackPanel();
                    stackpanel.Orientation = Orientation.Horizontal;
                    CheckBox box = new CheckBox();
                    box.Content = model.Areaname;
                    box.Tag = model.Areacode;
                    box.HorizontalAlignment = HorizontalAlignment.Left;
                    box.Margin = new Thickness(10);
                    box.VerticalAlignment = VerticalAlignment.Top;
                    box.FontWeight = FontWeights.Bold;
                    box.Checked += new RoutedEventHandler(checkBox_Checked);
                    box.Unchecked += new RoutedEventHandler(checkBox_Unchecked);
                    this.CheckBoxDic[model.Areacode] = box;
                    stackpanel.Children.Add(box);

                    Grid g = new Grid();
                    g.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = GridLength.Auto });
                    g.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = GridLength.Auto });

                    g.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    g.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    g.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    g.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    stackpanel.Children.Add(g);

                    List<string> _ProvinceName = new List<string>();
                    // Provinces are added only when AreaProvinceDic names the area and the area
                    // item has arealevel 0; otherwise the area stays childless, and btnSure_Click
                    // reports it by its own code.
                    if (RegionDataSource.AreaProvinceDic.ContainsKey(item.areaname) && item.arealevel == 0)
                    {
                        _ProvinceName = RegionDataSource.AreaProvinceDic[item.areaname];
                        // Provinces are the level-0 entries whose names appear in the area's name
                        // list.
                        List<Domain.Common.RegionItem> PL = list.FindAll(c => _ProvinceName.Contains(c.areaname) && c.arealevel == 0);
                        if (PL != null && PL.Count > 0)
                        {
                            int row = 0;
                            // Provinces wrap four per row: index 4 resets col and starts row 1, so
                            // index 5 lands at row 1, column 1.
                            int col = 0;
                            foreach (var _PItem in PL)
                            {
                                var item_sub = new RegionEditModel();
                                item_sub.Areaname = _PItem.areaname;
                                item_sub.Areacode = _PItem.areacode;
                                item_sub.Parent = model;
                                item_sub.Child = new List<RegionEditModel>();
                                this.RegionDic[_PItem.areacode] = item_sub;

                                model.Child.Add(item_sub);

                                CheckBox check = new CheckBox();
                                check.Width = 80;
                                check.SetValue(Grid.RowProperty, row);
                                check.SetValue(Grid.ColumnProperty, col);
                                check.Content = item_sub.Areaname;
                                check.Tag = item_sub.Areacode;
                                check.HorizontalAlignment = HorizontalAlignment.Left;
                                check.Margin = new Thickness(20, 10, 0, 0);
                                check.VerticalAlignment = VerticalAlignment.Top;
                                check.Checked += new RoutedEventHandler(checkBox_Checked);
                                check.Unchecked += new RoutedEventHandler(checkBox_Unchecked);
                                // Only province boxes get MouseEnter, so hovering an area or a
                                // subregion box never opens a popup.
                                check.MouseEnter += new MouseEventHandler(check_MouseEnter);
                                this.CheckBoxDic[item_sub.Areacode] = check;

                                g.Children.Add(check);

                                // Subregions are the level-1 entries whose parentareacode is this
                                // province's code; a province without any gets no Popup.
                                var SubList = list.FindAll(c => c.parentareacode == _PItem.areacode && c.arealevel == 1);
                                if (SubList != null && SubList.Count > 0)
                                {
                                    Popup pop = new Popup();
                                    pop.MouseLeave += new MouseEventHandler(pop_MouseLeave);
                                    // AllowsTransparency must be true for the Fade animation to
                                    // play. StaysOpen true stops the popup from closing on outside
                                    // clicks, so only the mouse handlers and Closing shut it.
                                    pop.AllowsTransparency = true;
                                    pop.PopupAnimation = PopupAnimation.Fade;
                                    pop.StaysOpen = true;
                                    pop.PlacementTarget = check;
                                    // The Tag lets pop_MouseLeave map the popup back to its
                                    // province code.
                                    pop.Tag = item_sub.Areacode;
                                    RegionsEditPopup popup = new RegionsEditPopup();
                                    int row_sub = 0;
                                    int col_sub = 0;
                                    foreach (var item_popop in SubList)
                                    {
                                        var item_sub_popop = new RegionEditModel();
                                        item_sub_popop.Areaname = item_popop.areaname;
                                        item_sub_popop.Areacode = item_popop.areacode;
                                        item_sub_popop.Parent = item_sub;
                                        // Subregions are leaves: the null Child stops the downward
                                        // cascade in the check handlers and ends Travel.
                                        item_sub_popop.Child = null;
                                        this.RegionDic[item_popop.areacode] = item_sub_popop;
                                        item_sub.Child.Add(item_sub_popop);

                                        CheckBox check_Popup = new CheckBox();
                                        check_Popup.SetValue(Grid.RowProperty, row_sub);
                                        check_Popup.SetValue(Grid.ColumnProperty, col_sub);
                                        check_Popup.Content = item_sub_popop.Areaname;
                                        check_Popup.Tag = item_sub_popop.Areacode;
                                        check_Popup.HorizontalAlignment = HorizontalAlignment.Left;
                                        check_Popup.Margin = new Thickness(0, 10, 30, 0);
                                        check_Popup.VerticalAlignment = VerticalAlignment.Top;
                                        check_Popup.Checked += new RoutedEventHandler(checkBox_Checked);
                                        check_Popup.Unchecked += new RoutedEventHandler(checkBox_Unchecked);
                                        this.CheckBoxDic[item_sub_popop.Areacode] = check_Popup;

                                        popup.Grid_Container.Children.Add(check_Popup);
                                        col_sub++;
                                        // Subregion boxes also wrap four per row, so index 4
                                        // starts row 1 at column 0.
                                        if (col_sub == 4)
                                        {
                                            row_sub++;
                                            col_sub = 0;
                                        }
                                    }
                                    pop.Child = popup;
                                    pop.Placement = PlacementMode.Bottom;

                                    // Registered by province code, so the mouse handlers can open
                                    // and close it through CurrentKey.
                                    this.PopDic[item_sub.Areacode] = pop;
                                }
                                col++;
                                if (col == 4)
                                {
                                    row++;
                                    col = 0;
                                }
                            }
                        }
                    }

                    this.StackPanel_Container.Children.Add(stackpanel);
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// Restores a previous selection. "全国" ticks the root, which cascades to every box; any
        /// other text must be a JSON array of area codes, and each code that has a box is ticked,
        /// firing the same cascade as a click. Unknown codes are ignored, a null or empty string
        /// leaves everything unchecked, and a parse failure is logged with nothing ticked.
        /// </summary>
        private void LoadRegions(string aRegions)
        {
            try
            {
                if (string.IsNullOrEmpty(aRegions)) return;
                if (aRegions == "全国")
                {
                    checkBox_All.IsChecked = true;
                }
                else
                {
                    var lt = JsonHelper.Deserialize<List<long>>(aRegions);
                    foreach (var c in lt)
                    {
                        if (CheckBoxDic.ContainsKey(c))
                        {
                            CheckBoxDic[c].IsChecked = true;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        #endregion

        #region 事件
        #region 鼠标事件
        /// <summary>
        /// 离开控件关闭下拉菜单
        /// </summary>
        void pop_MouseLeave(object sender, MouseEventArgs e)
        {
            // Mirrors check_MouseEnter using the popup's Tag: when that code differs from
            // CurrentKey, the open popup is closed, the popup for the code is opened and
            // CurrentKey moves to it; when they match, nothing changes.
            try
            {
                lock (this)
                {
                    Popup a = sender as Popup;
                    if (a.Tag != null)
                    {
                        long id = MyConvert.ToLong(a.Tag);

                        if (id > 0 && CurrentKey != id)
                        {
                            if (CurrentKey > 0 && PopDic.ContainsKey(CurrentKey))
                            {
                                PopDic[CurrentKey].IsOpen = false;
                            }
                            if (PopDic.ContainsKey(id))
                            {
                                PopDic[id].IsOpen = true;
                            }

                            CurrentKey = id;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        /// <summary>
        /// 进入控件打开下拉菜单
        /// </summary>
        void check_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // Locks on the window, as pop_MouseLeave does; the closing paths lock on
                // lock_PopupClose instead.
                lock (this)
                {
                    CheckBox a = sender as CheckBox;
                    if (a.Tag != null)
                    {
                        long id = MyConvert.ToLong(a.Tag);

                        // Entering the box of the province that is already open does nothing. A
                        // province without subregions has no popup, so entering it only closes the
                        // current popup and records its code.
                        if (id > 0 && CurrentKey != id)
                        {
                            if (CurrentKey > 0 && PopDic.ContainsKey(CurrentKey))
                            {
                                PopDic[CurrentKey].IsOpen = false;
                            }
                            if (PopDic.ContainsKey(id))
                            {
                                PopDic[id].IsOpen = true;
                            }

                            CurrentKey = id;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        #endregion

        #region 按钮事件

        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ReturnData is not touched here, so ReturnResult alone marks a cancel.
                ReturnResult = false;

                this.Close();
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        private void btnSure_Click(object sender, RoutedEventArgs e)
        {
            // Reads the model tree, not the boxes: a fully checked root gives "全国", an unchecked
            // root gives nothing, and an indeterminate root is walked area by area.
            try
            {
                // Set again at the end; an empty result below turns it back to false and keeps the
                // window open.
                ReturnResult = true;
                List<long> rst = new List<long>();

                if (AllRegion.IsChecked == true)
                {
                    ReturnData = "全国";
                }
                else if(AllRegion.IsChecked == false)
                {
                    ReturnData = "";
                }
                else
                {
                    ReturnData = "";
                    // Example: area X with no provinces ticked, plus area Y with province P1
                    // ticked and P2 indeterminate with subregion S ticked, gives [X, P1, S] before
                    // sorting.
                    foreach (var item in AllRegion.Child)
                    {
                        // An area with no provinces has no walk below it: a ticked one gives its own code.
                        if (item.IsChecked == true && (item.Child == null || item.Child.Count == 0))
                        {
                            rst.Add(item.Areacode);
                            continue;
                        }
                        // A checked area that has provinces is reported by its province codes
                        // rather than its own, because Travel reports only children; an unchecked
                        // area with provinces adds an empty list.
                        List<long> lt = Travel(item);
                        if (lt != null && lt.Count > 0)
                        {

                            rst.AddRange(lt);
                        }
                    }
                    if (rst != null && rst.Count > 0)
                    {
                        // Sorting makes the JSON independent of tick order, so [30, 10] is stored
                        // as [10, 30].
                        rst.Sort();
                        ReturnData = JsonHelper.SerializeObject(rst);
                    }
                }

                // Covers an unchecked root and a partial tree whose walk found no codes; the
                // dialog leaves the window open for another try.
                if (string.IsNullOrEmpty(ReturnData))
                {
                    ReturnResult = false;
                    MessageDialog.Show("请选择区域！");
                    return;
                }

                ReturnResult = true;
                this.Close();
            }
            catch (Exception e1)
            {
                // An exception after this point keeps ReturnResult true with whatever ReturnData
                // held at that moment.
                LogHelper.Log.Print.Error(e1);
            }
        }
        #endregion

        #region 鼠标事件

        /// <summary>
        /// 关闭窗口前
        /// </summary>
        private void AccountRegionsEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Closes the open popup and resets CurrentKey to 0 while the window closes.
                lock (lock_PopupClose)
                {
                    if (CurrentKey > 0 && PopDic.ContainsKey(CurrentKey))
                    {
                        PopDic[CurrentKey].IsOpen = false;
                        CurrentKey = 0;
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        void AccountRegionsEdit_MouseMove(object sender, MouseEventArgs e)
        {
            // Closes the open popup when the mouse is over the window but not over a region
            // checkbox. Every box built here has Content and Tag, so a CheckBox without them
            // counts as empty space. Area boxes count as region boxes, so moving from a province
            // onto its area's box keeps the popup open.
            try
            {
                bool NotCheckBox = false;
                // Takes the nearest CheckBox at or above the element under the mouse, so pointing
                // at a box's text still counts as pointing at the box.
                var box1 = GetElementUnderMouse<CheckBox>();
                if(box1 != null)
                {
                    if (box1.Content != null && box1.Tag != null)
                    {
                        NotCheckBox = false;
                    }
                    else
                    {
                        NotCheckBox = true;
                    }
                }
                else
                {
                    NotCheckBox = true;
                }
                lock (lock_PopupClose)
                {
                    if (NotCheckBox && CurrentKey > 0 && PopDic.ContainsKey(CurrentKey))
                    {
                        PopDic[CurrentKey].IsOpen = false;
                        CurrentKey = 0;
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
        #endregion

        #region 



        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            // Marks the node checked and ticks each child box, which re-enters this handler for
            // every child and so reaches the leaves; AllChecked then recomputes the ancestors.
            // While the children are being ticked one by one, the parent briefly turns
            // indeterminate because AllChecked still sees unticked siblings. It returns to checked
            // when the last child's AllChecked finds all of them ticked.
            try
            {
                long areacode = MyConvert.ToLong((sender as CheckBox).Tag);
                if (RegionDic.ContainsKey(areacode))
                {
                    var model = RegionDic[areacode];
                    model.IsChecked = true;

                    // Subregions have a null Child, which ends the downward cascade; a box that
                    // already holds true raises no new Checked event.
                    if(model.Child != null)
                    {
                        foreach(var item in model.Child)
                        {
                            CheckBoxDic[item.Areacode].IsChecked = true;
                        }
                    }

                    if (model.Parent != null)
                    {
                        var ParentNode = model.Parent;
                        AllChecked(ParentNode, true);
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        private void checkBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same cascade as checkBox_Checked with false: every descendant is unticked, and each
            // ancestor becomes unchecked or indeterminate.
            try
            {
                long areacode = MyConvert.ToLong((sender as CheckBox).Tag);
                if (RegionDic.ContainsKey(areacode))
                {
                    var model = RegionDic[areacode];
                    model.IsChecked = false;

                    if (model.Child != null)
                    {
                        foreach (var item in model.Child)
                        {
                            CheckBoxDic[item.Areacode].IsChecked = false;
                        }
                    }

                    if (model.Parent != null)
                    {
                        var ParentNode = model.Parent;
                        AllChecked(ParentNode, false);
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        private void AllChecked(RegionEditModel aModel, bool aValue)
        {
            // Recomputes one ancestor from its children, then repeats for each parent up to the
            // root. If every child equals aValue, the box is set to aValue, which fires the
            // matching handler and updates the model; otherwise the box becomes indeterminate.
            // Example: a province with two subregions checked and one unchecked gets null for both
            // box and model, and so does every ancestor above it.
            try
            {
                bool isAllChecked = true;
                foreach (var item in aModel.Child)
                {
                    // An indeterminate child (null) never equals aValue, so it always makes the
                    // parent indeterminate.
                    if(item.IsChecked != aValue) 
                    { 
                        isAllChecked = false;
                        break;
                    }
                }
                var box = CheckBoxDic[aModel.Areacode];
                if(isAllChecked)
                {
                    // Assigning only on a change keeps Checked or Unchecked from firing again for
                    // a box that already holds the value.
                    if(box.IsChecked != aValue)
                    {
                        box.IsChecked = aValue;
                    }
                }
                else
                {
                    // Setting null raises Indeterminate, which has no handler here, so the model
                    // is set to null by hand to stay in step with the box.
                    if(box.IsChecked != null)
                    {
                        box.IsChecked = null;
                        aModel.IsChecked = null;
                    }
                }


                // The recursion ends at the root, whose Parent is null.
                if (aModel.Parent != null)
                {
                    AllChecked(aModel.Parent, aValue);
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        #endregion
        #endregion

        #region 静态方法
        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            // Returns the element itself or its nearest visual ancestor of type T, walking up with
            // VisualTreeHelper.GetParent. A null element, a parent that is not a UIElement, or no
            // match at all gives null.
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

                    parent = VisualTreeHelper.GetParent(parent) as UIElement;
                }

            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
            return null;
        }

        /// <summary>
        /// Mouse.DirectlyOver may be an element that is not a UIElement; the cast then yields null,
        /// and so does the result.
        /// </summary>
        public static T GetElementUnderMouse<T>() where T : UIElement
        {
            return FindVisualParent<T>(Mouse.DirectlyOver as UIElement);
        }
        #endregion
    }
}
