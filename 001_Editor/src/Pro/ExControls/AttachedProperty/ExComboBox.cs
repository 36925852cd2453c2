/*
 * Shows placeholder text inside a ComboBox while nothing is selected, by painting its background
 * with a VisualBrush that holds a TextBlock of that text. Setting DefaultText runs
 * OnDefaultTextChanged, which draws the brush at once. It also hooks SelectionChanged and Loaded,
 * so UpdateVisualBrush runs again whenever the selection changes or layout completes. LabelText
 * and IsError are plain stored values with no callbacks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pro.ExControls.AttachedProperty
{
    public class ExComboBox
    {
        /// <summary>
        /// The callback fires only when the value actually changes, so a combo box that keeps the
        /// empty default gets no handlers and no placeholder.
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.RegisterAttached("DefaultText", typeof(string), typeof(ExComboBox), new UIPropertyMetadata(string.Empty, OnDefaultTextChanged));
        public static string GetDefaultText(DependencyObject obj)
        {
            return (string)obj.GetValue(DefaultTextProperty);
        }
        public static void SetDefaultText(DependencyObject obj, string value)
        {
            obj.SetValue(DefaultTextProperty, value);
        }


        public static readonly DependencyProperty DefaultTextForegroundProperty =
            DependencyProperty.RegisterAttached("DefaultTextForeground", typeof(Brush), typeof(ExComboBox), new UIPropertyMetadata(Brushes.Gray));
        public static Brush GetDefaultTextForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DefaultTextForegroundProperty);
        }

        public static void SetDefaultTextForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(DefaultTextForegroundProperty, value);
        }


        public static readonly DependencyProperty LabelTextProperty =
            DependencyProperty.RegisterAttached("LabelText", typeof(string), typeof(ExComboBox), new UIPropertyMetadata(string.Empty));
        public static string GetLabelText(DependencyObject obj)
        {
            return (string)obj.GetValue(LabelTextProperty);
        }
        public static void SetLabelText(DependencyObject obj, string value)
        {
            obj.SetValue(LabelTextProperty, value);
        }


        public static readonly DependencyProperty IsErrorProperty =
            DependencyProperty.RegisterAttached("IsError", typeof(bool), typeof(ExComboBox), new UIPropertyMetadata(false));
        public static bool GetIsError(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsErrorProperty);
        }

        public static void SetIsError(DependencyObject obj, bool value)
        {
            obj.SetValue(IsErrorProperty, value);
        }


        /// <summary>
        /// Removing the handlers before adding them keeps one subscription per combo box when
        /// DefaultText changes repeatedly, because removing a handler that was never added does
        /// nothing. The code expects the property to be set on a ComboBox.
        /// </summary>
        private static void OnDefaultTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ComboBox).Loaded -= new RoutedEventHandler(ComboBox_Loaded);
            (sender as ComboBox).SelectionChanged -= new SelectionChangedEventHandler(ComboBox_SelectionChanged);

            var comboBox = (sender as ComboBox);
            UpdateVisualBrush(comboBox);
            comboBox.SelectionChanged += new SelectionChangedEventHandler(ComboBox_SelectionChanged);
            comboBox.Loaded += new RoutedEventHandler(ComboBox_Loaded);
        }

        /// <summary>
        /// Before the first layout pass ActualHeight is still 0, so redrawing on Loaded gives the
        /// brush a real height when Height is unset.
        /// </summary>
        private static void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateVisualBrush(sender as ComboBox);
        }

        private static void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateVisualBrush(sender as ComboBox);
        }

        private static void UpdateVisualBrush(ComboBox target)
        {
            if (target.SelectedIndex == -1)
            {
                VisualBrush vBrush = new VisualBrush();
                // With no tiling and no stretching, the text is drawn once at its natural size,
                // aligned left, instead of scaled to fill the box.
                vBrush.TileMode = TileMode.None;
                vBrush.Opacity = 1;
                vBrush.Stretch = Stretch.None;
                vBrush.AlignmentX = AlignmentX.Left;
                // The TextBlock is rebuilt on every call, so a new DefaultText, foreground or font
                // size shows up on the next update.
                TextBlock tBlock = new TextBlock
                {
                    Text = GetDefaultText(target),
                    FontSize = target.FontSize,
                    Foreground = GetDefaultTextForeground(target)
                };
                vBrush.Visual = tBlock;
                // Absolute units make the viewport rectangle below measure in device-independent
                // pixels rather than as a fraction of the box.
                vBrush.ViewportUnits = BrushMappingMode.Absolute;
                var width = Pro.Common.Tools.MyMeasure.MeasureTextWidth(GetDefaultText(target), target.FontSize, target.FontFamily.ToString());

                // Starts 8 px from the left edge. Height comes from target.Height, or from
                // ActualHeight when Height is unset (NaN).
                vBrush.Viewport = new Rect(8, 0, width, double.IsNaN(target.Height) ? target.ActualHeight : target.Height);
                target.Background = vBrush;
            }
            else
            {
                // Once an item is selected, the placeholder is cleared by setting a transparent
                // background, which replaces any Background set elsewhere.
                target.Background = Brushes.Transparent;
            }
        }

    }
}
