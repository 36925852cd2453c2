namespace Editor.Domain.CommEnum
{
    /// <summary> 暂停状态 </summary>
    public enum EPause
    {
        Off = 0,
        Pause = 1
    }
}
