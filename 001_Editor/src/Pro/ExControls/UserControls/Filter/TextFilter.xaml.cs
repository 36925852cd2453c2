/*
 * Text filter control made of a sign combo box and a free-text box. GetFilterString turns the text
 * into distinct FilterItems, and GetFilterSign returns the chosen sign, which PopupFilter passes
 * on together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pro.ExControls.UserControls.Filter
{
	/// <summary>
	/// TextFilter.xaml 的交互逻辑
	/// </summary>
	public partial class TextFilter : UserControl
	{
		#region Member Var 成员变量
		private ObservableCollection<FilterSign> _SignSource;
		#endregion
		#region Property 属性
		public ObservableCollection<FilterSign> SignSource
		{
			get { return _SignSource; }
			set
			{ 
				this._SignSource = value;
				this.ComboBox_Filter.ItemsSource = this._SignSource;
			}
		}
		#endregion

		#region Constructor 构造函数
		public TextFilter()
		{
			InitializeComponent();
			this._SignSource = new ObservableCollection<FilterSign>();
			this.Loaded += new RoutedEventHandler(TextFilter_Loaded);
		}
		#endregion

		#region Private Event Method 私有事件方法
		void TextFilter_Loaded(object sender, RoutedEventArgs e)
		{
			this.ComboBox_Filter.ItemsSource = this._SignSource;
		} 
		#endregion
		public List<FilterItem> GetFilterString()
		{
			List<FilterItem> ItemList = new List<FilterItem>();

			// The text is split on semicolons and empty parts are dropped. Repeats are kept only
			// once, in first-seen order. For example, "a;b;;a" gives items a and b. Parts made
			// only of spaces are kept as they are.
			var str = this.TextBox_Filter.Text.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			var keys = new Dictionary<string, string>();
			for (int index = 0; index < str.Length; index++)
			{
				var temp = str[index];
				if (string.IsNullOrEmpty(temp))
					continue;
				if (!keys.ContainsKey(temp))
					ItemList.Add(new FilterItem() { Value = temp, Text = temp });
				keys[temp] = temp;
				// Stops after 1000 distinct values; any text after that point is ignored.
				if (keys.Count >= 1000)
					break;

			}
			return ItemList;
		}
		public FilterSign GetFilterSign()
		{
			// Returns the combo box's selected item cast to FilterSign.
			return (FilterSign)ComboBox_Filter.SelectedItem;
		}
	}
}
