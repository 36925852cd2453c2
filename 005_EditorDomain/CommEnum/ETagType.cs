namespace Editor.Domain.CommEnum
{
    /// <summary> 编辑标记 of a row or tree node: None untouched, Del deleted. </summary>
    public enum ETagType
    {
        None,
        Del
    }
}
