namespace Editor.Domain.CommEnum
{
    /// <summary> 批量编辑步骤 </summary>
    public enum EBatchStep
    {
        Edit,
        Check,
        Work
    }
}
