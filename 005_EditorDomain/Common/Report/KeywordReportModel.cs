/*
 * Holds one keyword report row: the plan, group and word it belongs to, with impressions, clicks,
 * cost, click rate and cost per click.
 */
namespace Editor.Domain.Common.Report
{
    /// <summary> 关键词报表的一行 </summary>
    public class KeywordReportModel
    {
        public string PlanName { get; set; }

        public string GroupName { get; set; }

        public string Word { get; set; }

        public long Impression { get; set; }

        public long Click { get; set; }

        public double Cost { get; set; }

        public double Ctr { get; set; }

        public double Cpc { get; set; }
    }
}
