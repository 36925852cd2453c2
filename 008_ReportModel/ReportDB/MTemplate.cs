namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (Template). </summary>
    public class MTemplate
    {
    }
}
