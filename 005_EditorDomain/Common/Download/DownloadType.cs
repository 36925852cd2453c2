namespace Editor.Domain.Common.Download
{
    /// <summary> 下载方式: the select download is the account download of the chosen plans, the template (status) download the quality download </summary>
    public enum DownloadType
    {
        Account,
        SelectDownload = Account,
        Quality,
        TemplateDownload = Quality
    }
}
