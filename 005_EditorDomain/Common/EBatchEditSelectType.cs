namespace Editor.Domain.Common
{
    /// <summary> 批量编辑选择 </summary>
    public enum EBatchEditSelectType
    {
        All,
        Copy
    }
}
