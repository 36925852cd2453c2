/*
 * Lists fixed quality categories in a list box for the quality filter. The categories are added on
 * the first Loaded, and GetSelectedList returns the entries whose Check flag is set, in list
 * order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pro.ExControls.UserControls.Filter
{
	/// <summary>
	/// QualityFilter.xaml 的交互逻辑
	/// </summary>
	public partial class QualityFilter : UserControl
	{
		#region Member Var 成员变量
		private ObservableCollection<FilterItem> _QualitySource;
		/// <summary>
		/// Guards the fill so that a control loaded more than once does not get the eleven entries
		/// twice.
		/// </summary>
		private bool _QualityFilled;
		#endregion
		#region Property 属性
		/// <summary>
		/// The setter rebinds the list box. If it runs before the first Loaded, the fixed entries
		/// are added to the assigned collection.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<FilterItem> QualitySource
		{
			get { return _QualitySource; }
			set 
			{ 
				this._QualitySource = value;
				ListBox_Quality.ItemsSource = this._QualitySource;
			}
		}
		#endregion
		#region Constructor 构造函数

		public QualityFilter()
		{

			InitializeComponent();
			// Starts empty, so GetSelectedList returns an empty list if it is called before
			// Loaded.
			this._QualitySource = new ObservableCollection<FilterItem>();
			this.Loaded += new RoutedEventHandler(QualityFilter_Loaded);
		}
		#endregion


		#region Private Event Method 私有事件方法
		/// <summary>
		/// Adds the eleven fixed quality entries, 0 to 10, each with Quality and Value equal. Runs
		/// only on the first Loaded; later Loaded events leave the list as it is.
		/// </summary>
		void QualityFilter_Loaded(object sender, RoutedEventArgs e)
		{
			if (this._QualityFilled) return;
			this._QualityFilled = true;
			this._QualitySource.Add(new FilterItem { Quality = 0, Value = 0, Text = "权利要求缺失" });
			this._QualitySource.Add(new FilterItem { Quality = 1, Value = 1, Text = "描述缺失或质量差" });
			this._QualitySource.Add(new FilterItem { Quality = 2, Value = 2, Text = "附图是否缺失" });
			this._QualitySource.Add(new FilterItem { Quality = 3, Value = 3, Text = "摘要缺失或质量差" });
			this._QualitySource.Add(new FilterItem { Quality = 4, Value = 4, Text = "名称缺失或不准确" });
			this._QualitySource.Add(new FilterItem { Quality = 5, Value = 5, Text = "独立权利要求有误" });
			this._QualitySource.Add(new FilterItem { Quality = 6, Value = 6, Text = "权利要求之间引用错误" });
			this._QualitySource.Add(new FilterItem { Quality = 7, Value = 7, Text = "权利要求之间引用不合理" });
			this._QualitySource.Add(new FilterItem { Quality = 8, Value = 8, Text = "权利要求存在明显逻辑错误" });
			this._QualitySource.Add(new FilterItem { Quality = 9, Value = 9, Text = "权利要求保护内容过大" });
			this._QualitySource.Add(new FilterItem { Quality = 10, Value = 10, Text = "合格" });
			this.ListBox_Quality.ItemsSource = this._QualitySource;
		}
		#endregion

		/// <summary>
		/// Builds a new list on each call, holding the same FilterItem objects as the source. The
		/// result is empty when nothing is checked.
		/// </summary>
		public List<FilterItem> GetSelectedList()
		{
			List<FilterItem> Items = new List<FilterItem>();
			foreach (FilterItem item in _QualitySource)
			{
				if (item.Check)
				{
					Items.Add(item);
				}
			}
			return Items;
		}
	}
}
