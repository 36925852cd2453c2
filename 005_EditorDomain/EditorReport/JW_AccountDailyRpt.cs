namespace Editor.Domain.EditorReport
{
    /// <summary> Row of table JW_AccountDailyRpt. </summary>
    public class JW_AccountDailyRpt
    {
    }
}
