/*
 * WPF user control whose layout comes entirely from its paired XAML markup.
 */
namespace Editor.Application.Operate.ActionPanel
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class GroupAction : UserControl
    {
        public GroupAction()
        {
            // Builds the controls defined in the XAML, which do not exist before this call.
            InitializeComponent();
        }
    }
}
