using System;

namespace Editor.Domain.Common.Report
{
    /// <summary> 点击报表的一天 </summary>
    public class ClickReportModel
    {
        public DateTime ReportDate { get; set; }
    }
}
