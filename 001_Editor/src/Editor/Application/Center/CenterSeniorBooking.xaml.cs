/*
 * WPF user control whose layout comes entirely from its XAML markup; the code-behind adds no
 * behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.CustomControls.MelviRix;


namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorBooking.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorBooking : UserControl
    {
        public CenterSeniorBooking()
        {
            // Builds the elements declared in XAML, so any later code that uses named controls
            // must run after this call.
            InitializeComponent(); 
        }
    }
}
