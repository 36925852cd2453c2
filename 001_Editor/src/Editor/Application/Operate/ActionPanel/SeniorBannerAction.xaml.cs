/*
 * A WPF user control whose constructor just builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    public partial class SeniorBannerAction : UserControl
    {
        public SeniorBannerAction()
        {
            InitializeComponent();
        }
    }
}
