namespace Editor.Domain.SQL.Enum
{
    /// <summary> How a condition joins the one before it. </summary>
    public enum ESqlConnectionSign
    {
        And,
        Or
    }
}
