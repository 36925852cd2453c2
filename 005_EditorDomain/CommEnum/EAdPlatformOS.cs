namespace Editor.Domain.CommEnum
{
    /// <summary> 推广设备系统 </summary>
    public enum EAdPlatformOS
    {
        所有,
        Android,
        IOS
    }
}
