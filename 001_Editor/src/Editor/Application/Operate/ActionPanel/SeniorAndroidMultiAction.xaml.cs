/*
 * WPF user control code-behind; its layout is defined in XAML markup.
 */
namespace Editor.Application.Operate.ActionPanel
{
    public partial class SeniorAndroidMultiAction : System.Windows.Controls.UserControl
    {
        public SeniorAndroidMultiAction()
        {
            // Builds the XAML-defined elements; named children are unset before this runs.
            InitializeComponent();
        }
    }
}
