/*
 * WPF user control code-behind whose construction only builds the elements declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit;
using Editor.Domain;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// KeywordEdit.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordEdit : UserControl
    {
        public KeywordEdit()
        {
            // Without this generated call, the XAML-defined visual tree is never built and the
            // control stays empty.
            InitializeComponent();
        }
    }
}
