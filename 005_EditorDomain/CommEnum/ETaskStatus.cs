namespace Editor.Domain.CommEnum
{
    /// <summary> 任务状态 </summary>
    public enum ETaskStatus
    {
        None,
        Run,
        End,
        Cancel
    }
}
