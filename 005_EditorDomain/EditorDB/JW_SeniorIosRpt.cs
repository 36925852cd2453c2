namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorIosRpt. </summary>
    public class JW_SeniorIosRpt
    {
    }
}
