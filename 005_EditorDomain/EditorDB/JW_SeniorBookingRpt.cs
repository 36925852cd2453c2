namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBookingRpt. </summary>
    public class JW_SeniorBookingRpt
    {
    }
}
