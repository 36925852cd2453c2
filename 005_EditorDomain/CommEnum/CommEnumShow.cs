using Pro.Common;

namespace Editor.Domain.CommEnum
{
    /// <summary> Texts shown for a task, by its name (GetAttachShowData). </summary>
    public enum CommEnumShow
    {
        /// <summary> The upload's failed rows written to a CSV file. </summary>
        [AttachBinderData("上传错误导出")]
        EUploadDataType7
    }
}
