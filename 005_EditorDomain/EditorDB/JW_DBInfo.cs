namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_DBInfo. </summary>
    public class JW_DBInfo
    {
    }
}
