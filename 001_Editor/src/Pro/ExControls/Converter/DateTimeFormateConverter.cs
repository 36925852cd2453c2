/*
 * Shows a DateTime as a date only, year first, for one-way display bindings; null or any other
 * type gives an empty string.
 */
using System;
using System.Windows.Data;

namespace Pro.ExControls.Converter
{
    public  class DateTimeFormateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "";
            if (value != null && value.GetType() == typeof(DateTime))
            {
                // In a custom format, '/' stands for the current culture's date separator, so a
                // culture that uses '.' prints dots here.
                result = ((DateTime)value).ToString("yyyy/MM/dd");
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
