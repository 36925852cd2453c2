namespace Report.Model
{
    /// <summary> The kind of a report file. </summary>
    public enum ReportCatagory
    {
    }
}
