/*
 * Implements a popup for picking one account from a filtered, sorted list, and for marking
 * accounts as common or giving them remarks. When the window loads, ToLoadData builds row models
 * from the account list, applying the saved common-account and remark settings. Each row model is
 * kept both in AccountList, which the ListView shows, and in AccountDict, keyed by account ID, so
 * an edit made through the dictionary also shows in the list. Typing restarts a 50 ms timer, and
 * changing the search type filters at once; both reach FilterCollectionViewCore, which sets a
 * filter predicate on the same default collection view that carries the sort order. The caller
 * reads ReturnResult and ReturnData after the window closes.
 */
using Editor.Application.Manager;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.Setting;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;
using Pro.ExControls.Windows;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Editor.Application.Selector
{
    /// <summary>
    /// AccountSelector.xaml 的交互逻辑
    /// </summary>
    public partial class AccountSelector : PopupWindow
    {
        /// <summary>
        /// Account ID of the chosen row, set just before the window closes on a successful pick. It
        /// is reset to 0 when the selected item is not a row model.
        /// </summary>
        public long ReturnData = 0;

        /// <summary>
        /// True only when a row was picked with the Select button or by double-click. The caller
        /// checks this before using ReturnData.
        /// </summary>
        public bool ReturnResult = false;

        /// <summary>
        /// Rows shown in the ListView. The filter and the sort both work on the default collection
        /// view of this collection.
        /// </summary>
        private ObservableCollection<SelectAccountWindowModel> AccountList = null;

        /// <summary>
        /// Entries for the search-type combo. Values 0 and 1 are the fixed account and remark
        /// modes, and each distinct agent name adds an entry with Value 2.
        /// </summary>
        private ObservableCollection<SelectAccountComboxItem> AccountComboxList = null;

        /// <summary>
        /// Holds the same model instances as AccountList, keyed by account ID. Setting Common
        /// through this dictionary therefore changes the visible row too.
        /// </summary>
        private ConcurrentDictionary<long, SelectAccountWindowModel> AccountDict = null;

        /// <summary>
        /// Holds agent names already added to the combo, so each agent name gets only one entry
        /// however many accounts share it.
        /// </summary>
        private Dictionary<string, string> agentNameDic = null;

        private EProductUserType logonUserType;

        private SelectAccountSearchModel searchModel = new SelectAccountSearchModel();

        /// <summary>
        /// Debounce timer for the search box. Each keystroke restarts it, and the tick runs the
        /// filter once and then stops the timer.
        /// </summary>
        private DispatcherTimer SearchInterval;

        /// <summary>
        /// Account to preselect and scroll to after loading. The default of -1 selects nothing
        /// unless an account has that ID.
        /// </summary>
        private long selectID = -1;

        /// <summary>
        /// Marker written to a row's Common field when the account is marked common. An empty
        /// string means the account is not common, and the sort order relies on that.
        /// </summary>
        private string storageCommand = "常用";

        public AccountSelector(EProductUserType aLogonType, long aSelectID = -1)
        {
            // The collections are created before InitializeComponent and Initialize, because
            // Initialize binds AccountComboxList to the combo.
            this.AccountList = new ObservableCollection<SelectAccountWindowModel>();
            this.AccountComboxList = new ObservableCollection<SelectAccountComboxItem>();
            this.AccountDict = new ConcurrentDictionary<long, SelectAccountWindowModel>();
            this.agentNameDic = new Dictionary<string, string>();
            this.logonUserType = aLogonType;
            this.selectID = aSelectID;
            InitializeComponent();
            this.Initialize();
        }

        private void Initialize()
        {
            try
            {
                // Data is loaded on Loaded rather than in the constructor, so the named controls
                // exist and the window is shown before the list is filled.
                this.Loaded += this.AccountSelector_Loaded;

                this.Button_Close.Click += this.Button_Close_Click;
                this.Button_Select.Click += this.Button_Select_Click;
                this.Button_SetCommon.Click += this.Button_SetCommon_Click;
                this.Button_Remark.Click += this.Button_Remark_Click;
                this.Button_NotCommon.Click += this.Button_NotCommon_Click;

                #region 代理端隐藏状态,个人端显示状态
                switch (logonUserType)
                {
                    // Agent logins hide the search-type combo and never bind its items or wire its
                    // handler. With no combo selection, the filter keeps searchModel's initial
                    // ItemType. The column at index 3 is removed from the grid view.
                    case EProductUserType.Agent:
                        this.ComboBox_SearchType.Visibility = Visibility.Hidden;
                        this.GridView_Account.Columns.RemoveAt(3);
                        break;
                    case EProductUserType.Individual:
                        this.ComboBox_SearchType.Visibility = Visibility.Visible;
                        // Synchronizing with the current item makes the combo follow its
                        // collection view's current item, so the first entry (account search) is
                        // selected once the items are bound.
                        this.ComboBox_SearchType.IsSynchronizedWithCurrentItem = true;
                        this.ComboBox_SearchType.SelectionChanged += this.ComboBox_SearchType_SelectionChanged;
                        this.ComboBox_SearchType.SelectedValuePath = "Value";//选择的时候，选项的如何比较
                        this.ComboBox_SearchType.DisplayMemberPath = "Text";//显示名称
                        // Values 0 and 1 are cast to SelectAccountItemType when filtering, so they
                        // pick the account and remark modes.
                        this.AccountComboxList.Add(new SelectAccountComboxItem() { Text = "账户", Value = 0 });
                        this.AccountComboxList.Add(new SelectAccountComboxItem() { Text = "备注", Value = 1 });
                        this.ComboBox_SearchType.ItemsSource = this.AccountComboxList;
                        break;
                }
                #endregion

                this.ListView_Account.MouseDoubleClick += this.ListView_Account_MouseDoubleClick;

                // The timer is created before TextChanged is wired, so the text handler always
                // finds it non-null.
                this.SearchInterval = new DispatcherTimer();
                this.SearchInterval.Interval = TimeSpan.FromMilliseconds(50);
                this.SearchInterval.Tick += this.SearchInterval_Tick;
                this.TextBox_Search.TextChanged += this.TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 过滤
        /// </summary>
        private void FilterCollectionView()
        {
            try
            {
                // The filter step is passed to InvokeHelper at Normal dispatcher priority, and the
                // UI thread reads the search box and combo there.
                InvokeHelper.Invoke(this, this.FilterCollectionViewCore, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error($"过滤账户数据", ex);
            }
        }

        /// <summary>
        /// Runs only after 50 ms with no further typing. Stopping the timer in finally makes each
        /// burst of keystrokes filter once, even if filtering throws.
        /// </summary>
        private void SearchInterval_Tick(object sender, EventArgs e)
        {
            try
            {
                this.FilterCollectionView();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("SearchInterval_Tick", ex);
            }
            finally
            {
                this.SearchInterval.Stop();
            }
        }

        /// <summary>
        /// Predicate for the collection view, called once for each row. Both the search text and
        /// the row fields are lowercased, so matching ignores case, and an empty search text lets a
        /// row through in every mode. In account mode the text may match the agent name, remark,
        /// name or ID. For example, text "23" keeps account 12345 because its ID string contains
        /// "23". Remark mode keeps only rows with no agent name. Agent mode keeps only rows whose
        /// agent name equals the selected combo text. The agent name is not searched in either of
        /// these two modes.
        /// </summary>
        private bool FilterFunctionForAccountItem(object item)
        {
            try
            {
                // Every item in the view comes from AccountList, so the cast yields a row model.
                SelectAccountWindowModel accountItem = item as SelectAccountWindowModel;
                if (this.searchModel != null)
                {
                    string currentText = "";
                    if (!string.IsNullOrEmpty(this.searchModel.Text))
                    {
                        currentText = this.searchModel.Text.ToLower();
                    }
                    string agentName = !string.IsNullOrEmpty(accountItem.AgentName) ? accountItem.AgentName.ToLower().ToString() : "";
                    string remark = !string.IsNullOrEmpty(accountItem.Remark) ? accountItem.Remark.ToLower().ToString() : "";
                    string accountName = !string.IsNullOrEmpty(accountItem.AccountName) ? accountItem.AccountName.ToLower().ToString() : "";
                    // The ID is compared as decimal text, so a partial number matches as a
                    // substring.
                    string accountID = accountItem.AccountID.ToString();

                    switch (this.searchModel.ItemType)
                    {
                        case SelectAccountItemType.Account:
                            if (!string.IsNullOrEmpty(currentText))
                            {
                                if (agentName.Contains(currentText) || remark.Contains(currentText) || accountName.Contains(currentText) || accountID.Contains(currentText))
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
                                return true;
                            }
                        case SelectAccountItemType.Remark:
                            // A row that has an agent name is always rejected in this mode,
                            // whatever the search text.
                            if (string.IsNullOrEmpty(agentName))
                            {
                                if (!string.IsNullOrEmpty(currentText))
                                {
                                    if (remark.Contains(currentText) || accountName.Contains(currentText) || accountID.Contains(currentText))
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
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        case SelectAccountItemType.AgentName:
                            // This is an exact case-insensitive match against the combo entry's
                            // text, not a substring match.
                            if (agentName.Equals(searchModel.ItemText.ToLower()))
                            {
                                if (!string.IsNullOrEmpty(currentText))
                                {
                                    if (remark.Contains(currentText) || accountName.Contains(currentText) || accountID.Contains(currentText))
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
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        default:
                            return true;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("ZooMeth_Protocol Filter", ex);
                // A row that throws while being tested is hidden rather than shown.
                return false;
            }
        }

        /// <summary>
        /// 账户列表
        /// </summary>
        public void ToLoadData()
        {
            try
            {
                // The permission flag decides whether local accounts are listed. Accounts whose
                // ShenmaData.IsCloud is nonzero are listed whether or not it is set.
                bool flag = CheckManager.Permission_LocalAccount();
                List<ResGetAccList> sourceList = AccountManager.GetAccountList();
                // The saved common IDs are copied into a dictionary so each account lookup is a
                // key check. Duplicate IDs collapse into one key.
                List<long> isCommonList = EditorSettingManager.LoadIsCommonSetting();
                Dictionary<long, long> isCommonDict = new Dictionary<long, long>();
                if (isCommonList != null && isCommonList.Count > 0)
                {
                    foreach (var item in isCommonList)
                    {
                        isCommonDict[item] = item;
                    }
                }

                List<RemarkSetting> remarkList = EditorSettingManager.LoadRemarkSetting();
                // Keyed by AccountID. If two saved entries share an ID, the later one wins.
                Dictionary<long, RemarkSetting> remarkDict = new Dictionary<long, RemarkSetting>();
                if (remarkList != null && remarkList.Count > 0)
                {
                    foreach (var item in remarkList)
                    {
                        remarkDict[item.AccountID] = item;
                    }
                }

                SelectAccountWindowModel itemfound = null;

                if (sourceList != null && sourceList.Count > 0)
                {
                    // Each listed account gets one row model, which goes into both AccountDict and
                    // AccountList. A new agent name also adds a combo entry with Value 2. Agent
                    // entries are added to AccountComboxList even in agent mode, where the combo
                    // is hidden.
                    foreach (var item in sourceList)
                    {
                        if (flag || item.ShenmaData.IsCloud != 0)//本地账户需要判断权限
                        {
                            string agentName = item.PA_Name;
                            if (!string.IsNullOrEmpty(agentName) && !this.agentNameDic.ContainsKey(agentName))
                            {
                                this.agentNameDic[agentName] = agentName;
                                this.AccountComboxList.Add(new SelectAccountComboxItem() { Text = agentName, Value = 2 });
                            }

                            SelectAccountWindowModel wmodel = new SelectAccountWindowModel();
                            if (isCommonDict.ContainsKey(item.AccID))
                            {
                                // An account in the saved common list gets the marker; every other
                                // account gets an empty string, which drives both the sort and the
                                // later save.
                                wmodel.Common = storageCommand;
                            }
                            else
                            {
                                wmodel.Common = "";
                            }

                            wmodel.AccountID = item.AccID;
                            wmodel.AccountName = item.AccName;
                            wmodel.AgentName = item.PA_Name;
                            wmodel.Remark = "";
                            if (remarkDict.ContainsKey(item.AccID))
                            {
                                wmodel.Remark = remarkDict[item.AccID].Remark;
                            }

                            this.AccountDict[item.AccID] = wmodel;
                            this.AccountList.Add(wmodel);

                            // The preselected row is remembered while the rows are built, and it
                            // is selected only after the list is bound and sorted.
                            if (wmodel.AccountID == this.selectID)
                            {
                                itemfound = wmodel;
                            }

                            // IsCloud is copied onto the row because it is the first sort key.
                            wmodel.IsCloud = item.ShenmaData.IsCloud;
                        }
                    }
                }

                this.ListView_Account.ItemsSource = this.AccountList;
                // Sorting is set on the default view of ItemsSource, the same view the filter
                // later uses, so filtering keeps this order.
                this.AddCommonSortGroupDescription();

                if (itemfound != null)
                {
                    // Selecting the row and then scrolling to it shows the preselected account
                    // even when it lies far down the sorted list.
                    this.ListView_Account.SelectedItem = itemfound;
                    this.ListView_Account.ScrollIntoView(itemfound);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void AccountSelector_Loaded(object sender, RoutedEventArgs e)
        {
            this.ToLoadData();
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 取消常用
        /// </summary>
        private void Button_NotCommon_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every selected row is changed, not just the focused one, so several accounts can
                // be cleared at once.
                if (this.ListView_Account.SelectedItems != null)
                {
                    foreach (object selected in this.ListView_Account.SelectedItems)
                    {
                        SelectAccountWindowModel model = selected as SelectAccountWindowModel;
                        // The dictionary holds the same instance as the list row, so clearing
                        // Common here also updates the row.
                        if (this.AccountDict.ContainsKey(model.AccountID))
                        {
                            this.AccountDict[model.AccountID].Common = "";
                        }
                    }

                    // The whole common list is rebuilt from every row and saved. A failed lookup
                    // or a row filtered out of view is not dropped from the saved setting.
                    List<long> commonList = new List<long>();
                    foreach (SelectAccountWindowModel item in this.AccountList)
                    {
                        if (!string.IsNullOrEmpty(item.Common))
                        {
                            commonList.Add(item.AccountID);
                        }
                    }
                    EditorSettingManager.SaveIsCommonSetting(commonList);
                    // Sorting is applied again so rows that changed common state move to their new
                    // place.
                    this.AddCommonSortGroupDescription();
                    // ReloadAccountList is an optional callback, called only when something has
                    // been assigned to it.
                    if (AccountManager.ReloadAccountList != null)
                    {
                        AccountManager.ReloadAccountList();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置备注
        /// </summary>
        private void Button_Remark_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Remarks are edited one row at a time, so only the focused SelectedItem is used
                // here, not SelectedItems.
                if (this.ListView_Account.SelectedItem != null)
                {
                    SelectAccountWindowModel selectedModel = this.ListView_Account.SelectedItem as SelectAccountWindowModel;
                    AccountSetRemark remarkWindow = new AccountSetRemark(selectedModel.Remark);
                    // The dialog is owned by the application's main window, not by this popup, and
                    // it is centred on that window.
                    remarkWindow.Owner = System.Windows.Application.Current.MainWindow;
                    remarkWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    remarkWindow.ShowDialog();
                    if (remarkWindow.ReturnResult)
                    {
                        // The row and the instance found by ID are the same object, so the second
                        // assignment writes the same value again.
                        selectedModel.Remark = remarkWindow.ReturnData;
                        SelectAccountWindowModel found = this.AccountList.First(x => x.AccountID == selectedModel.AccountID);
                        if (found != null)
                        {
                            found.Remark = remarkWindow.ReturnData;
                        }
                    }

                    // The remark setting is rebuilt and saved even when the dialog is cancelled. A
                    // remark cleared to an empty string is left out, which removes it from the
                    // saved setting.
                    List<RemarkSetting> remarkList = new List<RemarkSetting>();
                    foreach (SelectAccountWindowModel item in this.AccountList)
                    {
                        if (!string.IsNullOrEmpty(item.Remark))
                        {
                            RemarkSetting setting = new RemarkSetting();
                            setting.AccountID = item.AccountID;
                            setting.Remark = item.Remark;
                            remarkList.Add(setting);
                        }
                    }
                    EditorSettingManager.SaveRemarkSetting(remarkList);
                    if (AccountManager.ReloadAccountList != null)
                    {
                        AccountManager.ReloadAccountList();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shares its result logic with the double-click handler: a row model yields its ID and
        /// closes the window, and anything else clears the result and keeps the window open.
        /// </summary>
        private void Button_Select_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.ListView_Account.SelectedItem != null)
                {
                    SelectAccountWindowModel model = this.ListView_Account.SelectedItem as SelectAccountWindowModel;
                    if (model != null)
                    {
                        this.ReturnData = model.AccountID;
                        this.ReturnResult = true;
                        this.Close();
                    }
                    else
                    {
                        this.ReturnResult = false;
                        this.ReturnData = 0;
                    }
                }
                else
                {
                    // Shown only when no row is selected, and the window stays open.
                    MessageDialog.Show("请选择账户");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设为常用
        /// </summary>
        private void Button_SetCommon_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mirrors the not-common handler, but writes the marker instead of an empty
                // string. The two handlers must build the saved list the same way so it stays
                // consistent.
                if (this.ListView_Account.SelectedItems != null)
                {
                    foreach (object selected in this.ListView_Account.SelectedItems)
                    {
                        SelectAccountWindowModel model = selected as SelectAccountWindowModel;
                        if (this.AccountDict.ContainsKey(model.AccountID))
                        {
                            this.AccountDict[model.AccountID].Common = storageCommand;
                        }
                    }

                    List<long> commonList = new List<long>();
                    foreach (SelectAccountWindowModel item in this.AccountList)
                    {
                        if (!string.IsNullOrEmpty(item.Common))
                        {
                            commonList.Add(item.AccountID);
                        }
                    }
                    EditorSettingManager.SaveIsCommonSetting(commonList);
                    this.AddCommonSortGroupDescription();
                    if (AccountManager.ReloadAccountList != null)
                    {
                        AccountManager.ReloadAccountList();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// A new search type takes effect at once, without the typing debounce, because the user
        /// picked it directly.
        /// </summary>
        private void ComboBox_SearchType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                this.FilterCollectionView();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ListView_Account_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The double-click may land where no row is selected, and then SelectedItem is
                // null and the window stays open.
                SelectAccountWindowModel model = this.ListView_Account.SelectedItem as SelectAccountWindowModel;
                if (model != null)
                {
                    this.ReturnData = model.AccountID;
                    this.ReturnResult = true;
                    this.Close();
                }
                else
                {
                    this.ReturnResult = false;
                    this.ReturnData = 0;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Restarting the timer on each keystroke means filtering runs once, 50 ms after the last
        /// change. For example, three keys typed 30 ms apart cause a single filter pass.
        /// </summary>
        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (this.SearchInterval != null)
                {
                    if (this.SearchInterval.IsEnabled)
                    {
                        this.SearchInterval.Stop();
                    }
                    this.SearchInterval.Start();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TextBox_Search_TextChanged", ex);
            }
        }

        private void FilterCollectionViewCore()
        {
            #region 账户查询控件重置
            // With no combo selection, as in agent mode, searchModel keeps its last ItemType and
            // ItemText and only the search text is updated.
            if (this.ComboBox_SearchType.SelectedItem != null)
            {
                SelectAccountComboxItem item = this.ComboBox_SearchType.SelectedItem as SelectAccountComboxItem;
                // The combo item's Value is cast straight to SelectAccountItemType. The Values the
                // combo's items are given above must therefore line up with the enum members that the
                // filter switches on.
                this.searchModel.ItemType = (SelectAccountItemType)item.Value;
                this.searchModel.ItemText = item.Text;
            }
            // Whitespace at the ends is trimmed, so text made only of spaces counts as empty and
            // lets every row through.
            this.searchModel.Text = this.TextBox_Search.Text.Trim();

            if (this.AccountList != null && this.AccountList.Count > 0)
            {
                // Setting Filter on a collection view refreshes it, so assigning the same
                // predicate again re-runs it against the new search state. An empty list is
                // skipped.
                ICollectionView view = CollectionViewSource.GetDefaultView(this.AccountList);
                view.Filter = this.FilterFunctionForAccountItem;
            }
            #endregion
        }

        private void AddCommonSortGroupDescription()
        {
            try
            {
                // Sort keys are added, not replaced, on each call. IsCloud descending lists rows
                // with IsCloud 1 ahead of rows with 0. Within each group, Common ascending puts
                // the empty string ahead of the marker, so non-common rows come before common
                // ones.
                InvokeHelper.Invoke(this.ListView_Account, () =>
                {
                    ICollectionView listLiewView = CollectionViewSource.GetDefaultView(this.ListView_Account.ItemsSource);

                    //设置排序方法
                    SortDescription sortDis0 = new SortDescription("IsCloud", ListSortDirection.Descending);
                    listLiewView.SortDescriptions.Add(sortDis0);
                    SortDescription sortDis = new SortDescription("Common", ListSortDirection.Ascending);
                    listLiewView.SortDescriptions.Add(sortDis);
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
