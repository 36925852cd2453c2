using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Upload
{
    /// <summary> 检查进度的一条报告: isError false ok, true failed, null ignored </summary>
    public class UploadCheckProgressItem
    {
        public EUploadDataType DataType { get; set; }

        public bool? isError { get; set; }

        public UploadCheckErrorItem ErrorData { get; set; }
    }
}
