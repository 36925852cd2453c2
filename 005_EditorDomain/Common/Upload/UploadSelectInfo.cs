/*
 * Holds a direct upload chosen from a grid: one data type and the chosen UUIDs.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 从表格直接上传的选择 </summary>
    public class UploadSelectInfo
    {
        public EDataType DataType { get; set; }

        public List<long> UUID { get; set; }
    }
}
