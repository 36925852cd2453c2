/*
 * Code-behind for a WPF user control whose only logic is building its XAML-defined visual tree in
 * the constructor.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Editor.BLL;
using Editor.Domain;
using Pro.Common;
using Editor.Application.CustomControls.MelviRix;
using Editor.Application.CustomControls.CustomDataGrid;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterPhone.xaml 的交互逻辑
    /// </summary>
    public partial class CenterPhone : UserControl
    {
        public CenterPhone()
        {
            // Loads the XAML and assigns named elements; code that uses those elements must run
            // after this call.
            InitializeComponent();
        }
    }
}
