using System.ComponentModel;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.CustomControls.SyteNor;
using Editor.Application.Enum;
using Editor.Application.Events;
using Editor.Application.Operate.EditPanel.ImageStation;
using Editor.Application.Operate.EditPanel.KeywordStation;
using Editor.Application.Operate.EditPanel.Subpath;
using Editor.Application.Operate.EditPanel.TextStation;
using Editor.Application.Operate.FiveSeniorEngination;
using Editor.Application.Operate.FiveVideo;
using Editor.Application.Operate.Group32315;
using Editor.Application.Resources;
using Editor.Application.Tool;
using Editor.Application.Utility;
using Editor.Domain;
using Pro.Common;
using Pro.ExControls.JwUpload;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// SeniorBoothEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBoothEdit
    {
        /// <summary>
        /// Code-behind for the premium unit edit panel; all fields and the pause selector are
        /// declared in the XAML, and this class adds no loading, saving or validation of its own.
        /// </summary>
        public SeniorBoothEdit()
        {
            // Must run first: it creates the named controls, which stay null until it returns.
            this.InitializeComponent();
        }
    }
}
