/*
 * Code-behind for a WPF user control with no logic beyond its markup.
 */
using System.Windows.Controls;

namespace Editor.Application.Center {
	/// <summary>
	/// CenterIos.xaml 的交互逻辑
	/// </summary>
	public partial class CenterIos : UserControl {
		public CenterIos() {
			InitializeComponent();
		}
	}
}
