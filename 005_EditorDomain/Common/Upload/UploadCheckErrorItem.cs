/*
 * Describes one check error by its data type text, item name and description.
 */
namespace Editor.Domain.Common.Upload
{
    /// <summary> 检查出的一个错误 </summary>
    public class UploadCheckErrorItem
    {
        public string DataType { get; set; }

        public string Name { get; set; }

        public string Desc { get; set; }
    }
}
