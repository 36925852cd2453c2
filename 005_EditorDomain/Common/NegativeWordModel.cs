/*
 * Holds a negative keyword edit as lists of ids: replacement lists for plain and exact negatives,
 * and add and delete lists for each, chosen by a Replace or Add edit type.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 否定关键词编辑 </summary>
    public class NegativeWordModel
    {
        public NegativeWordEditType EditType { get; set; }

        public List<long> ReplaceNegative { get; set; }

        public List<long> ReplaceExactNegative { get; set; }

        public List<long> CommonNegativeAdd { get; set; }

        public List<long> CommonNegativeDelete { get; set; }

        public List<long> CommonExactNegativeAdd { get; set; }

        public List<long> CommonExactNegativeDelete { get; set; }
    }
}
