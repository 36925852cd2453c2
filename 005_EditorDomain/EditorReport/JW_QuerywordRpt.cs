namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_QuerywordRpt. </summary>
    public class JW_QuerywordRpt
    {
    }
}
