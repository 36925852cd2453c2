namespace Editor.Domain.Common
{
    /// <summary> 本地校验状态 (stored as JSON in LocalStatus) </summary>
    public class LocalStatusModel
    {
        public long ErrorCode { get; set; }
    }
}
