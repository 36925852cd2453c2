namespace Editor.Domain.EditorDB
{
    public class MSeniorBooth
    {
    }
}
