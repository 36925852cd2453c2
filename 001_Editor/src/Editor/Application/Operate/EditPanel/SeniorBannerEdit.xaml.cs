/*
 * WPF user control code-behind whose constructor only builds the layout declared in markup.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorBannerEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBannerEdit : UserControl
    {
        public SeniorBannerEdit()
        {
            // Loads the markup, so named child elements exist only after this call.
            InitializeComponent();
        }
    }
}
