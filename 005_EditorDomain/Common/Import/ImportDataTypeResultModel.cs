/*
 * Totals one data type's import as success and fail counts, with the rows that failed.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Import
{
    /// <summary> 一个数据类型的导入结果 </summary>
    public class ImportDataTypeResultModel
    {
        public EDataType DataType { get; set; }

        public long SuccessCount { get; set; }

        public long FailCount { get; set; }

        /// <summary>
        /// Starts as an empty list, so errors can be added without a null check.
        /// </summary>
        public List<ImportErrorModel> Errors { get; set; } = new List<ImportErrorModel>();
    }
}
