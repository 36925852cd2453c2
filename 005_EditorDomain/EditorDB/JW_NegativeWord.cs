namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_NegativeWord. </summary>
    public class JW_NegativeWord
    {
    }
}
