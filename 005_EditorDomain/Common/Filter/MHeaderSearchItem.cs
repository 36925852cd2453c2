/*
 * Holds one header filter condition: the data type and table it applies to, the searched column, a
 * comparison sign, and its values and texts.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Enum;

namespace Editor.Domain.Common.Filter
{
    /// <summary> 表头筛选的一个条件 </summary>
    public class MHeaderSearchItem
    {
        public EDataType SearchType { get; set; }

        public string TableName { get; set; }

        public string SearchName { get; set; }

        public ESqlSearchSign SearchSign { get; set; }

        /// <summary>
        /// Values are typed as objects, while the texts are strings.
        /// </summary>
        public List<object> ValueList { get; set; }

        public List<string> TextList { get; set; }
    }
}
