using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_DBInfo; SqlGet* give each column's stored value. </summary>
    public class JW_DBInfo
    {
        public const string TableName = "JW_DBInfo";

    }
}
