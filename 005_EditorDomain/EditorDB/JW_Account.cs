namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Account. </summary>
    public class JW_Account
    {
    }
}
