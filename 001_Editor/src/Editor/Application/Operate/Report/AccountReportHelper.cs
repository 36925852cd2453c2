/*
 * Connects an AccountReport view's date drop-down and refresh button to six report panels. A
 * change of date selection runs LoadReportData, which turns the chosen date type into a start and
 * end date. If the account key and both dates match the last load, it stops there; otherwise it
 * stores them in _ReportKey, _StartDate and _EndDate and queues six thread-pool loaders, each
 * passing those fields to one panel's LoadDataSource. ToClear resets that stored state and empties
 * every panel, under the same lock on the control. The refresh button checks login status and
 * issues a report command for the past seven days.
 */
using Editor.Domain.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// 账户数据处理类
    /// </summary>
    public class AccountReportHelper
    {
        #region 属性
        /// <summary>
        /// The view whose drop-down, button and six report panels this helper drives; it is also
        /// the lock object that LoadReportData and ToClear share.
        /// </summary>
        private AccountReport _control;

        /// <summary>
        /// 报表DB主键
        /// </summary>
        private Domain.Common.DBKey _ReportKey = null;

        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _StartDate = DateTime.Now;


        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime _EndDate = DateTime.Now;
        #endregion


        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public AccountReportHelper(AccountReport aControl)
        {
            // Only DBType is set here; LoadReportData assigns Key just before it queues the
            // loaders.
            _ReportKey = new Domain.Common.DBKey()
            {
                DBType = Domain.CommEnum.EDBType.Report
            };

            // _control has to be assigned before InitControl runs, because InitControl wires
            // handlers onto its members.
            this._control = aControl;
            InitControl();
        }
        #endregion

        #region 初始化控件
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            //> 关键字：日期类型
            try
            {
                _control.ComboBox_ReportDate.SelectedValuePath = "Value";
                _control.ComboBox_ReportDate.DisplayMemberPath = "Text";
                _control.ComboBox_ReportDate.ItemsSource = CommonDataSource.AccountReportDateSource;
                // Selecting index 0 before the handler is subscribed on the next line keeps this
                // first choice from raising SelectionChanged, so building the helper does not
                // start a load.
                _control.ComboBox_ReportDate.SelectedIndex = 0;
                _control.ComboBox_ReportDate.SelectionChanged += ComboBox_ReportDate_SelectionChanged;

                //刷新按钮
                _control.Button_ReportRefresh.Click += _control_Button_ReportRefresh;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        #region 刷新按钮点击事件
        /// <summary>
        /// Runs three gates in order: the general check, a current account key, and a login status
        /// check. Any failed gate ends the click with no message.
        /// </summary>
        private void _control_Button_ReportRefresh(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }

                if (Manager.MainManager.CurrentDBKey == null)
                {
                    return;
                }

                DBKey tCurrentDBKey = Manager.MainManager.CurrentDBKey;

                // The account key is converted to long for the login check; only LocalLogin or
                // LoginSuccess lets the click continue.
                Pro.PlatformShenma.CheckLoginResult tLoginResult = BLL.Factory.AccountManager.CheckClientLoginStatus.Invoke(Pro.Common.MyConvert.ToLong(tCurrentDBKey.Key), true);
                if (tLoginResult.ResultType != Pro.PlatformShenma.LoginResultType.LocalLogin && tLoginResult.ResultType != Pro.PlatformShenma.LoginResultType.LoginSuccess)
                {
                    return;
                }


                //开始日期
                DateTime tStartDate = DateTime.Now.AddDays(-7);
                //截止日期
                DateTime tEndDate = DateTime.Now;

                // The range here is always seven days ago up to now, whatever the drop-down shows.
                // This path goes through ReportCommand and does not reload the panels through
                // LoadReportData.
                Command.ReportCommand.Account_Report(Pro.Common.MyConvert.ToLong(tCurrentDBKey.Key), tStartDate, tEndDate);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion


        #region 日期选择下拉选中触发事件
        /// <summary>
        /// 下拉框选中事件
        /// </summary>
        private void ComboBox_ReportDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadReportData();
        }
        #endregion
        #endregion

        #region 数据加载

        #region 加载报表数据
        /// <summary>
        ///  加载报表数据
        /// </summary>
        /// <param name="aReload">数据不变时是否继续加载</param>
        public void LoadReportData(bool aReload = false)
        {
            try
            {

                // Locking the control serializes this method with ToClear, so the stored key and
                // dates are never set and reset at the same moment.
                lock (_control)
                {
                    if (Manager.MainManager.CurrentDBKey == null)
                    {
                        return;
                    }

                    // A fresh key with DBType Report carrying only the current account's Key, so
                    // the comparison and the later queries target the report database rather than
                    // the current key's own type.
                    Domain.Common.DBKey tCurrentDBKey = new Domain.Common.DBKey();
                    tCurrentDBKey.DBType = Domain.CommEnum.EDBType.Report;
                    tCurrentDBKey.Key = Manager.MainManager.CurrentDBKey.Key;

                    //开始日期
                    DateTime tStartDate = DateTime.Now.AddDays(-7);
                    //截止日期
                    DateTime tEndDate = DateTime.Now.AddDays(-1);
                    Domain.CommEnum.EReportDateType tReportDateType = Domain.CommEnum.EReportDateType.BeforeDay7;
                    // The selection is read through InvokeHelper. With nothing selected the type
                    // stays BeforeDay7, and any type not named in the switch keeps the default
                    // range of seven days ago to yesterday.
                    InvokeHelper.InvokeOnCheck(_control, () =>
                    {
                        if (_control.ComboBox_ReportDate.SelectedItem != null)
                        {
                            CommonControlItem tItem = _control.ComboBox_ReportDate.SelectedItem as CommonControlItem;
                            tReportDateType = (Domain.CommEnum.EReportDateType)tItem.Value;
                        }
                    }, DispatcherPriority.Normal);

                    #region 判断此次日期类型
                    // Worked example: ToDay gives today's midnight for both start and end.
                    // BeforeDay1 gives yesterday for both, still carrying the current time of day,
                    // which CheckReload ignores because it compares calendar days only.
                    switch (tReportDateType)
                    {
                        //今天
                        case Domain.CommEnum.EReportDateType.ToDay:
                            tStartDate = DateTime.Now.Date;
                            tEndDate = DateTime.Now.Date;
                            break;

                        //昨天
                        case Domain.CommEnum.EReportDateType.BeforeDay1:
                            tStartDate = DateTime.Now.AddDays(-1);
                            tEndDate = DateTime.Now.AddDays(-1);
                            break;

                        //近7天
                        case Domain.CommEnum.EReportDateType.BeforeDay7:
                            tStartDate = DateTime.Now.AddDays(-7);
                            tEndDate = DateTime.Now.AddDays(-1);
                            break;
                    }
                    #endregion


                    #region 是否重复加载数据
                    //重复加载默认不处理
                    if (!CheckReload(tCurrentDBKey, tStartDate, tEndDate) && !aReload)
                    {
                        return;
                    }

                    // Reached only when CheckReload finds a change or aReload is true; picking the
                    // seven-day range twice on one day returns above the second time. The state is
                    // stored before queuing because the loaders read these fields instead of
                    // taking arguments.
                    _ReportKey.Key = tCurrentDBKey.Key;
                    _StartDate = tStartDate;
                    _EndDate = tEndDate;
                    #endregion

                    #region 异步加载数据
                    // The six work items may run in any order and overlap; each one reads
                    // _ReportKey, _StartDate and _EndDate at the moment it runs.
                    System.Threading.ThreadPool.QueueUserWorkItem(LoadTheTotalReport);

                    System.Threading.ThreadPool.QueueUserWorkItem(LoadTheClickReport);

                    System.Threading.ThreadPool.QueueUserWorkItem(LoadTheCostReport);

                    System.Threading.ThreadPool.QueueUserWorkItem(LoadQueryWordReport);

                    System.Threading.ThreadPool.QueueUserWorkItem(LoadRegionReport);

                    System.Threading.ThreadPool.QueueUserWorkItem(LoadKeywordReport);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空报表数据
        /// </summary>
        public void ToClear()
        {
            try
            {

                lock (_control)
                {
                    // Setting the key back to one with no Key value makes any account differ in
                    // CheckReload, so the next selection loads again, a ToDay range included.
                    _ReportKey = new Domain.Common.DBKey()
                    {
                        DBType = Domain.CommEnum.EDBType.Report
                    };
                    _StartDate = DateTime.Now;
                    _EndDate = DateTime.Now;

                    // Each panel clears its own chart series and labels.
                    _control.MyTotalReport.ClearDataSource();

                    _control.MyClickReport.ClearDataSource();

                    _control.MyCostReport.ClearDataSource();

                    _control.MyQuerywordReport.ClearDataSource();

                    _control.MyRegionReport.ClearDataSource();

                    _control.MyKeywordReport.ClearDataSource();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 判断与上次加载信息是否一致
        /// <summary>
        /// 判断与上次加载信息是否一致
        /// </summary>
        private bool CheckReload(Domain.Common.DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            // Returns true when a load is needed: the two keys differ in their ToString text, or
            // either date falls on a different calendar day. Equal values return false.
            try
            {
                //当DBKey不一致时直接加载
                if (_ReportKey.ToString() != aReportKey.ToString())
                {
                    return true;
                }

                //当开始时间不一致时直接加载
                if (_StartDate.Date != aStartDate.Date)
                {
                    return true;
                }

                //当截止时间不一致时直接加载
                if (_EndDate.Date != aEndDate.Date)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // An exception during the comparison counts as a change, so the caller loads
                // rather than skips.
                return true;
            }
        }
        #endregion

        #region 核心数据加载特性
        #region 加载核心数据
        /// <summary>
        /// 加载核心数据
        /// </summary>
        private void LoadTheTotalReport(object a)
        {
            // Runs on a thread-pool thread and ignores its state argument; the five loaders below
            // follow the same pattern for their own panels.
            _control.MyTotalReport.LoadDataSource(_ReportKey, _StartDate, _EndDate);
        }
        #endregion

        #region 加载点击数据
        /// <summary>
        /// 加载点击数据
        /// </summary>
        private void LoadTheClickReport(object a)
        {
            _control.MyClickReport.LoadDataSource(_ReportKey, _StartDate, _EndDate);
        }
        #endregion

        #region 加载消费数据
        /// <summary>
        /// 加载消费数据
        /// </summary>
        private void LoadTheCostReport(object a)
        {
            _control.MyCostReport.LoadDataSource(_ReportKey, _StartDate, _EndDate);
        }
        #endregion

        #region 加载搜索词数据
        /// <summary>
        /// 加载搜索词数据
        /// </summary>
        private void LoadQueryWordReport(object a)
        {
            _control.MyQuerywordReport.LoadDataSource(_ReportKey, _StartDate, _EndDate);
        }
        #endregion

        #region 加载地域数据
        /// <summary>
        /// 加载地域数据
        /// </summary>
        private void LoadRegionReport(object a)
        {
            _control.MyRegionReport.LoadDataSource(_ReportKey, _StartDate, _EndDate);
        }
        #endregion

        #region 加载关键词数据
        /// <summary>
        /// 加载关键词数据
        /// </summary>
        private void LoadKeywordReport(object a)
        {
            _control.MyKeywordReport.LoadDataSource(_ReportKey, _StartDate, _EndDate);
        }
        #endregion
        #endregion
        #endregion
    }
}
