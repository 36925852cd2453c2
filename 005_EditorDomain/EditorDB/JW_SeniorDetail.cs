namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorDetail. </summary>
    public class JW_SeniorDetail
    {
    }
}
