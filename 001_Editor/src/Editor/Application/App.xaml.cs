using System.Windows;
using Editor.Application.MainWindow;

namespace Editor.Application
{
    /// <summary>
    /// The start: the embedded-assembly resolver first, then one window holding the editor.
    /// </summary>
    public partial class App : System.Windows.Application
    {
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
            Window lWindow = new Window() { Title = "Editor", WindowState = WindowState.Maximized };
            MainWindow = lWindow;
            lWindow.Content = new EditorWindow();
            lWindow.Show();
        }
    }
}
