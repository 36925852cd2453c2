/*
 * Indents tree view items by their EDataType: Account gets no left margin, Plan 20 and Group 40,
 * so each level sits 20 units further right. Null, non-EDataType input and other enum values all
 * get a zero Thickness. Errors are logged and rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Editor.Domain.CommEnum;

namespace Editor.Application.CustomControls.CustomTreeView.Converter
{
    public class TreeViewItemTypeToMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The GetType equality needs a boxed EDataType exactly; an int holding the same
                // number fails it and gets zero margin.
                if (value != null && value.GetType() == typeof(EDataType))
                {
                    
                    EDataType type = (EDataType)value;
                    // Starts at zero so that enum values not listed fall through the default case
                    // with no indent.
                    Thickness thick = new Thickness(0,0,0,0);
                    switch (type)
                    {
                        case EDataType.Account:
                            thick = new Thickness(0, 0, 0, 0);
                            break;
                        case EDataType.Plan:
                            thick = new Thickness(20, 0, 0, 0);
                            break;
                        case EDataType.Group:
                            thick = new Thickness(40, 0, 0, 0);
                            break;
                        default:
                            break;

                    }
                    return thick;
                }
                else
                    return new Thickness(0, 0, 0, 0);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                throw (ex);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
