/*
 * Code-behind whose constructor only builds the XAML-declared content of the control.
 */
using System.Windows.Controls;

namespace Editor.Application.Center
{
    public partial class CenterSeniorAndroid : UserControl
    {
        public CenterSeniorAndroid()
        {
            InitializeComponent();
        }
    }
}
