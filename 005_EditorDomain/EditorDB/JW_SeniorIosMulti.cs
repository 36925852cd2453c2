namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorIosMulti. </summary>
    public class JW_SeniorIosMulti
    {
    }
}
