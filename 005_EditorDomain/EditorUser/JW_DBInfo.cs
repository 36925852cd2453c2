namespace Editor.Domain.EditorUser
{
    /// <summary> Row of table JW_DBInfo. </summary>
    public class JW_DBInfo
    {
    }
}
