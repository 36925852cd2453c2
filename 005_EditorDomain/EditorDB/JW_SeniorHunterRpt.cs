namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorHunterRpt. </summary>
    public class JW_SeniorHunterRpt
    {
    }
}
