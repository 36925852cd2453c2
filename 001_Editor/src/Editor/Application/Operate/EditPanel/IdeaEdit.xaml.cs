/*
 * WPF user control whose code-behind only loads the layout declared in its XAML.
 */
using Editor.BLL;
using Privonex.Tracking;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// IdeaEdit.xaml 的交互逻辑
    /// </summary>
    public partial class IdeaEdit : UserControl
    {
        public IdeaEdit()
        {
            // Builds the elements declared in the paired XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
