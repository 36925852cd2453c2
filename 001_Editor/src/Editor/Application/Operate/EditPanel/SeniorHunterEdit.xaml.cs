/*
 * WPF code-behind for a user control that holds no logic of its own.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorHunterEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorHunterEdit : UserControl
    {
        public SeniorHunterEdit()
        {
            // Loads the control's XAML-declared content; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
