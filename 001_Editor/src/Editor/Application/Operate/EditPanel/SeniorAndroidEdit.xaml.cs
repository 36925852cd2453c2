/*
 * WPF user control whose code-behind only builds its markup-declared layout.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    public partial class SeniorAndroidEdit : UserControl
    {
        public SeniorAndroidEdit()
        {
            // Without this call, the control shows none of its declared elements.
            InitializeComponent();
        }
    }
}
