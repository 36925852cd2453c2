/*
 * Holds the cost of one report date for the cost report.
 */
using System;

namespace Editor.Domain.Common.Report
{
    /// <summary> 消费报表的一天 </summary>
    public class CostReportModel
    {
        public DateTime ReportDate { get; set; }

        public double Cost { get; set; }
    }
}
