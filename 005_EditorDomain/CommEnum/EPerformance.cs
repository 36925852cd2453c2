namespace Editor.Domain.CommEnum
{
    /// <summary> The report columns whose header filter takes a range: the keyword's values, the display date. </summary>
    public enum EPerformance
    {
        DKeyword,
        DDisplayDate
    }
}
