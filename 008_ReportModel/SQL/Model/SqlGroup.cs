namespace Report.Model.SQL.Model
{
    /// <summary> One part of a report query (Group). </summary>
    public class SqlGroup
    {
    }
}
