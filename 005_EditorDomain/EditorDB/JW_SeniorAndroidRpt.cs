namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorAndroidRpt. </summary>
    public class JW_SeniorAndroidRpt
    {
    }
}
