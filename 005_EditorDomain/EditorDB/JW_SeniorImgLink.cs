namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorImgLink. </summary>
    public class JW_SeniorImgLink
    {
    }
}
