namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorDetailRpt. </summary>
    public class JW_SeniorDetailRpt
    {
    }
}
