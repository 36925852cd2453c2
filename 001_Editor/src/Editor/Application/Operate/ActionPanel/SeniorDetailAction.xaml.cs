/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
namespace Editor.Application.Operate.ActionPanel {
    using System.Windows;
    using System.Windows.Controls;

    public partial class SeniorDetailAction : UserControl {
        public SeniorDetailAction() {
            InitializeComponent();
        }
    }
}
