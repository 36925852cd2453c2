namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorCssRpt. </summary>
    public class JW_SeniorCssRpt
    {
    }
}
