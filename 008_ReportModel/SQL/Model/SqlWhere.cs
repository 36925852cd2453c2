namespace Report.Model.SQL.Model
{
    /// <summary> One part of a report query (Where). </summary>
    public class SqlWhere
    {
    }
}
