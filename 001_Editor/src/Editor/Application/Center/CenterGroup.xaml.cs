/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML markup.
 */
using Pro.ExControls.UserControls.Filter;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Center {
    /// <summary>
    /// Interaction logic for CenterGroup.xaml
    /// </summary>
    public partial class CenterGroup : UserControl {
        public CenterGroup() {
            // Loads and builds the XAML-defined elements; without this call the control stays
            // empty.
            InitializeComponent();
        }
    }
}
