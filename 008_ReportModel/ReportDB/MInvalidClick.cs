namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (InvalidClick). </summary>
    public class MInvalidClick
    {
    }
}
