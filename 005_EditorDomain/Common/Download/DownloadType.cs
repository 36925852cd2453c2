namespace Editor.Domain.Common.Download
{
    /// <summary> 下载方式 </summary>
    public enum DownloadType
    {
        Account,
        SelectDownload,
        TemplateDownload,
        Quality
    }
}
