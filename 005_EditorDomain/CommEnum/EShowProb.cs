namespace Editor.Domain.CommEnum
{
    /// <summary> 创意展现方式 </summary>
    public enum EShowProb
    {
        Standard,
        Rotate
    }
}
