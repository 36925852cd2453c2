/*
 * Holds one flat region row, which names its parent by code rather than by object reference.
 */
namespace Editor.Domain.Common
{
    /// <summary> 地域表的一行 </summary>
    public class RegionItem
    {
        public long areacode { get; set; }

        public string areaname { get; set; }

        public int arealevel { get; set; }

        public long parentareacode { get; set; }
    }
}
