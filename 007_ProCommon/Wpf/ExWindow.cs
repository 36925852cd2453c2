/*
 * A Window's content goes to half opacity while this attached bool is true and back to full when
 * it turns false. Only a change runs the callback, so the default false does nothing. On a
 * non-Window, or on content that is no UIElement, the value is stored but has no effect.
 */
using System.Windows;

namespace Pro.Common.ExAttachedProperty
{
    /// <summary>
    /// IsBackground: the window stands behind a modal pop-up; while set, its content is grayed.
    /// </summary>
    public static class ExWindow
    {
        public static readonly DependencyProperty IsBackgroundProperty =
            DependencyProperty.RegisterAttached("IsBackground", typeof(bool), typeof(ExWindow),
                new PropertyMetadata(false, OnIsBackgroundChanged));

        public static bool GetIsBackground(DependencyObject aObj)
        {
            return (bool)aObj.GetValue(IsBackgroundProperty);
        }

        public static void SetIsBackground(DependencyObject aObj, bool aValue)
        {
            aObj.SetValue(IsBackgroundProperty, aValue);
        }

        private static void OnIsBackgroundChanged(DependencyObject aObj, DependencyPropertyChangedEventArgs aArgs)
        {
            if (aObj is Window tWindow && tWindow.Content is UIElement tContent)
            {
                tContent.Opacity = (bool)aArgs.NewValue ? 0.5 : 1.0;
            }
        }
    }
}
