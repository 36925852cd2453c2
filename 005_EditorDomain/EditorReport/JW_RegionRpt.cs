namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_RegionRpt. </summary>
    public class JW_RegionRpt
    {
    }
}
