namespace Editor.Domain.EditorUser
{
    /// <summary> Row of table JW_User. </summary>
    public class JW_User
    {
    }
}
