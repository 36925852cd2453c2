using System.Windows.Controls;

namespace Editor.Application
{
    /// <summary>
    /// What the screens share.
    /// </summary>
    public static class AppHelper
    {
        /// <summary>
        /// The grid context menu of the screen built last.
        /// </summary>
        public static ContextMenu BindingContextMeny { get; set; }
    }
}
