namespace Report.Model.MReportClient
{
    /// <summary> Row of the report client's local database (ReportAccount). </summary>
    public class MReportAccount
    {
    }
}
