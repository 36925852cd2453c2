namespace Editor.Domain.CommEnum
{
    /// <summary> 计划的本地状态 </summary>
    public enum EPlanDownloadStatus
    {
        No,
        Already
    }
}
