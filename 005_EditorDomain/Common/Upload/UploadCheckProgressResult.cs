/*
 * Tallies one data type's check. Success, fail and ignore counts are public fields rather than
 * properties, because Interlocked updates a value by ref and the language passes only fields by
 * ref. The error list starts empty.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 一个数据类型的检查计数 (fields, counted with Interlocked) </summary>
    public class UploadCheckProgressResult
    {
        public EUploadDataType DataType { get; set; }

        public List<UploadCheckErrorItem> Errors { get; set; } = new List<UploadCheckErrorItem>();

        public long SuccessCount;

        public long FailCount;

        public long IgnoreCount;
    }
}
