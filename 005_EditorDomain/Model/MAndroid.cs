namespace Editor.Domain.EditorDB
{
    public class MAndroid
    {
    }
}
