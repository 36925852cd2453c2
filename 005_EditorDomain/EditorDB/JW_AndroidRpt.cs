namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_AndroidRpt. </summary>
    public class JW_AndroidRpt
    {
    }
}
