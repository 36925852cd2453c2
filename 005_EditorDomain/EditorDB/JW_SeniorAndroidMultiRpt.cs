namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorAndroidMultiRpt. </summary>
    public class JW_SeniorAndroidMultiRpt
    {
    }
}
