/*
 * Converts a schedule cell value to a brush and back. Convert parses the value's text: 1 gives
 * EnableBrush, and anything else gives DisableBrush, including text that fails to parse (TryParse
 * leaves 0).
 */
using System;

using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace Editor.Application.CustomControls.CustomScheduleSelector
{
    public class GridConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int res=0;
            Int32.TryParse(value.ToString(), out res);
            if (res == 1)
                return ScheduleSelector.EnableBrush;
            else
                return ScheduleSelector.DisableBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Brushes are compared by their string forms, so any brush whose text matches
            // EnableBrush gives 1.
            if (((Brush)value).ToString().Equals(ScheduleSelector.EnableBrush.ToString()))
                return 1;
            else
                return 0;
        }
    }
}
