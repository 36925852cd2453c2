/*
 * Code-behind for a WPF user control that adds no behaviour beyond building the content declared
 * in its XAML.
 */
using Editor.Domain;
using log4net;
using Pro.ExControls.Controls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorIos.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorIos : UserControl
    {
        public CenterSeniorIos()
        {
            // Without this call, the XAML-declared elements are never created.
            InitializeComponent();
        }
    }
}
