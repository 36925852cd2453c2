/*
 * Holds one row of the upload page: a data type and its name, with total, success, fail and ignore
 * counts that change while the upload runs.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传页的一行: one data type's counts, updated while the upload runs. </summary>
    public partial class UploadWorkView : NotifyModel
    {
        private long mTotalCount;
        private long mSuccessCount;
        private long mFailCount;
        private long mIgnoreCount;

        public EUploadDataType DataType { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Each of the four counts reads its backing field above and writes it through the base
        /// Set, so the page row shows each new value during the upload. DataType and Name are plain
        /// properties and raise no change.
        /// </summary>
        public long TotalCount
        {
            get { return mTotalCount; }
            set { Set(ref mTotalCount, value); }
        }

        public long SuccessCount
        {
            get { return mSuccessCount; }
            set { Set(ref mSuccessCount, value); }
        }

        public long FailCount
        {
            get { return mFailCount; }
            set { Set(ref mFailCount, value); }
        }

        public long IgnoreCount
        {
            get { return mIgnoreCount; }
            set { Set(ref mIgnoreCount, value); }
        }
    }
}
