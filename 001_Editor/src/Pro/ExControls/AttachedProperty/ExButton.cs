/*
 * Registers two attached ImageSource values, LeftImage and LeftImageFocus, on the ExButton owner
 * type. Neither has a change callback, so setting one only stores it on the element for bindings
 * or triggers to read.
 */
using System.Windows;
using System.Windows.Media;

namespace Pro.ExControls.AttachedProperty
{
    public class ExButton
    {
        public static readonly DependencyProperty LeftImageProperty =
            DependencyProperty.RegisterAttached("LeftImage", typeof(ImageSource), typeof(ExButton), new UIPropertyMetadata(null));

        /// <summary>
        /// Like LeftImage, this defaults to null, so an element where it was never set reads back
        /// null.
        /// </summary>
        public static readonly DependencyProperty LeftImageFocusProperty =
            DependencyProperty.RegisterAttached("LeftImageFocus", typeof(ImageSource), typeof(ExButton), new UIPropertyMetadata(null));
        /// <summary>
        /// XAML resolves attached syntax through static Get/Set pairs named after the registered
        /// property.
        /// </summary>
        public static ImageSource GetLeftImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(LeftImageProperty);
        }

        public static void SetLeftImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(LeftImageProperty, value);
        }


        public static ImageSource GetLeftImageFocus(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(LeftImageFocusProperty);
        }

        public static void SetLeftImageFocus(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(LeftImageFocusProperty, value);
        }
    }
}
