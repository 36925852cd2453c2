namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBooth. </summary>
    public class JW_SeniorBooth
    {
    }
}
