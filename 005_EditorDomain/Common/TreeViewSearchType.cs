/*
 * Names the five conditions a tree search can filter on.
 */
namespace Editor.Domain.Common
{
    /// <summary> 树筛选条件 </summary>
    public enum TreeViewSearchType
    {
        Text,
        Name,
        Pause,
        OnlineStatus,
        Exist
    }
}
