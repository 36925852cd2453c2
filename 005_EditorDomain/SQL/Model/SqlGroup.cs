namespace Editor.Domain.SQL.Model
{
    /// <summary> One column of a group by clause. </summary>
    public class SqlGroup
    {
        public string TableName { get; set; }

        public string ColumnName { get; set; }
    }
}
