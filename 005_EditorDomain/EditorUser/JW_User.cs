using System;
using Editor.Domain.EditorDB;

namespace Editor.Domain.EditorUser
{
    /// <summary> Row of table JW_User; SqlGet* give each column's stored value. </summary>
    public class JW_User
    {
        public const string TableName = "JW_User";

        public long UUID { get; set; }
        public long ID { get; set; }
        public string Name { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public DateTime LastUpdateTime { get; set; }
    }
}
