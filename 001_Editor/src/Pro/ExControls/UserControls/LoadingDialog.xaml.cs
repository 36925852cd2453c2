/*
 * Loading window showing a caption in the Loading_Title label, draggable by the left mouse button.
 */
using System.Windows;
using System.Windows.Input;

namespace Pro.ExControls.UserControls
{
    /// <summary>
    /// LoadingDialog.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingDialog : Window
    {
        public LoadingDialog()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Reads and writes the label content, not the window's own title bar text.
        /// </summary>
        public string Title
        {
            get { return Loading_Title.Content.ToString(); }
            set { Loading_Title.Content = value; }
        }
    }
}
