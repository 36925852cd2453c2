namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Plan. </summary>
    public class JW_Plan
    {
    }
}
