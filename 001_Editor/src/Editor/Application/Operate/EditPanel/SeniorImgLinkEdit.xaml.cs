/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorImgLinkEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorImgLinkEdit : UserControl
    {
        public SeniorImgLinkEdit()
        {
            // Builds the element tree from the XAML; named child elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
