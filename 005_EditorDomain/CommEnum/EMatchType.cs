namespace Editor.Domain.CommEnum
{
    /// <summary> 匹配方式 </summary>
    public enum EMatchType
    {
        Exact,
        Phrase,
        Broad
    }
}
