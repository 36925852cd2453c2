/*
 * Turns a count into Visible when it is above zero and into Collapsed otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Pro.ExControls.Converter
{
    public class CountToVisibilityConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Only a boxed int or long passes this exact-type test; short, double, null and
                // every other type fall through to Collapsed. For example, 3 gives Visible, while
                // 0 and -2 give Collapsed.
                if (value.GetType() == typeof(int) || value.GetType() == typeof(long))
                {
                    if (long.Parse(value.ToString()) > 0)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Two-way use is not supported: every ConvertBack call throws.
            throw new Exception();
        }
    }
}
