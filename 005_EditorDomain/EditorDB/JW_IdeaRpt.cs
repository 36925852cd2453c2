namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_IdeaRpt. </summary>
    public class JW_IdeaRpt
    {
    }
}
