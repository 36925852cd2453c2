/*
 * Shows an account's daily clicks, impressions and click-through rate in a LiveCharts chart: two
 * column series on the first Y axis and a percentage line on the second. LoadDataSource builds one
 * zero-filled entry per calendar day in the requested range, adds in rows read from the account
 * daily report table of the given database, recomputes each day's rate, sorts by date and passes
 * the list to SetDataSource. SetDataSource and ClearDataSource make their series and axis changes
 * inside InvokeHelper.InvokeOnCheck with this control. A null or empty list clears the chart
 * instead of drawing it.
 */
using Editor.Domain.Common.Report;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Model;
using System.Linq;
using System.Windows.Threading;
using Editor.Domain.SQL.Enum;
using Editor.Domain.EditorReport;
using Pro.Common;
using System.Data.Common;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// 账户 点击数
    /// </summary>
    public partial class ClickReport : System.Windows.Controls.UserControl
    {

        #region 报表属性
        /// <summary>
        /// 点击数
        /// </summary>
        public ColumnSeries MyClick = new ColumnSeries();

        /// <summary>
        /// 展现数
        /// </summary>
        public ColumnSeries MyImpression = new ColumnSeries();

        /// <summary>
        /// 点击率
        /// </summary>
        public LineSeries MyCtr = new LineSeries();


        /// <summary>
        /// 点击颜色
        /// </summary>
        private SolidColorBrush _ClickChartColor = new SolidColorBrush(Color.FromRgb(142, 207, 245));


        /// <summary>
        /// 展现颜色
        /// </summary>
        private SolidColorBrush _ImpressionChartColor = new SolidColorBrush(Color.FromRgb(132, 226, 181));


        /// <summary>
        /// 点击率颜色
        /// </summary>
        private SolidColorBrush _CtrChartColor = new SolidColorBrush(Color.FromRgb(255, 199, 112));


        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClickReport()
        {
            // InitializeComponent has to run first, because InitControl uses AxisYR, AxisX and
            // MyCartesianChart.
            InitializeComponent();

            InitControl();
        }
        #endregion

        #region 初始化控件
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            try
            {
                // The field's first series is replaced here by a fully configured one, while the
                // other two keep their instances and get their properties assigned.
                MyClick = new ColumnSeries()
                {
                    Title = "点击数",
                    Values = new ChartValues<Int64>(),
                    ScalesYAt = 0,
                    Fill = _ClickChartColor
                };


                MyImpression.Title = "展现数";
                MyImpression.Values = new ChartValues<Int64>();
                MyImpression.ScalesYAt = 0;
                MyImpression.Fill = _ImpressionChartColor;


                // The rate is a double series on Y axis index 1, so its percentage values do not
                // share a scale with the counts at index 0.
                MyCtr.Title = "点击率";
                MyCtr.Values = new ChartValues<double>();
                MyCtr.ScalesYAt = 1;
                MyCtr.Stroke = _CtrChartColor;

                // Right-axis labels get a trailing percent sign, so a value of 42.86 shows as
                // 42.86%.
                AxisYR.LabelFormatter = YFormatter;

                //设置组件的数据连接
                MyCartesianChart.Series.Add(MyClick);
                MyCartesianChart.Series.Add(MyImpression);
                MyCartesianChart.Series.Add(MyCtr);

                MyCartesianChart.LegendLocation = LegendLocation.Bottom;
                // The configured animation speed is read as milliseconds.
                MyCartesianChart.AnimationsSpeed = new TimeSpan(0, 0, 0, 0, Editor.Domain.Config.EditorConfig.ReportAnimationsSpeed); ;
                MyCartesianChart.ZoomingSpeed = Editor.Domain.Config.EditorConfig.ReportZoomingSpeed;

                // The chart starts empty, showing the ready tooltip and no axis labels.
                ClearDataSource();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 设置数据
        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetDataSource(List<Editor.Domain.Common.Report.ClickReportModel> aData)
        {
            try
            {
                // Null or empty input clears the chart rather than leaving the previous values on
                // screen.
                if (aData == null || aData.Count == 0)
                {
                    ClearDataSource();
                }
                else
                {
                    InvokeHelper.InvokeOnCheck(this, () =>
                    {

                        //用来存储X轴的标签集合
                        List<string> tDateTimeStrings = new List<string>();

                        #region 更改数据显示
                        // Clearing and then refilling the series in the same loop that builds the
                        // labels keeps the three series and the X labels aligned by index. The
                        // order of aData becomes the left-to-right order of the chart.
                        MyClick.Values.Clear();
                        MyImpression.Values.Clear();
                        MyCtr.Values.Clear();
                        foreach (var tItem in aData)
                        {
                            MyClick.Values.Add(tItem.Click);
                            MyImpression.Values.Add(tItem.Impression);
                            MyCtr.Values.Add(tItem.Ctr);

                            // The labels carry month and day only, without the year.
                            tDateTimeStrings.Add(tItem.ReportDate.ToString("MM-dd"));
                        }
                        #endregion

                        // Removes the ready tooltip that ClearDataSource sets, now that data is
                        // shown.
                        this.MyCartesianChart.ToolTip = null;

                        AxisX.Labels = tDateTimeStrings;
                    }, DispatcherPriority.Normal);


                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 加载报表数据
        /// </summary>
        /// <param name="aReportKey">报表查询DB主键</param>
        /// <param name="aStartDate">开始时间</param>
        /// <param name="aEndDate">结束时间</param>
        public void LoadDataSource(Domain.Common.DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                //组装生成的数据
                List<ClickReportModel> tItems = new List<ClickReportModel>();

                //各个日期数据集合
                Dictionary<DateTime, ClickReportModel> CDates = new Dictionary<DateTime, ClickReportModel>();

                //组装开始日期到截至日期存在报表数据里
                for (DateTime d = aStartDate.Date; d.Date <= aEndDate.Date; d = d.AddDays(1))
                {
                    // Pre-creates an entry for every day from start to end inclusive, so days with
                    // no rows still plot as zero. Seven days ago to yesterday gives seven entries;
                    // a start after the end gives none, which ends in ClearDataSource.
                    ClickReportModel tTempItem = new ClickReportModel();
                    tTempItem.ReportDate = d;
                    CDates[d] = tTempItem;
                }

                #region 核心数据
                //核心数据
                DbConnection tCon = BLL.Factory.DalFactory.DBManager.DBConn.GetConn(aReportKey);
                // The single condition limits the Date field to between the given start and end,
                // passed with their time parts as received.
                List<SqlWhere> tWheres = new List<SqlWhere>();
                SqlWhere tTempWhere = BLL.Factory.DalFactory.EditorReport.AccountDailyRpt
                                                            .GetWhereBetweenAnd(ESqlConnectionSign.And, MAccountDailyRpt.Field.Date, aStartDate, aEndDate);
                tWheres.Add(tTempWhere);

                // No ordering is requested, and the result may hold several rows for one day.
                List<MAccountDailyRpt> tTestSources = BLL.EditorReport.BAccountDailyRpt.GetList(tCon, tWheres, null, null);
                if (tTestSources != null && tTestSources.Count > 0)
                {
                    foreach (MAccountDailyRpt tItem in tTestSources)
                    {
                        // Rows whose day lies outside the pre-built range are skipped, and rows on
                        // the same day are added together.
                        if (CDates.ContainsKey(tItem.ReportDate.Date))
                        {
                            CDates[tItem.ReportDate.Date].Click = CDates[tItem.ReportDate.Date].Click + tItem.Click;
                            CDates[tItem.ReportDate.Date].Impression = CDates[tItem.ReportDate.Date].Impression + tItem.Impression;

                            //重新计算点击率
                            if (CDates[tItem.ReportDate.Date].Click == 0 || CDates[tItem.ReportDate.Date].Impression == 0)
                            {
                                CDates[tItem.ReportDate.Date].Ctr = 0;
                            }
                            else
                            {
                                //点击率 = 点击 ÷ 展现
                                var tValue = (double)CDates[tItem.ReportDate.Date].Click / (double)CDates[tItem.ReportDate.Date].Impression;

                                //点击率精确到小数点后两位
                                tValue = tValue * 100;
                                // The rate is recomputed from the running totals. With 3 clicks
                                // and 7 impressions, 3/7 is 0.428571, times 100 is 42.857, which
                                // is formatted to 42.86 and parsed back; a zero in either total
                                // gives 0.
                                CDates[tItem.ReportDate.Date].Ctr = MyConvert.ToDouble(tValue.ToString("0.00"));
                            }
                        }
                    }
                }
                #endregion


                if (CDates != null && CDates.Count > 0)
                {
                    // Dictionary order is not relied on; sorting by date fixes the order the chart
                    // draws in.
                    tItems = CDates.Values.ToList<ClickReportModel>();
                    tItems.Sort(delegate(ClickReportModel x, ClickReportModel y)
                    {
                        return DateTime.Compare(x.ReportDate, y.ReportDate);
                    });
                }

                SetDataSource(tItems);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 清空数据
        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearDataSource()
        {
            try
            {
                // Clears all three series and the X labels but leaves the series attached to the
                // chart, so SetDataSource can refill them later.
                InvokeHelper.InvokeOnCheck(this, () =>
                    {
                        #region 更改数据显示
                        MyClick.Values.Clear();
                        MyImpression.Values.Clear();
                        MyCtr.Values.Clear();
                        #endregion

                        // Guarded because Labels may not have been assigned yet.
                        if (AxisX.Labels != null)
                        {
                            AxisX.Labels.Clear();
                        }

                        this.MyCartesianChart.ToolTip = "准备就绪";

                    }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region Y轴格式化
        /// <summary>
        /// Y轴格式化
        /// </summary>
        public string YFormatter(double aValue)
        {
            return string.Format("{0}%", aValue);
        }
        #endregion
    }
}
