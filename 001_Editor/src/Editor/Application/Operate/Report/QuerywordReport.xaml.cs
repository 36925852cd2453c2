/*
 * Draws a bar chart of cost per query keyword. LoadDataSource runs a grouped SQL query over an
 * inclusive range of days, turns each row into a QuerywordReportModel and passes the list to
 * SetDataSource, which refills the one cost series and the X-axis labels. ClearDataSource empties
 * both and shows a placeholder tooltip instead, and the constructor calls it through InitView so
 * the chart starts empty. Every public method catches and logs its own exceptions rather than
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows; 
using System.Windows.Controls;
using System.Windows.Media;
using Editor.Domain.Config;
using Editor.BLL.Factory;
using Editor.Domain;
using Editor.Domain.Common;
using LiveCharts;
using LiveCharts.Wpf;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// QuerywordReport.xaml 的交互逻辑
    /// </summary>
    public partial class QuerywordReport : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 花费
        /// </summary>
        private ColumnSeries ColumnSeries_Cost = new ColumnSeries();
        private SolidColorBrush Color_Bar = new SolidColorBrush(Color.FromRgb(255, 182, 6));
        /// <summary>
        /// 构造函数
        /// </summary>
        public QuerywordReport()
        {
            InitializeComponent();
            this.InitView();
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitView()
        {
            try
            {
                // Builds the only series on the chart; SetDataSource and ClearDataSource clear and
                // refill its Values collection in place, so it must exist before either of them
                // runs.
                ColumnSeries_Cost = new ColumnSeries();
                ColumnSeries_Cost.Title = "花费";
                ColumnSeries_Cost.Values = new ChartValues<double>();
                ColumnSeries_Cost.Fill = Color_Bar;
                //下
                MyCartesianChart.LegendLocation = LegendLocation.Bottom;
                this.MyCartesianChart.Series.Add(ColumnSeries_Cost);
                this.MyCartesianChart.AnimationsSpeed = new TimeSpan(0, 0, 0, 0, EditorConfig.ReportAnimationsSpeed);
                this.MyCartesianChart.ZoomingSpeed = EditorConfig.ReportZoomingSpeed;
                // Starts the chart empty, with the placeholder tooltip shown.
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
        public void SetDataSource(List<Editor.Domain.Common.Report.QuerywordReportModel> aData)
        {
            try
            {
                // A null or empty list counts as no data and goes to ClearDataSource, so the
                // previous bars are not left on screen.
                if (aData == null || aData.Count == 0)
                {
                    this.ClearDataSource();
                }
                else
                {
                    //界面数据加载                
                    InvokeHelper.InvokeOnCheck(this, delegate()
                    {
                        // Labels are collected in the same loop as the values, so bar i is
                        // captioned with the keyword of row i.
                        List<string> listLabels = new List<string>();
                        // Clearing first makes a reload replace the old bars instead of appending
                        // to them.
                        this.ColumnSeries_Cost.Values.Clear();
                        foreach (Domain.Common.Report.QuerywordReportModel model in aData)
                        {
                            this.ColumnSeries_Cost.Values.Add(model.Cost);
                            listLabels.Add(model.Queryword); 
                        }
                        // Removes the placeholder tooltip that ClearDataSource sets.
                        this.MyCartesianChart.ToolTip = null;
                        // A fresh list is assigned on each load; ClearDataSource later empties
                        // whatever list is held here, in place.
                        this.AxisX.Labels = listLabels;
                        this.AxisX.LabelsRotation = 45;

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
                    this.ColumnSeries_Cost.Values.Clear();
                    // Labels stay null until the first non-empty SetDataSource, so this check
                    // keeps the clear during construction from failing.
                    if (AxisX.Labels != null)
                    {
                        AxisX.Labels.Clear();
                    }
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
        /// <param name="aReportKey"></param>
        /// <param name="aStartDate"></param>
        /// <param name="aEndDate"></param>
        public void LoadDataSource(DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                List<Editor.Domain.Common.Report.QuerywordReportModel> listResult = new List<Editor.Domain.Common.Report.QuerywordReportModel>();
                var dbConn = Editor.BLL.Factory.DalFactory.DBManager.DBConn.GetConn(aReportKey);
                // Sums query cost per keyword, joining keyword rows to query rows on KeywordID,
                // over whole days from the start date to the end date. It keeps only the
                // highest-cost keywords, at most AccountReport_QuerywordCount rows, largest first,
                // with cost cast to two decimals in SQL.
                string sql = @"select CAST(SUM(TB.Cost) as DECIMAL(10,2)) as Cost,TA.Keyword as Queryword from JW_KeywordRpt TA  
INNER JOIN JW_QueryRpt TB ON TA.KeywordID=TB.KeywordID 
WHERE TB.CDate BETWEEN '" + GetDateTimeBeginStr(aStartDate) + @"' AND '" + GetDateTimeEndStr(aEndDate) + @"' 
GROUP BY TA.Keyword  
ORDER BY SUM(TB.Cost) DESC LIMIT " + Editor.Domain.Config.EditorConfig.AccountReport_QuerywordCount + ";";
                // The using block disposes the reader once all rows are read or an exception
                // escapes.
                using (var dbReader = Editor.BLL.Factory.DalFactory.EditorReport.QuerywordRpt.GetCustomCommand(dbConn, sql, null).ExecuteReader())
                {
                    if (dbReader != null)
                    {
                        while (dbReader.Read())
                        {
                            var modelTemp = new Domain.Common.Report.QuerywordReportModel();
                            object tempValue = null;
                            tempValue = dbReader["Cost"];
                            if (tempValue != null)
                            {
                                // Rounds again to at most two decimals by formatting and parsing
                                // back: 12.5 stays 12.5 and 0.004 becomes 0.
                                modelTemp.Cost = Pro.Common.MyConvert.ToDouble(Pro.Common.MyConvert.ToDouble(tempValue).ToString("#0.##"));
                            }
                            tempValue = dbReader["Queryword"];
                            if (tempValue != null)
                            {
                                modelTemp.Queryword = tempValue.ToString();
                            }
                            listResult.Add(modelTemp);
                        }
                    }
                }
                // An empty result still goes through SetDataSource, which then clears the chart.
                this.SetDataSource(listResult);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }
        /// <summary>
        /// 开始时间
        /// </summary>
        /// <param name="aValue"></param>
        /// <returns></returns>
        public static string GetDateTimeBeginStr(DateTime aValue)
        {
            // Drops the time of day, so BETWEEN starts at midnight of the start date.
            return aValue.ToString("yyyy-MM-dd 00:00:00");
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        /// <param name="aValue"></param>
        /// <returns></returns>
        public static string GetDateTimeEndStr(DateTime aValue)
        {
            // Pins the time to 23:59:59 so the range includes the whole end date; a start and end
            // on the same day cover that one day.
            return aValue.ToString("yyyy-MM-dd 23:59:59");
        }
    }
}
