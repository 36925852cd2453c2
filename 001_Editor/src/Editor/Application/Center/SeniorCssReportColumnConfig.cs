namespace Editor.Application.Center
{
    /// <summary> Report column headers of the senior css grid, as CenterSeniorCss.xaml names them. </summary>
    public static class SeniorCssReportColumnConfig
    {
        public const string RCost = "Cost";
        public const string RClick = "Clicks";
        public const string RImpression = "Impressions";
        public const string RCtr = "CTR";
        public const string RCpc = "CPC";
    }
}
