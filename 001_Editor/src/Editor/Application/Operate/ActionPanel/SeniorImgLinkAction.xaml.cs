/*
 * A WPF user control whose content comes entirely from its markup, adding no code-behind behavior.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// Interaction logic for SeniorImgLinkAction.xaml
    /// </summary>
    public partial class SeniorImgLinkAction : UserControl
    {
        public SeniorImgLinkAction()
        {
            // Loads and builds the markup-defined elements; they are unavailable before this call.
            InitializeComponent();
        }
    }
}
