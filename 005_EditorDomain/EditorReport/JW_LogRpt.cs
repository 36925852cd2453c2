namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_LogRpt. </summary>
    public class JW_LogRpt
    {
    }
}
