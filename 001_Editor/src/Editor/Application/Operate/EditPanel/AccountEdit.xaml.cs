/*
 * A WPF user control whose code-behind only loads its XAML-defined content, with no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// AccountEdit.xaml 的交互逻辑
    /// </summary>
    public partial class AccountEdit : UserControl
    {
        public AccountEdit()
        {
            this.InitializeComponent();
        }
    }
}
