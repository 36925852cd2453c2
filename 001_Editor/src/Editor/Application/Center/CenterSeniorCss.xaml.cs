/*
 * A WPF user control whose code only builds its XAML-declared content when constructed.
 */
using System.Windows.Controls;

namespace Editor.Application.Center
{
    public partial class CenterSeniorCss : UserControl
    {
        public CenterSeniorCss()
        {
            InitializeComponent();
        }
    }
}
