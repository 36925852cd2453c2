using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Batch
{
    /// <summary> 执行页的一行 </summary>
    public class BatchEditWorkView
    {
        public EBatchDataType DataType { get; set; }

        public string DataTypeName { get; set; }

        public int Count { get; set; }

        public int TotalCount { get; set; }

        public string Progress { get; set; }
    }
}
