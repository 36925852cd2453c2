/*
 * User control whose code-behind only builds the layout from its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.Advanced
{
    public partial class RegionsEditPopup : UserControl
    {

        public RegionsEditPopup()
        {
            InitializeComponent();
        }
    }
}
