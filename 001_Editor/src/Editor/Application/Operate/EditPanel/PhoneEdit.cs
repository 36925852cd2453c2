/*
 * WPF user control code-behind that adds nothing beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// PhoneEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneEdit : UserControl
    {
        public PhoneEdit()
        {
            // Builds the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
