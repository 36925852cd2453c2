namespace Editor.Domain.Common.Download
{
    /// <summary> 下载步骤 </summary>
    public enum DownloadReportValueStep
    {
        BuildDownloadReport
    }
}
