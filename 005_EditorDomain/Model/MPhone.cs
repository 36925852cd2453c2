namespace Editor.Domain.EditorDB
{
    public class MPhone
    {
    }
}
