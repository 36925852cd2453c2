/*
 * Code-behind for a WPF user control whose constructor only builds its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Center
{
    /// <summary>
    /// 用户账户相关
    /// </summary>
    public partial class CenterAccount : UserControl
    {
        public CenterAccount()
        {
            InitializeComponent();
        }
    }
}
