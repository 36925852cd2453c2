namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Group. </summary>
    public class JW_Group
    {
    }
}
