/*
 * Takes 20 off a bound width on the way to the target and adds the 20 back on the way to the
 * source, so a round trip gives the original value: 300 becomes 280 and then 300 again.
 */
using System;
using System.Windows.Data;

namespace Pro.ExControls.Converter
{
    public class WrapPanelWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and non-double values pass through unchanged in both directions.
            if (value != null && value.GetType() == typeof(double))
            {
                return (double)value - 20;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value.GetType() == typeof(double))
            {
                return (double)value + 20;
            }

            return value;
        }
    }
}
