/*
 * Builds the XAML-defined layout of the tree selection user control; no other logic.
 */
using System.Windows.Controls;

namespace Editor.Application.MainWindow
{
    public partial class EditorSelectTree : UserControl
    {
        public EditorSelectTree()
        {
            InitializeComponent();
        }
    }
}
