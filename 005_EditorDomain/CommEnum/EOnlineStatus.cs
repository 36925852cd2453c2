using Pro.Common;

namespace Editor.Domain.CommEnum
{
    /// <summary> 线上状态 </summary>
    public enum EOnlineStatus
    {
        [AttachBinderData("未知")]
        Unknow,
        _空,
        __获取失败,
        [AttachBinderData("有效")]
        Effective,
        [AttachBinderData("正常")]
        Normal,
        /// <summary> A copy made locally, not yet uploaded. </summary>
        [AttachBinderData("本地新增")]
        OnlineAdd
    }
}
