namespace Editor.Domain.Common
{
    /// <summary> 插入位置 </summary>
    public enum EWordInsertPost
    {
        Start,
        End,
        Both
    }
}
