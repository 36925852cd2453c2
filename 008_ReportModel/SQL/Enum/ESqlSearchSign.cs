namespace Report.Model.SQL.Enum
{
    /// <summary> The comparison of a condition. </summary>
    public enum ESqlSearchSign
    {
        Equal
    }
}
