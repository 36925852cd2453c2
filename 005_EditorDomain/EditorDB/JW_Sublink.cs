namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Sublink. </summary>
    public class JW_Sublink
    {
    }
}
