namespace Editor.Domain.CommEnum
{
    /// <summary> The kinds of local database; the account database is 0, as the given code names it (DBType = 0). </summary>
    public enum EDBType
    {
        AccountDB,
        CSQL,
        Report
    }
}
