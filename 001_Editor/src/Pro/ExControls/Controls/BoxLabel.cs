/*
 * Label subclass that carries a nullable checked state and a box width and height as dependency
 * properties, so a template or bindings can draw and size a box beside the label text. It adds no
 * logic of its own and takes its look from a default style keyed by its own type.
 */
using System.Windows;

namespace Pro.ExControls.Controls
{
    /// <summary>
    /// 输入框选中label
    /// </summary>
    public class BoxLabel : System.Windows.Controls.Label
    {
        public static readonly DependencyProperty IsCheckedProperty;
        public static readonly DependencyProperty BoxWidthProperty;
        public static readonly DependencyProperty BoxHeightProperty;
        static BoxLabel()
        {
            // Registered as bool? with default false, so the property can also hold null as a
            // third state alongside true and false.
            IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BoxLabel), new PropertyMetadata(false));
            // The default must be the double literal 12.0, because an int 12 would not match the
            // registered double type and registration would throw.
            BoxWidthProperty = DependencyProperty.Register("BoxWidth", typeof(double), typeof(BoxLabel), new PropertyMetadata(12.0));
            BoxHeightProperty = DependencyProperty.Register("BoxHeight", typeof(double), typeof(BoxLabel), new PropertyMetadata(12.0));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BoxLabel), new FrameworkPropertyMetadata(typeof(BoxLabel)));
        }
        public bool? IsChecked
        {
            get { return (bool?)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }
        public double BoxWidth
        {
            get { return (double)this.GetValue(BoxWidthProperty); }
            set { this.SetValue(BoxWidthProperty, value); }
        }
        public double BoxHeight
        {
            get { return (double)this.GetValue(BoxHeightProperty); }
            set { this.SetValue(BoxHeightProperty, value); }
        }
    }
}
