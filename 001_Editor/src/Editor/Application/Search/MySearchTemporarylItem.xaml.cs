/*
 * Provides one editable row of a search filter for a data tab: the user picks a column, a
 * comparison sign and a value, and the row can switch to a read-only summary. The constructor
 * loads the tab's column list from CommonDataSource and fills the column combo. Selecting a column
 * rebuilds the sign combo from DicAdWheres and the value editor in StackPanelContent, which is a
 * text box, number box, date picker or set of checkboxes. MySearchModel reads column, sign and
 * values back into an MSearchItem, and SetSearchContorlItem does the reverse for a saved item.
 * Add, Delete and panel clicks reach the row's owner through three delegate fields.
 */
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Enum;
using Pro.Common;
using Pro.ExControls.UserControls.Filter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Editor.Application.Search
{
    /// <summary>
    /// MySearchTemporarylItem.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchTemporarylItem : UserControl
    {
        /// <summary>
        /// 删除
        /// 
        /// </summary>
        public RemoveItems RemoveItemClick;
        /// <summary>
        /// The Delete handler receives the row itself, so an owner holding several rows can tell
        /// which one to remove. Button_Delete_Click invokes RemoveItemClick directly, so the field
        /// has to be assigned before the row is shown.
        /// </summary>
        public delegate void RemoveItems(MySearchTemporarylItem item);
        /// <summary>
        /// 增加
        /// </summary>
        public AddItems AddItemClick;
        /// <summary>
        /// The Add handler takes no arguments. The Add button only asks the owner for another row
        /// and passes no details about this one.
        /// </summary>
        public delegate void AddItems();
        /// <summary>
        /// 编辑
        /// </summary>
        public EditorItem EditorItemClick;
        /// <summary>
        /// Raised by a mouse down anywhere on MyPanel, passing this row so the owner can act on the
        /// clicked item. Like the other two delegate fields, it is invoked directly and must be
        /// assigned beforehand.
        /// </summary>
        public delegate void EditorItem(MySearchTemporarylItem item);

        /// <summary>
        /// Starts as an empty collection in the constructor and is then replaced by Getvalue with
        /// the tab's list from CommonDataSource. GetInit copies its members into the column combo
        /// once, so later changes to this collection do not appear in the combo.
        /// </summary>
        ObservableCollection<EAdSearchAll> Columns;

        /// <summary>
        /// Set by ComboBox_columns_SelectionChanged from the selected SearchColumnItem.
        /// MySearchModel, GetValueList, GetValue, GetCheckBox and DisplayOnly all read its
        /// AttachSearchColumnData, so a column has to be selected before any of them run; GetInit
        /// selects the first one.
        /// </summary>
        public EAdSearchAll MyColumn { get; set; }


        /// <summary>
        /// Records the last mode passed to RefreshControl: true after switching to editing, false
        /// after switching to the summary.
        /// </summary>
        private bool _isShow=false;
        /// <summary>
        /// Chooses the column list in Getvalue. In SetSearchContorlItem it also decides whether a
        /// saved item's table belongs to this row at all; items for other tabs are ignored.
        /// </summary>
        public EDataType SelectedTab { get; set; }

        /// <summary>
        /// The constructor's steps depend on their order: placeholder list, tab, XAML, tab's column
        /// list, then handlers and the initial selection.
        /// </summary>
        public MySearchTemporarylItem(EDataType type)
        {
            // The empty collection is a fallback. If Getvalue has no case for the tab, or throws,
            // GetInit iterates an empty list instead of a null reference.
            this.Columns = new ObservableCollection<EAdSearchAll>();
            SelectedTab = type;
            // Must run before GetInit, because that method subscribes to Button_Add,
            // Button_Delete, MyPanel and ComboBox_columns, which the XAML creates here.
            InitializeComponent();
            // Runs before GetInit so the combo is built from the tab's columns rather than from
            // the empty placeholder.
            Getvalue();
            // The column combo, sign combo and value editor are only populated once GetInit has
            // run and selected the first column.
            GetInit();

        }
        /// <summary>
        /// 初始化
        /// </summary>
        void GetInit()
        {
            // The handlers, SelectionChanged included, are attached before ItemsSource and
            // SelectedIndex are set below. The later selection of index 0 therefore fires
            // ComboBox_columns_SelectionChanged, which sets MyColumn and builds the sign list and
            // value editor for the first column.
            this.Button_Add.Click += Button_Add_Click;
            this.Button_Delete.Click += Button_Delete_Click;
            this.MyPanel.MouseDown += MySearchItem_MouseDown;
            this.ComboBox_columns.SelectionChanged += ComboBox_columns_SelectionChanged;
            try
            {
                // Each enum member is wrapped in SearchColumnItem. The combo shows the member's
                // Description through ToString, while Column keeps the member itself for later
                // lookups.
                ObservableCollection<SearchColumnItem> list = new ObservableCollection<SearchColumnItem>();
                foreach (var item in this.Columns)
                {
                    list.Add(new SearchColumnItem(item));
                }
                // The combo is bound through a ListCollectionView over the wrapper list.
                // SetSearchContorlItem later enumerates this ItemsSource and casts each entry back
                // to SearchColumnItem.
                var collView = new ListCollectionView(list);
                this.ComboBox_columns.ItemsSource = collView;
                // This selection is what drives the first SelectionChanged. Without it no column,
                // sign or editor would exist until the user chose a column, and MySearchModel
                // would have no MyColumn to read.
                this.ComboBox_columns.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Any failure while building the combo is only logged, and the row keeps whatever
                // was set up before the exception.
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// 选择的列发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ComboBox_columns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedItem is null when the selection is cleared. The method then returns and
                // leaves the previous MyColumn, signs and editor in place.
                var colItem = this.ComboBox_columns.SelectedItem as SearchColumnItem;
                if (colItem == null) return;
                this.MyColumn = colItem.Column;
                // SetSearchContorlItem may have bound this combo to a list through ItemsSource.
                // WPF does not allow direct changes to Items while ItemsSource is set, so it is
                // reset to null before Items is cleared and refilled.
                this.ComboBox_where.ItemsSource = null;
                ComboBox_where.Items.Clear();
                // The allowed signs come from DicAdWheres.Value for the chosen column. Each one is
                // wrapped in hahaha, whose ToString supplies the text the combo shows.
                foreach (var sign in DicAdWheres.Value[colItem.Column])
                {
                    ComboBox_where.Items.Add(new hahaha(sign));
                }

                // The first listed sign becomes the default, so MySearchSign has a selection as
                // soon as a column is chosen.
                this.ComboBox_where.SelectedIndex = 0;

                // The old editor is removed because GetValueList, GetValue and GetModelValue find
                // editors by scanning StackPanelContent by control type. Leftover controls from
                // the previous column would be read as well.
                this.StackPanelContent.Children.Clear();

                //值类型
                var vType = this.MyColumn.AttachSearchColumnData().ValueType;
                // The column's ValueType picks the editor. A value type without a case leaves the
                // panel empty, so GetValueList returns no values and MySearchModel yields null.
                switch (vType)
                {
                    //文本框
                    case SearchColumnValueType.TextBox:
                        // A multi-line box: AcceptsReturn lets the user enter one value per line,
                        // and GetValueList later splits the text on "\r\n" so each line becomes
                        // its own value. The 80-pixel height and auto scroll bars leave room for
                        // long lists.
                        var control0 = new MyTextBox();
                        control0.IsDigitalText = false;
                        control0.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                        control0.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                        control0.AcceptsReturn = true;
                        control0.Height = 80;
                        this.StackPanelContent.Children.Add(control0);
                        break;
                    //复选框
                    case SearchColumnValueType.CheckBox:
                        // GetCheckBox adds one checkbox per option of the selected column into the
                        // panel that was just cleared.
                        GetCheckBox();
                        break;
                    //数字
                    case SearchColumnValueType.Number:
                        // A numeric box. The two specific name and table pairs below get a
                        // DefaultText, which also changes how the value is read: GetValueList
                        // treats text equal to DefaultText as empty, and for the "2.5" default an
                        // emptied box is read as "0".
                        var control1 = new MyTextBox();
                        control1.IsDigitalText = true;
                        if (this.MyColumn.AttachSearchColumnData().Name== "rcount_month" && this.MyColumn.AttachSearchColumnData().DType== "Panel")
                        {
                            control1.DefaultText = "10.000";
                        }
                        else if (this.MyColumn.AttachSearchColumnData().Name == "Average_month" && this.MyColumn.AttachSearchColumnData().DType == "KeyWord")
                        {
                            control1.DefaultText = "2.5";
                        }
                        // Single-line height, unlike the 80-pixel text editor, because only one
                        // number is read from this box.
                        control1.Height = 25;
                        this.StackPanelContent.Children.Add(control1);
                        break;
                    //日期
                    case SearchColumnValueType.DatePicker:
                        // SelectedDateFormat.Long only affects the displayed Text, which GetValue
                        // copies into the summary. GetValueList stores SelectedDate as yyyy-MM-dd
                        // whatever the display format.
                        var control2 = new System.Windows.Controls.DatePicker();
                        control2.SelectedDateFormat = DatePickerFormat.Long;
                        control2.Height = 25;
                        this.StackPanelContent.Children.Add(control2);
                        break;

                }


            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 复选框类型
        /// </summary>
        void GetCheckBox()
        {
            // Does nothing unless MyColumn's ValueType is CheckBox. A CheckBox column that none of
            // the branches below names also ends up with an empty panel and therefore yields no
            // values.
            if (this.MyColumn.AttachSearchColumnData().ValueType != SearchColumnValueType.CheckBox) return;
            //1.0首先判断需要加载的具体列
            if (this.MyColumn ==EAdSearchAll.Panel_online_status)
            {
                foreach (var item in CommonDataSource.PlanOnlineStatus)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }
            }
            else if (this.MyColumn ==EAdSearchAll.Group_online_status)
            {
                foreach (var item in CommonDataSource.GroupOnlineStatus)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }
            }
            else if (this.MyColumn ==EAdSearchAll.Word_online_status)
            {
                foreach (var item in CommonDataSource.KeywordOnlineStatus)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);

                }
            }
            else if (this.MyColumn ==EAdSearchAll.Idea_online_status)
            {
                foreach (var item in CommonDataSource.IdeaOnlineStatus)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }

            }
            else if (this.MyColumn ==EAdSearchAll.Material_online_status)
            {
                foreach (var item in CommonDataSource.TemplateOnlineStatus)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }
            }
            else if (this.MyColumn == EAdSearchAll.All_Pause ||
            this.MyColumn == EAdSearchAll.Android_Pause ||
            this.MyColumn == EAdSearchAll.Android_Golden_Pause ||
            this.MyColumn == EAdSearchAll.Android_Multi_Pause ||
            this.MyColumn == EAdSearchAll.Android_Spec_CSS_Pause ||
            this.MyColumn == EAdSearchAll.Android_Spec_ImageLink_Pause ||
            this.MyColumn == EAdSearchAll.Booth_Pause ||
            this.MyColumn == EAdSearchAll.Banner_Pause ||
            this.MyColumn == EAdSearchAll.Booking_Pause ||
            this.MyColumn == EAdSearchAll.Detail_Pause ||
            this.MyColumn == EAdSearchAll.Highlight_Pause ||
            this.MyColumn == EAdSearchAll.Ios_Pause ||
            this.MyColumn == EAdSearchAll.IOS_Multi_Pause ||
            this.MyColumn == EAdSearchAll.Keyword_Pause ||
            this.MyColumn == EAdSearchAll.Mobile_Pause ||
            this.MyColumn == EAdSearchAll.Panel_Pause ||
            this.MyColumn == EAdSearchAll.Sitelink_Pause)
            {
                foreach (var item in CommonDataSource.PauseSource)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }

            }
            else if (this.MyColumn == EAdSearchAll.CMatch ||
            this.MyColumn == EAdSearchAll.CAverage_month)
            {
                foreach (var item in CommonDataSource.ShowProbSource)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }

            }
            else if (this.MyColumn == EAdSearchAll.CAndroid_Device ||
                  this.MyColumn == EAdSearchAll.CAndroid_Golden_Device ||
                  this.MyColumn == EAdSearchAll.CAndroid_Spec_CSS_Device ||
                  this.MyColumn == EAdSearchAll.CAndroid_Spec_ImageLink_Device ||
                  this.MyColumn == EAdSearchAll.CIOS_Device ||
                  this.MyColumn == EAdSearchAll.CIOS_Multi_Device ||
                  this.MyColumn == EAdSearchAll.CMobile_Device)
            {
                foreach (var item in CommonDataSource.AdPlatformOSSource)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }

            }
            else if(this.MyColumn == EAdSearchAll.Panel_Match || 
                this.MyColumn == EAdSearchAll.Keyword_Match)
            {
                foreach (var item in CommonDataSource.MatchTypeSource)
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = item.Text;
                    checkBox.Tag = item.Value;
                    this.StackPanelContent.Children.Add(checkBox);
                }
            }

        }
        /// <summary>
        /// 只用来显示
        /// </summary>
        void DisplayOnly()
        {
            // Fills the read-only summary from the current editing state. For example, at index 2
            // with two checked boxes whose texts are A and B, the labels read "2.", the column's
            // Description, the sign text from HandleWhere, and "A,B".
            this.DisplayIndex.Content = this.MyIndex + ".";
            this.DisplayName.Content = this.MyColumn.AttachSearchColumnData().Description;
            this.DisplayWhere.Content = HandleWhere();
            this.DisplayValue.Text = GetValue();
            // GetValue is evaluated a second time for the tooltip, so a long joined value that the
            // label cuts off can still be read in full on hover.
            this.DisplayValue.ToolTip = GetValue();
        }
        /// <summary>
        /// 处理搜索topnav Where
        /// </summary>
        /// <returns></returns>
        private string HandleWhere()
        {
            // ComboBox_where.Text is the shown text of the selected sign, which is
            // hahaha.ToString. Two specific texts are swapped for fixed display strings and every
            // other text is returned unchanged. Only DisplayOnly calls this method, so the swap
            // changes the summary label, not MySearchSign.
            string str = this.ComboBox_where.Text;
            if (str == "not like %%")
            {
                return str = "ⒶINcorrectCorrects";
            }
            else if (str == "like% AND null")
            {
                return str = "IsAdCorrectCorrect";
            }
            return str;
        }
        /// <summary>
        /// 初始化列
        /// </summary>
        private void Getvalue()
        {
            try
            {
                // Each tab maps to one collection in CommonDataSource. The collection is assigned
                // by reference, so this row and CommonDataSource share it. A tab with no case
                // keeps the empty collection created in the constructor.
                switch (this.SelectedTab)
                {
                    //计划
                    case EDataType.Plan:
                        this.Columns = CommonDataSource.SearchItemsPanl;
                        break;
                    //单元
                    case EDataType.Group:
                        this.Columns = CommonDataSource.SearchItemsGroup;
                        break;
                    //关键词
                    case EDataType.Keyword:
                        this.Columns = CommonDataSource.SearchItemsKeyWord;
                        break;
                    //创意
                    case EDataType.Idea:
                        this.Columns = CommonDataSource.SearchItemsIdea;
                        break;
                    //推广通/品专/品料-安卓
                    case EDataType.Android:
                        this.Columns = CommonDataSource.SearchItemsAndroid;
                        break;
                    //推广通/品专/品料-苹果
                    case EDataType.IOS:
                        this.Columns = CommonDataSource.SearchItemsIos;
                        break;
                    //推广通/品专/品料-手机
                    case EDataType.Phone:
                        this.Columns = CommonDataSource.SearchItemsPhone;
                        break;
                    //推广通/品专/品料-sublink
                    case EDataType.Sublink:
                        this.Columns = CommonDataSource.SearchItemsSublink;
                        break;
                    //推广通-coolhighlight
                    case EDataType.Highlight:
                        this.Columns = CommonDataSource.SearchItemsHighlight;
                        break;
                    //高端推广-自定义推广css
                    case EDataType.SeniorCss:
                        this.Columns = CommonDataSource.SearchItemsSeniorCss;
                        break;
                    //高端推广-自定义推广安卓
                    case EDataType.SeniorAndroid:
                        this.Columns = CommonDataSource.SearchItemsSeniorAndroid;
                        break;
                    //高端推广-自定义推广图片链接
                    case EDataType.SeniorImgLink:
                        this.Columns = CommonDataSource.SearchItemsSeniorImgLink;
                        break;
                    //高端推广-全屏推广_黄金令牌
                    case EDataType.SeniorGolden:
                        this.Columns = CommonDataSource.SearchItemsSeniorGolden;
                        break;
                    //高端推广-全屏推广_安卓Multi
                    case EDataType.SeniorAndroidMulti:
                        this.Columns = CommonDataSource.SearchItemsSeniorAndroidMulti;
                        break;
                    //高端推广-全屏推广_置顶大首焦
                    case EDataType.SeniorBooth:
                        this.Columns = CommonDataSource.SearchItemsSeniorBooth;
                        break;
                    //高端推广-pc端推广
                    case EDataType.SeniorBanner:
                        this.Columns = CommonDataSource.SearchItemsSeniorBanner;
                        break;
                    //高端推广-booking模块推广
                    case EDataType.SeniorBooking:
                        this.Columns = CommonDataSource.SearchItemsSeniorBooking;
                        break;
                    //高端推广-详情页推广
                    case EDataType.SeniorDetail:
                        this.Columns = CommonDataSource.SearchItemsSeniorDetail;
                        break;
                    //高端推广-全屏推广 ios
                    case EDataType.SeniorIos:
                        this.Columns = CommonDataSource.SearchItemsSeniorIos;
                        break;
                    //高端推广-全屏推广 ios multi
                    case EDataType.SeniorIosMulti:
                        this.Columns = CommonDataSource.SearchItemsSeniorIosMulti;
                        break;
                    //高端推广-全景猎豹推广
                    case EDataType.SeniorHunter:
                        this.Columns = CommonDataSource.SearchItemsSeniorHunter;
                        break;

                }

            }
            catch (Exception ex)
            {
                // On failure the error is logged, and Columns keeps whatever it held, which is
                // normally the empty placeholder.
                LogHelper.Log.Print.Error("筛选初始化", ex);
            }

        }
      
        /// <summary>
        /// Backing field of MyIndex. Writing it directly changes the number without updating either
        /// label.
        /// </summary>
        public int SerialNumber;
        /// <summary>
        /// Setting MyIndex to 3 stores 3 in SerialNumber and sets both index labels to "3.". The
        /// labels come from the XAML, so this setter only works after the constructor has run.
        /// </summary>
        public int MyIndex
        {
            get { return this.SerialNumber; }
            set
            {
                SerialNumber = value;
                // Both the edit-mode label and the summary label are updated, so the number is
                // correct whichever panel RefreshControl shows.
                Label_Index.Content = MyIndex + ".";
                this.DisplayIndex.Content = MyIndex + ".";

            }
        }
        public MSearchItem MySearchModel
        {
            get
            {
                // A new MSearchItem is built on every read. TableName comes from the column's
                // DType and ColumnName from its Name. These are the same pair that the default
                // branch of SetSearchContorlItem matches when the item is loaded again.
                MSearchItem result = new MSearchItem();
                result.ColumnName = this.MyColumn.AttachSearchColumnData().Name;
                result.TableName = this.MyColumn.AttachSearchColumnData().DType;
                result.ValueType = this.MyColumn.AttachSearchColumnData().ValueType;
                result.Sign = this.MySearchSign;
                result.ValueList = GetValueList();
                // Null means the row has nothing to filter: no checkbox checked, no date chosen,
                // or a text editor holding only blank lines. An untouched text or number editor
                // still contributes one empty string, so those rows are not null.
                if (result.ValueList.Count == 0)
                    return null;
                return result;
            }
        }
        /// <summary>
        /// ESqlSearchSign
        /// </summary>
        public ESqlSearchSign MySearchSign
        {
            get
            {
                try
                {
                    // Reads the Sign of the selected wrapper. With nothing selected the cast of
                    // null succeeds but reading Sign throws a NullReferenceException, which the
                    // catch rethrows to the caller.
                    return ((hahaha)this.ComboBox_where.SelectedItem).Sign;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 根据左侧列数据加载右侧显示
        /// </summary>
        /// <param name="modelValue"></param>
        public void SetSearchContorlItem(MSearchItem modelValue)
        {
            try
            {
                // Period_Online_Status is the fallback. It stays when a known table comes with a
                // column name none of that table's cases lists, or when the default branch finds
                // no matching column.
                EAdSearchAll column = EAdSearchAll.Period_Online_Status;
                // Each table case first checks that the row's tab owns that table; otherwise the
                // method returns and leaves the row unchanged. Within a table, column names map to
                // that table's own members, so the same name, such as Pause, gives a different
                // member for each table.
                switch (modelValue.TableName)
                {
                    case "Panel":
                        // For example, a saved Panel item with column Pause on the Plan tab
                        // selects Panel_Pause, while the same item on the Keyword tab makes the
                        // method return here.
                        if (SelectedTab != EDataType.Plan) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Panel_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.Panel_CShow;
                                break;
                            case "Match_type":
                                column = EAdSearchAll.Panel_Match;
                                break;

                        }
                        break;
                    case "Keyword":
                        // The Keyword table accepts the widest set of column names, including the
                        // C-prefixed CShow, CAverage_month and CDevice members.
                        if (SelectedTab != EDataType.Keyword) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Word_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Word_Group_online_status;
                                break;
                            case "Panel_CShow"://本身搜物料没有层次，为了操作方便，用panel替代
                                column = EAdSearchAll.PanelCShow;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Keyword_Pause;
                                break;
                            case "CShow":
                                column = EAdSearchAll.CKeyword_CShow;
                                break;
                            case "CAverage_month":
                                column = EAdSearchAll.CKeyword_Average_month;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CKeyword_Device;
                                break;
                            case "PanelCShowP":
                                column = EAdSearchAll.CMaterialPanel_CShow;
                                break;
                            case "Match_type":
                                column = EAdSearchAll.Keyword_Match;
                                break;

                        }
                        break;
                    case "Groups":
                        // Only two column names are mapped for the Groups table; any other name
                        // keeps the fallback column.
                        if (SelectedTab != EDataType.Group) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Group_online_status;
                                break;
                            case "PanelCShowP"://本身搜物料没有层次，为了操作方便，用panel替代
                                column = EAdSearchAll.PanelCShow;
                                break;
                        }
                        break;
                    case "Idea":
                        // The Idea table maps CDevice to CMaterialShow_device, the same member
                        // several material tables use below.
                        if (SelectedTab != EDataType.Idea) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Idea_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Idea_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Idea_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Idea_Pause;
                                break;
                            case "PanelCShowP"://本身搜物料没有层次，为了操作方便，用panel替代
                                column = EAdSearchAll.PanelCShow;
                                break;
                            case "CShow":
                                column = EAdSearchAll.CMaterial_CShow;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    // The material tables from here on share the Material_ members for
                    // Online_Status, Groups_Status and Panel_online_status, and map Panel_CShow to
                    // CMaterialCShowP. They differ in their Pause member and, for some tables,
                    // their CDevice member.
                    case "iphone_cool"://推广通-安卓
                        if (SelectedTab != EDataType.Android) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Android_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "iphone_cool_ios"://推广通-iOS
                        // iOS and the later full-screen iOS table both map Pause to Ios_Pause but
                        // are told apart by the tab check.
                        if (SelectedTab != EDataType.IOS) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Ios_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "phone_cool"://推广通-手机
                        if (SelectedTab != EDataType.Phone) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Mobile_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "sitelink_cool"://推广通-sublink
                        if (SelectedTab != EDataType.Sublink) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Sitelink_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "cool_highlight"://推广通-coolhighlight
                        if (SelectedTab != EDataType.Highlight) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Highlight_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "cool_crack"://高端推广-自定义推广-css
                        // This table uses its own CSS device member rather than the shared
                        // CMaterialShow_device.
                        if (SelectedTab != EDataType.SeniorCss) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Android_Spec_CSS_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CAndroid_Spec_CSS_Device;
                                break;
                        }
                        break;
                    case "special_cool"://高端推广-自定义推广-安卓
                        if (SelectedTab != EDataType.SeniorAndroid) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Android_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "special_css_img_cool"://高端推广-自定义推广-图片链接
                        if (SelectedTab != EDataType.SeniorImgLink) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Android_Spec_ImageLink_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CAndroid_Spec_ImageLink_Device;
                                break;
                        }
                        break;
                    case "gold_cool"://高端推广-全屏推广-黄金令牌
                        // The golden table has dedicated members for both Pause and CDevice.
                        if (SelectedTab != EDataType.SeniorGolden) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Android_Golden_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CAndroid_Golden_Device;
                                break;
                        }
                        break;
                    case "android_packages_cool"://高端推广-全屏推广-安卓Multi
                        if (SelectedTab != EDataType.SeniorAndroidMulti) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Android_Multi_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CAndroid_Multi_Device;
                                break;
                        }
                        break;
                    case "focus_cool"://高端推广-全屏推广-顶端大首焦
                        if (SelectedTab != EDataType.SeniorBooth) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Booth_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "pc_cool"://高端推广-pc推广
                        if (SelectedTab != EDataType.SeniorBanner) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Banner_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "book_cool"://高端推广-booking模块推广
                        if (SelectedTab != EDataType.SeniorBooking) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Booking_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "detail_cool"://高端推广-详情页推广
                        // The detail table maps CDevice to CDetail_Device.
                        if (SelectedTab != EDataType.SeniorDetail) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Detail_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CDetail_Device;
                                break;
                        }
                        break;
                    case "cool_highlight_ios"://高端推广-全屏推广-ios
                        if (SelectedTab != EDataType.SeniorIos) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.Ios_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterialShow_device;
                                break;
                        }
                        break;
                    case "cool_ios_printscreen_multi"://高端推广-全屏推广-iosmulti
                        if (SelectedTab != EDataType.SeniorIosMulti) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.IOS_Multi_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CIOS_Multi_Device;
                                break;
                        }
                        break;
                    case "cool_panoramic_hunter"://高端推广-全屏推广-全景猎豹
                        // Pause maps to All_Pause here, and CDevice to CMaterial_Device.
                        if (SelectedTab != EDataType.SeniorHunter) return;
                        switch (modelValue.ColumnName)
                        {
                            case "Online_Status":
                                column = EAdSearchAll.Material_online_status;
                                break;
                            case "Groups_Status":
                                column = EAdSearchAll.Material_Group_online_status;
                                break;
                            case "Panel_online_status":
                                column = EAdSearchAll.Material_Panel_online_status;
                                break;
                            case "Pause":
                                column = EAdSearchAll.All_Pause;
                                break;
                            case "Panel_CShow":
                                column = EAdSearchAll.CMaterialCShowP;
                                break;
                            case "CDevice":
                                column = EAdSearchAll.CMaterial_Device;
                                break;
                        }
                        break;
                    // When the default branch finds no column with the same DType and Name, column
                    // stays at the Period_Online_Status fallback.
                    default:
                        // A saved item names the schema's table and column (MySearchModel: the column's DType and
                        // Name), which the names above never are: the tab's column of that table and column is taken.
                        foreach (SearchColumnItem c in this.ComboBox_columns.ItemsSource)
                            if (c.Column.AttachSearchColumnData().DType == modelValue.TableName && c.Column.AttachSearchColumnData().Name == modelValue.ColumnName) { column = c.Column; break; }
                        break;
                }
                // The new sign list is collected here and bound through ItemsSource once the
                // matching column is found.
                var bin = new List<hahaha>();
                //首先保证左侧筛选需要显示 column
                foreach (var item in this.ComboBox_columns.ItemsSource)
                {
                    // Each combo entry is cast back to SearchColumnItem, and columns are compared
                    // by enum member name through ToString. If no entry matches, the column combo
                    // and sign list stay as they were, and the sign and value steps below act on
                    // the current column.
                    var c = item as SearchColumnItem;

                    //判断是否为需要显示的column
                    if (c.Column.ToString().Equals(column.ToString()))
                    {
                        //若确定，则选中并设置右侧值
                        this.ComboBox_columns.SelectedItem = item;

                        //左侧已经发生变化，右侧需要更新
                        this.ComboBox_where.Items.Clear();
                        foreach (var sign in DicAdWheres.Value[c.Column])
                        {
                            bin.Add(new hahaha(sign));
                        }
                        ComboBox_where.ItemsSource = bin;
                        // Index 0 is the default sign and is kept whenever the saved sign is not
                        // in the column's list.
                        this.ComboBox_where.SelectedIndex = 0;
                        break;
                    }
                }
                //保证where条件一致
                foreach (var item in this.ComboBox_where.ItemsSource)
                {
                    // Signs are matched by their Sign value because hahaha uses reference
                    // equality. A wrapper made from the saved sign would never equal an item
                    // already in the combo.
                    if (((hahaha)item).Sign == modelValue.Sign)
                    {
                        this.ComboBox_where.SelectedItem = item;
                        break;
                    }
                }

                //保证右侧值一致
                //先判断值的类型
                GetModelValue(modelValue);
            }
            catch (Exception ex)
            {
                // A failure anywhere in the mapping, selection or value step is logged, and
                // whatever was changed before it remains.
                LogHelper.Log.Print.Error("筛选设置右侧控制块一致", ex);
            }
        }
        /// <summary>
        /// 获取和传递过来的筛选值一致
        /// </summary>
        /// <param name="model"></param>
        private void GetModelValue(MSearchItem model)
        {
            try
            {
                // Uses the saved item's ValueType rather than MyColumn's. Editors are found by
                // exact control type, so if the two types differ no control matches and nothing is
                // filled.
                SearchColumnValueType type = model.ValueType;

                switch (type)
                {
                    case SearchColumnValueType.CheckBox:
                        // Boxes are only ever set to checked. A box that was already checked
                        // before loading stays checked even when the saved values do not include
                        // it.
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(CheckBox))
                            {
                                CheckBox checkBox = item as CheckBox;
                                foreach (var aItem in model.ValueList)
                                {
                                    // Checkboxes are matched by their Tag's value. Several saved values can
                                    // check several boxes, and unmatched values are skipped.
                                    if (SearchColumnSigns.Value(checkBox.Tag).Equals(aItem))
                                    {
                                        checkBox.IsChecked = true;
                                      
                                    }
                                }
                            }
                        }
                        break;
                    case SearchColumnValueType.Number:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox myTextBox = item as MyTextBox;

                                // The first saved value goes into the number box. An empty
                                // ValueList makes this index throw, and the exception is caught
                                // and logged below.
                                var value = model.ValueList[0];
                                if (value == "")
                                {
                                    myTextBox.Text = "";
                                }
                                else
                                {
                                    myTextBox.Text = value;
                                }
                            }
                        }
                        break;
                    case SearchColumnValueType.TextBox:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox myTextBox = item as MyTextBox;
                                // Saved values are joined one per line with "\r\n", the separator
                                // GetValueList splits on. The isTrue flag keeps a separator off
                                // the front. A saved ["a","b"] becomes "a\r\nb", and reading it
                                // back gives ["a","b"] again.
                                string text = "";
                                bool isTrue = true;
                                foreach (var aItem in model.ValueList)
                                {
                                    if (!isTrue)
                                    {
                                        text += "\r\n";
                                    }
                                    else
                                    {
                                        isTrue = false;
                                    }

                                    text += aItem;

                                }
                                myTextBox.Text = text;

                            }
                        }
                        break;
                    case SearchColumnValueType.DatePicker:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            // Convert.ToDateTime parses the stored string, such as one
                            // GetValueList wrote as yyyy-MM-dd, and the loop stops after the first
                            // picker.
                            if (item.GetType() == typeof(DatePicker))
                            {
                                ((DatePicker)item).SelectedDate = Convert.ToDateTime(model.ValueList[0]);
                                break;
                            }

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("筛选值获取", ex);
            }
        }
        /// <summary>
        /// 右侧控件获取列值
        /// </summary>
        /// <returns></returns>
        private List<string> GetValueList()
        {
            // The list is returned even after an exception, holding whatever was added before the
            // failure, so MySearchModel can still build an item from partial values.
            List<string> list = new List<string>();
            try
            {
                // Values are read according to MyColumn's ValueType, the same type that chose the
                // editor in SelectionChanged.
                SearchColumnValueType type = this.MyColumn.AttachSearchColumnData().ValueType;
                switch (type)
                {
                    case SearchColumnValueType.CheckBox:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(CheckBox))
                            {
                                CheckBox checkBox = item as CheckBox;
                                // Only checked boxes contribute. Each value is the Tag converted
                                // by SearchColumnSigns.Value, the same conversion GetModelValue
                                // compares against when loading.
                                if (checkBox.IsChecked.Value)
                                {
                                    list.Add(SearchColumnSigns.Value(checkBox.Tag));
                                }
                            }
                        }
                        break;
                    case SearchColumnValueType.Number:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox myTextBox = item as MyTextBox;
                                //如果为初始状态
                                if (myTextBox.Text == myTextBox.DefaultText)
                                {
                                    list.Add("");
                                }
                                else if ("2.5" == myTextBox.DefaultText && myTextBox.Text == "")
                                {
                                    list.Add("0");
                                }
                                else
                                {
                                    double d = myTextBox.Text.ToDouble();
                                    list.Add(d.ToString());
                                }
                            }
                        }
                        break;
                    case SearchColumnValueType.TextBox:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox myTextBox = item as MyTextBox;
                                //如果不为初始状态
                                if (myTextBox.Text != myTextBox.DefaultText)
                                {
                                    // Splitting on "\r\n" with RemoveEmptyEntries drops empty
                                    // lines; trimming then drops whitespace-only lines and
                                    // surrounding spaces. The text "a\r\n   \r\n b " yields the
                                    // values "a" and "b".
                                    var source = myTextBox.Text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                                    for (int i = 0; i < source.Count(); i++)
                                    {
                                        var col = source[i];
                                        if (!string.IsNullOrEmpty(col.Trim()))
                                        {
                                            list.Add(col.Trim());
                                        }
                                    }
                                    // Values are capped at 1000: with 1200 non-blank lines,
                                    // RemoveRange(1000, 200) keeps the first 1000 in their
                                    // original order.
                                    if (list.Count > 1000)
                                        list.RemoveRange(1000, list.Count - 1000);
                                }
                                else
                                {
                                    // An untouched editor yields a single empty string, so
                                    // MySearchModel still returns an item rather than null.
                                    list.Add("");
                                }
                            }
                        }
                        break;
                    case SearchColumnValueType.DatePicker:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(DatePicker))
                            {
                                if (((DatePicker)item).SelectedDate.HasValue)
                                {
                                    // The date is stored as yyyy-MM-dd regardless of the picker's
                                    // Long display format. A picker without a date adds nothing,
                                    // which makes MySearchModel null.
                                    list.Add(((DatePicker)item).SelectedDate.Value.ToString("yyyy-MM-dd"));
                                }
                            }
                        }
                        break;
                }


            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            // The list may be empty, which MySearchModel turns into a null result.
            return list;
        }
        /// <summary>
        /// 筛选条件项
        /// </summary>
        private class hahaha
        {
            /// <summary>
            /// Holds one comparison sign so the sign combo can show its text while keeping the enum
            /// value for MySearchSign.
            /// </summary>
            private ESqlSearchSign _mysign;

            public hahaha(ESqlSearchSign brr)
            {
                Sign = brr;
            }
            public ESqlSearchSign Sign
            {
                get { return _mysign; }
                set { _mysign = value; }
            }
            /// <summary>
            /// This text is what the sign combo displays and what HandleWhere reads back through
            /// ComboBox_where.Text.
            /// </summary>
            public override string ToString()
            {
                return Sign.GetAttachBinderData();
            }
            /// <summary>
            /// Both overrides defer to the base object, so equality is by reference. Two wrappers
            /// of the same sign are not equal, which is why SetSearchContorlItem compares Sign
            /// values instead.
            /// </summary>
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        /// <summary>
        /// 筛选列项
        /// </summary>
        private class SearchColumnItem
        {
            /// <summary>
            /// Wraps one column member for the column combo.
            /// </summary>
            public SearchColumnItem(EAdSearchAll column)
            {
                Column = column;
            }
            public EAdSearchAll Column { get; set; }
            /// <summary>
            /// The combo shows each column by its Description from AttachSearchColumnData.
            /// </summary>
            public override string ToString()
            {
                return Column.AttachSearchColumnData().Description;
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>
            /// Reference equality again. SetSearchContorlItem therefore finds columns by comparing
            /// Column names, not wrapper objects.
            /// </summary>
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }
        }
        /// <summary>
        /// 切换编辑状态或只显示状态
        /// </summary>
        /// <param name="b"></param>
        public void RefreshControl(bool b)
        {
            // True shows the editing panel and false shows the read-only summary.
            _isShow = b;
            if (b)
            {
                OptionPanel.Visibility = Visibility.Visible;
                DisplayPanel.Visibility = Visibility.Collapsed;
                this.MyPanel.Cursor = System.Windows.Input.Cursors.Arrow;
                // In edit mode the panel gets a light gray background and an arrow cursor. In
                // summary mode the background is cleared and the panel shows a hand cursor, while
                // a mouse down on it still raises EditorItemClick.
                this.MyPanel.Background = (SolidColorBrush)(new System.Windows.Media.BrushConverter().ConvertFrom("#FFf5f5f5"));
            }
            else
            {
                OptionPanel.Visibility = Visibility.Collapsed;
                DisplayPanel.Visibility = Visibility.Visible;
                this.MyPanel.Cursor = System.Windows.Input.Cursors.Hand;
                this.MyPanel.Background = null;
                // The summary is rebuilt from the current editor each time the row leaves edit
                // mode, so it shows the latest choices.
                DisplayOnly();
            }
        }
        /// <summary>
        /// 获取筛选值
        /// </summary>
        /// <returns></returns>
        private string GetValue()
        {
            // Builds the human-readable value text for the summary, which differs from
            // GetValueList: checkbox texts instead of tags, raw number text, and the picker's
            // displayed date.
            string result = "";
            try
            {
                SearchColumnValueType type = this.MyColumn.AttachSearchColumnData().ValueType;
                switch (type)
                {
                    case SearchColumnValueType.CheckBox:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(CheckBox))
                            {
                                CheckBox checkBox = item as CheckBox;
                                if (checkBox.IsChecked.Value)
                                {
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        result += ",";
                                    }
                                    // Checked boxes contribute their Content text, separated by
                                    // commas, so boxes A and B give "A,B" and none gives "".
                                    result += checkBox.Content;
                                }
                            }
                        }
                        break;
                    case SearchColumnValueType.Number:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if ((item.GetType() == typeof(TextBox)) ||
                                (item.GetType() == typeof(MyTextBox)))
                            {
                                // The raw text of the number box is shown as typed, including a
                                // DefaultText; a later matching control would overwrite an earlier
                                // one.
                                result = ((TextBox)item).Text;

                            }
                        }
                        break;
                    case SearchColumnValueType.TextBox:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox myTextBox = (MyTextBox)item;
                                //如果不为初始状态
                                if (myTextBox.Text != myTextBox.DefaultText)
                                {
                                    // Splitting on either '\r' or '\n' turns "a\r\nb" into "a,b".
                                    // Lines are not trimmed, so " b" keeps its space and a line of
                                    // spaces stays, and no 1000 cap applies here.
                                    var source = myTextBox.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                    result = string.Join(",", source);

                                }
                                else
                                {
                                    result = "";
                                }


                            }
                        }
                        break;
                    case SearchColumnValueType.DatePicker:
                        foreach (var item in this.StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(DatePicker))
                            {
                                // DatePicker.Text follows the Long format set in SelectionChanged,
                                // so the summary shows the long date form rather than yyyy-MM-dd.
                                result = ((DatePicker)item).Text;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("获取筛选值", ex);
            }
            // Returns "" when no editor is found or an exception was logged.
            return result;
        }

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            // Passes this row to RemoveItemClick so the owner can remove this specific instance.
            RemoveItemClick(this);
        }

        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the Add click to AddItemClick without any row data.
            AddItemClick();
        }

        private void MySearchItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any mouse button pressed on MyPanel, in either mode, raises EditorItemClick with
            // this row.
            EditorItemClick(this);
        }
    }
}
