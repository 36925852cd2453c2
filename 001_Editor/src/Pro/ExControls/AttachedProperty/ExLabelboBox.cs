/*
 * Paints a hint text as the background of a ComboBox. Changing DefaultText or LabelText rebuilds
 * the background through ComboBoxGenerateTextBlock. That method draws DefaultText in a VisualBrush
 * when LabelText is empty, and sets a transparent background otherwise. The brush is built again
 * on each Loaded event, and drawing happens only while IsDebugMode is true. DefaultTextForeground
 * and IsError have no change callbacks, so changing them does not redraw anything by itself.
 */
using Pro.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Pro.ExControls.AttachedProperty
{    
	public partial class ExLabelboBox
    {
        /// <summary>
        /// 注册一个附加属性
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.RegisterAttached("DefaultText", typeof(string), typeof(ExLabelboBox),
           new UIPropertyMetadata(string.Empty,  DefaultTextChanged));  // 使用此来动态，当下拉框没有输入内容的时候，显示默认的信息

		/// <summary>
		/// Expects the target to be a ComboBox. Removing the Loaded handler before adding it keeps
		/// a single subscription however often DefaultText changes, because delegates over the same
		/// static method compare equal.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DefaultTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ComboBox).Loaded -= ComboBox_Loaded;
            var cmb = sender as ComboBox;
            ComboBoxGenerateTextBlock(cmb);
            // Loaded is raised once the combo has been laid out, so the rebuild there can use its
            // ActualHeight when Height is unset.
            cmb.Loaded += new RoutedEventHandler(ComboBox_Loaded);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBoxGenerateTextBlock(sender as ComboBox);
        }

        /// <summary>
        /// Gray by default; it is read only at the moment the brush is built.
        /// </summary>
        public static readonly DependencyProperty DefaultTextForegroundProperty = DependencyProperty.RegisterAttached("DefaultTextForeground", typeof(Brush), typeof(ExLabelboBox),
           new UIPropertyMetadata(Brushes.Gray));

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetDefaultText(DependencyObject obj)
        {
            return (string)obj.GetValue(DefaultTextProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetDefaultText(DependencyObject obj, string value)
        {
            obj.SetValue(DefaultTextProperty, value);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Brush GetDefaultTextForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DefaultTextForegroundProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetDefaultTextForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(DefaultTextForegroundProperty, value);
        }

        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.RegisterAttached("LabelText", typeof(string), typeof(ExLabelboBox),
         new UIPropertyMetadata(string.Empty, LabelTextChanged));

		/// <summary>
		/// A non-empty LabelText clears the hint, and emptying it brings the hint back.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void LabelTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ComboBoxGenerateTextBlock((sender as ComboBox));
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetLabelText(DependencyObject obj)
        {
            return (string)obj.GetValue(LabelTextProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetLabelText(DependencyObject obj, string value)
        {
            obj.SetValue(LabelTextProperty, value);
        }


        /// <summary>
        /// A plain stored flag; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty IsErrorProperty = DependencyProperty.RegisterAttached(
            "IsError", typeof(bool), typeof(ExLabelboBox),new UIPropertyMetadata(false));


		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool GetIsError(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsErrorProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetIsError(DependencyObject obj, bool value)
        {
            obj.SetValue(IsErrorProperty, value);
        }

		/// <summary>
		/// Example of the viewport: DefaultText measured at 60 wide with Height unset and
		/// ActualHeight 24 gives a viewport of (8, 0, 60, 24), so the text sits 8 units from the
		/// left edge.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ComboBoxGenerateTextBlock(ComboBox cmb)
        {
            if (IsDebugMode)
            {
                if (string.IsNullOrEmpty(GetLabelText(cmb)))
                {
                    // TileMode None and Stretch None draw the text once at its natural size
                    // instead of repeating or scaling it across the combo.
                    VisualBrush bsh = new VisualBrush();
                    bsh.TileMode = TileMode.None;
                    bsh.Opacity = 1;
                    bsh.Stretch = Stretch.None;
                    bsh.AlignmentX = AlignmentX.Left;
                    TextBlock tb = new TextBlock() { Text = GetDefaultText(cmb), FontSize = cmb.FontSize, Foreground = GetDefaultTextForeground(cmb) };
                    bsh.Visual = tb;
                    bsh.ViewportUnits = BrushMappingMode.Absolute;
                    // Width comes from MyMeasure.MeasureTextWidth with the same text, font size
                    // and font family as the TextBlock, so the viewport matches the drawn text.
                    double width = Pro.Common.Tools.MyMeasure.MeasureTextWidth(GetDefaultText(cmb), cmb.FontSize, cmb.FontFamily.ToString());
                    // Absolute viewport starts 8 units in from the left edge; height follows
                    // cmb.Height, or ActualHeight when Height is unset (NaN).
                    bsh.Viewport = new Rect(8, 0, width, double.IsNaN(cmb.Height) ? cmb.ActualHeight : cmb.Height);                    
                    
                    cmb.Background = bsh;
                }
                else
                {
                    cmb.Background = Brushes.Transparent;
                }
            }
        }


    }
}
