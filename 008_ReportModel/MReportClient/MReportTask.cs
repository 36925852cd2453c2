namespace Report.Model.MReportClient
{
    /// <summary> Row of the report client's local database (ReportTask). </summary>
    public class MReportTask
    {
    }
}
