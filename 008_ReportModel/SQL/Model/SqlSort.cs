namespace Report.Model.SQL.Model
{
    /// <summary> One part of a report query (Sort). </summary>
    public class SqlSort
    {
    }
}
