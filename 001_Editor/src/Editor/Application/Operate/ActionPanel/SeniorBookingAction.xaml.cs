/*
 * WPF user control code-behind whose only work is loading its XAML-declared content when
 * constructed.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// SeniorBookingAction.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBookingAction : UserControl
    {
        public SeniorBookingAction()
        {
            // Builds the paired XAML's elements; its named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
