/*
 * Code-behind for the plan action panel; its constructor only loads the XAML-defined controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// PlanAction.xaml 的交互逻辑
    /// </summary>
    public partial class PlanAction : UserControl
    {
        public PlanAction()
        {
            InitializeComponent();
        }
    }
}
