/*
 * Ad platforms; ImportPlatformSource lists only the first four.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 平台 </summary>
    public enum EPlatformType
    {
        Baidu,
        Sogou,
        Shenma,
        QH360,
        BingPC,
        BingMobile
    }
}
