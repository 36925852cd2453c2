/*
 * Carries one import progress report: the data type, an error flag, and the failed row.
 */
using System.Collections.Concurrent;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Import
{
    /// <summary> 导入进度的一条报告 </summary>
    public class ImportReportModel
    {
        public EDataType DataType { get; set; }

        public bool isError { get; set; }

        public ImportErrorModel ErrorData { get; set; }
    }
}
