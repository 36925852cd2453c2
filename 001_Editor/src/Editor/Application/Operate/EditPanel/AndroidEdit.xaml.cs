/*
 * WPF user control code-behind whose constructor only loads the layout from its paired XAML
 * markup.
 */
using System.Windows.Controls;
namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// AndroidEdit.xaml 的交互逻辑
    /// </summary>
    public partial class AndroidEdit : UserControl
    {
        /// <summary>
        /// 初始化方法。请不要修改初始化方法，如果你修改了初始化方法，请务必把注释删掉，防止以后重新生成覆盖。
        /// </summary>
        public AndroidEdit()
        {
            // Builds the XAML-defined element tree; named child elements stay null until this call
            // completes.
            InitializeComponent();
        }
        
    }
}
