namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBooking. </summary>
    public class JW_SeniorBooking
    {
    }
}
