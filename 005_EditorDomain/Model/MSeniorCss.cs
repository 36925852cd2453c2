namespace Editor.Domain.EditorDB
{
    public class MSeniorCss
    {
    }
}
