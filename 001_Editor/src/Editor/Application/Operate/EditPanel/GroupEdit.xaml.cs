/*
 * Code-behind for the GroupEdit user control. It only builds the XAML-defined content through
 * InitializeComponent and holds no logic of its own.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.Windows;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// GroupEdit.xaml 的交互逻辑
    /// </summary>
    public partial class GroupEdit : UserControl
    {
        public GroupEdit()
        {
            InitializeComponent();
        }
    }
}
