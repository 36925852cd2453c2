using System.Collections.Generic;
using System.Windows.Controls;

namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// DigitFilter.xaml 的交互逻辑
    /// </summary>
    public partial class DigitFilter : UserControl
    {
        /// <summary>
        /// Decimal places setting, 2 by default, read and written through NumberDecimalDigits.
        /// </summary>
        private int _PointCount;          //保留点数
        public DigitFilter()
        {
            InitializeComponent();
            _PointCount = 2;
        }

        public int NumberDecimalDigits
        {
            get { return _PointCount; }
            set
            {
                _PointCount = value;
            }
        }

        public List<FilterItem> GetFilterDouble()
        {
            List<FilterItem> filter = null;
            // Both boxes empty leaves filter null; a box holding only spaces counts as filled and
            // is handed to the converter.
            if (string.IsNullOrEmpty(Price_Min.Text) && string.IsNullOrEmpty(Price_Max.Text))
            {

            }
            else
            {
                filter = new List<FilterItem>();
                if (string.IsNullOrEmpty(Price_Min.Text) == false && string.IsNullOrEmpty(Price_Max.Text) == false)
                {
                    FilterItem item;
                    double max = Pro.Common.MyConvert.ToDouble(Price_Max.Text);
                    double min = Pro.Common.MyConvert.ToDouble(Price_Min.Text);
                    // Reversed bounds are swapped: min "10" and max "5" give items 5 then 10, and
                    // equal values keep min first.
                    if (max >= min)
                    {
                        item = new FilterItem()
                        {
                            Value = min,
                            Text = min.ToString()
                        };
                        filter.Add(item);
                        item = new FilterItem()
                        {
                            Value = max,
                            Text = max.ToString()
                        };
                        filter.Add(item);
                    }
                    else
                    {
                        item = new FilterItem()
                        {
                            Value = max,
                            Text = max.ToString()
                        };
                        filter.Add(item);
                        item = new FilterItem()
                        {
                            Value = min,
                            Text = min.ToString()
                        };
                        filter.Add(item);
                    }
                }
                else if (string.IsNullOrEmpty(Price_Min.Text) == false)
                {
                    var min = Pro.Common.MyConvert.ToDouble(Price_Min.Text);
                    filter.Add(new FilterItem() { Value = min, Text = min.ToString() });
                    // The null keeps position 1 for the upper bound, so a min-only entry of 3
                    // yields [3, null].
                    filter.Add(null);

                }
                else if (string.IsNullOrEmpty(Price_Max.Text) == false)
                {
                    var max = Pro.Common.MyConvert.ToDouble(Price_Max.Text);
                    // Null in position 0 marks a missing lower bound, keeping the max in position
                    // 1.
                    filter.Add(null);
                    filter.Add(new FilterItem() { Value = max, Text = max.ToString() });
                }
            }



            return filter;
        }
    }
}
