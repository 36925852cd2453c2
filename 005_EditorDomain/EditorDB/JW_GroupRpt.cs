namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_GroupRpt. </summary>
    public class JW_GroupRpt
    {
    }
}
