/*
 * Code-behind for a user control that only loads its XAML layout through InitializeComponent,
 * adding no fields, events or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Editor.Domain;
using Editor.Domain.Common;

using Microsoft.Win32;
using System.Runtime.CompilerServices;
using Pro.ExControls.Controls.Date;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// Interaction logic for CenterGrid.xaml
    /// </summary>
    public partial class CenterGrid : UserControl
    {
        public CenterGrid()
        {
            this.InitializeComponent();
        }
    }
}
