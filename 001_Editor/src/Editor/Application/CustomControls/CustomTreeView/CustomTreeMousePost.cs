/*
 * Names three negative positions: Header -1, UpLimit -2 and DownLimit -3.
 */
namespace Editor.Application.CustomControls.CustomTreeView
{
    public enum CustomTreeMousePost
    {
        Header = -1,
        UpLimit = -2,
        DownLimit = -3,
    }
}
