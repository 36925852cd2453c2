/*
 * Code-behind for a WPF user control whose only logic is building its XAML-defined content when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.ExControls.UserControls;
using Editor.BLL;
using Privonex.MainSDK;
using Privonex.Ads;
using Editor.Domain;
using Microsoft.Win32;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// SeniorBoothAction.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBoothAction : UserControl
    {
        public SeniorBoothAction()
        {
            // Loads the paired XAML markup; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
