namespace Report.Model
{
    /// <summary> The device a report covers. </summary>
    public enum DeviceType
    {
    }
}
