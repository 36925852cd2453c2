namespace Report.Model.Common
{
    /// <summary> Names one report database. </summary>
    public class DBKey
    {
    }
}
