/*
 * Code-behind for a WPF user control; it only builds the content declared in its XAML and adds no
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.Common;
using log4net;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// HighlightAction.xaml 的交互逻辑
    /// </summary>
    public partial class HighlightAction : UserControl
    {
        public HighlightAction()
        {
            InitializeComponent();
        }
    }
}
