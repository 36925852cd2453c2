/*
 * Describes an IP exclusion edit: an edit type, a full replacement list, and lists of IPs to add
 * and to delete.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> IP排除编辑 </summary>
    public class ExcludeIpsModel
    {
        public PlanEditType EditType { get; set; }

        public List<string> ReplaceExcludeIps { get; set; }

        public List<string> CommonExcludeIpsAdd { get; set; }

        public List<string> CommonExcludeIpsDelete { get; set; }
    }
}
