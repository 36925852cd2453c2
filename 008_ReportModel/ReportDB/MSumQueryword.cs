namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (SumQueryword). </summary>
    public class MSumQueryword
    {
    }
}
