/*
 * Code-behind for a WPF user control whose content comes from its XAML markup, with no logic
 * beyond loading that markup.
 */
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.CustomControls.SyteNor;
using Pro.ExControls.UserControls; 
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.EditPanel
{ 
    /// <summary>
    /// IosEdit.xaml 的交互逻辑
    /// </summary>
    public partial class IosEdit : UserControl
    {
        public IosEdit()
        {
            // Builds the elements declared in the XAML; without this call the control shows none
            // of its markup-defined content.
            InitializeComponent();
        }
    }
}
