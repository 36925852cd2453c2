/*
 * Code-behind for a WPF user control; its only logic is building the control's markup-defined
 * content when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Domain;
using Pro.Common;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// KeywordAction.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordAction : UserControl
    {
        public KeywordAction()
        {
            // Loads the XAML element tree; without this call the control shows none of its markup
            // content.
            InitializeComponent();
        }
    }
}
