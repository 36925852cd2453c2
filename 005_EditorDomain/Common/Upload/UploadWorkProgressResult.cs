/*
 * Tallies one data type's upload: total, success, fail and ignore counts as plain properties. The
 * error list starts empty, so errors can be added to it without a null check.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 一个数据类型的上传计数 </summary>
    public class UploadWorkProgressResult
    {
        public EUploadDataType DataType { get; set; }

        public long TotalCount { get; set; }

        public long SuccessCount { get; set; }

        public long FailCount { get; set; }

        public long IgnoreCount { get; set; }

        public List<UploadWorkErrorItem> Errors { get; set; } = new List<UploadWorkErrorItem>();
    }
}
