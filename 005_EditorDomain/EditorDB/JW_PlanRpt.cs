namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_PlanRpt. </summary>
    public class JW_PlanRpt
    {
    }
}
