/*
 * Pairs one region's name with its cost in the report.
 */
namespace Editor.Domain.Common.Report
{
    /// <summary> 地域报表的一行 </summary>
    public class RegionReportModel
    {
        public string Region { get; set; }

        public double Cost { get; set; }
    }
}
