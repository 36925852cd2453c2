/*
 * A WPF user control that does nothing beyond loading its XAML markup on construction.
 */
using System.Windows.Controls;

namespace Editor.Application.Center
{
    public partial class CenterSublink : UserControl
    {
        public CenterSublink()
        {
            InitializeComponent();
        }
    }
}
