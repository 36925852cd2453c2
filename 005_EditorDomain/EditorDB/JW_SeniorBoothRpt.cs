namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBoothRpt. </summary>
    public class JW_SeniorBoothRpt
    {
    }
}
