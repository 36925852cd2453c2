namespace Editor.Domain.CommEnum
{
    /// <summary> 删除重复关键词的方式 </summary>
    public enum EDelRepeatKeywordType
    {
        Unknown
    }
}
