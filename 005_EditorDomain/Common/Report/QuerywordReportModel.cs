/*
 * Pairs one search term with its cost in the report.
 */
namespace Editor.Domain.Common.Report
{
    /// <summary> 搜索词报表的一行 </summary>
    public class QuerywordReportModel
    {
        public string Queryword { get; set; }

        public double Cost { get; set; }
    }
}
