/*
 * Fills ListBox_Radio with three fixed answers (yes, no, don't care). PopupFilter's confirm has no
 * case for this kind and sends an empty item list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pro.ExControls.UserControls.Filter
{
	/// <summary>
	/// RadioFilter.xaml 的交互逻辑
	/// </summary>
	public partial class RadioFilter : UserControl
	{

		public RadioFilter()
		{

			InitializeComponent();
			List<string> Items = new List<string>();
			Items.Add("是");
			Items.Add("否");
			Items.Add("无所谓");
			this.ListBox_Radio.ItemsSource = Items;
		}
	}
}
