/*
 * Describes one failed upload item by its data type text, name, numeric code and description.
 */
namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传失败的一项 </summary>
    public class UploadWorkErrorItem
    {
        public string DataType { get; set; }

        public string Name { get; set; }

        public long Code { get; set; }

        public string Desc { get; set; }
    }
}
