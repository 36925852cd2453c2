namespace Editor.Application.Operate.ActionPanel
{
    /// <summary> The save dialog of an export: the file the export writes is CSV. </summary>
    internal static class ExportResource
    {
        public const string FileNameDateTimeConvert = "yyyyMMddHHmmss";
        public const string FileExtentionExcel = ".csv";
        public const string FileTypeExcel = "CSV(*.csv)|*.csv";
    }
}
