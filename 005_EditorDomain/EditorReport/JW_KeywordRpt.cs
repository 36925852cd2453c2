namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_KeywordRpt. </summary>
    public class JW_KeywordRpt
    {
    }
}
