namespace Editor.Domain.EditorDB
{
    public class MSeniorImgLink
    {
    }
}
