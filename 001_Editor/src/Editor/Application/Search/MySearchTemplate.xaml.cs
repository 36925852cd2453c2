/*
 * A WPF control that keeps the saved search templates for one data type in a list view and shows
 * the selected template's conditions as rows of MySearchContorlItem in StackPanel_Items. SetData
 * reads the templates through AdvancedFilterFactory into the observable collection bound to the
 * list. Each selection change first writes the visible rows back into the template being left, via
 * StraetItems, and then rebuilds the rows from the new template. Templates and rows are each
 * capped at ten, and the add and delete buttons on the rows are shown or hidden as the row count
 * changes. Deleting a template writes the remaining list back through the factory.
 */
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;
using log4net;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Search
{
    /// <summary>
    /// MySearchTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchTemplate : UserControl
    {
        public delegate void ClerTemp(object sender);

        /// <summary>
        /// Button_Add_C is invoked without a null check, so the host must assign it before the add
        /// button can be clicked.
        /// </summary>
        public delegate void ButtonAdd();

        public delegate void ButtonDelete(MySearchContorlItem item);

        /// <summary>
        /// Set by SetData and passed to every new row and to WriteSearchTemplate, so SetData must
        /// run before any rows are built.
        /// </summary>
        public EDataType EDType { get; set; }

        /// <summary>
        /// This same instance becomes the list view's ItemsSource, so inserts and removals here
        /// show up in the list without rebinding.
        /// </summary>
        public ObservableCollection<MAdSearch> MAdSearchs { get; set; }

        /// <summary>
        /// Created on first use and only ever appended to, by Remove_M_Click and EditorItemClick,
        /// so it grows with each of those calls rather than holding a single snapshot.
        /// </summary>
        public List<MSearchItem> AllSelSerch { get; set; }

        public MySearchTemplate()
        {
            InitializeComponent();
            // By default the clear button is routed to template deletion, which reads the template
            // from the clicked button's Tag, unless the host replaces ClerTemplate.
            ClerTemplate = Button_Delete_M_Click;
        }
        /// <summary>
        /// 清空查询条件
        /// </summary>
        public ClerTemp ClerTemplate;
        private void Button_Clear_Click(object sender, RoutedEventArgs e)
        {
            //清空查询条件
            if (ClerTemplate != null)
            {
                // The clicked button is passed on unchanged because the default handler needs its
                // Tag.
                ClerTemplate(sender);
            }
        }
        public ButtonAdd Button_Add_C;
        public ButtonDelete Button_Delete_C;

        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            Button_Add_C();
        }

        public void SetData(EDataType eDType)
        {
            this.EDType = eDType;
            try
            {
                // GetMAdSearch never returns null, so only the empty case below can actually
                // occur.
                var templateCol = GetMAdSearch(eDType); //＝＝＝BLL.Factory.AdvancedFilterFactory  分离类型
                MAdSearchs = templateCol;
                if (templateCol == null || templateCol.Count == 0)
                {
                    //搜索条件为空，创建一个默认的
                    MAdSearch search = new MAdSearch();
                    // The default template gets an empty Uuid, unlike templates added by
                    // AddTemplateView_Click, which get a new GUID.
                    search.Name = "默认搜索";
                    search.SearchsItems = new List<MSearchItem>();
                    search.Uuid = "";
                    MAdSearchs.Insert(0, search);
                }
                Tempalte_ListView.ItemsSource = MAdSearchs;
                Tempalte_ListView.DisplayMemberPath = "Name";
                // Selecting the first entry raises SelectionChanged, and that handler is what
                // builds the condition rows.
                Tempalte_ListView.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Tempalte_ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The template being left is taken from RemovedItems while its rows are still in
                // the panel; this must happen before SetMAdSearchItem clears them, or its edits
                // would be lost.
                MAdSearch previous = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as MAdSearch : null;
                if (previous != null)
                {
                    previous.SearchsItems = StraetItems();
                }
                MAdSearch search = Tempalte_ListView.SelectedItem as MAdSearch;
                if (search != null)
                {
                    SetMAdSearchItem(search);
                    //设置搜索模板的名称
                    TextBox_TemplateName.Text = search.Name;
                }
                // A lone row keeps its delete button hidden so a template always shows at least
                // one condition row.
                if (StackPanel_Items.Children.Count == 1)
                {
                    ///只有一个的时候，此项不能删除
                    ((MySearchContorlItem)StackPanel_Items.Children[0]).Button_Delete.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("模板内选中查询条件模板异常", ex);
            }
        }

        //光标移动到文本框结尾
        public void SetSelectionText()
        {
            TextBox_TemplateName.Focus();
            // Puts the caret after the last character so a new template's name can be extended
            // straight away.
            TextBox_TemplateName.Select(TextBox_TemplateName.Text.Length, 0);
        }

        /// <summary>
        /// Creates a new template with the next free numbered name, saves the current rows and then
        /// selects the new one.
        /// </summary>
        private void AddTemplateView_Click(object sender, RoutedEventArgs e)
        {
            //点击了 新建模板
            if (Tempalte_ListView.Items.Count >= 10)
            {
                MessageDialog.Show("只能创建10个模板", "提示");
                return;
            }
            MAdSearch search = new MAdSearch();
            //新建模板的名称
            int aa = -1;
            // The number is whatever follows the first "模板" in each name, and a suffix that
            // doesn't parse counts as 0. For names "默认搜索", "模板" and "模板3", aa ends at 3 and the
            // new name is "模板4"; with only "默认搜索" aa stays -1 and the name is plain "模板"; with
            // "模板" present and no numbered one, the name is "模板1".
            foreach (MAdSearch ttt in MAdSearchs)
            {
                int xx = ttt.Name.IndexOf("模板");
                if (xx != -1)
                {
                    string xxsdf = ttt.Name.Substring(xx + "模板".Length, ttt.Name.Length - (xx + "模板".Length));
                    int bibi = 0;
                    if (!int.TryParse(xxsdf, out bibi))
                        bibi = 0;

                    if (bibi > aa)
                        aa = bibi;
                }
            }
            string mystring = "";
            if (aa == -1)
            {
                mystring = "模板";
            }
            else
            {
                mystring = "模板" + (aa + 1);
            }

            search.Name = mystring;
            search.SearchsItems = new List<MSearchItem>();
            search.Uuid = Pro.Common.MyTools.NewGuid();
            MAdSearchs.Insert(MAdSearchs.Count, search);
            // This runs while the old template is still selected, so its visible rows are stored
            // in it before the selection moves.
            SaveSearch();
            // Selecting the new template raises SelectionChanged, which shows one empty row
            // because its item list is empty.
            Tempalte_ListView.SelectedItem = MAdSearchs[MAdSearchs.Count - 1];
            SetSelectionText();
        }

        /// <summary>
        /// 设置搜索条件模板
        /// </summary>
        /// <param name="mSearch"></param>
        private void SetSearchItems(MSearchItem mSearch)
        {
            try
            {
                foreach (var item in StackPanel_Items.Children)
                {
                    if (item.GetType() == typeof(MySearchContorlItem))
                    {
                        (item as MySearchContorlItem).RefreshControl(false);
                    }
                }
                if (StackPanel_Items.Children.Count < 10)
                {
                    MySearchContorlItem item = new MySearchContorlItem(EDType);
                    item.AddItemClick = new MySearchContorlItem.AddItems(Button_Add_M_Click);
                    item.RemoveItemClick = new MySearchContorlItem.RemoveItems(Remove_M_Click);
                    item.EditorItemClick = new MySearchContorlItem.EditorItem(EditorItemClick);
                    // MyIndex is 1-based: the row count before adding plus one, so the third row
                    // gets 3.
                    item.MyIndex = StackPanel_Items.Children.Count + 1;
                    item.SetSearchContorlItem(mSearch);
                    StackPanel_Items.Children.Add(item);
                }
                // At the ten-row cap every add button is hidden; Remove_M_Click shows them again.
                if (StackPanel_Items.Children.Count >= 10)
                {
                    foreach (var item in StackPanel_Items.Children)
                    {
                        if (item.GetType() == typeof(MySearchContorlItem))
                        {
                            ((MySearchContorlItem)item).Button_Add.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("搜索模板添加的时候异常", ex);
            }
        }

        /// <summary>
        /// 添加查询条件按钮
        /// </summary>
        public void Button_Add_M_Click()
        {
            try
            {
                foreach (var item in StackPanel_Items.Children)
                {
                    if (item.GetType() == typeof(MySearchContorlItem))
                    {
                        (item as MySearchContorlItem).RefreshControl(false);
                    }
                }
                if (StackPanel_Items.Children.Count < 10)
                {
                    MySearchContorlItem item = new MySearchContorlItem(EDType);
                    item.AddItemClick = new MySearchContorlItem.AddItems(Button_Add_M_Click);
                    item.RemoveItemClick = new MySearchContorlItem.RemoveItems(Remove_M_Click);
                    item.EditorItemClick = new MySearchContorlItem.EditorItem(EditorItemClick);
                    item.MyIndex = StackPanel_Items.Children.Count + 1;
                    StackPanel_Items.Children.Add(item);
                }
                // With two or more rows every row may be deleted again, undoing the hiding done
                // for a single row.
                if (StackPanel_Items.Children.Count > 1)
                {
                    foreach (var item in StackPanel_Items.Children)
                    {
                        if (item.GetType() == typeof(MySearchContorlItem))
                        {
                            ((MySearchContorlItem)item).Button_Delete.Visibility = Visibility.Visible;
                        }
                    }
                }
                if (StackPanel_Items.Children.Count >= 10)
                {
                    foreach (var item in StackPanel_Items.Children)
                    {
                        if (item.GetType() == typeof(MySearchContorlItem))
                        {
                            ((MySearchContorlItem)item).Button_Add.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("搜索模板添加查询条件异常", ex);
            }
        }

        /// <summary>
        /// 移除查询条件的按钮
        /// </summary>
        public void Remove_M_Click(MySearchContorlItem item)
        {
            try
            {
                StackPanel_Items.Children.Remove(item);
                // Down to one row, its delete button is hidden so the last row can't be removed.
                if (StackPanel_Items.Children.Count <= 1)
                {
                    foreach (var item1 in StackPanel_Items.Children)
                    {
                        if (item1.GetType() == typeof(MySearchContorlItem))
                        {
                            ((MySearchContorlItem)item1).Button_Delete.Visibility = Visibility.Hidden;
                        }
                    }
                }
                // Renumbering keeps MyIndex contiguous: removing the second of three rows leaves
                // indexes 1 and 2.
                int index = 1;
                foreach (var item2 in StackPanel_Items.Children)
                {
                    if (item2.GetType() == typeof(MySearchContorlItem))
                    {
                        ((MySearchContorlItem)item2).MyIndex = index++;
                    }
                }
                if (StackPanel_Items.Children.Count < 10)
                {
                    foreach (var item3 in StackPanel_Items.Children)
                    {
                        if (item3.GetType() == typeof(MySearchContorlItem))
                        {
                            ((MySearchContorlItem)item3).Button_Add.Visibility = Visibility.Visible;
                        }
                    }
                }
                if (AllSelSerch == null)
                {
                    AllSelSerch = new List<MSearchItem>();
                }
                AllSelSerch.AddRange(StraetItems());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置单个搜索模板
        /// </summary>
        /// <param name="search"></param>
        public void SetMAdSearchItem(MAdSearch search)
        {
            try
            {
                List<MSearchItem> items = search.SearchsItems;
                StackPanel_Items.Children.Clear();
                // An empty or null item list still yields one blank row instead of an empty panel.
                if (items == null || items.Count == 0)
                {
                    Button_Add_M_Click(); //创建一个空的默认查询模板
                }
                else
                {
                    foreach (MSearchItem item in items)
                    {
                        SetSearchItems(item);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 当使用其他搜索模板的时候，先保存一次当前加载的模板内容
        /// </summary>
        public void SaveSearch()
        {
            try
            {
                MAdSearch search = Tempalte_ListView.SelectedItem as MAdSearch;
                if (search != null)
                {
                    search.SearchsItems = StraetItems();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 点击删除搜索模板
        /// </summary>
        private void Button_Delete_M_Click(object sender)
        {
            try
            {
                MAdSearch search = (sender as Button).Tag as MAdSearch;
                if (search == null) return;
                MAdSearchs.Remove(search);
                // Only the templates left after removal are written for the current EDType.
                AdvancedFilterFactory.WriteSearchTemplate(MAdSearchs.ToList(), EDType);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("模式与视频搜索模板删除错误", ex);
            }
        }

        /// <summary>
        /// Collects each row's MySearchModel in panel order and skips rows whose model is null, so
        /// blank rows are never saved into a template.
        /// </summary>
        public List<MSearchItem> StraetItems()
        {
            List<MSearchItem> items = new List<MSearchItem>();
            foreach (var item in StackPanel_Items.Children)
            {
                if (item.GetType() == typeof(MySearchContorlItem))
                {
                    MySearchContorlItem my = (item as MySearchContorlItem);
                    if (my.MySearchModel != null)
                    {
                        items.Add(my.MySearchModel);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// 返回选中的搜索模板
        /// </summary>
        public MAdSearch GetMSearchTemplate()
        {
            // Returns null when nothing is selected.
            return Tempalte_ListView.SelectedItem as MAdSearch;
        }

        /// <summary>
        /// 返回所有搜索模板
        /// </summary>
        public ItemCollection GetMAdSearchTemplate()
        {
            // Returns the list view's live item collection, which reflects MAdSearchs as it
            // changes.
            return Tempalte_ListView.Items;
        }

        /// <summary>
        /// 返回选中的搜索模板
        /// </summary>
        /// <returns></returns>
        public MAdSearch GetSelectMAdSearch()
        {
            return Tempalte_ListView.SelectedItem as MAdSearch;
        }

        /// <summary>
        /// 编辑搜索条件的时候，清空其他搜索条件栏的数据
        /// </summary>
        /// <param name="item"></param>
        public void EditorItemClick(MySearchContorlItem item)
        {
            try
            {
                item.RefreshControl(true);//只刷新当前框的数据
                foreach (var child in StackPanel_Items.Children)
                {
                    if (child.GetType() == typeof(MySearchContorlItem))
                    {
                        MySearchContorlItem myitem = child as MySearchContorlItem;
                        if (myitem != item)
                        {
                            myitem.RefreshControl(false);
                        }
                    }
                }
                if (AllSelSerch == null)
                {
                    AllSelSerch = new List<MSearchItem>();
                }
                AllSelSerch.AddRange(StraetItems());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// MAdSearch模板
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MAdSearch> GetMAdSearch(EDataType dType)
        {
            var col = AdvancedFilterFactory.ReadSearchTemplate(dType); //＝＝＝BLL.Factory.AdvancedFilterFactory
            ObservableCollection<MAdSearch> templateCol = new ObservableCollection<MAdSearch>();
            if (col != null)
            {
                foreach (var item in col)
                {
                    templateCol.Add(item);
                }
            }
            return templateCol;
        }
        /// <summary>
        /// 选择搜索模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tempalte_ListView_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            //双击搜索模板的时候
            SaveSearch();
        }
        /// <summary>
        /// 查找指定类型的父级元素
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        public static T FindAncestor<T>(UIElement dp) where T : UIElement
        {
            // The walk starts with dp itself, so dp is returned when it is already a T, and null
            // comes back when dp is null or no ancestor matches.
            for (UIElement p = dp; p != null; p = System.Windows.Media.VisualTreeHelper.GetParent(p) as UIElement)
            {
                T ret = p as T;
                if (ret != null) { return ret; }
            }

            return null;
        }
        public static T GetElementUnderMouse<T>() where T : UIElement
        {
            // Mouse.DirectlyOver may not be a UIElement, in which case the cast gives null and so
            // does the result.
            return FindAncestor<T>(System.Windows.Input.Mouse.DirectlyOver as UIElement);
        }
    }
}
