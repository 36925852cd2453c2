/*
 * Formats a DateTime as text with both date and time, and parses text back into a DateTime for
 * two-way bindings.
 */
using System;
using System.Windows.Data;

namespace Pro.ExControls.Converter
{
    public class DataTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "";
            // Null or anything other than a boxed DateTime displays as an empty string.
            if (value != null && value.GetType() == typeof(DateTime))
            {
                // The "HH" pattern is a 24-hour clock, so 14:05 and 02:05
                // print as 14:05 and 02:05.
                result = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or empty input yields the local time at the moment of conversion instead of an
            // error. Non-empty text is parsed with the thread's current culture, not the culture
            // argument, so it must be text DateTime.Parse accepts under that culture.
            DateTime result = DateTime.Now;
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                result = DateTime.Parse((string)value);
            }

            return result;
        }
    }
}
