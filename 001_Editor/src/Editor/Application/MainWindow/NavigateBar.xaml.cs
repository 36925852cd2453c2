/*
 * Code-behind for the navigation bar user control; it only loads its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// NavigateBar.xaml 的交互逻辑
    /// </summary>
    public partial class NavigateBar : UserControl
    {
        public NavigateBar()
        {
            InitializeComponent();
        }
    }
}
