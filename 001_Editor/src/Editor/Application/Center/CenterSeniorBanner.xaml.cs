/*
 * WPF user control whose code-behind only builds the visual tree declared in its XAML, adding no
 * fields, events or state.
 */
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Pro.Common;
using Pro.Common.ExControls;
using Pro.ExControls.Controls;
using Pro.ExControls.UserControls.Filter;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorBanner.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorBanner : UserControl
    {
        public CenterSeniorBanner()
        {
            // Named child elements from the XAML exist only after this call, so any later
            // constructor code that uses them must follow it.
            InitializeComponent();
        }
    }
}
