using Pro.Common;

namespace Editor.Domain.CommEnum
{
    /// <summary> Names shown for lists the upload produces. </summary>
    public enum CommEnumShow
    {
        /// <summary> The upload's error list (its CSV export and task). </summary>
        [AttachBinderData("上传错误")]
        EUploadDataType7
    }
}
