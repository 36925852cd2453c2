/*
 * Code-behind for a WPF user control whose visual content is defined in its XAML markup; the class
 * adds no behaviour beyond building it.
 */
using Editor.BLL;
using Editor.DalInterface;
using Pro.Common;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain;
using Pro.ExControls.UserControls;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// AndroidAction.xaml 的交互逻辑 用户控件Uc主操作
    /// </summary>
    public partial class AndroidAction : UserControl
    {
        public AndroidAction()
        {
            // Builds the elements declared in the markup, so named controls exist only after this
            // call.
            InitializeComponent();
        }
    }
}
