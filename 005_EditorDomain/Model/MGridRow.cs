namespace Editor.Domain.EditorDB
{
    /// <summary>
    /// A grid row's columns from outside its table: its plan's and group's names, and with the
    /// report shown its figures summed over the report's days (as the report tables hold them).
    /// </summary>
    public class MGridRow
    {
        public string PlanName { get; set; }

        public string GroupName { get; set; }

        public long Impression { get; set; }

        public long Click { get; set; }

        public double Cost { get; set; }

        /// <summary> 点击率: clicks per impression, 0 without impressions. </summary>
        public double Ctr => Impression == 0 ? 0 : (double)Click / Impression;

        /// <summary> 平均点击价格: cost per click, 0 without clicks. </summary>
        public double Cpc => Click == 0 ? 0 : Cost / Click;
    }
}
