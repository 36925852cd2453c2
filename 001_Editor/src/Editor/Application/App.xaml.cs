using System.Windows;
using Editor.Application.Views;

namespace Editor.Application
{
    /// <summary>
    /// The start: the embedded-assembly resolver first, then the main window holding the editor.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Set once the main window starts closing; background loads stop on it.
        /// </summary>
        public static bool IsClosing { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            AssemblyLoading.EmbeddedAssemblyResolver.Initialize();
            base.OnStartup(e);
            ShowEditor();
        }

        /// <summary>
        /// Kept apart from OnStartup so no editor type is loaded before the resolver is hooked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowEditor()
        {
            // The export-to-clipboard of copy hands its text to the window system's clipboard.
            Editor.BLL.ImportExport.Export.ExportClipboard.SetClipboardText = aText => Dispatcher.Invoke(() => Clipboard.SetText(aText));
            MainView lWindow = new MainView();
            MainWindow = lWindow;
            lWindow.Closing += (s, e) => IsClosing = true;
            lWindow.Show();
        }
    }
}
