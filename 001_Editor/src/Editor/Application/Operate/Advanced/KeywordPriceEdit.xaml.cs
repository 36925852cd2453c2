using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Error;
using Editor.Domain.Common;
using Editor.BLL.EditorDB;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.Advanced
{
	/// <summary>
	/// KeywordPriceEdit.xaml 的交互逻辑
	/// </summary>
	public partial class KeywordPriceEdit : PopupWindow
	{
		/// <summary>
		/// 关键词出价
		/// </summary>
		public KeywordPriceEdit()
		{
			// Only loads the XAML, which is an empty grid. This dialog has no behaviour of its
			// own.
			this.InitializeComponent();
		}
	} // End class ...
}
