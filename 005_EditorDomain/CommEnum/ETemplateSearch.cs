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
        TemplateSearchTemplate,
        // The kinds of a saved template that filters one field.
        L1品牌筛选, Template, 投放结果, 当日作业完成度, 账号筛选, 标题筛选, 价格筛选, 利润率筛选, 文件名筛选, 自定义筛选, 修改时间筛选, 创建时间筛选, 任务截止时间筛选, 外链地址
    }
}
