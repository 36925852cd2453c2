namespace Editor.Domain.EditorDB
{
    public class MSeniorAndroidMulti
    {
    }
}
