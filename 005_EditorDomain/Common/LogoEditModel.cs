/*
 * Holds a logo edit: the columns it applies to, its source and its relation.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 图标编辑 </summary>
    public class LogoEditModel
    {
        public List<string> Coloums { get; set; }

        public string Source { get; set; }

        public string Relation { get; set; }
    }
}
