/*
 * Wraps an inner text box with a length/range label and two optional buttons, and forwards
 * dependency-property changes onto those child controls through property-changed callbacks. A
 * value is committed when the box loses focus, when Enter is pressed, or when an entry is picked
 * in the domain selector dialog. Each of these three paths runs the same HttpMode normalization,
 * writes the result back into the box and reports it through ValueChanged. Every change of the
 * box's content is reported separately through TextChanged. The host must supply GetDBKey (and
 * optionally GetOwner) before the selector button does anything, and both report delegates pass
 * Tag as their first argument so one handler can tell instances apart.
 */
using Editor.Domain.Common;
using Pro.ExControls.AttachedProperty;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Editor.Application.CustomControls.SyteNor
{
    public partial class EditorTextBox : UserControl
    {
        #region 属性

        /// <summary>
        /// 是否只读
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(EditorTextBox), new PropertyMetadata(false, (a, b) =>
        {
            // The static callback is shared by all instances, so it casts the sender. It ignores
            // the change arguments and rereads the current property value instead.
            var text = a as EditorTextBox;
            if (text != null)
            {
                // WPF runs this only on an actual change, so while IsReadOnly stays at its default
                // false, the inner box keeps whatever read-only state its markup gives it.
                text.MyTextBox.IsReadOnly = text.IsReadOnly;
            }
        }));

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// 小数保留位数
        /// </summary>
        public static readonly DependencyProperty DigitalRoundProperty = DependencyProperty.Register("DigitalRound", typeof(int), typeof(EditorTextBox), new PropertyMetadata(-1, (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                // The default is -1. Because the callback fires only on change,
                // ExDigTextBox.SetRound is never called on the inner box unless a different value
                // is assigned.
                ExDigTextBox.SetRound(text.MyTextBox, text.DigitalRound);
            }
        }));

        public int DigitalRound
        {
            get { return (int)GetValue(DigitalRoundProperty); }
            set { SetValue(DigitalRoundProperty, value); }
        }

        /// <summary>
        /// 数字
        /// </summary>
        public static readonly DependencyProperty IsDigitalProperty = DependencyProperty.Register("IsDigital", typeof(bool), typeof(EditorTextBox), new PropertyMetadata(false, (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                // The flag is forwarded onto the inner box through ExDigTextBox.SetIsDigital; this
                // control does no digit checking of its own.
                ExDigTextBox.SetIsDigital(text.MyTextBox, text.IsDigital);
            }
        }));

        public bool IsDigital
        {
            get { return (bool)GetValue(IsDigitalProperty); }
            set { SetValue(IsDigitalProperty, value); }
        }

        /// <summary>
        /// 默认提示文本
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.Register("DefaultText", typeof(string), typeof(EditorTextBox), new PropertyMetadata("", (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                ExTextBox.SetDefaultText(text.MyTextBox, text.DefaultText);
            }
        }));

        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditorTextBox), new PropertyMetadata(""));

        /// <summary>
        /// Reads and writes go straight to the inner box rather than through TextProperty, so the
        /// getter always returns the box's current content.
        /// </summary>
        public string Text
        {
            get { return MyTextBox.Text; }
            set { MyTextBox.Text = value; }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public static readonly DependencyProperty MaxNumProperty = DependencyProperty.Register("MaxNum", typeof(int), typeof(EditorTextBox), new PropertyMetadata(0, (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                // Both bounds are pushed together from either callback, so the label gets a
                // consistent pair whichever property is set first. For example, setting MaxNum=50
                // and then MinNum=5 leaves the label with 5 and 50.
                text.MySumTextLabel.MinNum = text.MinNum;
                text.MySumTextLabel.MaxNum = text.MaxNum;
            }
        }));

        public int MaxNum
        {
            get { return (int)GetValue(MaxNumProperty); }
            set { SetValue(MaxNumProperty, value); }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public static readonly DependencyProperty MinNumProperty = DependencyProperty.Register("MinNum", typeof(int), typeof(EditorTextBox), new PropertyMetadata(0, (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                // This mirrors the MaxNum callback, so either order of assignment leaves the label
                // holding both current bounds.
                text.MySumTextLabel.MinNum = text.MinNum;
                text.MySumTextLabel.MaxNum = text.MaxNum;
            }
        }));

        public int MinNum
        {
            get { return (int)GetValue(MinNumProperty); }
            set { SetValue(MinNumProperty, value); }
        }

        /// <summary>
        /// 显示文本长度描述
        /// </summary>
        public static readonly DependencyProperty ShowSumLabelProperty = DependencyProperty.Register("ShowSumLabel", typeof(bool), typeof(EditorTextBox), new PropertyMetadata(false, (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                // The callback does not run while the value stays at its default false, so the
                // label's initial visibility comes from the markup. It is collapsed here only
                // after being set to true and back.
                if (text.ShowSumLabel)
                {
                    text.MySumTextLabel.Visibility = Visibility.Visible;
                }
                else
                {
                    text.MySumTextLabel.Visibility = Visibility.Collapsed;
                }
            }
        }));

        public bool ShowSumLabel
        {
            get { return (bool)GetValue(ShowSumLabelProperty); }
            set { SetValue(ShowSumLabelProperty, value); }
        }

        /// <summary>
        /// 显示打开按钮
        /// </summary>
        public static readonly DependencyProperty ShowOpenButtonProperty = DependencyProperty.Register("ShowOpenButton", typeof(bool), typeof(EditorTextBox), new PropertyMetadata(false, (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                // As with the sum label, the button's initial visibility comes from the markup
                // until this property actually changes.
                if (text.ShowOpenButton)
                {
                    text.Button_Open.Visibility = Visibility.Visible;
                }
                else
                {
                    text.Button_Open.Visibility = Visibility.Collapsed;
                }
            }
        }));

        public bool ShowOpenButton
        {
            get { return (bool)GetValue(ShowOpenButtonProperty); }
            set { SetValue(ShowOpenButtonProperty, value); }
        }

        /// <summary>
        /// 显示选择按钮
        /// </summary>
        public static readonly DependencyProperty ShowSelectorButtonProperty = DependencyProperty.Register("ShowSelectorButton", typeof(bool), typeof(EditorTextBox), new PropertyMetadata(false, (a, b) =>
        {
            var text = a as EditorTextBox;
            if (text != null)
            {
                // The selector button follows the same rule: markup decides its visibility until
                // the property changes.
                if (text.ShowSelectorButton)
                {
                    text.Button_Selector.Visibility = Visibility.Visible;
                }
                else
                {
                    text.Button_Selector.Visibility = Visibility.Collapsed;
                }
            }
        }));

        public bool ShowSelectorButton
        {
            get { return (bool)GetValue(ShowSelectorButtonProperty); }
            set { SetValue(ShowSelectorButtonProperty, value); }
        }

        /// <summary>
        /// 域名/URL 模式
        /// </summary>
        public static readonly DependencyProperty HttpModeProperty = DependencyProperty.Register("HttpMode", typeof(int), typeof(EditorTextBox), new PropertyMetadata((int)0));

        // -1 http、https  去掉
        // 0  保持原值
        // 1  缺少协议头时补全
        public int HttpMode
        {
            // HttpMode has no callback and is read only when a value is committed, so changing it
            // does not rewrite text already in the box. Any value other than -1 or 1 behaves like
            // 0.
            get { return (int)GetValue(HttpModeProperty); }
            set { SetValue(HttpModeProperty, value); }
        }

        #endregion

        #region 方法

        public void SetText(string aText)
        {
            // Writes the box directly. This raises TextChanged but skips HttpMode normalization
            // and does not raise ValueChanged.
            MyTextBox.Text = aText;
        }

        public string GetTextTrim()
        {
            return MyTextBox.Text.Trim();
        }

        public string GetText()
        {
            return MyTextBox.Text;
        }

        #endregion

        /// <summary>
        /// Invoked with Tag and the normalized text after each commit path: focus loss, Enter, or a
        /// selector pick.
        /// </summary>
        public Action<object, string> ValueChanged;

        /// <summary>
        /// Invoked on every change of the inner box's text, including programmatic ones from
        /// SetText, Text or normalization.
        /// </summary>
        public Action<object, string> TextChanged;

        /// <summary>
        /// The selector button does nothing when this delegate is null or returns null.
        /// </summary>
        public Func<DBKey> GetDBKey;

        /// <summary>
        /// This delegate is optional; when it is null, a null owner is passed to the selector
        /// dialog.
        /// </summary>
        public Func<Window> GetOwner;

        public EditorTextBox()
        {
            // Must run before the handlers below are attached, because the named child controls
            // are created by this call.
            InitializeComponent();
            Button_Selector.Click += Button_Selector_Click; ;
            Button_Open.Click += Button_Open_Click; ;

            MyTextBox.LostFocus += MyTextBox_LostFocus;
            MyTextBox.KeyDown += MyTextBox_KeyDown;
            MyTextBox.TextChanged += MyTextBox_TextChanged;
        }

        private void MyTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Empty text skips normalization but is still written back and reported, so clearing
            // the box reports an empty value.
            string str = MyTextBox.Text;
            if (!string.IsNullOrEmpty(str))
            {
                switch (HttpMode)
                {
                    // 去掉http https
                    case -1:
                        {
                            HttpLowerRule1(ref str);
                            break;
                        }
                    // 补全协议头
                    case 1:
                        {
                            HttpLowerRule2(ref str);
                            break;
                        }
                }
            }

            MyTextBox.Text = str;
            if (ValueChanged != null)
            {
                ValueChanged(Tag, str);
            }
        }

        private void MyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Checks the live keyboard state for Enter. When it is down, this repeats the
            // LostFocus commit, so ValueChanged can be raised here and again when focus later
            // leaves.
            if (Keyboard.IsKeyDown(Key.Enter))
            {
                string str = MyTextBox.Text;
                if (!string.IsNullOrEmpty(str))
                {
                    switch (HttpMode)
                    {
                        // 去掉http https
                        case -1:
                            {
                                HttpLowerRule1(ref str);
                                break;
                            }
                        // 补全协议头
                        case 1:
                            {
                                HttpLowerRule2(ref str);
                                break;
                            }
                    }
                }

                MyTextBox.Text = str;
                if (ValueChanged != null)
                {
                    ValueChanged(Tag, str);
                }
            }
        }

        private void Button_Open_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The trimmed text is passed to ProcessHelper.ProcessExplorer. Any exception is
                // only logged, so a failed launch leaves no trace in the UI.
                ProcessHelper.ProcessExplorer(MyTextBox.Text.Trim());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("调用浏览器出错", ex);
            }
        }

        private void Button_Selector_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DBKey key = null;
                if (GetDBKey != null)
                {
                    key = GetDBKey();
                }
                // Without a key, the method returns before any dialog opens and nothing is
                // reported.
                if (key == null)
                {
                    return;
                }
                Window owner = null;
                if (GetOwner != null)
                {
                    owner = GetOwner();
                }
                Selector.PCDomainSelector pCDomainSelector = new Selector.PCDomainSelector(key, owner);
                // ShowDialog blocks until the selector closes, which is why ReturnResult and
                // ReturnData are read only afterwards.
                pCDomainSelector.ShowDialog();
                if (pCDomainSelector.ReturnResult)
                {
                    string str = pCDomainSelector.ReturnData;
                    // Unlike the other two paths, there is no empty check here. The rule methods
                    // guard null and empty themselves, and whatever comes back is written even if
                    // empty.
                    switch (HttpMode)
                    {
                        // 去掉http https
                        case -1:
                            {
                                HttpLowerRule1(ref str);
                                break;
                            }
                        // 补全协议头
                        case 1:
                            {
                                HttpLowerRule2(ref str);
                                break;
                            }
                    }

                    MyTextBox.Text = str;
                    if (ValueChanged != null)
                    {
                        ValueChanged(Tag, str);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the host delegates, the dialog or normalization is logged and
                // swallowed. If it is thrown before the text assignment, the box keeps its
                // previous content.
                LogHelper.Log.Print.Error("域名选择", ex);
            }
        }

        private void MyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChanged != null)
            {
                // Reports the box's current text with Tag as the sender.
                TextChanged(Tag, MyTextBox.Text);
            }
        }

        // 去掉http https
        private void HttpLowerRule1(ref string str)
        {
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    if (str.StartsWith("https://"))
                    {
                        str = str.Remove(0, 8);
                    }
                    if (str.StartsWith("http://"))
                    {
                        str = str.Remove(0, 7);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        // 补全协议头
        private void HttpLowerRule2(ref string str)
        {
            try
            {
                if ((!string.IsNullOrEmpty(str)) && (!str.StartsWith("http://")) && (!str.StartsWith("https://")))
                {
                    str = "http://" + str;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
