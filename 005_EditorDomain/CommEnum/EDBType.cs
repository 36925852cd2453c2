namespace Editor.Domain.CommEnum
{
    /// <summary> The kinds of local database. </summary>
    public enum EDBType
    {
        CSQL,
        AccountDB,
        Report
    }
}
