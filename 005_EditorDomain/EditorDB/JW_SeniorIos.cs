namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorIos. </summary>
    public class JW_SeniorIos
    {
    }
}
