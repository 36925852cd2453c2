namespace Editor.Domain.CommEnum
{
    /// <summary> 模板搜索 </summary>
    public enum ETemplateSearch
    {
        All,
        AdvancedSearch,
        Custom,
        重复关键词,
        AddSearch,
        Close,
        TemplateSearchTemplate
    }
}
