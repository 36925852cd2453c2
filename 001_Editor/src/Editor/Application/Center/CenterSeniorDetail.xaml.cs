/*
 * Code-behind for a WPF user control whose content is defined in XAML.
 */
namespace Editor.Application.Center
{
    using System.Windows.Controls;
    public partial class CenterSeniorDetail : UserControl
    {
        public CenterSeniorDetail()
        {
            // Builds the XAML content into this control.
            InitializeComponent();
        }
    }
}
