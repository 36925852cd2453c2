/*
 * Stores a saved advanced search under a uuid and a name, with its conditions.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common.Filter
{
    /// <summary> 保存的高级搜索 </summary>
    public class MAdSearch
    {
        public string Uuid { get; set; }

        public string Name { get; set; }

        public List<MSearchItem> SearchsItems { get; set; }
    }
}
