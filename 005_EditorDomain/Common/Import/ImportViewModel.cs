/*
 * Holds one data type's row on the import page. Only the success and fail counts go through
 * NotifyModel.Set, so a shown grid follows them as they change.
 */
using System.Collections.Concurrent;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Import
{
    /// <summary> 导入页的一行 </summary>
    public partial class ImportViewModel : NotifyModel
    {
        public EDataType DataType { get; set; }

        public string Name { get; set; }

        private long mSuccessCount;

        public long SuccessCount
        {
            get { return mSuccessCount; }
            // Set raises no event when the value is unchanged, so writing the same count again
            // notifies nothing.
            set { Set(ref mSuccessCount, value); }
        }

        private long mFailCount;

        public long FailCount
        {
            get { return mFailCount; }
            set { Set(ref mFailCount, value); }
        }
    }
}
