using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 检查页的一行 </summary>
    public class UploadCheckView
    {
        public EUploadDataType DataType { get; set; }

        public string DataTypeName { get; set; }

        public long SuccessCount { get; set; }

        public long FailCount { get; set; }

        public long IgnoreCount { get; set; }

        public List<UploadCheckErrorItem> Errors { get; set; }
    }
}
