namespace Editor.Domain.CommEnum
{
    /// <summary> 导入来源 </summary>
    public enum EImportType
    {
        File,
        Account,
        Csv
    }
}
