namespace Editor.Domain.Common
{
    public class CopyCutPasteModel
    {
    }
}
