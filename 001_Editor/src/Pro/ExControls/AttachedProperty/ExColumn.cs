/*
 * Defines two attached values for column elements: a header string that defaults to empty and a
 * Visible flag that defaults to true. Neither has a change callback, so they only store values.
 */
using System.Windows;

namespace Pro.ExControls.AttachedProperty
{
    public class ExColumn
    {
        public static readonly DependencyProperty ColumnHeaderProperty = 
            DependencyProperty.RegisterAttached("ColumnHeader", typeof(string), typeof(ExColumn), new UIPropertyMetadata(string.Empty));
        public static string GetColumnHeader(DependencyObject obj)
        {
            return (string)obj.GetValue(ColumnHeaderProperty);
        }
        public static void SetColumnHeader(DependencyObject obj, string value)
        {
            obj.SetValue(ColumnHeaderProperty, value);
        }


        /// <summary>
        /// Because the default is true, a column reads as visible unless Visible is explicitly set
        /// to false on it.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty = 
            DependencyProperty.RegisterAttached("Visible", typeof(bool), typeof(ExColumn), new UIPropertyMetadata(true));
        /// <summary>
        /// The unboxing cast never meets null, since an unset element returns the registered
        /// default of true.
        /// </summary>
        public static bool GetVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(VisibleProperty);
        }
        public static void SetVisible(DependencyObject obj, bool value)
        {
            obj.SetValue(VisibleProperty, value);
        }
    }
}
