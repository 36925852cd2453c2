/*
 * Carries the download selection page's search: a text and a numeric type.
 */
namespace Editor.Domain.Common.Download
{
    /// <summary> 下载选择页的搜索 </summary>
    public class DownloadSearchModel
    {
        public string Text { get; set; }

        public int Type { get; set; }
    }
}
