/*
 * Code-behind that only builds the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace Editor.Application.Center
{
    public partial class CenterAndroid : UserControl
    {
        public CenterAndroid()
        {
            InitializeComponent();
        }
    }
}
