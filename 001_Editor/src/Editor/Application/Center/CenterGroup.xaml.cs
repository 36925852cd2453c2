using Common;
using Editor.Domain.Commands;
using Editor.Domain.Helpers;
using Editor.Domain.Interfaces;
using Editor.Domain.LocalItems;
using Editor.Domain.Models;
using Editor.Domain.Models.ModelDicts;
using Pro.ExControls.UserControls.Filter;
using Pro.Extension.ViewExtension;
using Pro.Statistics;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Center {
    /// <summary>
    /// Interaction logic for CenterGroup.xaml
    /// </summary>
    public partial class CenterGroup : UserControl {
        public CenterGroup() {
            // Named elements such as CenterGroupGrid and BusySign stay null until this call loads
            // the XAML.
            InitializeComponent();
        }
    }
}
