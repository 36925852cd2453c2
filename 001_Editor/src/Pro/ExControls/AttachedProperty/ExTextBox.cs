/*
 * Attached properties give a TextBox placeholder text. When the box's trimmed text is empty and
 * the box lacks focus, its background becomes a VisualBrush that draws a TextBlock with the
 * DefaultText, foreground and margin. Otherwise the background is set to transparent. Setting
 * DefaultText hooks the LostFocus, TextChanged and Loaded events so that the check reruns when
 * they fire. IsError is only stored and read here.
 */
using Pro.Common.Tools;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pro.ExControls.AttachedProperty
{
    public class ExTextBox : DependencyObject
    {
        /// <summary>
        /// Only this property has a change callback. Setting the foreground or margin alone
        /// installs no handlers and redraws nothing until one of the hooked events fires.
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.RegisterAttached("DefaultText", typeof(string), typeof(ExTextBox),
                                                new UIPropertyMetadata(string.Empty, OnDefaultTextChanged));
        public static readonly DependencyProperty DefaultTextForegroundProperty =
            DependencyProperty.RegisterAttached("DefaultTextForeground", typeof(Brush), typeof(ExTextBox),
                                                new UIPropertyMetadata(Brushes.Gray));
        /// <summary>
        /// The default margin is 8 units on the left, so the placeholder starts slightly inside the
        /// box.
        /// </summary>
        public static readonly DependencyProperty DefaultTextMarginProperty =
            DependencyProperty.RegisterAttached("DefaultTextMargin", typeof(Thickness), typeof(ExTextBox),
                                                new UIPropertyMetadata(new Thickness(8, 0, 0, 0)));
        public static readonly DependencyProperty IsErrorProperty =
            DependencyProperty.RegisterAttached("IsError", typeof(bool), typeof(ExTextBox),
                                                new UIPropertyMetadata(false));
        public static string GetDefaultText(DependencyObject obj)
        {
            return (string)obj.GetValue(DefaultTextProperty);
        }
        public static void SetDefaultText(DependencyObject obj, string value)
        {
            obj.SetValue(DefaultTextProperty, value);
        }
        public static Brush GetDefaultTextForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DefaultTextForegroundProperty);
        }
        public static void SetDefaultTextForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(DefaultTextForegroundProperty, value);
        }
        public static Thickness GetDefaultTextMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(DefaultTextMarginProperty);
        }
        public static void SetDefaultTextMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(DefaultTextMarginProperty, value);
        }
        public static bool GetIsError(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsErrorProperty);
        }
        public static void SetIsError(DependencyObject obj, bool value)
        {
            obj.SetValue(IsErrorProperty, value);
        }
        #region Refresh 方法
        /// <summary>
        /// Removing the handlers before adding them keeps the same delegate from being attached
        /// twice when DefaultText changes again. The target is expected to be a TextBox.
        /// </summary>
        private static void OnDefaultTextChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            (a as TextBox).LostFocus -= Refresh;
            (a as TextBox).TextChanged -= Refresh;
            (a as TextBox).Loaded -= Refresh;

            (a as TextBox).LostFocus += Refresh;
            (a as TextBox).TextChanged += Refresh;
            (a as TextBox).Loaded += Refresh;
            // This immediate refresh shows a new placeholder without waiting for an event.
            Refresh(a as TextBox);
        }
        private static void Refresh(object a, RoutedEventArgs b)
        {
            Refresh(a as TextBox);
        }
        private static void Refresh(object a, TextChangedEventArgs b)
        {
            Refresh(a as TextBox);
        }
        private static void Refresh(TextBox a)
        {
            // Whitespace-only text counts as empty, so "   " shows the placeholder. A focused box
            // gets the transparent background instead.
            if (a.Text.Trim().Length == 0 && !a.IsFocused)
            {
                // A new brush and TextBlock are built on every refresh that shows the placeholder.
                VisualBrush visualBrush = new VisualBrush();
                visualBrush.TileMode = TileMode.None;
                visualBrush.Opacity = 1;
                // With no stretch and left, vertically centred alignment, the text is drawn at its
                // natural size inside the viewport.
                visualBrush.Stretch = Stretch.None;
                visualBrush.AlignmentX = AlignmentX.Left;
                visualBrush.AlignmentY = AlignmentY.Center;
                TextBlock textblock = new TextBlock
                {
                    Text = GetDefaultText(a),
                    FontSize = a.FontSize,
                    Foreground = GetDefaultTextForeground(a)
                };
                visualBrush.Visual = textblock;
                // Absolute units put the viewport rectangle in the box's own units rather than in
                // fractions of its size.
                visualBrush.ViewportUnits = BrushMappingMode.Absolute;
                Thickness margin = GetDefaultTextMargin(a);
                //规定宽度为实际显示文本的宽度
                var w = MyMeasure.MeasureTextWidth(GetDefaultText(a), a.FontSize, a.FontFamily.ToString());
                // The box's Height is used, or its ActualHeight for a box sized only by layout, with
                // Height NaN.
                visualBrush.Viewport = new Rect(margin.Left, margin.Top, w, double.IsNaN(a.Height) ? a.ActualHeight : a.Height);
                a.Background = visualBrush;
            }
            else
            {
                // Transparent replaces any background set elsewhere on the box.
                a.Background = Brushes.Transparent;
            }
        }
        #endregion
    }
}
