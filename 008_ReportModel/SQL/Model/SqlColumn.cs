namespace Report.Model.SQL.Model
{
    /// <summary> One part of a report query (Column). </summary>
    public class SqlColumn
    {
    }
}
