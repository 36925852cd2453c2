namespace Editor.Domain.SQL.Model
{
    /// <summary> One column of a select list. </summary>
    public class SqlColumn
    {
        public string TableName { get; set; }

        public string ColumnName { get; set; }
    }
}
