/*
 * Extends the WPF TextBox with placeholder visibility, an error tooltip and border, a byte-based
 * length counter checked against a maximum, and optional numeric-only key filtering with rounding
 * on focus loss. The constructor wires handlers for focus, text, load and key events. Those
 * handlers share state through the dependency properties: DefaultTextVisible hides and shows the
 * placeholder, TextLength and LengthErrorBrush drive the counter, and ErrorMessage drives the
 * tooltip and border. A text change clears ErrorMessage, which restores the normal border.
 * IsDigitalText switches on the 15-character limit at load, the key filter and the rounding, and
 * IsInt narrows the filter to whole numbers.
 */
using System;
using Pro.ExControls.Log;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pro.Common;

namespace Pro.ExControls.UserControls.Filter
{
    public class MyTextBox : TextBox
    {
        /// <summary>
        /// Registers with a null default and OnErrorMesageChanged as the change callback. The
        /// validate callback is taken from a newly built MyTextBox and accepts every value, as do
        /// those of the properties below except ClearButtoinVisibility and IsInt, which have none.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty
            .Register(nameof(ErrorMessage), typeof(string), typeof(MyTextBox), new PropertyMetadata(null, OnErrorMesageChanged), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 实际文字长度
        /// </summary>
        public static readonly DependencyProperty TextLengthProperty = DependencyProperty
            .Register(nameof(TextLength), typeof(int), typeof(MyTextBox), new PropertyMetadata(0), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 备用
        /// </summary>
        public static readonly DependencyProperty CountWidthProperty = DependencyProperty
            .Register(nameof(CountWidth), typeof(double), typeof(MyTextBox), new PropertyMetadata(0.0), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 最大字符串长度
        /// </summary>
        public static readonly DependencyProperty TextMaxLengthProperty = DependencyProperty
            .Register(nameof(TextMaxLength), typeof(int), typeof(MyTextBox), new PropertyMetadata(0), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 通配符标志
        /// </summary>
        public static readonly DependencyProperty WildCardProperty = DependencyProperty
            .Register(nameof(WildCard), typeof(bool), typeof(MyTextBox), new PropertyMetadata(false), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 四舍五入小数点后几位
        /// </summary>
        public static readonly DependencyProperty RoundProperty = DependencyProperty
            .Register(nameof(Round), typeof(int), typeof(MyTextBox), new PropertyMetadata(-1), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 分界符标识
        /// </summary>
        public static readonly DependencyProperty BreakCardProperty = DependencyProperty
            .Register(nameof(BreakCard), typeof(bool), typeof(MyTextBox), new PropertyMetadata(false), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 是否是数字格式
        /// </summary>
        public static readonly DependencyProperty IsDigitalTextProperty = DependencyProperty
            .Register(nameof(IsDigitalText), typeof(bool), typeof(MyTextBox), new PropertyMetadata(false), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 文本框默认值
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty
            .Register(nameof(DefaultText), typeof(string), typeof(MyTextBox), new PropertyMetadata(string.Empty), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 默认值是否可见
        /// </summary>
        public static readonly DependencyProperty DefaultTextVisibleProperty = DependencyProperty
            .Register(nameof(DefaultTextVisible), typeof(Visibility), typeof(MyTextBox), new PropertyMetadata(Visibility.Visible), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 命令按钮是否可见
        /// </summary>
        public static readonly DependencyProperty CommandVisibleProperty = DependencyProperty
            .Register(nameof(CommandVisible), typeof(Visibility), typeof(MyTextBox), new PropertyMetadata(Visibility.Collapsed), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 命令按钮样式
        /// </summary>
        public static readonly DependencyProperty CommandStyleProperty = DependencyProperty
            .Register(nameof(CommandStyle), typeof(Style), typeof(MyTextBox), new PropertyMetadata(null), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 字符长度错误画刷 
        /// </summary>
        public static readonly DependencyProperty LengthErrorBrushProperty = DependencyProperty
            .Register(nameof(LengthErrorBrush), typeof(Brush), typeof(MyTextBox), new PropertyMetadata(Brushes.Black), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 文本计数器可见性
        /// </summary>
        public static readonly DependencyProperty TextCountVisibilityProperty = DependencyProperty
            .Register(nameof(TextCountVisibility), typeof(Visibility), typeof(MyTextBox), new PropertyMetadata(Visibility.Collapsed), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 标志图像
        /// </summary>
        public static readonly DependencyProperty LogoImageProperty = DependencyProperty
            .Register(nameof(LogoImage), typeof(ImageSource), typeof(MyTextBox), new PropertyMetadata(null), new MyTextBox().MyValidateMethod);
        /// <summary>
        /// 标志背景画刷
        /// </summary>
        public static readonly DependencyProperty LogoBackgroundProperty = DependencyProperty
            .Register(nameof(LogoBackground), typeof(Brush), typeof(MyTextBox), new PropertyMetadata(Brushes.LightGray), new MyTextBox().MyValidateMethod);

        /// <summary>
        /// 清除按钮可见性
        /// </summary>
        public static readonly DependencyProperty ClearButtoinVisibilityProperty = DependencyProperty
            .Register(nameof(ClearButtoinVisibility), typeof(Visibility), typeof(MyTextBox), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 整数模式标识
        /// </summary>
        public static readonly DependencyProperty IsIntProperty = DependencyProperty
           .Register(nameof(IsInt), typeof(bool), typeof(MyTextBox), new PropertyMetadata(false));
        /// <summary>
        /// Subscribes the control's own handlers to its own events, so each instance reacts to
        /// focus, text, load and key input without outside wiring.
        /// </summary>
        public MyTextBox()
        {
            GotFocus += GotFocusHandler;
            LostFocus += LostFocusHandler;
            TextChanged += MyTextBox_TextChanged;
            Loaded += MyTextBox_Loaded;
            KeyDown += OnKeyDown;
        }
        /// <summary>
        /// 异常消息
        /// </summary>
        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }
        /// <summary>
        /// 字符串长度
        /// </summary>
        public int TextLength
        {
            get { return (int)GetValue(TextLengthProperty); }
            set { SetValue(TextLengthProperty, value); }
        }
        /// <summary>
        /// 计数器的宽度
        /// </summary>
        public double CountWidth
        {
            get { return (double)GetValue(CountWidthProperty); }
            set { SetValue(CountWidthProperty, value); }
        }
        /// <summary>
        /// 最大输入长度
        /// </summary>
        public int TextMaxLength
        {
            get { return (int)GetValue(TextMaxLengthProperty); }
            set
            {
                SetValue(TextMaxLengthProperty, value);
                // Recolors the counter at once against the current TextLength. Only assignments
                // through this CLR wrapper run this check; a binding or a direct SetValue stores
                // the value without recoloring until the next text change. With the default
                // maximum of 0, any text counting at least one byte turns red.
                if (TextLength <= TextMaxLength)
                    LengthErrorBrush = new SolidColorBrush(Colors.Black);
                else
                    LengthErrorBrush = new SolidColorBrush(Colors.Red);
            }
        }
        /// <summary>
        /// 通配符
        /// </summary>
        public bool WildCard
        {
            get { return (bool)GetValue(WildCardProperty); }
            set { SetValue(WildCardProperty, value); }
        }
        /// <summary>
        /// 保留小数
        /// </summary>
        public int Round
        {
            // The default of -1 turns off rounding in LostFocusHandler; any other value is passed
            // to the Round extension on double.
            get { return (int)GetValue(RoundProperty); }
            set { SetValue(RoundProperty, value); }
        }
        /// <summary>
        /// 分界符标识
        /// </summary>
        public bool BreakCard
        {
            get { return (bool)GetValue(BreakCardProperty); }
            set { SetValue(BreakCardProperty, value); }
        }
        /// <summary>
        /// 业务数据样式标识
        /// </summary>
        public bool IsDigitalText
        {
            // When true, the control gets a 15-character MaxLength at load, OnKeyDown filters
            // keys, and LostFocusHandler rounds the text if Round is not -1.
            get { return (bool)GetValue(IsDigitalTextProperty); }
            set { SetValue(IsDigitalTextProperty, value); }
        }
        /// <summary>
        /// 文本框默认值
        /// </summary>
        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }
        /// <summary>
        /// 默认值是否可见
        /// </summary>
        public System.Windows.Visibility DefaultTextVisible
        {
            // Set by the got-focus, lost-focus, loaded and text-changed handlers to show the
            // DefaultText placeholder only while the box is empty.
            get { return (System.Windows.Visibility)GetValue(DefaultTextVisibleProperty); }
            set { SetValue(DefaultTextVisibleProperty, value); }
        }
        /// <summary>
        /// 命令按钮是否可见
        /// </summary>
        public System.Windows.Visibility CommandVisible
        {
            get { return (System.Windows.Visibility)GetValue(CommandVisibleProperty); }
            set { SetValue(CommandVisibleProperty, value); }
        }
        /// <summary>
        /// 命令按钮样式
        /// </summary>
        public Style CommandStyle
        {
            get { return (Style)GetValue(CommandStyleProperty); }
            set { SetValue(CommandStyleProperty, value); }
        }
        /// <summary>
        /// 字符串长度错误画刷
        /// </summary>
        public Brush LengthErrorBrush
        {
            // The default is Brushes.Black from the metadata, but the setter paths in this class
            // always store a new black or red SolidColorBrush.
            get { return (Brush)GetValue(LengthErrorBrushProperty); }
            set { SetValue(LengthErrorBrushProperty, value); }
        }
        /// <summary>
        /// 文本计数器的可见性
        /// </summary>
        public Visibility TextCountVisibility
        {
            get { return (Visibility)GetValue(TextCountVisibilityProperty); }
            set { SetValue(TextCountVisibilityProperty, value); }
        }
        /// <summary>
        /// 文本框标志
        /// </summary>
        public ImageSource LogoImage
        {
            get { return (ImageSource)GetValue(LogoImageProperty); }
            set { SetValue(LogoImageProperty, value); }
        }
        /// <summary>
        /// 清除按钮的可见性
        /// </summary>
        public Visibility ClearButtoinVisibility
        {
            get { return (Visibility)GetValue(ClearButtoinVisibilityProperty); }
            set { SetValue(ClearButtoinVisibilityProperty, value); }
        }
        /// <summary>
        /// 文本框标志的背景画刷
        /// </summary>
        public Brush LogoBackground
        {
            get { return (Brush)GetValue(LogoBackgroundProperty); }
            set { SetValue(LogoBackgroundProperty, value); }
        }
        /// <summary>
        /// 整数模式标识
        /// </summary>
        public bool IsInt
        {
            get { return (bool)GetValue(IsIntProperty); }
            set { SetValue(IsIntProperty, value); }
        }

        /// <summary>
        /// Always returns true, so registering it as a validate callback never rejects a value.
        /// </summary>
        public bool MyValidateMethod(object value)
        {
            return true;
        }
        /// <summary>
        /// 当改变异常消息属性时设置提示和边框颜色
        /// </summary>
        /// <param name="d">触发该方法的对象</param>
        /// <param name="e">事件参数</param>
        public static void OnErrorMesageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only on this class's property, so d is expected to be a
            // MyTextBox.
            MyTextBox mytextbox = d as MyTextBox;
            mytextbox.ToolTip = mytextbox.ErrorMessage;
            // Null and empty strings both count as no error: the border returns to gray and the
            // tooltip is removed, overriding the assignment just above.
            if (string.IsNullOrEmpty(mytextbox.ErrorMessage))
            {
                mytextbox.BorderBrush = new SolidColorBrush(Colors.Gray);
                mytextbox.ToolTip = null;
            }
            else
            {
                mytextbox.ToolTip = mytextbox.ErrorMessage;
                // A non-empty message becomes the tooltip, and the border turns pale red (RGB 255,
                // 185, 185).
                mytextbox.BorderBrush = new SolidColorBrush(Color.FromRgb(255, 185, 185));
            }
        }
        /// <summary>
        /// 获得焦点时隐藏默认值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GotFocusHandler(object sender, RoutedEventArgs e)
        {
            // Hides the placeholder on focus even when the box is empty; LostFocusHandler shows it
            // again if the box is still empty.
            DefaultTextVisible = Visibility.Collapsed;
        }
        /// <summary>
        /// 失去焦点时显示默认值并按位数四舍五入
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e"></param>
        protected void LostFocusHandler(object sender, RoutedEventArgs e)
        {
            // The placeholder returns only for truly empty text; whitespace counts as content
            // here.
            if (Text.Length == 0)
            {
                DefaultTextVisible = Visibility.Visible;
            }
            // Rounding needs numeric mode, a Round other than -1 and some text. For example, with
            // Round 2 and text "3.14159", the parsed value is passed to Round(2) and its ToString
            // result replaces the text.
            if (IsDigitalText && Round != -1 && !string.IsNullOrEmpty(Text))
            {
                double txt = 0;
                // Text that does not parse as a double is left untouched rather than reported.
                if (double.TryParse(Text.Trim(),out txt))
                {
                    // Assigning Text raises TextChanged again, so the counter and placeholder are
                    // recomputed for the rounded string.
                    Text = txt.Round(Round).ToString();
                }
            }
        }
        /// <summary>
        /// 加载文本框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void MyTextBox_Loaded(object sender, RoutedEventArgs args)
        {
            // Sets the initial placeholder state, since no TextChanged has fired for text that was
            // empty from the start.
            if (Text.Length == 0)
            {
                DefaultTextVisible = Visibility.Visible;
            }
            if (IsDigitalText)
            {//当文本为业务数据时 只保留十五位数
                // Applied only once, at load, so switching IsDigitalText on later does not impose
                // the 15-character MaxLength.
                MaxLength = 15;
            }
        }
        /// <summary>
        /// 当文本内容改变时做响应
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void MyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the placeholder in step with every edit, including programmatic ones such as
            // the rounding in LostFocusHandler.
            if (Text=="")
            {
                DefaultTextVisible = Visibility.Visible;
            }
            else
            {
                DefaultTextVisible = Visibility.Collapsed;
            }
            // Non-empty text counts as the user correcting input, so any pending error message is
            // cleared, which resets the tooltip and border through OnErrorMesageChanged.
            if (Text.Length>0)
            {
                ErrorMessage = null;
                // The counted length ignores marker characters: WildCard drops "%" and "*",
                // BreakCard drops "/", both flags drop all three, and the result is trimmed before
                // encoding. For example, with WildCard set, "ab%" becomes "ab" and counts 2 bytes.
                if (WildCard&&BreakCard)
                {
                    // The length is a byte count under code page 936, not a character count, so it
                    // can differ from Text.Length for non-ASCII text.
                    TextLength = System.Text.Encoding.GetEncoding(936).GetBytes(Text.Replace("%", "").Replace("*", "").Replace("/", "").Trim()).Length;
                }
                else if(WildCard)
                {
                    TextLength = System.Text.Encoding.GetEncoding(936).GetBytes(Text.Replace("%", "").Replace("*", "").Trim()).Length;
                }
                else if (BreakCard)
                {
                    TextLength = System.Text.Encoding.GetEncoding(936).GetBytes(Text.Replace("/", "").Trim()).Length;
                }
                else
                {
                    TextLength = System.Text.Encoding.GetEncoding(936).GetBytes(Text.Trim()).Length;
                }
                // The count is red only when it strictly exceeds TextMaxLength; a count equal to
                // the maximum stays black.
                if (TextLength <= TextMaxLength)
                    LengthErrorBrush = new SolidColorBrush(Colors.Black);
                else
                    LengthErrorBrush = new SolidColorBrush(Colors.Red);
            }
            else
            {
                // Empty text resets the counter to 0 in black; the error message is not cleared on
                // this path.
                TextLength = 0;
                LengthErrorBrush = new SolidColorBrush(Colors.Black);
            }
            if (IsDigitalText)
            {//当此文本框是业务数字格式时做响应判断
                //数值控制
                try
                {
                    // Any exception from the conversion or from reading the change list is caught
                    // below, so a bad numeric string never interrupts editing.
                    double dbl = MyConvert.ToDouble(Text);
                    TextChange[] changes = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(changes, 0);

                    int offset = changes[0].Offset;
                    if (changes[0].AddedLength > 0)
                    {
                        double num = 0;
                        Double.TryParse(Text, out num);
                        
                    }
                }
                catch (Exception ex)
                {
                    // Logs the failure and lets the text change stand.
                    ExLog.Log.Print.Error("转换数据格式出错",ex);
                }
            }
        }
        /// <summary>
        /// 对按键处理的事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">键盘事件参数</param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            
            try
            {
                // Key filtering is skipped entirely unless the box is in numeric mode.
                if (!IsDigitalText)
                    return;
                var textBox = sender as TextBox;
                // In integer mode, only digits and Return pass; every other key is marked handled
                // so the TextBox ignores it.
                if (IsInt)
                {
                    // Number-pad digits pass without a modifier check.
                    if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                    {
                        if (e.Key == Key.Decimal)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }

                    }
                    else if ((e.Key >= Key.D0 && e.Key <= Key.D9) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                    {
                        // Reached for top-row digits unless Shift alone is held, so Shift+1 is
                        // blocked while Ctrl+1 or Shift+Ctrl+1 pass.
                        if (e.Key == Key.OemPeriod)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }
                    }
                    else
                    {
                        // Return is let through so the Enter key keeps working in integer mode.
                        if (e.Key == Key.Return)
                        {
                            e.Handled = false;
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                }
                else
                {
                    // In decimal mode, number-pad digits and the number-pad decimal key are
                    // candidates; a second decimal point is refused below.
                    if (((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Decimal))
                    {
                        // A point is blocked once the text already holds one. For example, with
                        // text "3.5", pressing the number-pad decimal key is marked handled and
                        // ignored.
                        if (textBox.Text.Contains(".") && e.Key == Key.Decimal)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }
                    }
                    else if (((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                    {
                        // Same one-point rule for the main-keyboard period. Its branch, like that
                        // of the top-row digits, is skipped when Shift alone is held.
                        if (textBox.Text.Contains(".") && e.Key == Key.OemPeriod)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }

                    }
                    else
                    {
                        // Return passes in decimal mode too; any other key is swallowed.
                        if (e.Key == Key.Return)
                        {
                            e.Handled = false;
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while checking a key is logged, and the key keeps whatever Handled
                // value it had at that point.
                ExLog.Log.Print.Error("按键检查异常",ex);
            }

        }
    }
}
