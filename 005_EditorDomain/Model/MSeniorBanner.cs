namespace Editor.Domain.EditorDB
{
    public class MSeniorBanner
    {
    }
}
