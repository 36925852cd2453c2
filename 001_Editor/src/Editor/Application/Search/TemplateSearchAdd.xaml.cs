/*
 * Hosts a popup for building searches of one data type in two parts: a temporary panel of up to
 * ten condition rows, and a set of named templates managed through a TabHeaderCtrl built over
 * MyAdvanced. On construction the rows are rebuilt from
 * AdvancedSearchTool.CustomTemplateTemporaryPanel, or started as one blank row, and the templates
 * are serialized to JSON as a baseline. Each row raises add, remove and edit events that call back
 * into this window, which keeps row indexes and the add and delete buttons consistent. The buttons
 * either write templates through AdvancedFilterFactory or store the temporary model back into the
 * shared dictionary, then set Tag, ReturnResu and the mode flags for the caller. Closing compares
 * fresh template JSON with the baseline and asks before discarding a difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Pro.ExControls;
using Editor.Domain.Common.Filter;
using Editor.Domain.CommEnum;
using Editor.BLL.Factory;
using Pro.Common;
using Editor.Application.Manager;
using Pro.ExControls.Windows;
using System.Collections;

namespace Editor.Application.Search
{
    /// <summary>
    /// TemplateSearchAdd.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateSearchAdd : PopupWindow
    {
        /// <summary>
        /// Data type this window serves: it is passed to every new row, keys the shared
        /// temporary-panel dictionary and is handed to WriteSearchTemplate.
        /// </summary>
        public EDataType SelectTab { get; set; }

        /// <summary>
        /// 返回结果
        /// </summary>
        public bool ReturnResu = false;
        /// <summary>
        /// Temporary-panel model: taken from the shared dictionary or created in SetPanel, refilled
        /// from the rows by ResumeIndexMSearch and stored back when the temporary query runs.
        /// </summary>
        public Domain.Common.Filter.MAdSearch model;

        // 保存打开布局SearchQuery的值
        private string _templateStr = string.Empty;

        /// <summary>
        /// 临时面板
        /// </summary>
        public bool isTemporaryPanel = false;

        /// <summary>
        /// 模板查询
        /// </summary>
        public bool isTemplateSce = false;

        /// <summary>
        /// Search chosen for the caller: the current template after a save or confirm, or the
        /// temporary model after a temporary query.
        /// </summary>
        public MAdSearch Tag;

       
        /// <summary>
        /// Owns the template list; every template read, conversion and current-template lookup in
        /// this window goes through it.
        /// </summary>
        private DockerPanelAppPage.TabHeaderCtrl _tm;


        /// <summary>
        /// Only loads the XAML; the data-type constructor chains here and then builds the panels.
        /// </summary>
        public TemplateSearchAdd()
        {
            InitializeComponent();
        }

        /// <summary> The window for one data type: its temporary panel and its templates. </summary>
        public TemplateSearchAdd(EDataType aDataType) : this()
        {
            // Must be set before SetPanel, because the rows created there read SelectTab when they
            // are constructed.
            SelectTab = aDataType;
            SetPanel(aDataType);
        }

        private void SetPanel(EDataType eDataType)
        {
            try
            {
                // Built first, since the snapshot at the end of this method and every later button
                // handler read templates from it.
                _tm = new DockerPanelAppPage.TabHeaderCtrl(MyAdvanced, eDataType);
                _tm.SearchTemplate.TextBox_TemplateName.LostFocus += new RoutedEventHandler(TextBox_TemplateName_LostFocus);

                // The out argument writes straight into the model field, so a hit makes the shared
                // dictionary entry the model this window edits.
                if (AdvancedSearchTool.CustomTemplateTemporaryPanel.TryGetValue(eDataType, out model))
                {
                    List<MSearchItem> items = model.SearchsItems;
                    StackPanel_Items.Children.Clear();
                    // An empty saved list still gets one blank row, so the panel never opens with
                    // no rows.
                    if (items == null || items.Count == 0)
                    {
                        AddSearchItems();
                    }
                    else
                    {
                        // SetTemporaryItems stops adding at ten rows, so a saved list of 12 items
                        // shows only its first 10, with every add button hidden.
                        foreach (MSearchItem item in items)
                        {
                            SetTemporaryItems(item);
                        }
                    }
                }
                else
                {
                    // No saved entry for this data type: a fresh model with an empty list and
                    // empty Uuid is created and one blank row is added.
                    model = new MAdSearch();
                    model.Name = "临时面板";
                    model.SearchsItems = new List<MSearchItem>();
                    model.Uuid = "";
                    AddSearchItems();
                }
                // With a single row its delete button is hidden so the last row cannot be removed;
                // AddSearchItems shows delete buttons only once a second row exists.
                if (StackPanel_Items.Children.Count == 1)
                {
                    ((MySearchTemporarylItem)StackPanel_Items.Children[0]).Button_Delete.Visibility = Visibility.Hidden;
                }
                // Baseline JSON of the templates as opened; Window_Closing compares against it to
                // detect unsaved changes.
                _templateStr = Newtonsoft.Json.JsonConvert.SerializeObject(_tm.GetTemplates());
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown, so the window still opens with whatever was
                // built before the error.
                LogHelper.Log.Print.Error("预览搜索控件面板地方异常", ex);
            }
        }

        /// <summary>
        /// Called once from SetPanel for a blank start and afterwards as the AddItemClick handler
        /// of every row, so clicking add on any row appends a new blank row at the end.
        /// </summary>
        public void AddSearchItems()
        {
            try
            {
                //1.所有控件退出编辑状态
                foreach (Object onechildItem in StackPanel_Items.Children)
                {
                    // Exact type comparison, so only MySearchTemporarylItem instances themselves,
                    // not subclasses, are affected; the same test repeats throughout this class.
                    if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                    {
                        (onechildItem as MySearchTemporarylItem).RefreshControl(false);
                    }
                }

                //2.添加控件
                if (StackPanel_Items.Children.Count < 10)
                {
                    // Ten rows is the cap; MyIndex is the 1-based position, so with three rows
                    // present the new row gets 4.
                    MySearchTemporarylItem mySearch = new MySearchTemporarylItem(SelectTab);
                    // Wires the row back to this window so its own buttons drive adding, removing
                    // and edit-mode switching here.
                    mySearch.AddItemClick += AddSearchItems;
                    mySearch.RemoveItemClick += DeleteSearchItems;
                    mySearch.EditorItemClick += StackPanel_Items_Editor;
                    mySearch.MyIndex = (StackPanel_Items.Children.Count + 1);
                    StackPanel_Items.Children.Add(mySearch);
                }

                //3.控件数量>=2时，显示每个控件的删除按钮
                if (StackPanel_Items.Children.Count > 1)
                {
                    foreach (Object onechildItem in StackPanel_Items.Children)
                    {

                        if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                        {
                            (onechildItem as MySearchTemporarylItem).Button_Delete.Visibility = Visibility.Visible;
                        }
                    }
                }

                //4.添加控件达到10个，禁止添加控件
                if (StackPanel_Items.Children.Count >= 10)
                {
                    foreach (Object onechildItem in StackPanel_Items.Children)
                    {
                        if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                        {
                            (onechildItem as MySearchTemporarylItem).Button_Add.Visibility = Visibility.Hidden;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged; the panel keeps whatever rows were added before the
                // failure.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same steps as AddSearchItems but fills the new row from a saved item, and leaves delete
        /// buttons alone; SetPanel handles the single-row case afterwards.
        /// </summary>
        private void SetTemporaryItems(MSearchItem MSItems)
        {
            try
            {
                foreach (Object onechildItem in StackPanel_Items.Children)
                {
                    if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                    {
                        (onechildItem as MySearchTemporarylItem).RefreshControl(false);
                    }
                }
                // Rows past the tenth are silently skipped rather than reported.
                if (StackPanel_Items.Children.Count < 10)
                {
                    MySearchTemporarylItem mySearch = new MySearchTemporarylItem(SelectTab);
                    mySearch.AddItemClick += AddSearchItems;
                    mySearch.RemoveItemClick += DeleteSearchItems;
                    mySearch.EditorItemClick += StackPanel_Items_Editor;
                    mySearch.MyIndex = (StackPanel_Items.Children.Count + 1);
                    mySearch.SetSearchContorlItem(MSItems);
                    StackPanel_Items.Children.Add(mySearch);
                }
                // Reaching ten, for example while restoring the tenth saved item, hides every add
                // button so no further rows can be requested.
                if (StackPanel_Items.Children.Count >= 10)
                {
                    foreach (Object onechildItem in StackPanel_Items.Children)
                    {
                        if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                        {
                            (onechildItem as MySearchTemporarylItem).Button_Add.Visibility = Visibility.Hidden;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("配置临时面板地方异常", ex);
            }
        }

        /// <summary>
        /// 是否是临时面板
        /// </summary>
        /// <param name="isTemporary"></param>
        public void SetIsTemporary(out bool isTemporary)
        {
            // Reports through an out parameter whether the temporary query was the path that
            // closed the window.
            isTemporary = isTemporaryPanel;
        }

        /// <summary>
        /// 将临时面板控件的条件写回模型
        /// </summary>
        private void ResumeIndexMSearch()
        {
            // Replaces the model's list with the rows' current conditions, so the model stored on
            // a temporary query reflects what is on screen.
            if (model != null)
            {
                model.SearchsItems = GetSearchTemporaryTemplateItems();
            }
        }

        /// <summary>
        /// 获得临时模板控件
        /// </summary>
        /// <returns></returns>
        public List<MSearchItem> GetSearchTemporaryTemplateItems()
        {
            // Items come out in on-screen order; rows whose MySearchModel is null are dropped, and
            // on an exception the items gathered so far are returned.
            List<MSearchItem> MSearchItems = new List<MSearchItem>();
            try
            {
                foreach (Object onechildItem in StackPanel_Items.Children)
                {
                    if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                    {
                        MySearchTemporarylItem item = onechildItem as MySearchTemporarylItem;
                        if (item != null && item.MySearchModel != null)
                        {
                            MSearchItems.Add(item.MySearchModel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("获得临时模板控件", ex);
            }
            return MSearchItems;
        }

        #region 临时面板相关操作
        /// <summary>
        /// RemoveItemClick handler for each row; removal must happen first so the count checks and
        /// renumbering below see the remaining rows.
        /// </summary>
        public void DeleteSearchItems(MySearchTemporarylItem item)
        {
            try
            {
                //1.先删除
                StackPanel_Items.Children.Remove(item);

                //2.如果只剩最后一个控件，隐藏删除按钮
                if (StackPanel_Items.Children.Count <= 1)
                {
                    // Restores the rule that the last row cannot be deleted, matching what
                    // SetPanel does on open.
                    foreach (Object onechildItem in StackPanel_Items.Children)
                    {
                        if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                        {
                            (onechildItem as MySearchTemporarylItem).Button_Delete.Visibility = Visibility.Hidden;
                        }
                    }
                }

                //3.排序
                int index = 1;
                // Renumbers from 1 in on-screen order: deleting the second of rows 1, 2, 3 leaves
                // rows numbered 1 and 2.
                foreach (Object onechildItem in StackPanel_Items.Children)
                {
                    if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                    {
                        (onechildItem as MySearchTemporarylItem).MyIndex = index++;
                    }
                }
                //4  控件数据未达到10个，可以继续添加。
                if (StackPanel_Items.Children.Count < 10)
                {
                    // Reverses the ten-row lock from AddSearchItems: after deleting from ten rows
                    // down to nine, every add button shows again.
                    foreach (Object onechildItem in StackPanel_Items.Children)
                    {
                        if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                        {
                            (onechildItem as MySearchTemporarylItem).Button_Add.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("临时面板删除地方异常", ex);
            }
        }

        /// <summary>
        /// EditorItemClick handler: puts the clicked row into edit mode and every other row out of
        /// it, so at most one row is being edited at a time.
        /// </summary>
        public void StackPanel_Items_Editor(MySearchTemporarylItem item)
        {
            try
            {
                item.RefreshControl(true);
                foreach (Object onechildItem in StackPanel_Items.Children)
                {
                    if (onechildItem.GetType() == typeof(MySearchTemporarylItem))
                    {
                        MySearchTemporarylItem cItem = onechildItem as MySearchTemporarylItem;
                        if (cItem != item)
                        {
                            cItem.RefreshControl(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("临时面板编辑地方异常", ex);
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Runs on every Close, including those made by the buttons below, which is why they
        /// refresh the baseline before closing.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // A failed permission check returns early without cancelling, so the window closes
                // with no comparison and no prompt.
                if (!CheckManager.Permission_TemplateSearch(null, false))
                {
                    return;
                }
                // Current template JSON, compared as text against the baseline from SetPanel or
                // from the last save or confirm.
                string currResult = Newtonsoft.Json.JsonConvert.SerializeObject(_tm.GetTemplates());

                if (_templateStr == null)
                {
                    return;
                }

                //判断保存的值和当前是否相等
                if (!_templateStr.Equals(currResult))
                {
                    // Yes saves exactly as the save button does and closes, No closes without
                    // saving, and Cancel keeps the window open.
                    MessageBoxResult result = MessageDialog.Show("配置错误，是否退出？", "提示", MessageBoxButton.YesNoCancel);
                    if (result == MessageBoxResult.Yes)
                    {
                        // An empty template list gets one template built from the name box and the
                        // user-set items, so saving never writes an empty list.
                        if (_tm.GetTemplates() != null && _tm.GetTemplates().Count <= 0)
                        {
                            MAdSearch madSearch = new MAdSearch();
                            madSearch.Name = MyAdvanced.TextBox_TemplateName.Text;
                            madSearch.SearchsItems = _tm.GetUserSetItems();
                            _tm.GetTemplates().Add(madSearch);
                        }
                        // Converts the edited state before Tag is read and before the list is
                        // written, so both see the converted templates.
                        _tm.ConvertToUserTemplateSearch();
                        Tag = _tm.GetCurrentTemplate();
                        if (_tm.GetTemplates() != null)
                        {
                            AdvancedFilterFactory.WriteSearchTemplate(_tm.GetTemplates().ToList(), SelectTab);
                            ReturnResu = true;
                        }
                    }
                    if (result == MessageBoxResult.Cancel)
                    {
                        // Cancelling the closing event is what keeps the window open after the
                        // user picks Cancel.
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("退出的时候保存模板数据异常", ex);
            }
        }

        //保存
        private void Button_Screen_Temporary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stops here without saving when the permission check fails.
                if (!CheckManager.Permission_TemplateSearch(null, true))
                {
                    return;
                }
                // Same empty-list fallback as in Window_Closing: a first template is created from
                // the name box and the user-set items.
                if (_tm.GetTemplates() != null && _tm.GetTemplates().Count <= 0)
                {
                    MAdSearch madSearch = new MAdSearch();
                    madSearch.Name = MyAdvanced.TextBox_TemplateName.Text;
                    madSearch.SearchsItems = _tm.GetUserSetItems();
                    _tm.GetTemplates().Add(madSearch);
                }
                _tm.ConvertToUserTemplateSearch();
                Tag = _tm.GetCurrentTemplate();
                if (_tm.GetTemplates() != null)
                {
                    // Templates are written under the window's data type; ReturnResu tells the
                    // caller that something was saved.
                    AdvancedFilterFactory.WriteSearchTemplate(_tm.GetTemplates().ToList(), SelectTab);
                    ReturnResu = true;
                }
                // Refreshing the baseline after saving keeps Window_Closing from prompting later
                // about changes already written.
                _templateStr = Newtonsoft.Json.JsonConvert.SerializeObject(_tm.GetTemplates());
                MessageDialog.Show("保存成功", "提示");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("保存地方异常", ex);
            }
        }

        //确定
        private void Button_Push_Template_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stops here without saving or closing when the permission check fails.
                if (!CheckManager.Permission_TemplateSearch(null, true))
                {
                    return;
                }
                // Tag is taken from the current template here but replaced below when the list was
                // empty and a new template had to be created.
                _tm.ConvertToUserTemplateSearch();
                Tag = _tm.GetCurrentTemplate();
                if (_tm.GetTemplates() != null && _tm.GetTemplates().Count <= 0)
                {
                    MAdSearch madSearch = new MAdSearch();
                    madSearch.Name = MyAdvanced.TextBox_TemplateName.Text;
                    madSearch.SearchsItems = _tm.GetUserSetItems();
                    Tag = madSearch;
                    _tm.GetTemplates().Add(madSearch);
                }
                // Marks for the caller that the window closed through the template confirm path.
                isTemplateSce = true;
                if (_tm.GetTemplates() != null)
                {
                    AdvancedFilterFactory.WriteSearchTemplate(_tm.GetTemplates().ToList(), SelectTab);
                    ReturnResu = true;
                }
                // After the write call, YearMonth conditions on tables other than EntDimGoods and
                // EntDimExpCountry, and every StatisticsUnit condition, get an empty table name in
                // Tag's items.
                foreach (MSearchItem item in Tag.SearchsItems)
                {
                    //如果要干掉区域
                    if (
                        (item.TableName != "EntDimGoods" && item.TableName != "EntDimExpCountry" && item.ColumnName == "YearMonth") ||
                        item.ColumnName == "StatisticsUnit")
                    {
                        item.TableName = "";
                    }
                }
                // The baseline is refreshed just before Close, so Window_Closing, which serializes
                // the same list again, normally finds no difference and skips its prompt.
                _templateStr = Newtonsoft.Json.JsonConvert.SerializeObject(_tm.GetTemplates());
                Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("确定的地方异常", ex);
            }
        }

        private void Button_Cancel_Template_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 临时面板执行查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Push_Temporary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!CheckManager.Permission_TemplateSearch(null, true))
                {
                    return;
                }
                // Pulls the rows into the model before it is stored, so the saved panel matches
                // the screen.
                ResumeIndexMSearch();
                if (_tm.GetTemplates() != null)
                {
                    ReturnResu = true;
                }
                // Marks for the caller that the temporary panel, not a template, produced Tag.
                isTemporaryPanel = true;
                MAdSearch removeModel;
                // Remove then add replaces any stored entry for this data type, so the next window
                // for it reopens with these rows.
                AdvancedSearchTool.CustomTemplateTemporaryPanel.TryRemove(SelectTab, out removeModel);
                AdvancedSearchTool.CustomTemplateTemporaryPanel.TryAdd(SelectTab, model);
                Tag = model;
                // The baseline is not refreshed here, so template edits left unsaved still trigger
                // the closing prompt.
                Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("临时面板执行查询异常", ex);
            }
        }

        private void Button_Cancel_Temporary_Click(object sender, RoutedEventArgs e)
        {
            Close();
            
        }

        /// <summary>
        /// Validates the template name when its box loses focus and, only if every check passes,
        /// writes the name into the selected template.
        /// </summary>
        private void TextBox_TemplateName_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // If focus left because the template cancel button is being clicked, validation is
                // skipped so its dialog does not block the cancel.
                Button button = TemplateSearchAdd.GetElementUnderMouse<Button>();
                if (button != null && button.Name.Equals("Button_Cancel_Template"))
                {
                    ReturnResu = false;
                    return;
                }
                string name = MyAdvanced.TextBox_TemplateName.Text;
                if (string.IsNullOrEmpty(name))
                {
                    MessageDialog.Show("模板名称不能为空，请输入模板名称！", "提示");

                    // Refocusing is deferred through the dispatcher so it runs after the focus
                    // change already under way, which would otherwise take focus away again.
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
                    {
                        MyAdvanced.TextBox_TemplateName.Focus();
                    }));
                    return;
                }

                // Current template whose Uuid is excluded from the duplicate check and which
                // receives the new name at the end.
                MAdSearch curMAdSearch = _tm.GetSelectMAdSearch();
                // A name clashes only with a different template: with "A" (Uuid u1) and "B" (Uuid
                // u2), renaming u2 to "A" is rejected, while keeping u2 as "B" passes.
                foreach (var templateItem in (IEnumerable)_tm.GetAllTemplates())
                {
                    MAdSearch templateMAdSearch = templateItem as MAdSearch;
                    if (templateMAdSearch.Name.Equals(name) && !templateMAdSearch.Uuid.Equals(curMAdSearch.Uuid))
                    {
                        MessageDialog.Show("模板名称已存在，请输入别的名称！", "提示");

                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
                        {
                            _tm.SearchTemplate.TextBox_TemplateName.Focus();
                            _tm.SearchTemplate.TextBox_TemplateName.SelectAll();
                        }));
                        return;
                    }
                }

                // Length is measured on the text after MyTools.GetStringExcludeBrackets, not on
                // the raw box text.
                string tempName = MyTools.GetStringExcludeBrackets(_tm.SearchTemplate.TextBox_TemplateName.Text);
                // Byte count in code page 936: "ab模板" is 2 + 4 = 6, so fifteen Chinese characters
                // (30) pass while sixteen (32) are rejected.
                if (System.Text.Encoding.GetEncoding(936).GetBytes(tempName).Length > 30)
                {
                    MessageDialog.Show("模板名称不超过30个字符，一个英文长度是1，一个汉字长度是2！", "提示");

                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
                    {
                        _tm.SearchTemplate.TextBox_TemplateName.Focus();
                        _tm.SearchTemplate.TextBox_TemplateName.SelectAll();
                    }));
                    return;
                }
                // With no selected template there is nothing to rename, so the validated name is
                // not stored.
                if (curMAdSearch == null)
                {
                    return;
                }
                curMAdSearch.Name = name;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("模板名称失去光标的时候异常", ex);
            }
        }
        #endregion

        #region Tool
        /// <summary>  
        /// 获取鼠标下指定类型的元素  
        /// </summary>  
        /// <typeparam name="T"></typeparam>  
        /// <returns></returns>  
        public static T GetElementUnderMouse<T>() where T : UIElement
        {
            // The element directly under the mouse is often an inner part of a control, such as a
            // text block inside a button, so the search walks up to the nearest element of type T.
            return FindVisualParent<T>(Mouse.DirectlyOver as UIElement);
        }

        /// <summary>
        /// 递归查找可视化树父项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element"></param>
        /// <returns></returns>
        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            // The starting element itself counts as a match; the walk returns the first ancestor
            // of type T, or null once it reaches the root or a parent that is not a UIElement.
            while (element != null)
            {
                var correctlyTyped = element as T;

                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                element = VisualTreeHelper.GetParent(element) as UIElement;
            }

            return null;
        }
        #endregion
    }
}
