/*
 * Export content, listed by ExportStructureSource as AllSelect, BasicInfo, AllInfo.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 导出内容 </summary>
    public enum EExportSelectType
    {
        AllSelect,
        AllInfo,
        BasicInfo
    }
}
