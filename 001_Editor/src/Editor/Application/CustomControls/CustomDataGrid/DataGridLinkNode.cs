/*
 * Holds one row key (Index) plus the dicTag tag that DataGridIndex1 assigns when the row is added.
 */
using System;

namespace Editor.Application.CustomControls.CustomDataGrid
{
    public class DataGridLinkNode
    {
        public int dicTag = 0;
        public Int64 Index = 0;

        public DataGridLinkNode(Int64 index, int tag = 0)
        {
 
            this.Index = index;

            this.dicTag = tag;

        }
    }
}
