using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 上传进度的一条报告: isError false ok, true failed, null ignored </summary>
    public class UploadWorkProgressItem
    {
        public EUploadDataType DataType { get; set; }

        public bool? isError { get; set; }

        public UploadWorkErrorItem ErrorData { get; set; }
    }
}
