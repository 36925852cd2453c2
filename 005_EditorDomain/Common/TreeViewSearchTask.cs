using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 树的一次筛选 </summary>
    public class TreeViewSearchTask
    {
        public DBKey Key { get; set; }

        public Dictionary<TreeViewSearchType, object> Search { get; set; } = new Dictionary<TreeViewSearchType, object>();

        public List<long> SelectIndex { get; set; }

        /// <summary> Which search this is (the tree numbers its searches; only the latest applies). </summary>
        public long Tag { get; set; }

        public System.Action<DBKey> LoadCallback { get; set; }
    }
}
