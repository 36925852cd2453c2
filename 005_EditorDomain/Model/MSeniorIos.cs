namespace Editor.Domain.EditorDB
{
    public class MSeniorIos
    {
    }
}
