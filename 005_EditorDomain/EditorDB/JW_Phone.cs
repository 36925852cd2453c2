namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Phone. </summary>
    public class JW_Phone
    {
    }
}
