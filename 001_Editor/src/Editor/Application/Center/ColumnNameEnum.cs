namespace Editor.Application.Center
{
    /// <summary> Column keys of the iOS grid (the name is the key). </summary>
    public static class ColumnNameEnum
    {
        public enum IOSColumnName
        {
            Keyword,
            KeywordPrice,
            GenericSearchRelevance,
            ExactSearchRelevance,
            GenomeScale,
            BidLevel,
            APPId,
            AppName,
            Name,
        }
    }
}
