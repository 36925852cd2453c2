namespace Editor.Domain.EditorDB
{
    public class MSeniorHunter
    {
    }
}
