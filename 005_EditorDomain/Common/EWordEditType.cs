namespace Editor.Domain.Common
{
    /// <summary> 词编辑方式 </summary>
    public enum EWordEditType
    {
        Common,
        Insert,
        Replace,
        Delete
    }
}
