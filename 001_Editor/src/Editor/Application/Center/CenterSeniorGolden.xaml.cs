/*
 * Code-behind for a user control that loads its markup when constructed, then hands its MenuPanel
 * element to AppHelper.BindingContextMeny.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Editor.Application.Operate.EditPanel;
using Editor.BLL;
using Editor.DalInterface;
using Editor.Domain;
using Editor.Domain.Common;
using Pro.Common;
using System.ComponentModel;
using Pro.ExControls;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorGolden.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorGolden : UserControl
    {
        public CenterSeniorGolden()
        {
            // 加载View文件
            InitializeComponent();
            // This must stay after InitializeComponent, because MenuPanel is only assigned while
            // the markup loads; earlier it would still be null.
            AppHelper.BindingContextMeny = MenuPanel;
        }
    }
}
