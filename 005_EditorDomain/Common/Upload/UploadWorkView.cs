using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传页的一行 </summary>
    public class UploadWorkView
    {
        public EUploadDataType DataType { get; set; }
    }
}
