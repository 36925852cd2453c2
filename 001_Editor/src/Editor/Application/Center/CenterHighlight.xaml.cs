using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cpc.FilterSDK;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Domain.ViewModelCommon;
using Editor.BLL;
using Editor.BLL.Interface;
using Editor.DalInterface.Model.Show;
using Editor.Domain;
using Editor.Domain.CustomNotify;
using Editor.Domain.Model;
using Editor.Domain.Model_Sys;
using Editor.Domain.ViewModel;
using Editor.Domain.ViewModel.CenterItemViewModel;
using Privonex.MainSDK;
using Pro.ExMessageBox;
using Pro.ModelBase;
using System.Windows.Threading;
using Pro.Common;
using Pro.ExControls.Controls;
using Pro.ExControls.UserControls.Filter;
using Pro.ExControls.UserControls.ExGrid;
using Pro.ExControls.UserControls.ExGrid.Events;
using Pro.ExControls.UserControls.ExGrid.EventHandlers;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterHighlight.xaml 的交互逻辑
    /// </summary>
    public partial class CenterHighlight : UserControl
    {
        /// <summary>
        /// Code-behind for the highlight list screen; the layout, grid columns, menus and bindings
        /// are all declared in the XAML.
        /// </summary>
        public CenterHighlight()
        {
            // This builds the XAML tree and assigns the named fields such as CenterHighlightGrid,
            // MenuPanel and Edit_Highlight, so any code that touches them must come after this
            // call.
            InitializeComponent();
        }
    }
}
