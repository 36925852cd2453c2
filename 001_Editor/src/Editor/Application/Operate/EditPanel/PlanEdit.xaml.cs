/*
 * WPF user control whose code only loads the layout declared in its XAML markup.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// PlanEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PlanEdit : UserControl
    {
        public PlanEdit()
        {
            InitializeComponent();
        }
    }
}
