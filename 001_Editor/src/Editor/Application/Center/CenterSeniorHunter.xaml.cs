/*
 * Code-behind for a user control that only loads its markup; unlike CenterSeniorGolden, it hands
 * nothing to AppHelper.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Editor.Application.Operate.EditPanel;
using Editor.BLL;
using Editor.DalInterface;
using Editor.Domain;
using Editor.Domain.Common;
using Pro.Common;
using Editor.Application.CustomControls.CustomDataGrid;
using Pro.ExControls;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorHunter.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorHunter : UserControl
    {
        public CenterSeniorHunter()
        {
            // Builds the element tree and the named element fields declared in the markup.
            InitializeComponent();
        }
    }
}
