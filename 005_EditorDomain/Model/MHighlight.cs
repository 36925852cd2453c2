namespace Editor.Domain.EditorDB
{
    public class MHighlight
    {
    }
}
