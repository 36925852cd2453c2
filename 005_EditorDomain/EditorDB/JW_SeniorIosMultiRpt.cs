namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorIosMultiRpt. </summary>
    public class JW_SeniorIosMultiRpt
    {
    }
}
