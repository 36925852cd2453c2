/*
 * Holds two long-to-long dictionaries, both created empty in the constructor.
 */
using System.Collections.Generic;


namespace Editor.Application.CustomControls.EditorPack
{
    internal class IdMapPair
    {
        public Dictionary<long, long> FirstMap;
        public Dictionary<long, long> SecondMap;

        /// <summary>
        /// Sums both maps' entry counts, so 3 and 2 give 5.
        /// </summary>
        public int TotalCount()
        {
            return FirstMap.Count + SecondMap.Count;
        }

        public IdMapPair()
        {
            FirstMap = new Dictionary<long, long>();
            SecondMap = new Dictionary<long, long>();
        }
    }
}
