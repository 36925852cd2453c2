/*
 * Carries a region edit: its edit type, a list of region codes for replacing, and separate lists
 * of codes to add and delete.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 推广地域编辑 </summary>
    public class PlanRegionEditModel
    {
        public PlanEditType EditType { get; set; }

        public List<long> ReplaceRegion { get; set; }

        public List<long> CommonRegionAdd { get; set; }

        public List<long> CommonRegionDelete { get; set; }
    }
}
