namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorCss. </summary>
    public class JW_SeniorCss
    {
    }
}
