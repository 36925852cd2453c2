/*
 * Expand and HighLimit share value 0; AdvLimit is 1.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 扩展/高级创意 </summary>
    public enum IdeaLevelType
    {
        Expand,
        HighLimit = Expand,
        AdvLimit
    }
}
