namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorGoldenRpt. </summary>
    public class JW_SeniorGoldenRpt
    {
    }
}
