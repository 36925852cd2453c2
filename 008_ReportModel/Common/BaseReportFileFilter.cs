namespace Report.Model.Common
{
    /// <summary> The report file a query reads from. </summary>
    public class BaseReportFileFilter
    {
    }
}
