using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传检查的结果: per data type, the items to upload under each parent </summary>
    public class UploadCheckResult
    {
        public Dictionary<EUploadDataType, Dictionary<long, List<long>>> Result { get; set; } = new Dictionary<EUploadDataType, Dictionary<long, List<long>>>();
    }
}
