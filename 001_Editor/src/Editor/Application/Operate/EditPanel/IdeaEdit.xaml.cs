using Editor.BLL;
using Editor.Domain.Tables.SensitiveWord;
using Editor.Domain.ViewModels;
using Privonex.Tracking;
using Pro.PlatformShenma.UI.Model;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// IdeaEdit.xaml 的交互逻辑
    /// </summary>
    public partial class IdeaEdit : UserControl
    {
        public IdeaEdit()
        {
            // Builds the XAML tree; named fields such as TextBox_Title and Record_Error stay null
            // until this runs.
            InitializeComponent();
        }
    }
}
