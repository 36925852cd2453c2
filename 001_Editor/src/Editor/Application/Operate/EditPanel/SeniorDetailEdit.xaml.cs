/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout when constructed.
 */
using Editor.BLL;
using Editor.Domain;
using Pro.Common;
using System.Windows;
using System.Windows.Controls;


namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorDetailEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorDetailEdit : UserControl
    {
        public SeniorDetailEdit()
        {
            // Loads the compiled XAML markup; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
