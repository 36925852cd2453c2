/*
 * Turns a log grid row height into a flag that is true when the row is collapsed and back again.
 * For example, 100 pixels gives false, 15 pixels gives true, and 1* gives false because it is a
 * star size. Converting back, true gives the 15-pixel height and false gives 100 pixels.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Editor.Application.Converter
{
    public class BindLogGridHeightToBoolConverter : IValueConverter
    {
        GridLength OpenHeight = new GridLength(100);
        GridLength CLoseHeight = new GridLength(15);
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and any non-GridLength value count as collapsed.
            if (value != null && value.GetType() == typeof(GridLength))
            {
                GridLength height = (GridLength)value;
                if (height.Value > 15)
                    return false;
                else if (height.GridUnitType == GridUnitType.Star)
                    return false;
                return true;
            }
            else
                return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a bool falls back to the 100-pixel height.
            if (value != null && value.GetType() == typeof(bool))
            {
                bool isOpen = (bool)value;
                if (isOpen)
                    return CLoseHeight;
                else
                    return OpenHeight;
            }
            else
                return OpenHeight;
        }
    }
}
