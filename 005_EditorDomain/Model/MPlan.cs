namespace Editor.Domain.EditorDB
{
    public class MPlan
    {
    }
}
