namespace Editor.Domain.CommEnum
{
    /// <summary> 批量编辑选择 </summary>
    public enum EBatchEditSelectType
    {
        All,
        Copy
    }
}
