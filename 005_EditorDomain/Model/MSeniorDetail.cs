namespace Editor.Domain.EditorDB
{
    public class MSeniorDetail
    {
    }
}
