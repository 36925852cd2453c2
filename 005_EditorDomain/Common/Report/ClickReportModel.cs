using System;

namespace Editor.Domain.Common.Report
{
    /// <summary> 点击报表的一天 </summary>
    public class ClickReportModel
    {
        public DateTime ReportDate { get; set; }

        public long Impression { get; set; }

        public long Click { get; set; }

        /// <summary> 点击率 in percent. </summary>
        public double Ctr { get; set; }
    }
}
