namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_DBInfo. </summary>
    public class JW_DBInfo
    {
    }
}
