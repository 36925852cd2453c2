namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (Keyword). </summary>
    public class MKeyword
    {
    }
}
