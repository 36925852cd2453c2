/*
 * Holds what the upload selection page returns: a data type, its UUID list, and a flag for the
 * account.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传选择页的结果 </summary>
    public class UploadSelectResult
    {
        public EDataType DataType { get; set; }

        public List<long> UuidList { get; set; }

        public bool HasAccount { get; set; }
    }
}
