/*
 * Code-behind for a WPF user control; its only logic is the constructor, which builds the
 * control's visual tree from the paired XAML markup.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.BLL;
using Editor.Domain;
using Privonex.MainSDK;
using System.Windows.Threading;
using Pro.Common;
using Pro.ExControls.Controls;
using Pro.ExControls.UserControls.Filter;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterHighlight.xaml 的交互逻辑
    /// </summary>
    public partial class CenterHighlight : UserControl
    {
        public CenterHighlight()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
