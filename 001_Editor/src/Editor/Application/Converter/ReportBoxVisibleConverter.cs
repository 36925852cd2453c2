/*
 * Decides whether the report box shows, based on an integer report type. Types 0, 5 and 6 hide it,
 * and any other int shows it. Null or non-int values also hide it, and converting back is not
 * supported.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Editor.Application.Converter
{
    public class ReportBoxVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value.GetType() == typeof(int))
            {
                // Because the value is already an int, round-tripping it through ToString and
                // int.Parse cannot fail here.
                int reportType = int.Parse(value.ToString());
                if (reportType == 0 ||
                    reportType == 5 ||
                    reportType == 6)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
