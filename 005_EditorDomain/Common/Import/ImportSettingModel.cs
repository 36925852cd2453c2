/*
 * Holds the import settings: the insert or update mode, and whether URLs are PC or mobile.
 */
namespace Editor.Domain.Common.Import
{
    /// <summary> 导入设置 </summary>
    public class ImportSettingModel
    {
        public ImportOperat ImportOpt { get; set; }

        public UrlOperat UrlOpt { get; set; }
    }
}
