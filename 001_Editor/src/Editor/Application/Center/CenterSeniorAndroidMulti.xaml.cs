/*
 * Code-behind for a WPF user control whose constructor loads the visual tree declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.CustomControls.MelviRix;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Pro.Common;
using Pro.ExControls.Controls;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorAndroidMulti.xaml 的互動邏輯
    /// </summary>
    public partial class CenterSeniorAndroidMulti : UserControl
    {
        public CenterSeniorAndroidMulti()
        {
            // This must run before any named XAML element is used, or those fields stay null.
            InitializeComponent();
        }
    }
}
