/*
 * Gathers every choice the import selection returns: the import type, the platform, the CSV path
 * and a dictionary from one column name string to another, the target database and plans, and the
 * import settings.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Import
{
    /// <summary> 导入选择的结果 </summary>
    public class ImportSelectResult
    {
        public EImportType ImportType { get; set; }

        public EPlatformType PlatformType { get; set; }

        public string CsvPath { get; set; }

        public Dictionary<string, string> CsvColumns { get; set; }

        public ImportPlanSelectModel PlanSelect { get; set; }

        public ImportSettingModel Setting { get; set; }
    }
}
