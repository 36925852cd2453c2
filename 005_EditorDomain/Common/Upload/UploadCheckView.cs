/*
 * Holds one row of the upload check page: a data type, its display name, its success, fail and
 * ignore counts, and its error list.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 检查页的一行 </summary>
    public partial class UploadCheckView : NotifyModel
    {
        public EUploadDataType DataType { get; set; }

        public string DataTypeName { get; set; }

        private long mSuccessCount;

        /// <summary>
        /// Each count is a property whose setter goes through the base Set, so the bound grid
        /// follows every change. DataType, DataTypeName and Errors are plain properties that raise
        /// no change.
        /// </summary>
        public long SuccessCount
        {
            get { return mSuccessCount; }
            set { Set(ref mSuccessCount, value); }
        }

        private long mFailCount;

        public long FailCount
        {
            get { return mFailCount; }
            set { Set(ref mFailCount, value); }
        }

        private long mIgnoreCount;

        public long IgnoreCount
        {
            get { return mIgnoreCount; }
            set { Set(ref mIgnoreCount, value); }
        }

        public List<UploadCheckErrorItem> Errors { get; set; }
    }
}
