/*
 * Code-behind for a WPF user control that adds no behavior of its own.
 */
using System.Windows.Controls;

namespace Editor.Application.Center {
    /// <summary>
    /// CenterSeniorIosMulti.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorIosMulti : UserControl {
        public CenterSeniorIosMulti() {
            // Builds the child elements declared in the control's markup.
            InitializeComponent();
        }
    }
}
