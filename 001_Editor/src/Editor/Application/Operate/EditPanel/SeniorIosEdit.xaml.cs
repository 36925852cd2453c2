/*
 * WPF user control code-behind that only loads its XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorIosEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosEdit : UserControl
    {
        public SeniorIosEdit()
        {
            // Without this call, the XAML elements are never created.
            InitializeComponent();
        }
    }
}
