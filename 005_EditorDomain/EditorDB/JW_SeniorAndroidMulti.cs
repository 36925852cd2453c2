namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorAndroidMulti. </summary>
    public class JW_SeniorAndroidMulti
    {
    }
}
