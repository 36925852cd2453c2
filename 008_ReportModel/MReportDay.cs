namespace Report.Model
{
    /// <summary> Row of the report-day table. </summary>
    public class MReportDay
    {
    }
}
