namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_IosRpt. </summary>
    public class JW_IosRpt
    {
    }
}
