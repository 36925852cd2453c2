using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Select; SqlGet* give each column's stored value. </summary>
    public class JW_Select
    {
        public const string TableName = "JW_Select";

    }
}
