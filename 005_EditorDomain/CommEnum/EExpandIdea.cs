namespace Editor.Domain.CommEnum
{
    /// <summary> 扩展创意: the kinds named as in EDataType </summary>
    public enum EExpandIdea
    {
        Phone,
        Highlight,
        Sublink,
        Android,
        IOS
    }
}
