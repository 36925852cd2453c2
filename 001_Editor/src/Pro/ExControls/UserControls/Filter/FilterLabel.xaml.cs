/*
 * Shows one active filter condition as a coloured header followed by its content text, and
 * collapses itself when that content is empty. Only the FilterContext setter changes visibility;
 * FilterHeader rebuilds the text only while the label is already visible, so setting the header
 * before the content yields a fully built label. Closing collapses the label and then raises
 * ConditionCloseEvent. FilteSignConverter turns a FilterSign binding value into a string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using Pro.Common;

namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// FilterLabel.xaml 的交互逻辑
    /// </summary>
    public partial class FilterLabel : UserControl
    {
        private string _filterHeader = "";
        private string _filterContext = "";
        private FilterType _type;
        public FilterLabel()
        {
            InitializeComponent();
        }

        public event RoutedEventHandler ConditionCloseEvent;

        private void ConditionClose_Click(object sender, RoutedEventArgs e)
        {
            // The label is collapsed before handlers run, so they already see it hidden.
            this.Visibility = Visibility.Collapsed;
            if (ConditionCloseEvent!=null)
            {
                ConditionCloseEvent(this, e);
            }
        }
        public string FilterHeader
        {
            get { return _filterHeader; }
            set {
                _filterHeader = value;
                // While collapsed the header is only stored, and the next non-empty FilterContext
                // assignment builds the text from it; this path joins with a full-width colon, the
                // FilterContext path with ": ".
                if (Visibility==Visibility.Visible)
                {
                    ConditionLabel.Inlines.Clear();
                    ConditionLabel.Inlines.Add(new Run(_filterHeader + "：") {Foreground = new SolidColorBrush(Color.FromRgb(231, 167, 147))});

                    ConditionLabel.Inlines.Add(new Run(_filterContext));

                    // The tooltip joins header and content with no separator.
                    ConditionLabel.ToolTip = _filterHeader + _filterContext;
                }
            }
        }

        public string FilterContext
        {
            get { return _filterContext; }
            set
            {
                _filterContext = value;
                
                // Clearing first means an empty content leaves no old text behind in the collapsed
                // label.
                ConditionLabel.Inlines.Clear();

                if (!string.IsNullOrEmpty(_filterContext))
                {
                    ConditionLabel.Inlines.Add(new Run(_filterHeader + ": ")
                    { Foreground = new SolidColorBrush(Color.FromRgb(231, 167, 147)) });

                    ConditionLabel.Inlines.Add(new Run(_filterContext));
                    ConditionLabel.ToolTip = _filterHeader + _filterContext;
                    // Example: header "Name" and content "abc" give the text "Name: abc", the
                    // tooltip "Nameabc", and a visible label.
                    Visibility = Visibility.Visible;
                }
                else
                {
                    Visibility = Visibility.Collapsed;
                }
            }
        }

        public FilterType Type
        {
            get { return _type; }
            // A plain field with no change notification and no effect on what is displayed.
            set { _type = value; }
        }
    }
    public class FilteSignConverter : IValueConverter
    {
        /// <summary>
        /// 该方法为返回数据转换之后的值
        /// </summary>
        /// <param name="value">数据源的对象</param>
        /// <param name="parameter">转换的参数</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string v = "";
            // The exact type comparison means null or any other type yields an empty string.
            if (value != null && typeof(FilterSign) == value.GetType())
            {
                FilterSign filterSign = (FilterSign)value;
                v = filterSign.GetAttachBinderData();
            }
            return v;
        }

        /// <summary>
        /// 该方法为向后转换收到的值
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way, so a binding that writes back through it throws.
            throw new NotSupportedException();
        }
    }
}
