namespace Editor.Domain.EditorDB
{
    public class MSeniorGolden
    {
    }
}
