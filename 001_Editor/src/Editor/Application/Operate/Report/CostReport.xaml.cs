/*
 * A WPF user control that draws a single line chart of service charge cost per day. When
 * Global.IsEditorUsing is true, the constructor styles the chart, adds the series and starts it
 * empty. LoadDataSource runs only when Global.IsMainUsing is true: it creates one entry per
 * calendar day in the range, sums the matching account daily report rows into those days, sorts
 * the days and hands them to SetDataSource. SetDataSource replaces the points and date labels on
 * the control's dispatcher, and empty input is routed to ClearDataSource, which shows a no-data
 * tooltip. Each public method logs exceptions rather than letting them reach the caller.
 */
using Editor.BLL;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.Config;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Factory = Editor.BLL.Factory;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// CostReport.xaml 的交互逻辑
    /// </summary>
    public partial class CostReport : UserControl
    {
        /// <summary>
        /// Line colour for the series; the fill below reuses the same colour at alpha 63 of 255,
        /// about a quarter opaque.
        /// </summary>
        SolidColorBrush _BorderBrush;
        SolidColorBrush _FillBrush;

        /// <summary>
        /// Replaced in InitCartesianChart; if that method returns early, this instance is never
        /// added to the chart.
        /// </summary>
        LineSeries _LineSeries = new LineSeries();

        public CostReport()
        {
            InitializeComponent();
            _BorderBrush = new SolidColorBrush(Color.FromRgb(255, 162, 159));
            _FillBrush = new SolidColorBrush(Color.FromArgb(63, 255, 162, 159));
            this.InitCartesianChart();
        }

        void InitCartesianChart()
        {
            if (Global.IsEditorUsing == false)
            {
                return;
            }

            try
            {
                _LineSeries = new LineSeries
                {
                    Title = I18n.Translate("ServiceCharge"),
                    Values = new ChartValues<double>(),
                    Stroke = _BorderBrush,
                    Fill = _FillBrush
                };

                this.MyCartesianChart.LegendLocation = LegendLocation.Bottom;
                MyCartesianChart.Series.Add(_LineSeries);
                // EditorConfig.ReportAnimationsSpeed is read as milliseconds.
                MyCartesianChart.AnimationsSpeed = new TimeSpan(0, 0, 0, 0, EditorConfig.ReportAnimationsSpeed);
                MyCartesianChart.ZoomingSpeed = EditorConfig.ReportZoomingSpeed;
                // Starts the chart in its no-data state, with the placeholder tooltip showing.
                this.ClearDataSource();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置数据源
        /// </summary>
        /// <param name="aData"></param>
        public void SetDataSource(List<CostReportModel> aData)
        {
            try
            {
                // Null or empty data clears the chart instead of leaving the previous points in
                // place.
                if (aData == null || aData.Count == 0)
                {
                    this.ClearDataSource();
                    return;
                }

                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    List<string> xDate = new List<string>();
                    // Clearing first makes each call a full replacement rather than an append.
                    _LineSeries.Values.Clear();

                    foreach (CostReportModel item in aData)
                    {
                        _LineSeries.Values.Add(item.Cost);
                        // Labels are added in the same order as values, so label i names point i;
                        // the caller must pass the list already sorted by date.
                        xDate.Add(item.ReportDate.ToString("yyyy-MM-dd"));
                    }

                    // Removes the no-data tooltip that ClearDataSource sets.
                    MyCartesianChart.ToolTip = null;
                    this.AxisX.Labels = xDate;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除数据源
        /// </summary>
        public void ClearDataSource()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    _LineSeries.Values.Clear();
                    // Labels is still null until SetDataSource has assigned it once.
                    if (this.AxisX.Labels != null)
                    {
                        this.AxisX.Labels.Clear();
                    }
                    MyCartesianChart.ToolTip = "暂无数据...";
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载数据源
        /// </summary>
        /// <param name="aReportKey"></param>
        /// <param name="aStartDate"></param>
        /// <param name="aEndDate"></param>
        public void LoadDataSource(DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            if (Global.IsMainUsing == false)
            {
                return;
            }

            try
            {
                List<CostReportModel> _Data = new List<CostReportModel>();
                Dictionary<DateTime, CostReportModel> statReportDic = new Dictionary<DateTime, CostReportModel>();

                // Both ends are reduced to dates, so times are ignored: a start of day 3 at 10:00
                // and an end of day 5 give three entries, for days 3, 4 and 5 at midnight. If the
                // end is before the start, no entries are made.
                for (DateTime aDateTime = aStartDate.Date; aDateTime.Date <= aEndDate.Date; aDateTime = aDateTime.AddDays(1))
                {
                    CostReportModel report = new CostReportModel();
                    report.ReportDate = aDateTime;

                    // Keys are midnight dates, which is why the lookup below uses ReportDate.Date.
                    statReportDic[aDateTime] = report;
                }

                var _Conn = Factory.DalFactory.DBManager.DBConn.GetConn(aReportKey);
                List<SqlWhere> _Wheres = new List<SqlWhere>();
                // The database filter uses the raw start and end values, including any time of
                // day.
                SqlWhere _Where = Factory.DalFactory.EditorReport.AccountDailyRpt.GetWhereBetweenAnd(ESqlConnectionSign.And, MAccountDailyRpt.Field.Date, aStartDate, aEndDate);
                _Wheres.Add(_Where);

                var _AccountDailyRptList = Editor.BLL.EditorReport.BAccountDailyRpt.GetList(_Conn,
                                                                              _Wheres,
                                                                              null,
                                                                              null);

                if (_AccountDailyRptList != null && _AccountDailyRptList.Count > 0)
                {
                    foreach (MAccountDailyRpt adrtpt in _AccountDailyRptList)
                    {
                        // Rows whose date falls outside the prepared days are skipped; several
                        // rows on the same day are added together.
                        if (statReportDic.ContainsKey(adrtpt.ReportDate.Date))
                        {
                            statReportDic[adrtpt.ReportDate.Date].Cost += adrtpt.Cost;
                        }
                    }
                }

                if (statReportDic != null && statReportDic.Count > 0)
                {
                    // Dictionary order is not a date order, so the list is sorted before the
                    // values and labels are built from it.
                    _Data = statReportDic.Values.ToList();
                    _Data.Sort((x, y) => DateTime.Compare(x.ReportDate, y.ReportDate));
                }

                // An empty range yields an empty list, which SetDataSource turns into a cleared
                // chart.
                SetDataSource(_Data);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
