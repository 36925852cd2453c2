namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (CityReport). </summary>
    public class MCityReport
    {
    }
}
