namespace Editor.Domain.EditorDB
{
    public class MSeniorIosMulti
    {
    }
}
