/*
 * Defines a Button subclass that shows a hand cursor and carries five extra dependency properties
 * for an image source, an image brush, image width and height, and a checked flag. A style or
 * template can bind to these, but the class itself only stores the values and never reads them.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace Pro.ExControls.Controls
{
    public class ButtonAdd : Button
    {
        public ButtonAdd()
        {
            // Runs for every instance, including the extra instances created in the static field
            // initializers below to supply the validation delegate.
            this.Cursor = Cursors.Hand;
        }
        public ImageSource LogoImage
        {
            get { return (ImageSource)GetValue(LogoImageProperty); }
            set { SetValue(LogoImageProperty, value); }
        }
        public Brush ImageBrush
        {
            get { return (Brush)GetValue(ImageBrushProperty); }
            set { SetValue(ImageBrushProperty, value); }
        }
        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }


        /// <summary>
        /// Each registration creates its own ButtonAdd only to get a delegate to MyValidateMethod.
        /// The two reference-typed properties default to null.
        /// </summary>
        public static readonly DependencyProperty LogoImageProperty = DependencyProperty.Register("LogoImage", typeof(ImageSource), typeof(ButtonAdd), new PropertyMetadata(null), new ValidateValueCallback(new ButtonAdd().MyValidateMethod));
        public static readonly DependencyProperty ImageBrushProperty = DependencyProperty.Register("ImageBrush", typeof(Brush), typeof(ButtonAdd), new PropertyMetadata(null), new ValidateValueCallback(new ButtonAdd().MyValidateMethod));

        /// <summary>
        /// The doubles default to 0, so a template that binds an image's size directly to these
        /// draws it at zero size until a value is set.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(ButtonAdd), new PropertyMetadata((double)0), new ValidateValueCallback(new ButtonAdd().MyValidateMethod));

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(ButtonAdd), new PropertyMetadata((double)0), new ValidateValueCallback(new ButtonAdd().MyValidateMethod));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(ButtonAdd), new PropertyMetadata(false), new ValidateValueCallback(new ButtonAdd().MyValidateMethod));

        /// <summary>
        /// Accepts every value, so registration adds no check beyond the property's declared type.
        /// </summary>
        public bool MyValidateMethod(object value)
        {
            return true;
        }
    }

}
