/*
 * Code-behind for a WPF user control whose visible content is defined in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// SeniorAndroidAction.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidAction : UserControl
    {
        public SeniorAndroidAction()
        {
            // Loads the XAML-defined content; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
