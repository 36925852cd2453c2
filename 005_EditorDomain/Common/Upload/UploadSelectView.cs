/*
 * Holds one selectable row of the upload selection page, with its check box state inherited from
 * SelectableModel.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传选择页的一行 </summary>
    public class UploadSelectView : SelectableModel
    {
        public EDataType DataType { get; set; }

        public string VDataType { get; set; }

        public string Name { get; set; }

        public long Uuid { get; set; }
    }
}
