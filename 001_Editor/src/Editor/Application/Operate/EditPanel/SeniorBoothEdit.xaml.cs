/*
 * Code-behind for a XAML-defined edit panel, whose constructor only loads the markup, with no
 * further logic.
 */
using System.ComponentModel;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.CustomControls.SyteNor;
using Editor.Domain;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorBoothEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBoothEdit
    {
        public SeniorBoothEdit()
        {
            // Loads the XAML markup; controls declared there stay unset until this runs, so
            // constructor code using them must follow.
            this.InitializeComponent();
        }
    }
}
