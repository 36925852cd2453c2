/*
 * WPF user control with no code-behind logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// 主控件按钮管理类
    /// </summary>
	public partial class SeniorCssAction : UserControl
	{
		public SeniorCssAction()
		{
			// Builds the XAML content; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
