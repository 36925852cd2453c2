namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (Queryword). </summary>
    public class MQueryword
    {
    }
}
