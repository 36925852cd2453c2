/*
 * Backs a WPF partial class whose markup defines all of its content, and its constructor does
 * nothing beyond loading that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Domain;
using Pro.ExControls.UserControls.Filter;
using log4net;
using Pro.ExControls.Controls;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorImgLink.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorImgLink
    {
        public CenterSeniorImgLink()
        {
            // Loads the markup and wires its named elements, so any later constructor code must
            // come after this call.
            InitializeComponent();
        }
    }
}
