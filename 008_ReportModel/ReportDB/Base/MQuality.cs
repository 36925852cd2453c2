namespace Report.Model.ReportDB.Base
{
    /// <summary> Row of the quality report. </summary>
    public class MQuality
    {
    }
}
