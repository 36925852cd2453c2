namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Keyword. </summary>
    public class JW_Keyword
    {
    }
}
