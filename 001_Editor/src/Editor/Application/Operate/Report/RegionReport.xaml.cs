/*
 * Shows cost per region as a donut chart for a date range. LoadDataSource reads region report rows
 * filtered on CDate, sums cost per region ID, looks up each region's name once, sorts the totals
 * from largest to smallest and hands them to SetDataSource. SetDataSource gives each of the first
 * AccountReport_RegionCount regions its own pie series, coloured by position from the palette
 * built in InitColors, and folds the rest into one extra slice. ClearDataSource removes every
 * series and shows a placeholder tooltip. The constructor builds the palette before InitView, so
 * it exists before any data is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows; 
using System.Windows.Controls;
using System.Windows.Media;
using Editor.BLL.Factory;
using Editor.BLL.EditorReport;
using Editor.Domain.Config;
using Editor.Domain;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Model;
using Editor.Domain.Common;
using LiveCharts;
using LiveCharts.Wpf;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// RegionReport.xaml 的交互逻辑
    /// </summary>
    public partial class RegionReport : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 饼图标签格式
        /// </summary>
        private Func<ChartPoint, string> MyCartesianChart_LabelPoint { get; set; }
        /// <summary>
        /// Slice palette. A slice's position in the chart picks its brush, and the last entry,
        /// index 5, is kept for the slice that gathers the remaining regions.
        /// </summary>
        private List<SolidColorBrush> listColorSolidColorBrush = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public RegionReport()
        {
            InitializeComponent();
            this.InitColors();
            this.InitView();
        }

        /// <summary>
        /// Marks the clicked slice by pushing it out of the ring. Since every region is its own
        /// series, all series are reset to zero push-out first, so only one slice stands out at a
        /// time.
        /// </summary>
        private void MyCartesianChart_DataClick(object sender, ChartPoint chartPoint)
        {
            try
            {
                var chart = (PieChart)chartPoint.ChartView;

                //clear selected slice.
                foreach (PieSeries series in chart.Series)
                    series.PushOut = 0;

                var selectedSeries = (PieSeries)chartPoint.SeriesView;
                selectedSeries.PushOut = 8;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitView()
        {
            try
            {
                // Data label format is the slice value with a yuan sign in front, so a value of
                // 12.5 shows as ¥12.5.
                this.MyCartesianChart_LabelPoint = p => string.Format("¥{0}", p.Y);
                MyCartesianChart.LegendLocation = LegendLocation.Right;
                // A non-zero inner radius hollows the pie into a ring.
                this.MyCartesianChart.InnerRadius = 60;
                this.MyCartesianChart.AnimationsSpeed = new TimeSpan(0, 0, 0, 0, EditorConfig.ReportAnimationsSpeed);
                this.MyCartesianChart.ZoomingSpeed = EditorConfig.ReportZoomingSpeed;
                this.ClearDataSource();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 预先构建颜色渐变
        /// </summary>
        private void InitColors()
        {
            listColorSolidColorBrush = new List<SolidColorBrush>();
            listColorSolidColorBrush.Add(new SolidColorBrush(Color.FromRgb(255, 124, 104)));
            listColorSolidColorBrush.Add(new SolidColorBrush(Color.FromRgb(252, 211, 87)));
            listColorSolidColorBrush.Add(new SolidColorBrush(Color.FromRgb(88, 211, 255)));
            listColorSolidColorBrush.Add(new SolidColorBrush(Color.FromRgb(129, 207, 132)));
            listColorSolidColorBrush.Add(new SolidColorBrush(Color.FromRgb(138, 152, 161)));
            listColorSolidColorBrush.Add(new SolidColorBrush(Color.FromRgb(233, 238, 244)));
        }

        /// <summary>
        /// 设置数据源
        /// </summary>
        /// <param name="aData"></param>
        public void SetDataSource(List<Editor.Domain.Common.Report.RegionReportModel> aData)
        {
            try
            {
                if (aData == null || aData.Count == 0)
                {
                    this.ClearDataSource();
                }
                else
                {
                    //界面数据加载                
                    InvokeHelper.InvokeOnCheck(this, delegate()
                    {
                        // Each region is a separate series, so the whole series list is rebuilt on
                        // every load.
                        this.MyCartesianChart.Series.Clear();
                        double other = 0;
                        int i = 0;
                        foreach (Domain.Common.Report.RegionReportModel model in aData)
                        {
                            // i counts the slices already drawn and also indexes the palette;
                            // because LoadDataSource sorts by cost, the first entries are the
                            // largest. With a count of 5 and 8 regions, five slices are drawn and
                            // the costs of the last three are summed into other.
                            if (i < Editor.Domain.Config.EditorConfig.AccountReport_RegionCount)
                            {
                                PieSeries pieSeries = new PieSeries 
                                {
                                     Values = new ChartValues<double> { Pro.Common.MyConvert.ToDouble(model.Cost.ToString("#0.##")) }, 
                                     Title = model.Region,
                                     DataLabels = true,
                                     LabelPoint = MyCartesianChart_LabelPoint,
									 LabelPosition = PieLabelPosition.InsideSlice,
                                     Fill = listColorSolidColorBrush[i],
                                };
                                this.MyCartesianChart.Series.Add(pieSeries);
                                i++;
                            }
                            else
                            {
                                // Regions past the limit get no slice of their own; only their
                                // cost is kept.
                                other = other + model.Cost;
                            }
                        }
                        // The combined slice is added only when the leftover total is positive, so
                        // with at most AccountReport_RegionCount regions no extra slice appears.
                        if (other > 0)
                        {
                            // The combined slice uses the reserved last palette entry and a
                            // literal title string, and sets no label position.
                            PieSeries lastPieSeries = new PieSeries
                            {
                                Values = new ChartValues<double> { Pro.Common.MyConvert.ToDouble(other.ToString("#0.##")) },
                                Title = "AccountReport_OtherRegion",
                                DataLabels = true,
                                LabelPoint = MyCartesianChart_LabelPoint,
                                Fill = listColorSolidColorBrush[5],
                            };
                            this.MyCartesianChart.Series.Add(lastPieSeries);
                        }
                        // Removes the placeholder tooltip now that slices are shown.
                        this.MyCartesianChart.ToolTip = null;
                    }, System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearDataSource()
        {
            try
            {
                //界面数据加载                
                InvokeHelper.InvokeOnCheck(this, delegate()
                {
                    this.MyCartesianChart.Series.Clear();
                    this.MyCartesianChart.ToolTip = "暂无数据";
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 加载数据源
        /// </summary>
        public void LoadDataSource(DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                List<Editor.Domain.Common.Report.RegionReportModel> listResult = new List<Editor.Domain.Common.Report.RegionReportModel>();
                // Rows for the same region on different dates are merged here, keyed by RegionID.
                Dictionary<long, Editor.Domain.Common.Report.RegionReportModel> dicResult = new Dictionary<long, Editor.Domain.Common.Report.RegionReportModel>();
                var dbConn = Editor.BLL.Factory.DalFactory.DBManager.DBConn.GetConn(aReportKey);
                List<SqlWhere> listSqlWhere = new List<Editor.Domain.SQL.Model.SqlWhere>();
                // Builds one condition, joined with And, that limits CDate to the range between
                // the start and end dates.
                Domain.SQL.Model.SqlWhere sqlWhere = Editor.BLL.Factory.DalFactory.EditorReport.RegionRpt.GetWhereBetweenAnd(Domain.SQL.Enum.ESqlConnectionSign.And, "CDate", aStartDate, aEndDate);
                listSqlWhere.Add(sqlWhere);
                List<Editor.Domain.EditorReport.MRegionRpt> listModel = Editor.BLL.EditorReport.BRegionRpt.GetList(dbConn, listSqlWhere, null, null);
                
                if (listModel != null && listModel.Count > 0)
                {
                    foreach (var model in listModel)
                    {
                        if (!dicResult.ContainsKey(model.RegionID))
                        {
                            dicResult[model.RegionID] = new Editor.Domain.Common.Report.RegionReportModel();
                            // The name is looked up only the first time a region ID is seen; if
                            // the lookup returns null, Region stays unset but the cost is still
                            // summed.
                            var tempRegion = Editor.BLL.Factory.RegionFactory.GetRegionByAreaCode(model.RegionID);
                            if (tempRegion != null)
                            {
                                dicResult[model.RegionID].Region = tempRegion.areaname;
                            }
                        }                       
                        // Two rows for one region with costs 3 and 4.5 give a total of 7.5.
                        dicResult[model.RegionID].Cost += model.Cost;
                    }
                }
                if (dicResult != null && dicResult.Count > 0)
                {
                    listResult = dicResult.Values.ToList();
                    listResult.Sort(delegate(Editor.Domain.Common.Report.RegionReportModel x, Editor.Domain.Common.Report.RegionReportModel y)
                    {
                        // Negating the comparison sorts by cost in descending order, so a total of
                        // 7.5 comes before 2; SetDataSource relies on this to keep the largest
                        // regions as their own slices.
                        return -x.Cost.CompareTo(y.Cost);
                    });
                }
                // With no rows the list stays empty, and SetDataSource clears the chart.
                this.SetDataSource(listResult);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
