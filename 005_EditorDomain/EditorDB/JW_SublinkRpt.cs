namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SublinkRpt. </summary>
    public class JW_SublinkRpt
    {
    }
}
