/*
 * Holds one download choice, ClearOther, which is false until set.
 */
namespace Editor.Domain.Setting
{
    /// <summary> 下载选择的设置 </summary>
    public class DownloadSelectSetting
    {
        public bool ClearOther { get; set; }
    }
}
