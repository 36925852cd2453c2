/*
 * A selection panel that lists what can be uploaded for one account and reports the user's pick
 * through the UploadSelect_Check callback. ToLoadData queues toLoadData on the thread pool. That
 * method builds a fresh row list, binds it to DataGrid_Plan and preselects every row. The list
 * starts with an account row when the account has local edits, followed by each plan whose tree
 * edit status is not None. Row clicks, the select-all box and the debounced name search all change
 * each row's ProSelected flag, while checkedDic tracks the checked uuids so the select-all box can
 * show checked, unchecked or indeterminate. The confirm button then reads ProSelected across the
 * whole list, including rows hidden by the filter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using System.Data.OleDb;
using Editor.Domain.CommEnum;
using System.Data.Common;
using Editor.Domain.SQL.Model;
using Editor.Domain.Config;
using Editor.Domain.Common.Upload;
using Editor.Domain.EditorDB;
using Editor.BLL;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.SQL;
using Pro.Common;
using Editor.BLL.Factory;


namespace Editor.Application.Online.Upload
{
    /// <summary>
    /// UploadSelect.xaml 的交互逻辑
    /// </summary>
    public partial class UploadSelect : UserControl
    {
        /// <summary>
        /// 投放计划
        /// </summary>
        ObservableCollection<UploadSelectView> psPlanList;

        /// <summary>
        /// 延迟加载
        /// </summary>
        DispatcherTimer TextChangeTimer;

        /// <summary>
        /// 选择返回
        /// </summary>
        public Action<UploadSelectResult> UploadSelect_Check;

        /// <summary>
        /// 选中的计划集合
        /// </summary>
        private ConcurrentDictionary<long, string> checkedDic;

        /// <summary>
        /// Set only while ModifySelectAllCheck writes SelectAllCheck.IsChecked, so the Checked and
        /// Unchecked handlers raised by that write return early instead of selecting or clearing
        /// every row again.
        /// </summary>
        private bool isDataGridSelectChanging = false;
        /// <summary>
        /// Holds the current search text and mode; ToSearch writes it and ShowFilter reads it for
        /// every row the view tests.
        /// </summary>
        private UploadSearchModel searchModel;


        /// <summary>
        /// Sets up empty state, builds the XAML-defined controls, then wires their handlers; no
        /// rows exist until ToLoadData is called.
        /// </summary>
        public UploadSelect()
        {
            // The list is created here and replaced with a fresh one on each load.
            psPlanList = new ObservableCollection<UploadSelectView>();
            checkedDic = new ConcurrentDictionary<long, string>();
            searchModel = new UploadSearchModel();

            InitializeComponent();

            InitEvent();
        }

        /// <summary>
        /// Wires the confirm button, the select-all box, row clicks and the search box; a failure
        /// while wiring is logged rather than thrown out of the constructor.
        /// </summary>
        private void InitEvent()
        {
            try
            {
                //确定
                this.Button_Check.Click += BtnCheck_Click;

                this.SelectAllCheck.Checked += SelectAllCheck_Checked;
                this.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
                this.DataGrid_Plan.MouseLeftButtonUp += DataGrid_Plan_MouseLeftButtonUp;

                this.TextChangeTimer = new DispatcherTimer();
                // TimeSpan(days, hours, minutes, seconds, milliseconds), so
                // EditorConfig.TextSearchDelay is read as milliseconds; with a value of 300 the
                // search runs 300 ms after the last keystroke.
                this.TextChangeTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                this.TextChangeTimer.Tick += TextChangeTimer_Tick;
                // Typing only restarts the timer; the search itself runs from
                // TextChangeTimer_Tick.
                this.textBox_Search.TextChanged += textBox_Search_TextChanged;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 界面事件

        /// <summary>
        /// 选择
        /// </summary>
        private void BtnCheck_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The result's DataType is Plan whatever is chosen; a chosen account row is
                // reported only through HasAccount, never as a uuid.
                UploadSelectResult result = new UploadSelectResult();
                result.DataType = EDataType.Plan;
                result.UuidList = new List<long>();

                if (psPlanList != null && psPlanList.Count > 0)
                {
                    // Walks the full list rather than the grid's filtered view, so a row hidden by
                    // a search still counts if its ProSelected is true; ToSearch clears all flags
                    // before filtering.
                    foreach (UploadSelectView plan in psPlanList)
                    {
                        if (plan.ProSelected)
                        {
                            if (plan.DataType == EDataType.Account)
                            {
                                result.HasAccount = true;
                            }
                            else if (plan.DataType == EDataType.Plan)
                            {
                                result.UuidList.Add(plan.Uuid);
                            }
                        }
                    }
                }

                // With nothing checked the user gets a prompt and the callback is not invoked.
                if (result == null || (result.HasAccount == false && result.UuidList.Count == 0))
                {
                    Pro.ExControls.Windows.MessageDialog.Show("请选择！", "提示", MessageBoxButton.OK);
                    return;
                }

                // The callback is optional; with no handler assigned, the click builds the result
                // and discards it.
                if (UploadSelect_Check != null)
                {
                    UploadSelect_Check(result);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        //切换账户时，加载账户下的计划缓存
        public void ToLoadData(DBKey aKey)
        {
            // Returns at once; loading, binding and preselection happen on a thread-pool thread in
            // toLoadData.
            ThreadPool.QueueUserWorkItem(toLoadData, aKey);
        }

        /// <summary>
        /// Shows the given message in Label_Load, passing the UI change to InvokeHelper with the
        /// grid as target.
        /// </summary>
        private void ShowLoading(string message)
        {
            try
            {
                InvokeHelper.Invoke(this.DataGrid_Plan, () =>
                {
                    this.Label_Load.Visibility = Visibility.Visible;
                    this.Label_Load.Content = message;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void ButtonSearch_Click(object sender, RoutedEventArgs e)
        {
            // Runs the same search as the timer, without waiting for the typing delay.
            ToSearch();
        }

        #endregion

        #region 选择事件

        /// <summary>
        /// 选中，取消选中后
        /// </summary>
        private void DataGrid_Plan_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The row toggled is the grid's SelectedItem after the click, so clicking in a row
                // flips that row's check; a click that leaves no item selected does nothing.
                UploadSelectView plan = this.DataGrid_Plan.SelectedItem as UploadSelectView;

                if (plan != null)
                {
                    if (plan.ProSelected)
                    {
                        plan.ProSelected = false;
                        CheckedDic_Operate_Remove(plan.Uuid, false);
                    }
                    else
                    {
                        plan.ProSelected = true;
                        CheckedDic_Operate_Remove(plan.Uuid, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 对账户item中选择内容操作
        /// </summary>
        internal void CheckedDic_Operate_Remove(long uuid, bool isSelect)
        {
            // Keeps checkedDic in step with one row's new state, then sets the select-all box by
            // comparing the number of checked uuids with the number of rows in the grid's Items.
            try
            {
                int checkedCounts = 0;
                int selectCounts = 0;

                if (isSelect)
                {
                    // Indexer assignment, so checking a uuid that is already present overwrites it
                    // and the count does not grow.
                    checkedDic[uuid] = "";
                }
                else
                {
                    //检测，移除已经存在的key
                    if (checkedDic.ContainsKey(uuid))
                    {
                        string outValue = "";
                        checkedDic.TryRemove(uuid, out outValue);
                    }
                }

                checkedCounts = checkedDic.Count;

                if (this.DataGrid_Plan.Items != null && this.DataGrid_Plan.Items.Count > 0)
                {
                    selectCounts = this.DataGrid_Plan.Items.Count;
                }
                else
                {
                    selectCounts = 0;
                }

                // Worked case with 3 rows: checking all 3 gives 3 == 3 and the box is checked;
                // unchecking one gives 2 of 3 and the box turns indeterminate (null); unchecking
                // all gives 0 and the box is cleared.
                if (checkedCounts == 0 || selectCounts == 0)
                {
                    ModifySelectAllCheck(false);
                }
                else if (checkedCounts == selectCounts)
                {
                    ModifySelectAllCheck(true);
                }
                else
                {
                    ModifySelectAllCheck(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            SelectAllChek();
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            cancelSelectAll();
        }

        /// <summary>
        /// 选中所有账户
        /// </summary>
        internal void SelectAllChek()
        {
            try
            {
                // A Checked event raised by ModifySelectAllCheck itself lands here; returning
                // avoids re-selecting every row.
                if (this.isDataGridSelectChanging)
                {
                    return;
                }

                if (this.DataGrid_Plan.Items != null && this.DataGrid_Plan.Items.Count > 0)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        foreach (UploadSelectView plan in this.DataGrid_Plan.Items)
                        {
                            plan.ProSelected = true;
                            // Stores the name as value, while single-row checks store an empty
                            // string; only the keys are counted.
                            checkedDic[plan.Uuid] = plan.Name;
                        }
                    }, DispatcherPriority.Normal);
                }

                // Sets the box to checked under the guard flag, so this does not re-enter through
                // SelectAllCheck_Checked.
                ModifySelectAllCheck(true);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消选中所有账户
        /// </summary>
        internal void cancelSelectAll()
        {
            try
            {
                // When ModifySelectAllCheck clears the box, the raised Unchecked event arrives
                // here and returns, so a programmatic update does not clear the user's row checks.
                if (this.isDataGridSelectChanging)
                {
                    return;
                }

                if (this.DataGrid_Plan.Items != null && this.DataGrid_Plan.Items.Count > 0)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        foreach (UploadSelectView plan in this.DataGrid_Plan.Items)
                        {
                            plan.ProSelected = false;
                        }
                    }, DispatcherPriority.Normal);
                }

                // Clears every tracked uuid, including those of rows the current filter hides.
                checkedDic.Clear();

                ModifySelectAllCheck(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 修改全选控件的选择状态
        /// </summary>
        private void ModifySelectAllCheck(bool? value)
        {
            try
            {
                // The flag is set and reset inside the same delegate as the IsChecked write, so it
                // covers only the handlers raised synchronously by that write.
                InvokeHelper.Invoke(this, () =>
                {
                    this.isDataGridSelectChanging = true;

                    this.SelectAllCheck.IsChecked = value;

                    this.isDataGridSelectChanging = false;

                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 查询

        private void toLoadData(object aKey)
        {
            try
            {

                // Search and confirm stay disabled while the list is rebuilt, so the user cannot
                // act on a half-loaded list.
                InvokeHelper.Invoke(this.DataGrid_Plan, () =>
                {
                    this.textBox_Search.IsEnabled = false;
                    this.Button_Check.IsEnabled = false;
                    this.Label_Load.Content = "正在加载，请稍候...";
                    this.Label_Load.Visibility = Visibility.Visible;
                }, DispatcherPriority.Normal);


                DBKey _Key = aKey as DBKey;

                // Each load fills a new, unbound list so earlier rows are dropped.
                psPlanList = new ObservableCollection<UploadSelectView>();
                // Selections from the previous account are dropped before the new rows are read.
                checkedDic.Clear();

                var account = BAccount.GetByAccountID(_Key);

                // The account row is listed first, and only when the account has local edits.
                // Choosing it sets HasAccount in the result instead of adding a uuid.
                if (account != null && account.LocalStatus != EditLocalStatus.Normal)
                {
                    var accountView = new UploadSelectView();
                    accountView.DataType = EDataType.Account;
                    accountView.VDataType = accountView.DataType.GetAttachBinderData();
                    accountView.Name = account.Name;
                    accountView.Uuid = (long)account.UUID;
                    psPlanList.Add(accountView);
                }

                // Only the UUID and Name columns of the plan table are requested, the two fields
                // each row needs.
                List<SqlColumn> sqlColumns = new List<SqlColumn>();
                sqlColumns.Add(new SqlColumn { ColumnName = JW_Plan.Key_UUID, TableName = JW_Plan.TableName });
                sqlColumns.Add(new SqlColumn { ColumnName = nameof(JW_Plan.Name), TableName = JW_Plan.TableName });

                BPlan.GetDataReader(_Key, null, null, null, new IDbDataReaderCallBack((reader) =>
                {
                    while (reader.Read())
                    {
                        var plan = new UploadSelectView();
                        plan.DataType = EDataType.Plan;
                        plan.VDataType = EDataType.Plan.GetAttachBinderData();
                        plan.Name = reader[nameof(JW_Plan.Name)].ToString();
                        plan.Uuid = (reader[JW_Plan.Key_UUID]).ToLong();
                        // A plan is listed only if its tree edit status is something other than
                        // None; other plans are read and skipped.
                        if (TreeEditStatusHelper.GetTreeStatus(_Key, EDataType.Plan, plan.Uuid) != ETagType.None)
                        {
                            psPlanList.Add(plan);
                        }
                    }
                }), sqlColumns.ToArray());

                // The list is bound only after it is fully filled, so the grid receives the
                // complete collection in one step.
                InvokeHelper.Invoke(this.DataGrid_Plan, () =>
                {
                    this.DataGrid_Plan.ItemsSource = psPlanList;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // In finally, so it runs after both a successful and a failed load; it checks
                // every bound row and sets the select-all box, making full selection the starting
                // state.
                SelectAllChek();

                // An empty list, whether from no edited data or a failed load, keeps search and
                // confirm disabled and tells the user to import plans first.
                if (this.psPlanList == null || this.psPlanList.Count == 0)
                {
                    InvokeHelper.Invoke(this.DataGrid_Plan, () =>
                    {
                        this.textBox_Search.IsEnabled = false;
                        this.Button_Check.IsEnabled = false;
                        this.Label_Load.Content = "数据库中没有数据，请到资源导入下导入计划...";
                        this.Label_Load.Visibility = Visibility.Visible;
                    }, DispatcherPriority.Normal);
                }
                else
                {
                    InvokeHelper.Invoke(this.DataGrid_Plan, () =>
                    {
                        this.textBox_Search.IsEnabled = true;
                        this.Button_Check.IsEnabled = true;
                        this.Label_Load.Content = "";
                        this.Label_Load.Visibility = Visibility.Hidden;
                    }, DispatcherPriority.Normal);
                }

            }
        }

        #endregion

        #region 搜索事件

        /// <summary>
        /// 延迟加载
        /// </summary>
        private void TextChangeTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping here makes each burst of typing run one search: three quick keystrokes
                // restart the timer three times and produce one tick.
                this.TextChangeTimer.Stop();
            }
        }

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stop then Start resets the countdown, so the delay is measured from the latest
                // keystroke.
                if (this.TextChangeTimer.IsEnabled)
                {
                    this.TextChangeTimer.Stop();
                }

                this.TextChangeTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        public void ToSearch()
        {
            try
            {
                //取消全选
                cancelSelectAll();

                //输入内容
                searchModel.Text = textBox_Search.Text.Trim();

                // Always name mode here, so the ID branch in ShowFilter is not reached from this
                // method.
                searchModel.Type = 0;

                if (this.DataGrid_Plan != null)
                {
                    // The filter is set on the view of the grid's Items, so it narrows what the
                    // grid shows while psPlanList keeps every row.
                    ICollectionView cv = CollectionViewSource.GetDefaultView(this.DataGrid_Plan.Items);

                    cv.Filter = (o =>
                    {
                        return ShowFilter(o);
                    });

                    // Enumerating the view yields only rows that pass the filter, so after a
                    // search exactly the matching rows are checked and the rest stay cleared by
                    // cancelSelectAll.
                    foreach (object plan in cv)
                    {
                        if (plan is UploadSelectView)
                        {
                            ((UploadSelectView)plan).ProSelected = true;
                            CheckedDic_Operate_Remove(((UploadSelectView)plan).Uuid, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private bool ShowFilter(object o)
        {
            try
            {
                UploadSelectView view = o as UploadSelectView;


                if (searchModel == null) return true;

                switch (searchModel.Type)
                {
                    case 0://名称
                        if (!string.IsNullOrEmpty(searchModel.Text))
                        {
                            // Case-insensitive substring match via ToLower on both sides: the text
                            // "Sale" shows a row named "Summer sale" and hides one named "Autumn
                            // plan".
                            return view.Name.ToLower().Contains(searchModel.Text.ToLower());
                        }
                        else
                        {
                            // Empty text, including whitespace-only input trimmed by ToSearch,
                            // shows every row.
                            return true;
                        }
                    case 1://ID

                        return true;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // An exception while testing a row, such as an item that is not an
                // UploadSelectView, is logged and hides that row.
                return false;
            }
            // A search type other than 0 or 1 falls through to here and shows the row.
            return true;
        }
        #endregion
    }
}
