/*
 * Holds summed impressions, clicks and cost, with no date or breakdown.
 */
namespace Editor.Domain.Common.Report
{
    /// <summary> 汇总 </summary>
    public class TotalReportModel
    {
        public long Impression { get; set; }

        public long Click { get; set; }

        public double Cost { get; set; }
    }
}
