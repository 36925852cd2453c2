/*
 * Names the database to import into and the chosen plans, held as texts keyed by plan id.
 */
using System.Collections.Concurrent;

namespace Editor.Domain.Common.Import
{
    /// <summary> 导入到的计划 </summary>
    public class ImportPlanSelectModel
    {
        public Editor.Domain.Common.DBKey Key { get; set; }

        public ConcurrentDictionary<long, string> DicSelectPlans { get; set; }
    }
}
