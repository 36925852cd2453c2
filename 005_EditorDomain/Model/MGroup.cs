namespace Editor.Domain.EditorDB
{
    public class MGroup
    {
    }
}
