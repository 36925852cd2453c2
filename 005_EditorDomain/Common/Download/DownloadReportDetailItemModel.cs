/*
 * Holds one line of the download report: a title, its content and a description.
 */
namespace Editor.Domain.Common.Download
{
    /// <summary> 下载报告的一行 </summary>
    public partial class DownloadReportDetailItemModel
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public string Desc { get; set; }
    }
}
