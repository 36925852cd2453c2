using System.Windows;
using System.Windows.Controls;
using DicParser;
using Editor.Domain;
using Editor.Domain.Plat;
using Editor.BLL.APICore;
using log4net;
using System.Windows.Threading;
using Editor.Domain.Shenma;
using Editor.BLL.Plat;
using Editor.DalInterface.EntityTools;
using Editor.Domain.Word;
using Editor.Domain.Words.DicParser;
using Editor.Domain.Words.DicParser.Idea;
using Privonex.MainSDK.Common.Editor;
using Pro.PlatformShenma.BLL;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// IdeaAction.xaml 的交互逻辑
    /// </summary>
    public partial class IdeaAction : UserControl
    {
        /// <summary>
        /// Code-behind for the ad creative toolbar; all buttons, the search combo box and the
        /// record counter are declared in the XAML, and this class wires up no handlers itself.
        /// </summary>
        public IdeaAction()
        {
            // Must run first in the constructor, since the named XAML fields stay null until it
            // has loaded the markup.
            InitializeComponent();
        }
    }
}
