namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (Group). </summary>
    public class MGroup
    {
    }
}
