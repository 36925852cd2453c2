/*
 * Code-behind for a WPF user control that adds no logic of its own beyond loading the layout
 * declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Domain;
using Pro.ExControls.Controls;
using Pro.ExControls.UserControls.Filter;
using Editor.Application.Operate.EditPanel;
using System.Windows.Controls.Primitives;
using Editor.Application.Operate.ActionPanel;
using System.Windows.Threading;
using Editor.Application.CustomControls.MelviRix;
using System.ComponentModel;
using System.Windows.Media.Animation;
using System.Windows.Shell;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterIdea.xaml 的交互逻辑
    /// </summary>
    public partial class CenterIdea : UserControl
    {
        public CenterIdea()
        {
            // Loads the XAML and creates its named elements; any code that touches those elements
            // must run after this call.
            InitializeComponent();
        }

    }
}
