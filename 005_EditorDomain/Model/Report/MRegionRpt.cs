namespace Editor.Domain.EditorReport
{
    /// <summary> 地域日报: one region's day of the report, as the region report reads it. </summary>
    public class MRegionRpt : JW_RegionRpt
    {
    }
}
