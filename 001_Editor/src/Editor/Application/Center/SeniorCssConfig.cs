namespace Editor.Application.Center
{
    /// <summary> Columns of the senior css grid (JW_SeniorCss's), matched as header and used as sort column. </summary>
    public static class SeniorCssConfig
    {
        public const string LanguageID = "OnlineStatus";
        public const string IsPause = "Pause";
        public const string RulesMatch = "Title";
        public const string TargetUrl = "TargetUrl";
        public const string UploadDate = "LastUpdateTime";
        public const string RequestLimit = "SectionA";
        public const string CityLimit = "SectionB";
        public const string KeywordLimit = "SectionC";
        public const string IpLimit = "SectionD";
        public const string TagID = "LocalStatus";
        public const string ProCaption = "ProCaption";
    }
}
