namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_HighlightRpt. </summary>
    public class JW_HighlightRpt
    {
    }
}
