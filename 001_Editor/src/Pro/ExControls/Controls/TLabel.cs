using System.Windows;
using System.Windows.Controls;
namespace Pro.ExControls.Controls
{
	/// <summary xml:space="preserve">表示可显示文本的控件。</summary>
	public class TLabel : System.Windows.Controls.Label
	{
		/// <summary xml:space="preserve">初始化 <see cref="T:Pro.ExControls.Controls.TLabel" /> 类的静态成员。</summary>
		static TLabel()
		{
			// Makes WPF look up a style keyed to TLabel, so the theme must define one.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TLabel), new FrameworkPropertyMetadata(typeof(TLabel)));
		}

		/// <summary xml:space="preserve">初始化 <see cref="T:Pro.ExControls.Controls.TLabel" /> 类的新实例。</summary>
		public TLabel()
		{
		}
	}
}
