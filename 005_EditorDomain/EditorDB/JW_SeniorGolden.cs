namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorGolden. </summary>
    public class JW_SeniorGolden
    {
    }
}
