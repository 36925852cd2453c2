/*
 * One flagged line of batch text, with its plan and group ids and a message.
 */
namespace Editor.Domain.Common.Batch
{
    /// <summary> 检查出的一行 </summary>
    public class BatchEditCheckItem
    {
        public int Line { get; set; }

        public long PlanUuid { get; set; }

        public long GroupUuid { get; set; }

        public string Message { get; set; }
    }
}
