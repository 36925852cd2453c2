using System.Collections.Generic;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// The plan indexes a tree search found: plans that match themselves, and plans brought in
    /// only through matching groups (keyed and valued by the plan's UUID).
    /// </summary>
    public class GetTreeViewIndexModel
    {
        public Dictionary<long, long> PlanSelfIndex = new Dictionary<long, long>();

        public Dictionary<long, long> PlanRelateIndex = new Dictionary<long, long>();
    }
}
