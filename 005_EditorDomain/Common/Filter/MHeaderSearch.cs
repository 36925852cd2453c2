/*
 * Stores a named column-header filter under a uuid, with the conditions it applies.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common.Filter
{
    /// <summary> 表头筛选 </summary>
    public class MHeaderSearch
    {
        public string Uuid { get; set; }

        public string Name { get; set; }

        public List<MHeaderSearchItem> SearchItems { get; set; }
    }
}
