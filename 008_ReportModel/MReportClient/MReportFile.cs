namespace Report.Model.MReportClient
{
    /// <summary> Row of the report client's local database (ReportFile). </summary>
    public class MReportFile
    {
    }
}
