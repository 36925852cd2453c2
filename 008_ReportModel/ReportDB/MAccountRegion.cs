namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (AccountRegion). </summary>
    public class MAccountRegion
    {
    }
}
