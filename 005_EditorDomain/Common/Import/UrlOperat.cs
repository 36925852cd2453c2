namespace Editor.Domain.Common.Import
{
    /// <summary> 导入的URL用于: computer or mobile. </summary>
    public enum UrlOperat
    {
        PC,
        Mobile
    }
}
