/*
 * How a download ended: success, cancelled, or a serious error.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 下载结果 </summary>
    public enum EDownloadResult
    {
        Success,
        Cancel,
        SeriousError
    }
}
