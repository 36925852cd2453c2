/*
 * Check box that carries a long Quality value, stored through an attached dependency property that
 * defaults to 0.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.Controls
{
    public class FilterCheckBox : CheckBox
    {
        public static readonly DependencyProperty QualityProperty = DependencyProperty.RegisterAttached("Quality", typeof(long), typeof(FilterCheckBox));
        public long Quality
        {
            get { return (long)GetValue(QualityProperty); }
            set { this.SetValue(QualityProperty, value); }
        }
    }
}
