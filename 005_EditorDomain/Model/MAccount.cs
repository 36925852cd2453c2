namespace Editor.Domain.EditorDB
{
    public class MAccount
    {
    }
}
