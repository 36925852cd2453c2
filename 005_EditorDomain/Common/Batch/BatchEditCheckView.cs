using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Batch
{
    /// <summary> 检查页的一行 </summary>
    public class BatchEditCheckView
    {
        public EBatchDataType DataType { get; set; }

        public string DataTypeName { get; set; }

        public int Count { get; set; }
    }
}
