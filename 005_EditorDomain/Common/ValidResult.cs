/*
 * Holds a validation outcome: an error flag and its message.
 */
namespace Editor.Domain.Common
{
    /// <summary> 验证结果 </summary>
    public class ValidResult
    {
        public bool IsError { get; set; }

        public string Message { get; set; }
    }
}
