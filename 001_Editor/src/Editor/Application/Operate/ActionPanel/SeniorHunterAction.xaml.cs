/*
 * Code-behind for a WPF user control that adds no logic beyond building itself from its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.Common;
using Editor.Domain;
using ICSharpCode.AvalonEdit;
using Editor.DalInterface;
using Newtonsoft.Json;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// SeniorHunterAction.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorHunterAction : System.Windows.Controls.UserControl
    {
        public SeniorHunterAction()
        {
            // Without this call the control would show none of its markup-defined content.
            InitializeComponent();
        }
    }
}
