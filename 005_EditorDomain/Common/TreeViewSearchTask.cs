using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 树的一次筛选 </summary>
    public class TreeViewSearchTask
    {
        public DBKey Key { get; set; }

        public Dictionary<TreeViewSearchType, object> Search { get; set; } = new Dictionary<TreeViewSearchType, object>();

        public List<long> SelectIndex { get; set; }

        public object Tag { get; set; }

        public System.Action<DBKey> LoadCallback { get; set; }
    }
}
