using System.Windows;

namespace Pro.Common.Tools
{
    /// <summary> The system clipboard. </summary>
    public static class MyClipboard
    {
        /// <summary> Empties the clipboard (so a cut's data is not pasted twice). </summary>
        public static void Clear()
        {
            Clipboard.Clear();
        }
    }
}
