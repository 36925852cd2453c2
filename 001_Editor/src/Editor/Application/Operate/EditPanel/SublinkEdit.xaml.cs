/*
 * WPF user control code-behind; its constructor just loads the XAML-defined layout.
 */
namespace Editor.Application.Operate.EditPanel
{
    using System.Windows.Controls;

    public partial class SublinkEdit : UserControl
    {
        public SublinkEdit()
        {
            this.InitializeComponent();
        }
    }
}
