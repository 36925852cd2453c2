namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (AccountRpt). </summary>
    public class MAccountRpt
    {
    }
}
