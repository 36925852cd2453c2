namespace Editor.Domain.CommEnum
{
    /// <summary> 导出文件类型 </summary>
    public enum EExportFileType
    {
        Excel,
        AccFile
    }
}
