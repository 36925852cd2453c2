namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (IdeaRpt). </summary>
    public class MIdeaRpt
    {
    }
}
