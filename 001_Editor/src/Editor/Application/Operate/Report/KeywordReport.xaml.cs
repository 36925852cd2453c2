/*
 * Shows three ranked keyword lists for a date range, one each by cost, impressions and clicks,
 * each in its own list view. LoadDataSource runs three near-identical queries against the report
 * database. Each query sums daily keyword rows per plan, group and word, and keeps the top
 * configured number of rows under a different sort. Every row becomes a model with rounded cost,
 * CTR and CPC, and the list is passed to the matching SetDataSource method. Set and Clear methods
 * change list views only through InvokeHelper.InvokeOnCheck on tabControl, and each load, set and
 * clear method catches and logs its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Editor.Domain.Common.Report;
using Editor.Domain.Config;
using Editor.Domain.Common;
using Editor.BLL.Factory;
using Editor.DalInterface.Basic;
using Pro.Common;
using CsvHelper;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// KeywordReport.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordReport : UserControl
    {
        /// <summary>
        /// Starts with all three lists cleared, so they show the no-data tooltip before any load;
        /// InitializeComponent must run first because the clear methods use the list views it
        /// creates.
        /// </summary>
        public KeywordReport()
        {
            InitializeComponent();
            InitDataSource();
        }

        /// <summary>
        /// Called only from the constructor; it puts the control into its empty state.
        /// </summary>
        private void InitDataSource()
        {
            try
            {
                ClearDataSource();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Resets the click, cost and impression lists; each clear catches its own errors, so one
        /// failing does not stop the others.
        /// </summary>
        public void ClearDataSource()
        {
            try
            {
                ClearDataSource_Click();
                ClearDataSource_Cost();
                ClearDataSource_Impression();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Loads cost, then impressions, then clicks, each with its own query. If one query throws,
        /// that list keeps its previous contents, because its Set method is never reached, and the
        /// other two still load.
        /// </summary>
        public void LoadDataSource(DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                LoadDataSource_Cost(aReportKey, aStartDate, aEndDate);
                LoadDataSource_Impression(aReportKey, aStartDate, aEndDate);
                LoadDataSource_Click(aReportKey, aStartDate, aEndDate);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// A null or empty list falls through to the clear path, so the view shows the no-data
        /// tooltip instead of an empty grid; otherwise the list is bound as given, not copied.
        /// </summary>
        public void SetDataSource_Click(List<KeywordReportModel> aData)
        {
            try
            {
                if (aData == null || aData.Count == 0)
                {
                    ClearDataSource_Click();
                    return;
                }

                InvokeHelper.InvokeOnCheck(tabControl,
                    new Action(() =>
                    {
                        ListViewClick.ItemsSource = aData;
                        // Removes the no-data hint that the clear path sets.
                        ListViewClick.ToolTip = null;
                    }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Unbinds the click list and sets the tooltip text that marks it as empty.
        /// </summary>
        public void ClearDataSource_Click()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(tabControl,
                    new Action(() =>
                    {
                        ListViewClick.ItemsSource = null;
                        ListViewClick.ToolTip = "没有数据";
                    }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds the click ranking; the other two load methods differ from this one only in the
        /// ORDER BY column and the list they fill.
        /// </summary>
        public void LoadDataSource_Click(DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                List<KeywordReportModel> result = new List<KeywordReportModel>();

                DbConnection conn = DalFactory.DBManager.DBConn.GetConn(aReportKey);
                // {0} and {1} are whole-day bounds from the helpers below, so a range from day A
                // to day B covers A at midnight through the last millisecond of B, and equal dates
                // give one full day. {2} is the row limit from
                // EditorConfig.AccountReport_KeywordCount. Grouping adds up clicks, impressions
                // and cost across all days per keyword, then TOP keeps the most-clicked rows.
                // WITH(nolock) reads the view without taking shared locks.
                string sql = string.Format("SELECT top {2}  SUM(a.click) as Click,"
                    + " sum(a.impression) as Impression,PlanName,Groupname,word as Word,SUM(a.cost) as Cost"
                    + " FROM vw_KeywordDaily as a WITH(nolock)  "
                    + " WHERE(a.viewdate BETWEEN '{0}' AND '{1}')"
                    + " GROUP BY  a.PlanName,a.groupname,a.word"
                    + " ORDER BY Click DESC ",
                    GetDateTimeBeginStr(aStartDate),
                    GetDateTimeEndStr(aEndDate),
                    EditorConfig.AccountReport_KeywordCount, "");
                // The using block disposes the reader even if a row throws. A row whose conversion
                // fails comes back as null and is skipped rather than ending the loop.
                using (DbDataReader reader = DalFactory.EditorReport.KeywordRpt.GetCustomCommand(conn, sql, null).ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            KeywordReportModel model = GetKeywordReportModelFromReader(reader);
                            if (model != null)
                            {
                                result.Add(model);
                            }
                        }
                    }
                }

                // An empty result goes through SetDataSource_Click to the clear path.
                SetDataSource_Click(result);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Maps one grouped row into a model, reading columns by the aliases in the queries above.
        /// Any exception in this method is logged and yields null, which the load loops skip.
        /// </summary>
        static KeywordReportModel GetKeywordReportModelFromReader(DbDataReader aReader)
        {
            try
            {
                KeywordReportModel model = new KeywordReportModel();
                model.Click = MyConvert.ToLong(aReader["Click"]);
                model.Impression = MyConvert.ToLong(aReader["Impression"]);

                model.PlanName = aReader["PlanName"].ToString();
                model.GroupName = aReader["Groupname"].ToString();
                model.Word = aReader["Word"].ToString();

                model.Cost = MyConvert.ToDouble(aReader["Cost"]);
                // Rounds cost to two decimals by formatting with F2 and parsing back, so 3.14159
                // becomes 3.14; the CPC below is computed from this rounded value.
                model.Cost = MyConvert.ToDouble(model.Cost.ToString("F2"));


                // CTR is a percentage: for example, 25 clicks over 1000 impressions gives 25 /
                // 1000 * 100 = 2.5. The zero check keeps the double division from yielding NaN or
                // infinity when there are no impressions.
                if (model.Click == 0 || model.Impression == 0)
                {
                    model.Ctr = 0;
                }
                else
                {
                    double tmpCtr = (double)model.Click / (double)model.Impression * 100;
                    model.Ctr = MyConvert.ToDouble(tmpCtr.ToString("F2"));
                }


                // CPC is cost per click from the rounded cost: for example, cost 10.00 over 3
                // clicks gives 3.3333, stored as 3.33. Zero clicks or zero cost give 0 without
                // dividing.
                if (model.Click == 0 || model.Cost == 0)
                {
                    model.Cpc = 0;
                }
                else
                {
                    double tmpCpc = (double)model.Cost / (double)model.Click;
                    model.Cpc = MyConvert.ToDouble(tmpCpc.ToString("F2"));
                }

                return model;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same rules as SetDataSource_Click but for the impression list: null or empty clears,
        /// otherwise the list is bound as given.
        /// </summary>
        public void SetDataSource_Impression(List<KeywordReportModel> aData)
        {
            try
            {
                if (aData == null || aData.Count == 0)
                {
                    ClearDataSource_Impression();
                    return;
                }

                InvokeHelper.InvokeOnCheck(tabControl,
                    new Action(() =>
                    {
                        ListViewImpression.ItemsSource = aData;
                        ListViewImpression.ToolTip = null;
                    }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Unbinds the impression list and sets its no-data tooltip.
        /// </summary>
        public void ClearDataSource_Impression()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(tabControl,
                    new Action(() =>
                    {
                        ListViewImpression.ItemsSource = null;
                        ListViewImpression.ToolTip = "没有数据";
                    }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same query as the click load, but ORDER BY Impression DESC, so TOP keeps the keywords
        /// with the most impressions.
        /// </summary>
        internal void LoadDataSource_Impression(DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                List<KeywordReportModel> result = new List<KeywordReportModel>();

                DbConnection conn = DalFactory.DBManager.DBConn.GetConn(aReportKey);
                string sql = string.Format("SELECT top {2} SUM(a.click) as Click,"
                    + " sum(a.impression) as Impression,PlanName,Groupname,word as Word,SUM(a.cost) as Cost"
                    + " FROM vw_KeywordDaily as a WITH(nolock)  "
                    + " WHERE(a.viewdate BETWEEN '{0}' AND '{1}')"
                    + " GROUP BY  a.PlanName,a.groupname,a.word"
                    + " ORDER BY Impression DESC ",
                    GetDateTimeBeginStr(aStartDate),
                    GetDateTimeEndStr(aEndDate),
                    EditorConfig.AccountReport_KeywordCount, "");
                using (DbDataReader reader = DalFactory.EditorReport.KeywordRpt.GetCustomCommand(conn, sql, null).ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            KeywordReportModel model = GetKeywordReportModelFromReader(reader);
                            if (model != null)
                            {
                                result.Add(model);
                            }
                        }
                    }
                }

                // An empty result clears the impression list through SetDataSource_Impression.
                SetDataSource_Impression(result);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same rules as the other Set methods, applied to the cost list.
        /// </summary>
        public void SetDataSource_Cost(List<KeywordReportModel> aData)
        {
            try
            {
                if (aData == null || aData.Count == 0)
                {
                    ClearDataSource_Cost();
                    return;
                }

                InvokeHelper.InvokeOnCheck(tabControl,
                    new Action(() =>
                    {
                        ListViewCost.ItemsSource = aData;
                        ListViewCost.ToolTip = null;
                    }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Unbinds the cost list and sets its no-data tooltip.
        /// </summary>
        public void ClearDataSource_Cost()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(tabControl,
                    new Action(() =>
                    {
                        ListViewCost.ItemsSource = null;
                        ListViewCost.ToolTip = "没有数据";
                    }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same query as the click load, but ORDER BY Cost DESC, so TOP keeps the keywords with the
        /// highest summed cost.
        /// </summary>
        internal void LoadDataSource_Cost(DBKey aReportKey, DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                List<KeywordReportModel> result = new List<KeywordReportModel>();

                DbConnection conn = DalFactory.DBManager.DBConn.GetConn(aReportKey);
                string sql = string.Format("SELECT top {2} SUM(a.click) as Click,"
                    + " sum(a.impression) as Impression,PlanName,Groupname,word as Word,SUM(a.cost) as Cost"
                    + " FROM vw_KeywordDaily as a WITH(nolock)  "
                    + " WHERE(a.viewdate BETWEEN '{0}' AND '{1}')"
                    + " GROUP BY  a.PlanName,a.groupname,a.word"
                    + " ORDER BY Cost DESC ",
                    GetDateTimeBeginStr(aStartDate),
                    GetDateTimeEndStr(aEndDate),
                    EditorConfig.AccountReport_KeywordCount, "");
                using (DbDataReader reader = DalFactory.EditorReport.KeywordRpt.GetCustomCommand(conn, sql, null).ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            KeywordReportModel model = GetKeywordReportModelFromReader(reader);
                            if (model != null)
                            {
                                result.Add(model);
                            }
                        }
                    }
                }

                // An empty result clears the cost list through SetDataSource_Cost.
                SetDataSource_Cost(result);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Drops the time of day and returns the start of the date as a literal for the BETWEEN
        /// lower bound.
        /// </summary>
        public static string GetDateTimeBeginStr(DateTime aValue)
        {
            return aValue.ToString(@"yyyy-MM-dd 00:00:00.000");
        }

        public static string GetDateTimeEndStr(DateTime aValue)
        {
            // Returns the last millisecond of the date, so the BETWEEN upper bound includes the
            // whole end day.
            return aValue.ToString(@"yyyy-MM-dd 23:59:59.999");
        }
    }
}
