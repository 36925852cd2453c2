namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_KeywordRpt. </summary>
    public class JW_KeywordRpt
    {
    }
}
