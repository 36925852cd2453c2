/*
 * Shows an account's total cost, impressions and clicks for a date range, plus the click-through
 * rate and cost per click derived from them. LoadDataSource queries daily report rows between two
 * dates and sums them into a TotalReportModel, then hands it to SetDataSource. SetDataSource
 * formats the values into five text boxes. ClearDataSource resets every box to "--"; the
 * constructor calls it first, and SetDataSource calls it when given null. Each public method logs
 * exceptions and does not rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Editor.Domain.Common.Report;
using System.Windows.Threading;
using Editor.Domain.Common;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.BLL.Factory;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// TotalReport.xaml 的交互逻辑
    /// </summary>
    public partial class TotalReport : UserControl
    {
        public TotalReport()
        {
            this.InitializeComponent();

            // Shows "--" placeholders until data is loaded.
            this.ClearDataSource();
        }

        public void SetDataSource(TotalReportModel aData)
        {
            try
            {
                // A null model means no data, so the fields go back to "--".
                if (aData == null)
                {
                    this.ClearDataSource();
                    return;
                }

                // All text box writes happen inside the delegate passed to
                // InvokeHelper.InvokeOnCheck at Normal dispatcher priority.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.TextBox_Report_Cost.Text = aData.Cost.ToString("f2");
                    this.TextBox_Report_Impression.Text = aData.Impression.ToString();
                    this.TextBox_Report_Click.Text = aData.Click.ToString();

                    //  Ctr = 点击率 = Click / Impression * 100%
                    if (aData.Click == 0 || aData.Impression == 0)
                    {
                        // Zero impressions would divide by zero, and zero clicks also shows "--"
                        // instead of 0%.
                        this.TextBox_Report_Ctr.Text = "--";
                    }
                    else
                    {
                        // The double cast makes this a floating-point division, e.g. 3 clicks over
                        // 1200 impressions times 100 gives 0.25.
                        double ctr = ((double)aData.Click / aData.Impression) * 100;
                        // Rates of at least 1% get two decimals and smaller ones get four, so 12.5
                        // shows "12.50%" and 0.25 shows "0.2500%" instead of rounding toward zero.
                        if (ctr >= 1)
                        {
                            this.TextBox_Report_Ctr.Text = ctr.ToString("f2") + "%";
                        }
                        else
                        {
                            this.TextBox_Report_Ctr.Text = ctr.ToString("f4") + "%";
                        }
                    }

                    //  Cpc = 每次点击价格 = Cost / Click
                    if (aData.Cost == 0 || aData.Click == 0)
                    {
                        // Zero clicks would divide by zero, and zero cost is also shown as "--".
                        this.TextBox_Report_Cpc.Text = "--";
                    }
                    else
                    {
                        double cpc = (double)aData.Cost / aData.Click;
                        // Same precision rule as the rate, without a percent sign: cost 150 over
                        // 60 clicks shows "2.50", and 5 over 20 shows "0.2500".
                        if (cpc >= 1)
                        {
                            this.TextBox_Report_Cpc.Text = cpc.ToString("f2");
                        }
                        else
                        {
                            this.TextBox_Report_Cpc.Text = cpc.ToString("f4");
                        }
                    }

                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                // A failed update leaves whatever text was already displayed.
                LogHelper.Log.Print.Error(ex);
            }
        }



        public void LoadDataSource(DBKey aReportKey,DateTime aStartDate, DateTime aEndDate)
        {
            try
            {
                // If the query returns null or no rows, this model is passed on without being
                // changed.
                TotalReportModel data = new TotalReportModel();

                System.Data.Common.DbConnection rptconn = Editor.BLL.Factory.DalFactory.DBManager.DBConn.GetConn(aReportKey);
                List<SqlWhere> rptwheres = new List<SqlWhere>();
                // The date range is the only filter.
                SqlWhere rgp1 = DalFactory.EditorReport.AccountDailyRpt.GetWhereBetweenAnd(ESqlConnectionSign.And, MAccountDailyRpt.Field.Date, aStartDate, aEndDate);
                rptwheres.Add(rgp1);

                List<MAccountDailyRpt> lst = Editor.BLL.EditorReport.BAccountDailyRpt.GetList(rptconn, rptwheres);
                if (lst != null && lst.Count > 0)
                {
                    // Totals every row returned across the range into a single set of figures.
                    foreach (var v in lst)
                    {
                        data.Cost += v.Cost;
                        data.Click += v.Click;
                        data.Impression += v.Impression;
                    }
                }

                // This model is never null, so SetDataSource formats it and does not clear the
                // fields.
                this.SetDataSource(data);
            }
            catch (Exception ex)
            {
                // A connection or query failure is only logged, and the display keeps its previous
                // values.
                LogHelper.Log.Print.Error(ex);
            }
        }



        public void ClearDataSource()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    TextBox_Report_Cost.Text = "--";
                    TextBox_Report_Impression.Text = "--";
                    TextBox_Report_Click.Text = "--";

                    TextBox_Report_Ctr.Text = "--";
                    TextBox_Report_Cpc.Text = "--";
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
