/*
 * WPF user control whose constructor builds the layout declared in its XAML markup through the
 * generated loader.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.CustomControls.MelviRix;
using Editor.Application.Manager;
using Editor.Application.Operate;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Domain.Config;
using Pro.ExControls;
using Pro.ExControls.Controls;
using Privonex.Tracking;
using BLL=Editor.BLL;
using System.ComponentModel;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorBooth.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorBooth : UserControl
    {
        public CenterSeniorBooth()
        {
            // This must run before any element named in the markup is used, because those fields
            // stay null until the loader builds the visual tree.
            InitializeComponent();
        }
    }
}
