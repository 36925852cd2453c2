/*
 * Carries an export choice: which database, which kind of export and data types, the selected
 * rows, two flags, the target file path and a report filter.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Report;

namespace Editor.Domain.Common.Export
{
    /// <summary> 导出选择 </summary>
    public class ExportSelectModel
    {
        /// <summary>
        /// Written with its full namespace, yet it is the same DBKey class the enclosing namespace
        /// already reaches.
        /// </summary>
        public Editor.Domain.Common.DBKey Key { get; set; }

        public EExportSelectType ExportType { get; set; }

        public List<EDataType> DataTypes { get; set; }

        /// <summary>
        /// Selected row uuids and selected group uuids are kept in separate lists.
        /// </summary>
        public List<long> SelectUuids { get; set; }

        public List<long> SelectGroupUuids { get; set; }

        public bool NeedID { get; set; }

        public bool NeedChild { get; set; }

        public string FilePath { get; set; }

        public GridReportFilter ReportFilter { get; set; }
    }
}
