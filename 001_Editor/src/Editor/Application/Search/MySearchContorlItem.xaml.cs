/*
 * Builds one row of a search-condition editor. The user picks a column from those allowed for one
 * data type, picks a comparison sign, and enters values through check boxes, a free-text box, a
 * number box or a date picker. The constructor loads the column list for the data type from
 * CommonDataSource. Selecting a column rebuilds both the sign list (from DicAdWheres) and the
 * value editor inside StackPanelContent. MySearchModel reads the current choices into an
 * MSearchItem, and SetSearchContorlItem does the reverse: it maps a saved table/column pair back
 * to a column, reselects it and refills the values. RefreshControl switches the row between its
 * editing panel and a read-only summary, and three delegate fields hand add, delete and click
 * events to the owner.
 */
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.SQL.Enum;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Pro.ExControls.UserControls.Filter;
using Editor.Domain.CommEnum;
using Pro.Common;

namespace Editor.Application.Search
{
    /// <summary>
    /// MySearchContorlItem.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchContorlItem : UserControl
    {
        /// <summary>
        /// Callback type for the add button. It carries no arguments, so the owner alone decides
        /// where a new row is created and how it is numbered.
        /// </summary>
        public delegate void AddItems();
        /// <summary>
        /// Invoked directly by Button_Add_Click with no null test. The owner must assign it before
        /// the row is shown, or pressing the add button throws.
        /// </summary>
        public AddItems AddItemClick;
        /// <summary>
        /// Callback type that passes this row back to its owner when MyPanel receives a mouse
        /// press. What a click means, such as switching modes through RefreshControl, is up to the
        /// owner.
        /// </summary>
        public delegate void EditorItem(MySearchContorlItem item);
        /// <summary>
        /// Invoked by MyPanel_MouseDown without a null test, so it must be assigned before the user
        /// can click the panel.
        /// </summary>
        public EditorItem EditorItemClick;
        /// <summary>
        /// Callback type that hands this row to the owner so the owner can take it out of its list
        /// and visual tree; the row never removes itself.
        /// </summary>
        public delegate void RemoveItems(MySearchContorlItem item);
        /// <summary>
        /// Invoked directly by Button_Delete_Click; an unassigned field makes the delete button
        /// throw.
        /// </summary>
        public RemoveItems RemoveItemClick;
        /// <summary>
        /// Public backing value of MyIndex. Writing this field directly skips the label update that
        /// the MyIndex setter performs, so the shown number can fall out of step with it.
        /// </summary>
        public int SerialNumber;
        /// <summary>
        /// Columns offered for the current data type. It starts as an empty collection and is
        /// replaced in InitSearchItems. If the gate fails or SelectedTab matches no case there, it
        /// stays empty and ComboBox_columns receives no items.
        /// </summary>
        private ObservableCollection<EAdSearchAll> mylist = new ObservableCollection<EAdSearchAll>();
        /// <summary>
        /// Backing value of MyColumn. It is set only by the column selection handler, and
        /// GetValueList, get__Values, AddCheckItems and MySearchModel all read it to decide how to
        /// treat the editor.
        /// </summary>
        private EAdSearchAll _MyColumn;
        /// <summary>
        /// Last mode passed to RefreshControl: true while the editing panel is visible, false while
        /// the summary panel is visible.
        /// </summary>
        private bool _OnOFF;
        /// <summary>
        /// 当前选中的列
        /// </summary>
        public EAdSearchAll MyColumn
        {
            // Returns the column most recently chosen in ComboBox_columns. Before any selection it
            // is the enum's zero value.
            get { return _MyColumn; }
            set
            {
                // Plain assignment: it neither changes the combo box selection nor rebuilds the
                // value editor. Only ComboBox_columns_SelectionChanged keeps MyColumn, the sign
                // list and StackPanelContent in step, so a column should be chosen through the
                // combo box.
                _MyColumn = value;
            }
        }
        /// <summary>
        /// 当前添加搜索tab页
        /// </summary>
        private EDataType _SelectedTab;
        /// <summary>
        /// Data type whose columns this row offers. InitSearchItems switches on it, and
        /// SetSearchContorlItem uses it to reject saved conditions from other tables. Changing it
        /// after construction does not reload the column list.
        /// </summary>
        public EDataType SelectedTab
        {
            // Plain read of the data type fixed at construction.
            get { return _SelectedTab; }
            // Plain write; it does not rerun InitSearchItems or InitColumns, so the offered
            // columns stay those of the first value.
            set { _SelectedTab = value; }
        }

        /// <summary>
        /// The data type is a constructor argument because it decides which column list is loaded
        /// before the first column is selected.
        /// </summary>
        public MySearchContorlItem(EDataType type)
        {
            // The named XAML controls such as ComboBox_columns and StackPanelContent must exist
            // before the init methods below touch them.
            InitializeComponent();

            // Must come before InitSearchItems, which switches on SelectedTab to choose the column
            // list.
            this.SelectedTab = type;
            // Fills mylist before InitColumns reads it. Swapping these two calls would bind the
            // column box to the empty initial collection.
            this.InitSearchItems();
            // Wires the events and selects the first column. That selection runs the column
            // handler, so a new row already holds a sign list and a value editor.
            this.InitColumns();
        }

        /// <summary>
        /// 初始化搜索列
        /// </summary>
        private void InitColumns()
        {
            // When this gate fails no handlers are attached and the column box gets no items, so
            // the buttons, panel clicks and column choice all do nothing.
            if (!Obfuscator.Hidden.Check(336))
            {
            }
            else
            {
                // Add and delete do no work themselves; they only forward to the owner's
                // delegates.
                Button_Add.Click += this.Button_Add_Click;
                Button_Delete.Click += this.Button_Delete_Click;
                // A press anywhere on MyPanel reports this row through EditorItemClick, in either
                // display mode.
                this.MyPanel.MouseDown += MyPanel_MouseDown;
                // Attached before ItemsSource and SelectedIndex are set below, so the initial
                // selection already reaches ComboBox_columns_SelectionChanged and builds the
                // editor.
                ComboBox_columns.SelectionChanged += this.ComboBox_columns_SelectionChanged;

                try
                {
                    //全部
                    ObservableCollection<SearchColumnItem> column = new ObservableCollection<SearchColumnItem>();
                    // Each enum value is wrapped so the combo box shows its description through
                    // SearchColumnItem.ToString while the enum stays available as Column.
                    foreach (EAdSearchAll s in mylist)
                    {
                        // One wrapper per column, in the order of mylist, so the column box lists
                        // columns in the same order as the CommonDataSource collection.
                        column.Add(new SearchColumnItem(s));
                    }


                    // The list is wrapped in a ListCollectionView. SetSearchContorlItem later
                    // enumerates ComboBox_columns.ItemsSource and casts every element back to
                    // SearchColumnItem, so only wrappers may be put in here.
                    var dump = new ListCollectionView(column);

                    ComboBox_columns.ItemsSource = dump;
                    // Selecting index 0 fires the column handler. Example: for a tab whose list
                    // starts with an id column, a new row opens on id with that column's allowed
                    // signs and a number or text editor.
                    ComboBox_columns.SelectedIndex = 0;
                }
                catch (Exception ex)
                {
                    // A failure is only logged, and the row keeps whatever source and selection
                    // were applied before the exception.
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        //根据选中的列添加选择项
        private void AddCheckItems()
        {
            // When the gate fails, or the column is not a check-box column, no boxes are added.
            // GetValueList then returns an empty list for this row, and MySearchModel returns
            // null.
            if (!Obfuscator.Hidden.Check(340))
            {
            }
            else if (MyColumn.AttachSearchColumnData().ValueType == SearchColumnValueType.CheckBox)
            {
                // Chooses the option source by column. Every case builds one CheckBox per option,
                // with Text as Content and Value as Tag. GetValueList and RestoreValue both pass
                // Tag through SearchColumnSigns.Value, so labels may change while values must stay
                // stable for saved searches to restore. A check-box column with no case here gets
                // no boxes.
                switch (MyColumn)
                {
                    #region 默认所属搜索结果
                    // Plan-level status column (it is mapped from the Plan table in
                    // SetSearchContorlItem) and takes its options from PlanOnlineStatus.
                    case EAdSearchAll.eacAdDefaultStatus:
                        // One box per plan status option; none starts ticked, so an untouched row
                        // yields no condition.
                        foreach (CommonControlItem item in CommonDataSource.PlanOnlineStatus)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region 人群所属搜索结果
                    // The _pic status column belongs to the Group table branch of
                    // SetSearchContorlItem, so it takes the group status options.
                    case EAdSearchAll.eacAdDefaultStatus_pic:
                        // Group status options; the boxes start unticked, like every other case
                        // here.
                        foreach (CommonControlItem item in CommonDataSource.GroupOnlineStatus)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region 关键词所属搜索结果
                    // The _keyW status column belongs to the Keyword table branch, so keyword
                    // status options are used.
                    case EAdSearchAll.eacAdDefaultStatus_keyW:
                        // Keyword status options; Tag carries the option Value that becomes the
                        // stored key.
                        foreach (CommonControlItem item in CommonDataSource.KeywordOnlineStatus)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region 创意所属搜索结果
                    // The _idea status column belongs to the Idea table branch and takes the idea
                    // status options.
                    case EAdSearchAll.eacAdDefaultStatus_idea:
                        // Idea status options, built the same way as the other status lists.
                        foreach (CommonControlItem item in CommonDataSource.IdeaOnlineStatus)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region 其他推广类型的状态
                    // Every other data type's default-status column shares TemplateOnlineStatus. A
                    // new type's status column needs only a case label added here to get those
                    // options.
                    case EAdSearchAll.eacAdDefaultStatus_android:
                    case EAdSearchAll.eacAdDefaultStatus_iphone:
                    case EAdSearchAll.eacAdDefaultStatus_phone:
                    case EAdSearchAll.eacAd_sublink_eacAdDefaultStatus:
                    case EAdSearchAll.highLight_eacAdDefaultStatus:
                    case EAdSearchAll.eacAdSeniorDefaultStatus:
                    case EAdSearchAll.eacAd_senior_android_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_imglink_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_golden_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_android_multi_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_booth_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_banner_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_booking_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_detail_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_hunter_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_ios_eacAdDefaultStatus:
                    case EAdSearchAll.eacAd_senior_ios_multi_eacAdDefaultStatus:
                        // Shared template status options, one box each, for whichever of the
                        // listed columns is selected.
                        foreach (CommonControlItem item in CommonDataSource.TemplateOnlineStatus)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region 暂停
                    //---各推广类型通用---暂停状态---
                    case EAdSearchAll.eacAdPauseStatus:
                    // Pause status uses the same PauseSource options for every data type, starting
                    // with the plan-level case above, so the pause choices are identical across
                    // tabs.
                    case EAdSearchAll.eacAdPauseStatus_pic:
                    case EAdSearchAll.eacAdPauseStatus_keyW:
                    case EAdSearchAll.eacAdPauseStatus_idea:
                    case EAdSearchAll.eacAdAndroidAdPauseStatus:
                    case EAdSearchAll.eacAdIphoneAdPauseStatus:
                    case EAdSearchAll.eacAdPhoneAdPauseStatus:
                    case EAdSearchAll.eacAd_sublink_eacAdPauseStatus:
                    case EAdSearchAll.highLight_eacAdPauseStatus:
                    case EAdSearchAll.eacAdSeniorPauseStatus:
                    case EAdSearchAll.eacAd_senior_android_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_imglink_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_golden_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_android_multi_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_booth_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_banner_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_booking_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_detail_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_hunter_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_ios_eacAdPauseStatus:
                    case EAdSearchAll.eacAd_senior_ios_multi_eacAdPauseStatus:
                        // One box per pause option; ticking several yields several keys, and all
                        // of them go into ValueList.
                        foreach (CommonControlItem item in CommonDataSource.PauseSource)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region pc无线是否通投
                    // eacAdProgress is mapped from the Plan table in SetSearchContorlItem and
                    // offers the ShowProbSource options.
                    case EAdSearchAll.eacAdProgress:
                        // Options from ShowProbSource, each with Tag set to the option Value.
                        foreach (CommonControlItem item in CommonDataSource.ShowProbSource)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region 移动设备
                    // Group-level column mapped from the Group table in SetSearchContorlItem; its
                    // options come from AdPlatformOSSource.
                    case EAdSearchAll.eacAdProbabilityRelease_pic:
                        // One box per platform option from AdPlatformOSSource.
                        foreach (CommonControlItem item in CommonDataSource.AdPlatformOSSource)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                    #endregion


                    #region 匹配方式
                    // Keyword-level match type from the Keyword table branch, with options from
                    // MatchTypeSource.
                    case EAdSearchAll.eacAdMatchType:
                        // One box per match type option; the stored key is the option Value, not
                        // its label.
                        foreach (CommonControlItem item in CommonDataSource.MatchTypeSource)
                        {
                            var check = new CheckBox();
                            check.Content = item.Text;
                            check.Tag = item.Value;
                            StackPanelContent.Children.Add(check);
                        }
                        break;
                        #endregion
                }
            }
        }
        /// <summary>
        /// Picks the column list for SelectedTab. Only the data types with a case below get a list;
        /// any other value leaves mylist as the empty collection from its initializer.
        /// </summary>
        private void InitSearchItems()
        {
            // When the gate fails mylist stays empty, and InitColumns then binds an empty column
            // list.
            if (Obfuscator.Hidden.Check(344))
            {
                try
                {
                    // Example: EDataType.Keyword loads SearchItemsKeyWord, so the column box lists
                    // only keyword columns, and SetSearchContorlItem accepts only conditions saved
                    // from the keyword table.
                    switch (SelectedTab)
                    {
                        case EDataType.Plan:
                            mylist = CommonDataSource.SearchItemsPanl;
                            break;
                        case EDataType.Group:
                            mylist = CommonDataSource.SearchItemsGroup;
                            break;
                        case EDataType.Keyword:
                            mylist = CommonDataSource.SearchItemsKeyWord;
                            break;
                        case EDataType.Idea:
                            mylist = CommonDataSource.SearchItemsIdea;
                            break;
                        case EDataType.Android:
                            mylist = CommonDataSource.SearchItemsAndroid;
                            break;
                        case EDataType.IOS:
                            mylist = CommonDataSource.SearchItemsIos;
                            break;
                        case EDataType.Phone:
                            mylist = CommonDataSource.SearchItemsPhone;
                            break;
                        case EDataType.Sublink:
                            mylist = CommonDataSource.SearchItemsSublink;
                            break;
                        case EDataType.Highlight:
                            mylist = CommonDataSource.SearchItemsHighlight;
                            break;
                        case EDataType.SeniorCss:
                            mylist = CommonDataSource.SearchItemsSeniorCss;
                            break;
                        case EDataType.SeniorAndroid:
                            mylist = CommonDataSource.SearchItemsSeniorAndroid;
                            break;
                        case EDataType.SeniorImgLink:
                            mylist = CommonDataSource.SearchItemsSeniorImgLink;
                            break;
                        case EDataType.SeniorGolden:
                            mylist = CommonDataSource.SearchItemsSeniorGolden;
                            break;
                        case EDataType.SeniorAndroidMulti:
                            mylist = CommonDataSource.SearchItemsSeniorAndroidMulti;
                            break;
                        case EDataType.SeniorBooth:
                            mylist = CommonDataSource.SearchItemsSeniorBooth;
                            break;
                        case EDataType.SeniorBanner:
                            mylist = CommonDataSource.SearchItemsSeniorBanner;
                            break;
                        case EDataType.SeniorBooking:
                            mylist = CommonDataSource.SearchItemsSeniorBooking;
                            break;
                        case EDataType.SeniorDetail:
                            mylist = CommonDataSource.SearchItemsSeniorDetail;
                            break;
                        case EDataType.SeniorIos:
                            mylist = CommonDataSource.SearchItemsSeniorIos;
                            break;
                        case EDataType.SeniorIosMulti:
                            mylist = CommonDataSource.SearchItemsSeniorIosMulti;
                            break;
                        case EDataType.SeniorHunter:
                            mylist = CommonDataSource.SearchItemsSeniorHunter;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged and mylist keeps its previous content, the empty initial
                    // collection on the constructor path.
                    LogHelper.Log.Print.Error("初始化推广类型失败", ex);
                }
            }
        }
        /// <summary>
        /// 搜索项目
        /// </summary>
        public int MyIndex
        {
            // Same value as the public SerialNumber field.
            get { return SerialNumber; }
            set
            {
                // Stores the number, then writes it with a trailing colon into both the edit label
                // and the summary label. Example: setting MyIndex to 3 shows "3:" in both.
                SerialNumber = value;
                Label_Index.Content = MyIndex + ":";
                // set__DisplayValue later overwrites DisplayIndex with its own suffix each time
                // the row switches to summary mode.
                DisplayIndex.Content = MyIndex + ":";
            }
        }

        /// <summary>
        /// 获取搜索参数
        /// </summary>
        public MSearchItem MySearchModel
        {
            // Builds a new item on each read from the current combo boxes and editor. Nothing is
            // cached, so a read right after the user edits a field reflects the edit.
            get
            {
                // Any exception in the steps below, including the sign cast in MySearchSign, makes
                // the getter return null instead of throwing.
                try
                {
                    // A new MSearchItem on every read, so callers can keep or modify the result
                    // without affecting the row.
                    MSearchItem result = new MSearchItem();
                    // Name, table (DType) and value type all come from the column's attached
                    // metadata. This is the same table/column pair that SetSearchContorlItem
                    // matches when restoring.
                    result.ColumnName = MyColumn.AttachSearchColumnData().Name;
                    result.TableName = MyColumn.AttachSearchColumnData().DType;
                    // The value type is saved with the item, and RestoreValue switches on this
                    // saved type, not on the column selected at restore time.
                    result.ValueType = MyColumn.AttachSearchColumnData().ValueType;
                    // Reads the selected sign. If the sign box has no selection the cast inside
                    // MySearchSign throws, and the catch below turns that into null.
                    result.Sign = this.MySearchSign;
                    // Stored keys, not display text: converted Tags for check boxes, parsed
                    // numbers, split text pieces or formatted dates.
                    result.ValueList = GetValueList();

                    // An empty list means no usable condition: nothing ticked, a check-box column
                    // without options, or no date set. A free-text box left at its default text
                    // still yields one empty string, so that case is not null.
                    if (result.ValueList.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    // Logged and reported as null, the same result as an empty condition, so
                    // callers cannot tell a failure from an unfilled row.
                    LogHelper.Log.Print.Error("获取查询条件出错", ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// 关系符号
        /// </summary>
        public ESqlSearchSign MySearchSign
        {
            get
            {
                // SelectedItem is a SearchSignItem whether the box was filled through Items by the
                // column handler or through ItemsSource by SetSearchContorlItem. A null selection
                // makes this line throw.
                return ((SearchSignItem)ComboBox_where.SelectedItem).SqlSearchSign;
            }
        }
        /// <summary>
        /// Wraps a sign so ComboBox_where displays readable text through ToString while
        /// MySearchSign reads the enum back from the selection.
        /// </summary>
        class SearchSignItem
        {
            /// <summary>
            /// Backing value of SqlSearchSign, set once by the constructor.
            /// </summary>
            private ESqlSearchSign _SqlSearchSign;
            public SearchSignItem(ESqlSearchSign type)
            {
                // Set through the property; no validation, so any enum value is accepted.
                this.SqlSearchSign = type;
            }
            public ESqlSearchSign SqlSearchSign
            {
                // Read by MySearchSign and by the sign-matching loop in SetSearchContorlItem.
                get { return _SqlSearchSign; }
                set { _SqlSearchSign = value; }
            }
            public override string ToString()
            {
                // The display text comes from the sign's attached binder data. get__WhereToString
                // later reads the same text back from ComboBox_where.Text.
                return SqlSearchSign.GetAttachBinderData();
            }
            /// <summary>
            /// Both overrides defer to object, so two wrappers of the same sign are different
            /// items. For that reason SetSearchContorlItem compares SqlSearchSign values instead of
            /// the wrappers themselves.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }
        }
        /// <summary>
        /// Wraps a column enum so ComboBox_columns shows its description. The column handler and
        /// SetSearchContorlItem read Column back from the selected or enumerated wrapper.
        /// </summary>
        class SearchColumnItem
        {
            /// <summary>
            /// Backing value of Column, set once by the constructor.
            /// </summary>
            private EAdSearchAll _Column;
            public SearchColumnItem(EAdSearchAll C)
            {

                // Stored through the property; any enum value is accepted without checks.
                this.Column = C;
            }
            public EAdSearchAll Column
            {
                // Read by the column handler to set MyColumn, and by SetSearchContorlItem to find
                // the saved column.
                get { return _Column; }
                set { _Column = value; }
            }
            public override string ToString()
            {
                // Display text is the description from the column metadata, which
                // set__DisplayValue also shows in the summary.
                return _Column.AttachSearchColumnData().Description;
            }
            /// <summary>
            /// Reference equality as with SearchSignItem. The restore path therefore matches on
            /// Column, not on wrapper equality.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// 还原搜索控件
        /// </summary>
        /// <param name="modelValue"></param>
        public void SetSearchContorlItem(MSearchItem modelValue)
        {
            // Restores a saved condition in four steps: map TableName and ColumnName to a column
            // of this tab, select it, pick the saved sign, then refill the values through
            // RestoreValue. When the gate fails nothing changes.
            if (Obfuscator.Hidden.Check(348))
            {
                try
                {
                    // new EAdSearchAll() is the enum's zero value. It stays zero when no table or
                    // column branch matches, and the column search below then looks for a column
                    // with that name.
                    EAdSearchAll _EAdsearchAll = new EAdSearchAll();
                    // Table and column names are compared with strings from Hidden.Text. Each
                    // table branch first requires that the table belongs to SelectedTab.
                    string tableName = modelValue.TableName;
                    string columnName = modelValue.ColumnName;

                    if (tableName == Obfuscator.Hidden.Text(14722))
                    {
                        // 计划
                        if (SelectedTab != EDataType.Plan)
                        {
                            // A condition saved for another data type is dropped entirely: no
                            // column is selected and no values are restored. Every table branch
                            // below has the same guard for its own tab.
                            return;
                        }
                        // Within a branch the first matching column name wins. A name matching
                        // none leaves _EAdsearchAll at its zero value.
                        if (columnName == Obfuscator.Hidden.Text(15330))
                            _EAdsearchAll = EAdSearchAll.eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(15344))
                            _EAdsearchAll = EAdSearchAll.eacAdId;
                        else if (columnName == Obfuscator.Hidden.Text(15356))
                            _EAdsearchAll = EAdSearchAll.eacAdName;
                        else if (columnName == Obfuscator.Hidden.Text(15372))
                            _EAdsearchAll = EAdSearchAll.eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(15400))
                            _EAdsearchAll = EAdSearchAll.eacAdProgress;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14740))
                    {
                        // 单元
                        if (SelectedTab != EDataType.Group)
                        {
                            // Group-table conditions are accepted only on a Group row.
                            return;
                        }
                        // Group columns: status, id, name and the platform column that
                        // AddCheckItems fills from AdPlatformOSSource.
                        if (columnName == Obfuscator.Hidden.Text(15420))
                            _EAdsearchAll = EAdSearchAll.eacAdPauseStatus_pic;
                        else if (columnName == Obfuscator.Hidden.Text(15434))
                            _EAdsearchAll = EAdSearchAll.eacAdId_pic;
                        else if (columnName == Obfuscator.Hidden.Text(15446))
                            _EAdsearchAll = EAdSearchAll.eacAdDefaultStatus_pic;
                        else if (columnName == Obfuscator.Hidden.Text(15474))
                            _EAdsearchAll = EAdSearchAll.eacAdName_pic;
                        else if (columnName == Obfuscator.Hidden.Text(15488))
                            _EAdsearchAll = EAdSearchAll.eacAdProbabilityRelease_pic;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14760))
                    {
                        // 创意
                        if (SelectedTab != EDataType.Idea)
                        {
                            // Idea-table conditions are accepted only on an Idea row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(15516))
                            _EAdsearchAll = EAdSearchAll.eacAdPauseStatus_idea;
                        else if (columnName == Obfuscator.Hidden.Text(15530))
                            _EAdsearchAll = EAdSearchAll.eacAdId_idea;
                        else if (columnName == Obfuscator.Hidden.Text(15544))
                            _EAdsearchAll = EAdSearchAll.eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(15558))
                            _EAdsearchAll = EAdSearchAll.eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(15578))
                            _EAdsearchAll = EAdSearchAll.eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(15596))
                            _EAdsearchAll = EAdSearchAll.eacAdDefaultStatus_idea;
                        else if (columnName == Obfuscator.Hidden.Text(15624))
                            _EAdsearchAll = EAdSearchAll.eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(15638))
                        {
                            // This is the only branch that does more than choose a column.
                            _EAdsearchAll = EAdSearchAll.eacAdLinkAdPCUrl;
                            // Blanks TableName on the caller's own model object, so the caller
                            // sees the change. RestoreValue, which receives the same object, reads
                            // only ValueType and ValueList.
                            modelValue.TableName = "";
                        }
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14778))
                    {
                        // 关键词
                        if (SelectedTab != EDataType.Keyword)
                        {
                            // Keyword-table conditions are accepted only on a Keyword row.
                            return;
                        }
                        // Keyword columns include several price columns and the match type column
                        // that AddCheckItems fills from MatchTypeSource.
                        if (columnName == Obfuscator.Hidden.Text(15652))
                            _EAdsearchAll = EAdSearchAll.eacAdPauseStatus_keyW;
                        else if (columnName == Obfuscator.Hidden.Text(15666))
                            _EAdsearchAll = EAdSearchAll.eacAdId_keyW;
                        else if (columnName == Obfuscator.Hidden.Text(15678))
                            _EAdsearchAll = EAdSearchAll.eacAdDefaultStatus_keyW;
                        else if (columnName == Obfuscator.Hidden.Text(15706))
                            _EAdsearchAll = EAdSearchAll.eacAdName_keyW;
                        else if (columnName == Obfuscator.Hidden.Text(15720))
                            _EAdsearchAll = EAdSearchAll.eacAdPrice;
                        else if (columnName == Obfuscator.Hidden.Text(15738))
                            _EAdsearchAll = EAdSearchAll.eacAdMatchType;
                        else if (columnName == Obfuscator.Hidden.Text(15760))
                            _EAdsearchAll = EAdSearchAll.eacAdMAXPrice;
                        else if (columnName == Obfuscator.Hidden.Text(15780))
                            _EAdsearchAll = EAdSearchAll.eacAdMobilePrice;
                        else if (columnName == Obfuscator.Hidden.Text(15794))
                            _EAdsearchAll = EAdSearchAll.eacAdPriceFactor;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14802))
                    {
                        // android
                        if (SelectedTab != EDataType.Android)
                        {
                            // Android-table conditions are accepted only on an Android row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(15808))
                            _EAdsearchAll = EAdSearchAll.eacAdId_android;
                        else if (columnName == Obfuscator.Hidden.Text(15830))
                            _EAdsearchAll = EAdSearchAll.eacAd_android_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(15870))
                            _EAdsearchAll = EAdSearchAll.eacAd_android_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(15906))
                            _EAdsearchAll = EAdSearchAll.eacAdDefaultStatus_android;
                        else if (columnName == Obfuscator.Hidden.Text(15934))
                            _EAdsearchAll = EAdSearchAll.eacAdAndroidAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(15948))
                            _EAdsearchAll = EAdSearchAll.eacAd_android_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(15962))
                            _EAdsearchAll = EAdSearchAll.eacAd_android_eacAdDescription2;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14826))
                    {
                        // ios
                        if (SelectedTab != EDataType.IOS)
                        {
                            // Conditions from this iOS table are accepted only when SelectedTab is
                            // EDataType.IOS, not SeniorIos.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(15976))
                            _EAdsearchAll = EAdSearchAll.eacAdId_iphone;
                        else if (columnName == Obfuscator.Hidden.Text(15998))
                            _EAdsearchAll = EAdSearchAll.eacAd_iphone_mobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(16030))
                            _EAdsearchAll = EAdSearchAll.eacAdDefaultStatus_iphone;
                        else if (columnName == Obfuscator.Hidden.Text(16058))
                            _EAdsearchAll = EAdSearchAll.eacAdIphoneAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16072))
                            _EAdsearchAll = EAdSearchAll.eacAd_iphone_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(16086))
                            _EAdsearchAll = EAdSearchAll.eacAd_iphone_eacAdDescription2;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14842))
                    {
                        // 电话
                        if (SelectedTab != EDataType.Phone)
                        {
                            // Phone-table conditions are accepted only on a Phone row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(16100))
                            _EAdsearchAll = EAdSearchAll.eacAdId_phone;
                        else if (columnName == Obfuscator.Hidden.Text(16120))
                            _EAdsearchAll = EAdSearchAll.eacAdDefaultStatus_phone;
                        else if (columnName == Obfuscator.Hidden.Text(16148))
                            _EAdsearchAll = EAdSearchAll.eacAdPhoneAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16162))
                            _EAdsearchAll = EAdSearchAll.eacAd_phone_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(16176))
                            _EAdsearchAll = EAdSearchAll.eacAd_phone_mobileTitle;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14862))
                    {
                        // 子链推广
                        if (SelectedTab != EDataType.Sublink)
                        {
                            // Sublink-table conditions are accepted only on a Sublink row.
                            return;
                        }
                        // One of the sublink branches maps to a column whose name uses a different
                        // prefix from the others (eacAd_zilian_eacAdShowProgress). The enum value
                        // is used as it stands.
                        if (columnName == Obfuscator.Hidden.Text(16190))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdIdeaCount;
                        else if (columnName == Obfuscator.Hidden.Text(16218))
                            _EAdsearchAll = EAdSearchAll.eacAd_zilian_eacAdShowProgress;
                        else if (columnName == Obfuscator.Hidden.Text(16244))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdKeywordAdvTag;
                        else if (columnName == Obfuscator.Hidden.Text(16272))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdPromotionHidine;
                        else if (columnName == Obfuscator.Hidden.Text(16298))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdCuploadflag;
                        else if (columnName == Obfuscator.Hidden.Text(16326))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdMatchType;
                        else if (columnName == Obfuscator.Hidden.Text(16352))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdMatchPromotionSource;
                        else if (columnName == Obfuscator.Hidden.Text(16380))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdCreateTime;
                        else if (columnName == Obfuscator.Hidden.Text(16406))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16434))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16448))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdImgLink;
                        else if (columnName == Obfuscator.Hidden.Text(16462))
                            _EAdsearchAll = EAdSearchAll.eacAd_sublink_eacAdWirelessImgLink;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14886))
                    {
                        // 特色属性推广-highLight
                        if (SelectedTab != EDataType.Highlight)
                        {
                            // Highlight-table conditions are accepted only on a Highlight row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(16476))
                            _EAdsearchAll = EAdSearchAll.highLight_eacAdStart;
                        else if (columnName == Obfuscator.Hidden.Text(16490))
                            _EAdsearchAll = EAdSearchAll.highLight_eacAdEnd;
                        else if (columnName == Obfuscator.Hidden.Text(16504))
                            _EAdsearchAll = EAdSearchAll.highLight_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16532))
                            _EAdsearchAll = EAdSearchAll.highLight_eacAdPauseStatus;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14914))
                    {
                        // 样式
                        if (SelectedTab != EDataType.SeniorCss)
                        {
                            // Style-table conditions are accepted only on a SeniorCss row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(16546))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorId;
                        else if (columnName == Obfuscator.Hidden.Text(16560))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorCss;
                        else if (columnName == Obfuscator.Hidden.Text(16582))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorExtensionCssStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16604))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorExtensionCss;
                        else if (columnName == Obfuscator.Hidden.Text(16626))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorLinkAdMUrl;
                        else if (columnName == Obfuscator.Hidden.Text(16644))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorAdvTag;
                        else if (columnName == Obfuscator.Hidden.Text(16666))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16694))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16708))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorIsInheritNav;
                        else if (columnName == Obfuscator.Hidden.Text(16722))
                            _EAdsearchAll = EAdSearchAll.eacAdSeniorSkin;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14942))
                    {
                        // android 移动创意方案
                        if (SelectedTab != EDataType.SeniorAndroid)
                        {
                            // Accepted only on a SeniorAndroid row; the Android table above
                            // belongs to the plain Android tab.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(16736))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(16750))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(16772))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(16798))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(16816))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdAppName;
                        else if (columnName == Obfuscator.Hidden.Text(16838))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(16878))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16906))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(16920))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(16934))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(14978))
                    {
                        // 图片链接
                        if (SelectedTab != EDataType.SeniorImgLink)
                        {
                            // Image-link conditions are accepted only on a SeniorImgLink row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(16948))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(16962))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(16982))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(17000))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(17022))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdImgLink1;
                        else if (columnName == Obfuscator.Hidden.Text(17050))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdImgLink2;
                        else if (columnName == Obfuscator.Hidden.Text(17076))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdImgLink3;
                        else if (columnName == Obfuscator.Hidden.Text(17104))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(17130))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(17158))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(17172))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(17186))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_imglink_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15014))
                    {
                        // 黄金展位
                        if (SelectedTab != EDataType.SeniorGolden)
                        {
                            // Golden-booth conditions are accepted only on a SeniorGolden row.
                            return;
                        }
                        // Ten numbered title/url column pairs plus the shared columns. Each
                        // numbered item has its own table string, so item 3's title cannot match
                        // item 4's.
                        if (columnName == Obfuscator.Hidden.Text(17200))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(17214))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(17234))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(17252))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(17274))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem1Title;
                        else if (columnName == Obfuscator.Hidden.Text(17284))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem1Url;
                        else if (columnName == Obfuscator.Hidden.Text(17314))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem2Title;
                        else if (columnName == Obfuscator.Hidden.Text(17342))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem2Url;
                        else if (columnName == Obfuscator.Hidden.Text(17372))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem3Title;
                        else if (columnName == Obfuscator.Hidden.Text(17400))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem3Url;
                        else if (columnName == Obfuscator.Hidden.Text(17430))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem4Title;
                        else if (columnName == Obfuscator.Hidden.Text(17458))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem4Url;
                        else if (columnName == Obfuscator.Hidden.Text(17468))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem5Title;
                        else if (columnName == Obfuscator.Hidden.Text(17498))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem5Url;
                        else if (columnName == Obfuscator.Hidden.Text(17526))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem6Title;
                        else if (columnName == Obfuscator.Hidden.Text(17556))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem6Url;
                        else if (columnName == Obfuscator.Hidden.Text(17584))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem7Title;
                        else if (columnName == Obfuscator.Hidden.Text(17614))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem7Url;
                        else if (columnName == Obfuscator.Hidden.Text(17642))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem8Title;
                        else if (columnName == Obfuscator.Hidden.Text(17652))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem8Url;
                        else if (columnName == Obfuscator.Hidden.Text(17682))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem9Title;
                        else if (columnName == Obfuscator.Hidden.Text(17710))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem9Url;
                        else if (columnName == Obfuscator.Hidden.Text(17740))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem10Title;
                        else if (columnName == Obfuscator.Hidden.Text(17768))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdItem10Url;
                        else if (columnName == Obfuscator.Hidden.Text(17798))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(17826))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(17854))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(17868))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(17882))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_golden_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15048))
                    {
                        // android 多应用
                        if (SelectedTab != EDataType.SeniorAndroidMulti)
                        {
                            // Accepted only on a SeniorAndroidMulti row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(17896))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(17910))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(17928))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(17950))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(17974))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdAppName1;
                        else if (columnName == Obfuscator.Hidden.Text(18016))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdAppName2;
                        else if (columnName == Obfuscator.Hidden.Text(18040))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdAppName3;
                        else if (columnName == Obfuscator.Hidden.Text(18082))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdAppName4;
                        else if (columnName == Obfuscator.Hidden.Text(18106))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(18148))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(18176))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(18190))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(18204))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_android_multi_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15094))
                    {
                        // 展位创意方案
                        if (SelectedTab != EDataType.SeniorBooth)
                        {
                            // Booth conditions are accepted only on a SeniorBooth row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(18218))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(18232))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(18250))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(18272))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(18296))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdItem1Title;
                        else if (columnName == Obfuscator.Hidden.Text(18324))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdItem1Url;
                        else if (columnName == Obfuscator.Hidden.Text(18350))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdItem2Title;
                        else if (columnName == Obfuscator.Hidden.Text(18374))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdItem2Url;
                        else if (columnName == Obfuscator.Hidden.Text(18402))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdItem3Title;
                        else if (columnName == Obfuscator.Hidden.Text(18428))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdItem3Url;
                        else if (columnName == Obfuscator.Hidden.Text(18452))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(18480))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_extensionModuleItemId;
                        else if (columnName == Obfuscator.Hidden.Text(18506))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(18534))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(18548))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(18562))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booth_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15126))
                    {
                        // banner
                        if (SelectedTab != EDataType.SeniorBanner)
                        {
                            // Banner conditions are accepted only on a SeniorBanner row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(18576))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(18590))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(18610))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(18628))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(18650))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdImage1;
                        else if (columnName == Obfuscator.Hidden.Text(18674))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdImage2;
                        else if (columnName == Obfuscator.Hidden.Text(18700))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdImage3;
                        else if (columnName == Obfuscator.Hidden.Text(18724))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdLink1;
                        else if (columnName == Obfuscator.Hidden.Text(18750))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdLink2;
                        else if (columnName == Obfuscator.Hidden.Text(18774))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(18800))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(18828))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(18842))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(18856))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_banner_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15160))
                    {
                        // 预约
                        if (SelectedTab != EDataType.SeniorBooking)
                        {
                            // Booking conditions are accepted only on a SeniorBooking row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(18870))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(18884))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(18904))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(18922))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(18944))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem1Title;
                        else if (columnName == Obfuscator.Hidden.Text(18968))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem1Url;
                        else if (columnName == Obfuscator.Hidden.Text(18998))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem2Title;
                        else if (columnName == Obfuscator.Hidden.Text(19024))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem2Url;
                        else if (columnName == Obfuscator.Hidden.Text(19048))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem3Title;
                        else if (columnName == Obfuscator.Hidden.Text(19078))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem3Url;
                        else if (columnName == Obfuscator.Hidden.Text(19104))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem4Title;
                        else if (columnName == Obfuscator.Hidden.Text(19128))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdItem4Url;
                        else if (columnName == Obfuscator.Hidden.Text(19158))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(19184))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19212))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19226))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(19240))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_booking_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15196))
                    {
                        // 详情推广
                        if (SelectedTab != EDataType.SeniorDetail)
                        {
                            // Detail conditions are accepted only on a SeniorDetail row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(19254))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19268))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19288))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(19306))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(19328))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdItem1Title;
                        else if (columnName == Obfuscator.Hidden.Text(19352))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdItem1Url;
                        else if (columnName == Obfuscator.Hidden.Text(19382))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdItem2Title;
                        else if (columnName == Obfuscator.Hidden.Text(19406))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdItem2Url;
                        else if (columnName == Obfuscator.Hidden.Text(19436))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdItem3Title;
                        else if (columnName == Obfuscator.Hidden.Text(19460))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdItem3Url;
                        else if (columnName == Obfuscator.Hidden.Text(19490))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19518))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19532))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(19546))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_detail_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15230))
                    {
                        // 嵌入搜索
                        if (SelectedTab != EDataType.SeniorHunter)
                        {
                            // Accepted only on a SeniorHunter row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(19560))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19574))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19594))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(19612))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(19634))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(19644))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19672))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19686))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(19700))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_hunter_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15264))
                    {
                        // ios
                        if (SelectedTab != EDataType.SeniorIos)
                        {
                            // Accepted only on a SeniorIos row, separate from the plain IOS branch
                            // above.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(19714))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19728))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19750))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(19776))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(19794))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdAppName;
                        else if (columnName == Obfuscator.Hidden.Text(19816))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(19848))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19876))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(19890))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(19904))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_eacAdCreateTime;
                    }
                    else if (tableName == Obfuscator.Hidden.Text(15292))
                    {
                        // ios 多应用
                        if (SelectedTab != EDataType.SeniorIosMulti)
                        {
                            // Accepted only on a SeniorIosMulti row.
                            return;
                        }
                        if (columnName == Obfuscator.Hidden.Text(19918))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19932))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdMobileTitle;
                        else if (columnName == Obfuscator.Hidden.Text(19950))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdDescription1;
                        else if (columnName == Obfuscator.Hidden.Text(19972))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdDescription2;
                        else if (columnName == Obfuscator.Hidden.Text(19996))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdAppName1;
                        else if (columnName == Obfuscator.Hidden.Text(20030))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdAppName2;
                        else if (columnName == Obfuscator.Hidden.Text(20054))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdAppName3;
                        else if (columnName == Obfuscator.Hidden.Text(20088))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdAppName4;
                        else if (columnName == Obfuscator.Hidden.Text(20112))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_EAdProgress;
                        else if (columnName == Obfuscator.Hidden.Text(20146))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdDefaultStatus;
                        else if (columnName == Obfuscator.Hidden.Text(20174))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdPauseStatus;
                        else if (columnName == Obfuscator.Hidden.Text(20188))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_extensionModuleUse;
                        else if (columnName == Obfuscator.Hidden.Text(20202))
                            _EAdsearchAll = EAdSearchAll.eacAd_senior_ios_multi_eacAdCreateTime;
                    }

                    // Sign wrappers for the matched column. The list is filled only inside a
                    // match, so it stays empty when no column matches.
                    List<SearchSignItem> superType = new List<SearchSignItem>();
                    // Elements are SearchColumnItem because InitColumns built the view from them.
                    foreach (var val in ComboBox_columns.ItemsSource)
                    {
                        // The as-cast gives null for any other element type, and the next line
                        // would then throw; the catch at the end logs it.
                        SearchColumnItem vi = val as SearchColumnItem;
                        EAdSearchAll itesm = vi.Column;
                        // Compares columns by their enum name text; the first column whose name
                        // matches is taken.
                        if (itesm.ToString().Equals(_EAdsearchAll.ToString()))
                        {
                            // Raises SelectionChanged when this differs from the current item. The
                            // handler then rebuilds the sign items and StackPanelContent for the
                            // column before any value is restored. Reselecting the current column
                            // raises nothing, and the existing editor is kept.
                            ComboBox_columns.SelectedItem = val;
                            // After a selection change the handler has left ItemsSource null and
                            // filled Items, so clearing Items is allowed here.
                            ComboBox_where.Items.Clear();
                            // Same DicAdWheres lookup the column handler uses, so the restored
                            // choices equal those a user would see.
                            foreach (var types in DicAdWheres.Value[vi.Column])
                            {
                                superType.Add(new SearchSignItem(types));
                            }
                            // The sign box is now bound to a list instead of filled through Items.
                            // The column handler sets ItemsSource back to null on the next column
                            // change.
                            ComboBox_where.ItemsSource = superType;
                            // Fallback to the first allowed sign, which stays selected when the
                            // saved sign is not among the allowed ones.
                            ComboBox_where.SelectedIndex = 0;

                            break;
                        }
                    }

                    // Picks the saved sign by value, since wrappers compare by reference and a new
                    // wrapper would never equal an existing item.
                    foreach (var val in ComboBox_where.ItemsSource)
                    {
                        if ((val as SearchSignItem).SqlSearchSign == modelValue.Sign)
                        {
                            ComboBox_where.SelectedItem = val;
                            break;
                        }
                    }

                    // Runs last because it only fills controls already in StackPanelContent, which
                    // the column selection above has just rebuilt.
                    RestoreValue(modelValue);
                }
                catch (Exception ex)
                {
                    // Any failure is logged; whatever was selected before the exception remains.
                    LogHelper.Log.Print.Error(ex);
                }
            }

        }

        /// <summary>
        /// 还原值
        /// </summary>
        /// <param name="a"></param>
        private void RestoreValue(MSearchItem a)
        {
            // Gate; when it fails the editor keeps the blank state the column handler gave it.
            if (Obfuscator.Hidden.Check(352))
            {
                try
                {
                    // Switches on the saved value type, not on MyColumn. If the two differ, the
                    // loops below find no control of the expected type and set nothing.
                    switch (a.ValueType)
                    {
                        case SearchColumnValueType.CheckBox:
                            // Boxes are those built by AddCheckItems for the column just selected.
                            foreach (UIElement item in StackPanelContent.Children)
                            {
                                // Exact type test, so only controls created as plain CheckBox take
                                // part.
                                if (item.GetType() == typeof(CheckBox))
                                {
                                    CheckBox check = item as CheckBox;
                                    // Every check box whose Tag value equals any saved value gets
                                    // ticked. Boxes that match nothing are left as they are, not
                                    // cleared.
                                    foreach (string value in a.ValueList)
                                    {
                                        // Tag goes through the same SearchColumnSigns.Value call
                                        // as GetValueList, so a saved key ticks the box that
                                        // produced it. Example: a ValueList of two keys ticks
                                        // exactly the two boxes whose converted Tags equal them.
                                        if (SearchColumnSigns.Value(check.Tag).Equals(value))
                                        {
                                            // Only sets ticks, never clears them; this relies on
                                            // the handler having just created unticked boxes.
                                            check.IsChecked = true;
                                        }
                                    }
                                }
                            }
                            break;
                        case SearchColumnValueType.Number:
                            // The Number editor built by the column handler is a single MyTextBox.
                            foreach (UIElement item in StackPanelContent.Children)
                            {
                                if (item.GetType() == typeof(MyTextBox))
                                {
                                    MyTextBox box = item as MyTextBox;
                                    // Only the first saved value is used. An empty ValueList
                                    // throws here, the catch logs it, and the box keeps its text.
                                    string value = a.ValueList[0];
                                    // A value equal to this Hidden.Text string is shown as an
                                    // empty box; any other value is shown exactly as saved.
                                    if (value == Obfuscator.Hidden.Text(20216))
                                    {
                                        box.Text = "";
                                    }
                                    else
                                    {
                                        box.Text = value;
                                    }
                                }
                            }
                            break;
                        case SearchColumnValueType.TextBox:
                            // The TextBox editor is one multi-line MyTextBox, and all saved values
                            // go into it.
                            foreach (UIElement item in StackPanelContent.Children)
                            {
                                if (item.GetType() == typeof(MyTextBox))
                                {
                                    MyTextBox box = item as MyTextBox;
                                    string value = "";
                                    // isOne marks the first value so the separator goes only
                                    // between values. Example: values a, b, c with separator S
                                    // become aSbSc.
                                    bool isOne = true;
                                    foreach (string val in a.ValueList)
                                    {
                                        if (!isOne)
                                        {
                                            // Separator string from Hidden.Text placed before
                                            // every value after the first.
                                            value += Obfuscator.Hidden.Text(20222);
                                        }
                                        else
                                        {
                                            isOne = false;
                                        }
                                        value += val;
                                    }
                                    // Each MyTextBox found gets the whole joined text.
                                    box.Text = value;
                                }
                            }
                            break;
                        case SearchColumnValueType.DatePicker:
                            // The DatePicker editor holds one picker, and only the first saved
                            // value is applied.
                            foreach (UIElement item in StackPanelContent.Children)
                            {
                                // Convert.ToDateTime parses with the current culture and throws
                                // FormatException on text it cannot read. The catch logs that, and
                                // the picker stays empty.
                                if (item.GetType() == typeof(DatePicker))
                                {
                                    (item as DatePicker).SelectedDate = Convert.ToDateTime(a.ValueList[0]);
                                    // Stops after the first picker, so any later picker would keep
                                    // its date.
                                    break;
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Logged with a message from Hidden.Text; a partial restore stays on screen.
                    LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(20230), ex);
                }
            }

        }

        /// <summary>
        /// 使用keys列表返回搜索项
        /// </summary>
        private List<string> GetValueList()
        {
            // Starts empty and is returned even after an exception, holding the keys added before
            // it.
            List<string> keys = new List<string>();
            try
            {
                // Reads the type from MyColumn, so the controls in StackPanelContent are taken to
                // be those built for the same column by the selection handler.
                SearchColumnValueType tag = MyColumn.AttachSearchColumnData().ValueType;
                switch (tag)
                {
                    //选择
                    case SearchColumnValueType.CheckBox:
                        // Collects keys from every ticked box, in panel order, which is the order
                        // of the option source.
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(CheckBox))
                            {
                                CheckBox check = item as CheckBox;
                                // IsChecked is nullable; the boxes made in AddCheckItems are
                                // two-state, so the cast sees true or false.
                                if ((bool)check.IsChecked)
                                {
                                    // Stores the converted Tag, not the visible label, so saved
                                    // conditions survive changes to option text.
                                    keys.Add(SearchColumnSigns.Value(check.Tag));
                                }
                            }
                        }
                        break;
                    //数值
                    case SearchColumnValueType.Number:
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox box = item as MyTextBox;
                                // Three outcomes per number box: text equal to DefaultText maps to
                                // one fixed Hidden.Text string; an empty box whose DefaultText
                                // equals a given Hidden.Text value maps to another; anything else
                                // is parsed as a number.
                                if (box.Text == box.DefaultText)
                                {
                                    // An untouched box still yields one key, so MySearchModel does
                                    // not return null for it.
                                    keys.Add(Obfuscator.Hidden.Text(20254));
                                }
                                else if (Obfuscator.Hidden.Text(20260) == box.DefaultText && box.Text == "")
                                {
                                    // Only reached for an empty box whose DefaultText matches the
                                    // compared string; other empty boxes fall through to the
                                    // numeric parse.
                                    keys.Add(Obfuscator.Hidden.Text(20274));
                                }
                                else
                                {
                                    double val = MyConvert.ToDouble(box.Text);
                                    keys.Add(val.ToString());
                                }
                            }
                        }
                        break;
                    //自由输入
                    case SearchColumnValueType.TextBox:
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox box = item as MyTextBox;
                                // Text still equal to DefaultText counts as one empty value, not
                                // none, so MySearchModel returns an item carrying a single empty
                                // string.
                                if (box.Text != box.DefaultText)
                                {
                                    // Splits on a Hidden.Text separator and drops empty pieces;
                                    // each piece is then trimmed and blank ones skipped. Example:
                                    // with separator S, " a S S b " gives a and b.
                                    string[] values = box.Text.Split(new string[] { Obfuscator.Hidden.Text(20280) }, StringSplitOptions.RemoveEmptyEntries); ;
                                    for (int i = 0; i < values.Count(); i++)
                                    {
                                        string s = values[i];
                                        // Drops pieces made only of whitespace, which
                                        // RemoveEmptyEntries alone would keep.
                                        if (!string.IsNullOrEmpty(s.Trim()))
                                        {
                                            keys.Add(s.Trim());
                                        }
                                    }

                                    //最多1000个
                                    if (keys.Count > 1000)
                                    {
                                        // Keeps only the first 1000 keys. Example: 1205 pieces run
                                        // RemoveRange(1000, 205) and leave indexes 0–999. The
                                        // check counts every key collected so far, so it caps the
                                        // running total.
                                        keys.RemoveRange(1000, keys.Count - 1000);
                                    }
                                }
                                else
                                {
                                    // A box at its default text adds one empty string, so
                                    // ValueList has count 1.
                                    keys.Add("");
                                }
                            }
                        }
                        break;
                    //日期
                    case SearchColumnValueType.DatePicker:
                        // A date row produces at most one key per picker.
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(DatePicker))
                            {
                                // An unset date adds nothing, so a date row without a date gives
                                // an empty list and MySearchModel returns null.
                                if ((item as DatePicker).SelectedDate.HasValue)
                                {
                                    // Formatted with a Hidden.Text format string. RestoreValue
                                    // reads it back with Convert.ToDateTime, so the format must
                                    // stay parseable in the running culture for the round trip.
                                    keys.Add((item as DatePicker).SelectedDate.Value.ToString(Obfuscator.Hidden.Text(20288)));
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged; the keys gathered before the failure are still returned.
                LogHelper.Log.Print.Error(ex);
            }
            // Never null: the list was created before the try.
            return keys;
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        private void set__DisplayValue()
        {
            // Replaces the text set by MyIndex with the index plus a Hidden.Text suffix for
            // summary mode.
            DisplayIndex.Content = MyIndex + Obfuscator.Hidden.Text(20312);
            // Column description from the metadata, the same text the column box shows.
            DisplayName.Content = MyColumn.AttachSearchColumnData().Description;
            // Sign wording, with two specific signs rephrased by get__WhereToString.
            DisplayWhere.Content = get__WhereToString();
            // Display text, not stored keys: labels for check boxes and the typed lines for free
            // text.
            DisplayValue.Text = get__Values();
            // get__Values runs a second time for the tooltip; both calls read the same controls,
            // so the text and tooltip match.
            DisplayValue.ToolTip = get__Values();
        }

        /// <summary>
        /// 获取条件符号的中文
        /// </summary>
        /// <returns></returns>
        private string get__WhereToString()
        {
            // Starts from the sign box's displayed text, which is SearchSignItem.ToString of the
            // selection. Two specific texts are swapped for other Hidden.Text wording, and every
            // other text passes through unchanged.
            string result = ComboBox_where.Text;
            if (result == Obfuscator.Hidden.Text(20318))
            {
                return result = Obfuscator.Hidden.Text(20330);
            }
            else if (result == Obfuscator.Hidden.Text(20338))
            {
                return result = Obfuscator.Hidden.Text(20352);
            }
            return result;
        }

        /// <summary>
        /// 刷新控件显示
        /// </summary>
        /// <param name="status">是否是选择控件</param>
        public void RefreshControl(bool status)
        {
            // Records the mode before the panels switch.
            _OnOFF = status;
            // true shows the editor, an arrow cursor and a light grey F5F5F5 background.
            if (status)//选择
            {
                OptionPanel.Visibility = Visibility.Visible;
                DisplayPanel.Visibility = Visibility.Collapsed;

                // Arrow cursor in edit mode; the panel still forwards presses to EditorItemClick.
                MyPanel.Cursor = System.Windows.Input.Cursors.Arrow;
                MyPanel.Background = new SolidColorBrush(Color.FromRgb(0xF5, 0xF5, 0xF5));
            }
            else
            {
                // false hides the editor but keeps its controls and values, so switching back to
                // edit mode shows them unchanged.
                OptionPanel.Visibility = Visibility.Collapsed;
                DisplayPanel.Visibility = Visibility.Visible;

                // A hand cursor and no background in summary mode.
                MyPanel.Cursor = System.Windows.Input.Cursors.Hand;
                MyPanel.Background = null;

                // Recomputed each time the row leaves edit mode, so it reflects the latest edits.
                // It is not updated while the editor is shown.
                set__DisplayValue();
            }
        }

        /// <summary>
        ///  获取值
        /// </summary>
        /// <returns></returns>
        private string get__Values()
        {
            // Builds readable text for the summary panel, unlike GetValueList, which builds stored
            // keys.
            string result = "";
            try
            {
                SearchColumnValueType tag = MyColumn.AttachSearchColumnData().ValueType;
                switch (tag)
                {
                    //选择
                    case SearchColumnValueType.CheckBox:
                        // Labels of ticked boxes in panel order.
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(CheckBox))
                            {
                                CheckBox check = item as CheckBox;
                                if ((bool)check.IsChecked)
                                {
                                    // Adds the Hidden.Text separator only before the second and
                                    // later labels. Example: ticked A and C give A, then the
                                    // separator, then C.
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        result += Obfuscator.Hidden.Text(20362);
                                    }
                                    // Uses the visible Content, not the Tag, because this text is
                                    // for display.
                                    result += check.Content;
                                }
                            }
                        }
                        break;
                    //数值
                    case SearchColumnValueType.Number:
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            // Accepts TextBox or MyTextBox by exact type. Each match overwrites
                            // result, so the last matching control in the panel decides the text.
                            if ( item.GetType() == typeof(TextBox)|| item.GetType() == typeof(MyTextBox))
                            {
                                // Raw text as typed, not parsed, so the summary shows exactly what
                                // the user entered.
                                result = (item as TextBox).Text;// 返回文本框数值

                                if (( item as TextBox).Text == "")
                                {
                                    // An empty number box is shown as the literal 空 rather than
                                    // left blank.
                                    result = "空";
                                }
                            }
                        }

                        break;
                    //自由输入
                    case SearchColumnValueType.TextBox:
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(MyTextBox))
                            {
                                MyTextBox box = item as MyTextBox;
                                if (box.Text != box.DefaultText)
                                {
                                    // The summary splits on CR and LF characters, while
                                    // GetValueList splits on a Hidden.Text separator. Example:
                                    // "a\r\nb\r\n\r\nc" gives a, b and c, which are then joined
                                    // with a Hidden.Text string.
                                    string[] values = box.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                    result = string.Join(Obfuscator.Hidden.Text(20382), values);
                                }
                                else
                                {
                                    // A box at its default text shows nothing.
                                    result = "";
                                }

                            }
                        }

                        break;
                    //日期：范围
                    case SearchColumnValueType.DatePicker:
                        foreach (UIElement item in StackPanelContent.Children)
                        {
                            if (item.GetType() == typeof(DatePicker))
                            {
                                // Uses the picker's own displayed text in its long format, not the
                                // key format GetValueList stores.
                                result = (item as DatePicker).Text;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
               // Logged; whatever text was built before the failure is returned.
               LogHelper.Log.Print.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// 列表框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_columns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the gate fails a column change leaves MyColumn, the signs and the editor
            // untouched.
            if (!Obfuscator.Hidden.Check(356))
            {

            }
            else
            {
                try
                {
                    // SelectedItem can be null when the selection is cleared. The handler then
                    // returns, and MyColumn keeps the previous column.
                    SearchColumnItem c = ComboBox_columns.SelectedItem as SearchColumnItem;
                    if (c == null)
                    {
                        return;
                    }
                    // Set first because AddCheckItems and the value-type switch below read
                    // MyColumn.
                    MyColumn = c.Column;
                    // WPF allows Items to be cleared or added to only while ItemsSource is null,
                    // and SetSearchContorlItem may have bound the box to a list.
                    ComboBox_where.ItemsSource = null;
                    ComboBox_where.Items.Clear();

                    // Allowed signs come from DicAdWheres, keyed by column. If the lookup fails,
                    // the catch logs it before StackPanelContent is cleared, so the previous
                    // editor stays.
                    foreach (var value in DicAdWheres.Value[c.Column])
                    {
                        ComboBox_where.Items.Add(new SearchSignItem(value));
                    }
                    // The first allowed sign becomes the default; SetSearchContorlItem may replace
                    // it afterwards.
                    ComboBox_where.SelectedIndex = 0;
                    // Discards the previous editors, so values typed for the old column are lost
                    // on every column change.
                    StackPanelContent.Children.Clear();

                    switch (MyColumn.AttachSearchColumnData().ValueType)
                    {
                        //文本框
                        case SearchColumnValueType.TextBox:
                            // Free-text editor: a non-digit MyTextBox, 80 high, with scrollbars on
                            // demand.
                            MyTextBox box = new MyTextBox();
                            box.IsDigitalText = false;
                            box.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            box.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                            // AcceptsReturn lets Enter insert line breaks. get__Values splits the
                            // summary on those breaks.
                            box.AcceptsReturn = true;
                            box.Height = 80;
                            StackPanelContent.Children.Add(box);
                            break;
                        case SearchColumnValueType.CheckBox:
                            // Check-box columns go to AddCheckItems, which picks the option source
                            // by column.
                            AddCheckItems();
                            break;
                        case SearchColumnValueType.Number:
                            MyTextBox textDigital = new MyTextBox();
                            textDigital.IsDigitalText = true;
                            // Two specific column/table pairs get their own DefaultText.
                            // GetValueList compares the box text with DefaultText to tell an
                            // untouched box from a typed value.
                            if (MyColumn.AttachSearchColumnData().Name == Obfuscator.Hidden.Text(20388) && MyColumn.AttachSearchColumnData().DType == Obfuscator.Hidden.Text(20404))
                            {
                                textDigital.DefaultText = Obfuscator.Hidden.Text(20422);
                            }
                            else if (MyColumn.AttachSearchColumnData().Name == Obfuscator.Hidden.Text(20436) && MyColumn.AttachSearchColumnData().DType == Obfuscator.Hidden.Text(20454))
                            {
                                textDigital.DefaultText = Obfuscator.Hidden.Text(20478);
                            }
                            // A single-line number box; its DefaultText stays at whatever
                            // MyTextBox starts with unless one of the two cases above applies.
                            textDigital.Height = 25;
                            StackPanelContent.Children.Add(textDigital);
                            break;
                        case SearchColumnValueType.DatePicker:
                            // Long date format for the picker's display; get__Values shows this
                            // text in the summary.
                            DatePicker date = new DatePicker();
                            date.SelectedDateFormat = DatePickerFormat.Long;
                            date.Height = 25;
                            StackPanelContent.Children.Add(date);
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // Logged with a message from Hidden.Text; any step already done, such as a new
                    // sign list, stays.
                    LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(20494), ex);
                }
            }
        }
        /// <summary>
        /// 关系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_where_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            // Passes this row so the owner can remove it; the delegate must be assigned, since it
            // is called without a null test.
            RemoveItemClick(this);

        }

        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            // No row is passed; the owner creates and places the new row itself.
            AddItemClick();
        }

        /// <summary>
        /// 点击项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Fires on any mouse press on MyPanel, in edit or summary mode, and passes this row to
            // the owner.
            EditorItemClick(this);
        }
    }
}
