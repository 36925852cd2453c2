namespace Editor.Domain.Common
{
    /// <summary> 否定关键词编辑方式 </summary>
    public enum NegativeWordEditType
    {
        Replace,
        Add
    }
}
