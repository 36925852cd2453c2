namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Ios. </summary>
    public class JW_Ios
    {
    }
}
