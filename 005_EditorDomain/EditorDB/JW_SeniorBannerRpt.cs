namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBannerRpt. </summary>
    public class JW_SeniorBannerRpt
    {
    }
}
