using System.Collections.Generic;
using Editor.Domain.SQL.Enum;

namespace Editor.Domain.SQL.Model
{
    /// <summary>
    /// One condition of a where clause: column, sign and value, joined to the previous one by Connection.
    /// </summary>
    public class SqlWhere
    {
        public string TableName { get; set; }

        public string ColumnName { get; set; }

        public ESqlConnectionSign Connection { get; set; }

        public ESqlSearchSign Search { get; set; }

        public object Value { get; set; }

        /// <summary> The value names another column rather than a value. </summary>
        public bool ValueIsColumn { get; set; }

        public string Tag { get; set; } = "";

        /// <summary> A bracketed group of conditions standing in place of this one's column and value. </summary>
        public List<SqlWhere> Wheres { get; set; }
    }
}
