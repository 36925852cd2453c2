/*
 * Turns a bound value into display text for a WPF binding. A value whose string form is "Equal"
 * becomes "等于" and "Inequal" becomes "不等于". Any other value shows its ToString text, and null
 * stays null. Only this direction is supported.
 */
using System;
using Pro.ExControls.Log;
using System.Globalization;
using System.Windows.Data;

namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// ESqlSearchSignConverter 用于显示ESqlSearchSign的转换.ESqlSearchSign.Equal显示为"等于"
    /// </summary>
    public class ESqlSearchSignConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            //默认原样显示
            try {
                string val = value != null ? value.ToString() : null;
                if(value != null && value.ToString() == "Equal"){
                    val = "等于";
                    return val;
                }else if(value!=null && value.ToString() == "Inequal") {
                    val = "不等于";
                    return val;
                }
                return val;
            } catch (Exception err) {
                // If ToString throws, the error is logged and null is returned, so the binding
                // shows nothing instead of failing.
                ExLog.Log.Print.Error("数据格式转换出现异常", err);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
