namespace Editor.Domain.Common
{
    /// <summary> The state of the editor's database. </summary>
    public static class DBManager
    {
        /// <summary> Set while an offline copy of the database is open instead of the editor's own; copying from it is skipped. </summary>
        public static bool IsOfflineDBPath { get; set; }
    }
}
