/*
 * Holds the tip popup's layout and has no logic. PopupFilter wires its Close button to close the
 * popup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.UserControls.Filter
{
	/// <summary>
	/// TipFilter.xaml 的交互逻辑
	/// </summary>
	public partial class TipFilter : UserControl
	{
		public TipFilter()
		{
			InitializeComponent();
		}
	}
}
