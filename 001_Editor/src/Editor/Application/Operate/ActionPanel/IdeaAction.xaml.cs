/*
 * WPF code-behind for a user control that adds no behaviour of its own and only loads its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Domain;
using log4net;
using System.Windows.Threading;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// IdeaAction.xaml 的交互逻辑
    /// </summary>
    public partial class IdeaAction : UserControl
    {
        public IdeaAction()
        {
            // Builds the elements declared in IdeaAction.xaml; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
