/*
 * Control that holds the values for showing a count: a total, a current number, a unit string, and
 * the weight and brush used to draw the number. Each value is a plain dependency property with no
 * callbacks, so the class computes nothing itself. How Number relates to Total and how the values
 * are laid out come only from the default style found through the key set in the static
 * constructor.
 */
using System.Windows;
using System.Windows.Media;

namespace Pro.ExControls.Controls
{
    /// <summary>
    /// 统计label
    /// </summary>
    public class CountLabel : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty TotalProperty;
        public static readonly DependencyProperty NumberProperty;
        public static readonly DependencyProperty NumberFontWeightProperty;
        public static readonly DependencyProperty NumberForegroundProperty;
        public static readonly DependencyProperty UnitProperty;
        static CountLabel()
        {
            // Both counts default to 0 and accept any int, including negatives or a Number above
            // Total, because no coercion or validation callback is registered.
            TotalProperty = DependencyProperty.Register("Total", typeof(int), typeof(CountLabel), new PropertyMetadata(0));
            NumberProperty = DependencyProperty.Register("Number", typeof(int), typeof(CountLabel), new PropertyMetadata(0));
            NumberFontWeightProperty = DependencyProperty.Register("NumberFontWeight", typeof(FontWeight), typeof(CountLabel), new PropertyMetadata(FontWeights.Normal));
            // The default is the shared, frozen Brushes.Black instance, so every CountLabel starts
            // with the same brush object until NumberForeground is set.
            NumberForegroundProperty = DependencyProperty.Register("NumberForeground", typeof(Brush), typeof(CountLabel), new PropertyMetadata(Brushes.Black));
            UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(CountLabel), new PropertyMetadata("个"));
            // Points the default style key at this type, so WPF looks up a style keyed by
            // CountLabel instead of using Control's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CountLabel), new FrameworkPropertyMetadata(typeof(CountLabel)));
        }
        /// <summary>
        /// 总数
        /// </summary>
        public int Total
        {
            get { return (int)GetValue(TotalProperty); }
            set { SetValue(TotalProperty, value); }
        }
        /// <summary>
        /// 数量
        /// </summary>
        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }
        /// <summary>
        ///  字体加粗
        /// </summary>
        public FontWeight NumberFontWeight
        {
            get { return (FontWeight)GetValue(NumberFontWeightProperty); }
            set { SetValue(NumberFontWeightProperty, value); }
        }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public Brush NumberForeground
        {
            get { return (Brush)GetValue(NumberForegroundProperty); }
            set { SetValue(NumberForegroundProperty, value); }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }
    }
}
