using System.Windows;
using System.Windows.Controls;
using Pro.Common;
using Editor.Domain;
using ICSharpCode.AvalonEdit;
using Pro.ExControls.EXViewer;
using Editor.BLL.Senior;
using Editor.BLL.ETC;
using Editor.DalInterface.Senior;
using Editor.DalInterface;
using Newtonsoft.Json;
using Editor.DalInterface.Search;
using Pro.Csv;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// SeniorHunterAction.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorHunterAction : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only builds the toolbar declared in the XAML; no button or search box is wired here, so
        /// their handlers must be attached by whatever hosts this panel.
        /// </summary>
        public SeniorHunterAction()
        {
            // Must run first, since named controls stay null until it returns.
            InitializeComponent();
        }
    }
}
