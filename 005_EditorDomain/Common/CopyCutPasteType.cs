namespace Editor.Domain.Common
{
    /// <summary> 剪贴板操作 </summary>
    public enum CopyCutPasteType
    {
        Copy,
        Cut
    }
}
