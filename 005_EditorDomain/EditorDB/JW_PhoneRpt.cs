namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_PhoneRpt. </summary>
    public class JW_PhoneRpt
    {
    }
}
