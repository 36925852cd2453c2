/*
 * Walks up the WPF visual tree from a starting element and returns the nearest object of type T,
 * the start itself included, or null if none is found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Editor.Application.Helpers
{
    static class VisualTreeHelperExtensions
    {
        public static T FindVisualParent<T>(DependencyObject source) where T : class
        {
            DependencyObject target = source;
            // A null source returns null at once; otherwise the loop ends when GetParent runs past
            // the root.
            while (target != null)
            {
                if (target is T)
                {
                    return target as T;
                }
                target = VisualTreeHelper.GetParent(target);
            }
            return null;
        }

    }

}
