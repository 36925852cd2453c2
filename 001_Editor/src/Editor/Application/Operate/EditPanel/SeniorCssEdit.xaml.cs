/*
 * WPF user control code-behind whose only logic loads its XAML-defined layout when constructed.
 */
namespace Editor.Application.Operate.EditPanel
{
    using System.Windows.Controls;

    public partial class SeniorCssEdit : UserControl
    {
        public SeniorCssEdit()
        {
            InitializeComponent();
        }
    }
}
