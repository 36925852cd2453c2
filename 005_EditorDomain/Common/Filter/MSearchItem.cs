/*
 * Holds one advanced search condition: the column as an enum value and by name, its table, the
 * value type, a comparison sign, and values and texts.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Enum;

namespace Editor.Domain.Common.Filter
{
    /// <summary> 高级搜索的一个条件 </summary>
    public class MSearchItem
    {
        /// <summary>
        /// Typed as object, so any enum value can be stored here.
        /// </summary>
        public object ColumnEnum { get; set; }

        public string ColumnName { get; set; }

        public string TableName { get; set; }

        public SearchColumnValueType ValueType { get; set; }

        public ESqlSearchSign Sign { get; set; }

        public List<string> ValueList { get; set; }

        public List<string> TextList { get; set; }
    }
}
