/*
 * Whether an advanced edit succeeded, and how many items succeeded.
 */
namespace Editor.Domain.Common
{
    /// <summary> 高级编辑的结果 </summary>
    public class AdvEditResult
    {
        public bool Result { get; set; }

        public int SuccessCount { get; set; }
    }
}
