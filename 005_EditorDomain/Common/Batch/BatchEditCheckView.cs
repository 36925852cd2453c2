/*
 * A count row of the check page per data type; only Count goes through NotifyModel's Set, while
 * DataType and DataTypeName are plain auto-properties.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Batch
{
    /// <summary> 检查页的一行 </summary>
    public partial class BatchEditCheckView : NotifyModel
    {
        public EBatchDataType DataType { get; set; }

        public string DataTypeName { get; set; }

        private int mCount;

        public int Count
        {
            get { return mCount; }
            set { Set(ref mCount, value); }
        }
    }
}
