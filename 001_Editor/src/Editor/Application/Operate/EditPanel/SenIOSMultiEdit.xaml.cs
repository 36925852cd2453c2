/*
 * Code-behind for a XAML-defined view; its constructor only builds the controls declared in the
 * markup.
 */
using System.ComponentModel;
using System.Windows;
using Editor.Application.CustomControls.SyteNor;

using Editor.Application.CustomControls.JwImageItem;


namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 高级多位关键词模板（IOS版）
    /// </summary>
    public partial class SeniorIosMultiEdit
    {
        public SeniorIosMultiEdit()
        {
            // Loads the XAML; named elements from the markup remain null until this call has run.
            InitializeComponent();
        }
    }
}
