/*
 * Maps a boolean binding value to visibility for tree view items: true shows the element, and
 * anything else hides it while keeping its layout space.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Editor.Application.CustomControls.CustomTreeView.Converter
{
    public class TreeViewItemHasChildToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The exact type check means only a boxed bool counts; null or any other type
                // gives Hidden.
                if (value != null && value.GetType() == typeof(Boolean))
                {
                    if ((Boolean)value == true)
                        return Visibility.Visible;
                    else
                        return Visibility.Hidden;

                }
                else
                    return Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                throw (ex);
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; converting back throws.
            throw new NotSupportedException();
        }
    }
}
