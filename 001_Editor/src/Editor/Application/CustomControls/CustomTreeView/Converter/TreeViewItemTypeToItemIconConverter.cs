/*
 * Picks a 16x16 icon image for a tree view item from its EDataType. Account, Plan and Group each
 * get their own image from a relative URI. Any other enum value, null or non-EDataType input
 * returns null. Errors are logged and rethrown to the binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Editor.Domain.CommEnum;
using System.Windows.Media.Imaging;

namespace Editor.Application.CustomControls.CustomTreeView.Converter
{
    public class TreeViewItemTypeToItemIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null && value.GetType() == typeof(EDataType))
                {
                    EDataType type = (EDataType)value;
                    BitmapImage image = null;
                    switch (type)
                    {
                        case EDataType.Account:
                            // A new BitmapImage is created on every conversion; none is cached.
                            image = new BitmapImage(new Uri("/Images/MainIcon-16x16-1.png", UriKind.RelativeOrAbsolute));
                            break;
                        case EDataType.Plan:
                            image = new BitmapImage(new Uri("/Images/group_16_16.png", UriKind.RelativeOrAbsolute));
                            break;
                        case EDataType.Group:
                            image = new BitmapImage(new Uri("/Images/adgroup_16_16.png", UriKind.RelativeOrAbsolute));
                            break;
                        // Enum values other than the three listed leave the image null.
                        default:
                            break;

                    }
                    return image;
                }
                else
                    return null;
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
