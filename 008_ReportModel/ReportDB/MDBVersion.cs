namespace Report.Model.ReportDB
{
    /// <summary> Row of the report database (DBVersion). </summary>
    public class MDBVersion
    {
    }
}
