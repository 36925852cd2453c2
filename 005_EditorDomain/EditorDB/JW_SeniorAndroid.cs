namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorAndroid. </summary>
    public class JW_SeniorAndroid
    {
    }
}
