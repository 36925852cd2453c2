/*
 * Code-behind for a WPF user control whose visible content is declared in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.Common;
using Editor.Domain;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// SeniorGoldenAction.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorGoldenAction : System.Windows.Controls.UserControl
    {
        public SeniorGoldenAction()
        {
            // Builds the control's element tree from that XAML markup.
            InitializeComponent();
        }
    }
}
