/*
 * Collects a batch check: the input it checked, its flagged lines grouped by EBatchDataType, and
 * plan and group names keyed by id. Result is a nullable bool, so it can be unset as well as true
 * or false.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Batch
{
    /// <summary> 批量编辑检查的结果 </summary>
    public class BatchEditCheckResult
    {
        public bool? Result { get; set; }

        public BatchEditSelectInfo SelectInfo { get; set; }

        public Dictionary<EBatchDataType, List<BatchEditCheckItem>> DicCheckItem { get; set; }

        public Dictionary<long, string> DicPlanName { get; set; }

        public Dictionary<long, string> DicGroupName { get; set; }
    }
}
