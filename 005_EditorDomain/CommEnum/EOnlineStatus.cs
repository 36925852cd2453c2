namespace Editor.Domain.CommEnum
{
    /// <summary> 线上状态 </summary>
    public enum EOnlineStatus
    {
        Unknow,
        _空,
        __获取失败,
        Effective,
        Normal,
        /// <summary> A copy made locally, not yet uploaded. </summary>
        OnlineAdd
    }
}
