namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Highlight. </summary>
    public class JW_Highlight
    {
    }
}
