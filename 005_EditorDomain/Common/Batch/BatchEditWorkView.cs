/*
 * A progress row of the work page per data type: Count against TotalCount, plus a Progress text.
 * Only those three go through NotifyModel's Set; DataType and DataTypeName are plain
 * auto-properties.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Batch
{
    /// <summary> 执行页的一行 </summary>
    public class BatchEditWorkView : NotifyModel
    {
        public EBatchDataType DataType { get; set; }

        public string DataTypeName { get; set; }

        private int mCount;

        public int Count
        {
            get { return mCount; }
            set { Set(ref mCount, value); }
        }

        private int mTotalCount;

        public int TotalCount
        {
            get { return mTotalCount; }
            set { Set(ref mTotalCount, value); }
        }

        private string mProgress;

        public string Progress
        {
            get { return mProgress; }
            set { Set(ref mProgress, value); }
        }
    }
}
