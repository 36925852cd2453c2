namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Select. </summary>
    public class JW_Select
    {
    }
}
