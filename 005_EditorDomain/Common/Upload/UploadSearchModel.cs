/*
 * Holds the upload selection page's search text and an int type.
 */
namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传选择页的搜索 </summary>
    public class UploadSearchModel
    {
        public string Text { get; set; }

        public int Type { get; set; }
    }
}
