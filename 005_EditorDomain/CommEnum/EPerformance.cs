namespace Editor.Domain.CommEnum
{
    /// <summary> The header columns whose filter takes a range: the keyword range (SetKeywordRangeSql), the display date (SetDateRangeSql). </summary>
    public enum EPerformance
    {
        DKeyword,
        DDisplayDate
    }
}
