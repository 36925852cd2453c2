namespace Editor.Domain.EditorDB
{
    public class MSublink
    {
    }
}
