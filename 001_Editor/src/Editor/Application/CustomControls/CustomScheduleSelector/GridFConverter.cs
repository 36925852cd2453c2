/*
 * Maps a schedule cell value to ScheduleSelector.ForegroundBrush. It parses the text as
 * GridConverter does. ConvertBack returns 1 for a brush whose string form matches ForegroundBrush,
 * and 0 otherwise.
 */
using System;
using System.Windows.Data;

using System.Globalization;

namespace Editor.Application.CustomControls.CustomScheduleSelector
{
    public class GridFConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int res = 0;
            Int32.TryParse(value.ToString(), out res);
            if (res == 1)
                return ScheduleSelector.ForegroundBrush;
            else return ScheduleSelector.ForegroundBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (((System.Windows.Media.Brush)value).ToString().Equals(ScheduleSelector.ForegroundBrush.ToString()))
                return 1;
            else
                return 0;
        }
    }
}
