/*
 * Code-behind for the navigation tree control. It loads the XAML layout and logs any failure
 * instead of rethrowing it.
 */
using Editor.Application.Manager;
using Editor.Domain.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Domain.Config;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// NavigateTree.xaml 的交互逻辑
    /// </summary>
    public partial class NavigateTree : UserControl
    {
        public NavigateTree()
        {
            try
            {
                // If this fails, the control exists but has an incomplete layout.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("发生异常-NavigateTree", ex);
            }
        }
    }
}
