using System;

namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_DBInfo; SqlGet* give each column's stored value. </summary>
    public class JW_DBInfo
    {
        public const string TableName = "JW_DBInfo";

        public string Name { get; set; }
        public string Value { get; set; }
    }
}
