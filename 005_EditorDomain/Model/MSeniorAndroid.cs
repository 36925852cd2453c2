namespace Editor.Domain.EditorDB
{
    public class MSeniorAndroid
    {
    }
}
