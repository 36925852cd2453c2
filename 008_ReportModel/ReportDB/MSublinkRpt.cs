namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (SublinkRpt). </summary>
    public class MSublinkRpt
    {
    }
}
