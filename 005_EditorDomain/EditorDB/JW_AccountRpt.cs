namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_AccountRpt. </summary>
    public class JW_AccountRpt
    {
    }
}
