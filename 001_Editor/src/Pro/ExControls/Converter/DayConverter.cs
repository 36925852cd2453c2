/*
 * Pulls the day of the month, 1 to 31, out of a DateTime for one-way display.
 */
using System;
using System.Windows.Data;

namespace Pro.ExControls.Converter
{
    public class DayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returned unchanged when the value is null or not a DateTime.
            int result = 12;
            if (value != null && value.GetType() == typeof(DateTime))
            {
                result = ((DateTime)value).Day;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
