/*
 * Holds a grid report's start and end dates and a flag for whether to show it.
 */
using System;

namespace Editor.Domain.Common.Report
{
    /// <summary> 表格报表的日期范围 </summary>
    public class GridReportFilter
    {
        public bool IsShowReport { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
