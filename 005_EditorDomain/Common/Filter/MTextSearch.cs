/*
 * Holds a text search as a list of terms, a single string, and an exactness flag.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common.Filter
{
    /// <summary> 文本搜索 </summary>
    public class MTextSearch
    {
        public List<string> SearchText { get; set; }

        public string SearchTextString { get; set; }

        public bool SearchIsAccurate { get; set; }
    }
}
