/*
 * Popup window that only loads its layout from XAML; this code adds no behavior of its own.
 */
using Editor.Domain.CommEnum;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// URLSelector.xaml 的交互逻辑
    /// </summary>
    public partial class URLSelector : Pro.ExControls.Windows.PopupWindow
    {
        public URLSelector()
        {
            InitializeComponent();
        }
    }
}
