namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Idea. </summary>
    public class JW_Idea
    {
    }
}
