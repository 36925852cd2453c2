namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBanner. </summary>
    public class JW_SeniorBanner
    {
    }
}
