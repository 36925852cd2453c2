namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (Plan). </summary>
    public class MPlan
    {
    }
}
