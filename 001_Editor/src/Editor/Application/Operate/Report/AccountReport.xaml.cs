/*
 * Code-behind for the AccountReport user control; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// AccountReport.xaml 的交互逻辑
    /// </summary>
    public partial class AccountReport : UserControl
    {
        public AccountReport()
        {
            InitializeComponent();
        }
    }
}
