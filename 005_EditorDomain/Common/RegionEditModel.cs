/*
 * Forms one region tree node, linked both ways through Parent and the Child list, with a nullable
 * check state beside its code and name.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 地域树的一个节点 </summary>
    public class RegionEditModel
    {
        public long Areacode { get; set; }

        public string Areaname { get; set; }

        public bool? IsChecked { get; set; }

        public RegionEditModel Parent { get; set; }

        public List<RegionEditModel> Child { get; set; }
    }
}
