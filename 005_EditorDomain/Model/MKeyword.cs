namespace Editor.Domain.EditorDB
{
    public class MKeyword
    {
    }
}
