namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorHunter. </summary>
    public class JW_SeniorHunter
    {
    }
}
