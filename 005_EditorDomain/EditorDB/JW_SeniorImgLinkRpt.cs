namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorImgLinkRpt. </summary>
    public class JW_SeniorImgLinkRpt
    {
    }
}
