/*
 * Code-behind for a panel whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    public partial class IosAction : UserControl
    {
        public IosAction()
        {
            InitializeComponent();
        }
    }
}
