namespace Editor.Domain.EditorDB
{
    public class MIdea
    {
    }
}
