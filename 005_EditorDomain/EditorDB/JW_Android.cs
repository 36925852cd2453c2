namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Android. </summary>
    public class JW_Android
    {
    }
}
