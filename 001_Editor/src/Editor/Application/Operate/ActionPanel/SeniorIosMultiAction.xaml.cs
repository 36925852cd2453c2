/*
 * A WPF user control whose constructor builds its visual tree from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.BLL;
using Editor.Domain;
using Editor.Application.Operate;

namespace Editor.Application.Operate.ActionPanel
{
    public partial class SeniorIosMultiAction : UserControl
    {
        public SeniorIosMultiAction()
        {
            // Loads the XAML-defined elements; named child controls stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
