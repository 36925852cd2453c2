namespace Report.Model.SQL.Enum
{
    /// <summary> Sort direction. </summary>
    public enum ESqlOrder
    {
        Asc,
        Desc
    }
}
