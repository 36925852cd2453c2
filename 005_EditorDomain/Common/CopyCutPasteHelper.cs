namespace Editor.Domain.Common
{
    public static class CopyCutPasteHelper
    {
    }
}
