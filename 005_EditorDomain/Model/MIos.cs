namespace Editor.Domain.EditorDB
{
    public class MIos
    {
    }
}
