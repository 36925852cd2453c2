/*
 * Code-behind for a WPF user control with no logic of its own; the constructor only builds the
 * layout declared in XAML.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain;
using Editor.BLL;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorAndroidMultiEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiEdit : System.Windows.Controls.UserControl
    {
        public SeniorAndroidMultiEdit()
        {
            // Loads and connects the XAML-defined elements; any code added later to this
            // constructor that uses named elements must come after it.
            InitializeComponent();
        }
    }
}
