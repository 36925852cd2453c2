using System.Windows;
using System.Windows.Controls;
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

        /// <summary> The main window of the running program. </summary>
        public static MainView GetWindow()
        {
            return System.Windows.Application.Current.MainWindow as MainView;
        }

        /// <summary> The editor's tabs (the center grid's kinds). </summary>
        public TabControl TabControls
        {
            get { return ((EditorWindow)Content).MyCenterGrid.MyEditorTabControl; }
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
