/*
 * WPF control code-behind whose constructor only loads the XAML layout; no other state or logic is
 * declared here.
 */
using Editor.Domain;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorBookingEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBookingEdit : UserControl
    {
        public SeniorBookingEdit()
        {
            // Builds the elements declared in the XAML; named controls are null until this call
            // runs.
            InitializeComponent();
        }
    }
}
