/*
 * Whether a plan is downloaded; labels come from AttachBinderData.
 */
using Pro.Common;

namespace Editor.Domain.CommEnum
{
    /// <summary> 计划的本地状态 </summary>
    public enum EPlanDownloadStatus
    {
        [AttachBinderData("未下载")]
        No,
        [AttachBinderData("已下载")]
        Already
    }
}
