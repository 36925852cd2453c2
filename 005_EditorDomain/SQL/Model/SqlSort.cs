using Editor.Domain.SQL.Enum;

namespace Editor.Domain.SQL.Model
{
    /// <summary> One column of an order by clause. </summary>
    public class SqlSort
    {
        public string TableName { get; set; }

        public string ColumnName { get; set; }

        public ESqlOrder Order { get; set; }
    }
}
