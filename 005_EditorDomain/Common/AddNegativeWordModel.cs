/*
 * Holds two id lists: one for negative, one for exact negative words.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 添加否定关键词 </summary>
    public class AddNegativeWordModel
    {
        public List<long> Negative { get; set; }

        public List<long> ExactNegative { get; set; }
    }
}
