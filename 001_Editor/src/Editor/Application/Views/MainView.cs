using System.Windows;
using Editor.Application.MainWindow;

namespace Editor.Application.Views
{
    /// <summary>
    /// The main window: it holds the editor.
    /// </summary>
    public class MainView : Window
    {
        public MainView()
        {
            Title = "Editor";
            WindowState = WindowState.Maximized;
            Content = new EditorWindow();
        }

        /// <summary>
        /// The copy and cut workers close the right-hand content panel before they mark the
        /// clipboard. This window shows no panel beside the editor, so none is open.
        /// </summary>
        public void CloseRightContetntPannelWindow()
        {
        }
    }
}
