/*
 * A WPF user control whose constructor only loads its XAML-defined layout and adds no state or
 * behaviour.
 */
using Editor.Domain;
using Pro.ExControls;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// Interaction logic for HighlightEdit.xaml
    /// </summary>
    public partial class HighlightEdit : UserControl
    {
        public HighlightEdit()
        {
            // Builds the control tree from the XAML; named elements stay null until this call
            // runs.
            this.InitializeComponent();
        }
    }
}
