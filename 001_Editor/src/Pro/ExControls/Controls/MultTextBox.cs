/*
 * A templated WPF control that keeps a multiline text input collapsed behind a label and expands
 * it on demand. OnApplyTemplate looks up the template parts by name and wires the button, label,
 * window and focus handlers. Those handlers only toggle the AcceptsReturn dependency property,
 * whose change callback shows or hides the scroll viewer and panel and moves focus. Each change to
 * Text recounts the non-empty lines into _lineCount, which both callbacks use to set the label.
 * GetLines returns the trimmed, distinct lines in input order. Both callbacks read the template
 * parts directly, so the template must be applied before AcceptsReturn or Text changes.
 */
#region 命名空间

#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.ExControls.Log;

#endregion

#endregion

namespace Pro.ExControls.Controls
{
    /// <summary>
    ///     多行文本框
    /// </summary>
    public class MultTextBox : Control
    {
        /// <summary>
        /// Bubbling routed event, raised when the search button is clicked, after the input
        /// collapses; handlers attach through the Search CLR event.
        /// </summary>
        public static readonly RoutedEvent SearchEvent;

        public static readonly RoutedEvent ClearEvent;

        /// <summary>
        /// Works as the expanded/collapsed switch of this control: true shows the input area and
        /// false collapses it, as handled in AcceptsReturnChangedCallback.
        /// </summary>
        public static readonly DependencyProperty AcceptsReturnProperty;

        /// <summary>
        /// Defaults to an empty string, and every change recounts the lines in
        /// OnTextPropertyChangedCallBack.
        /// </summary>
        public static readonly DependencyProperty TextProperty;

        /// <summary>
        /// Shown in the label at template time and again on collapse while no lines are counted.
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty;
        public static readonly DependencyProperty IsExactProperty;

        /// <summary>
        /// OnApplyTemplate casts each of these lookups to a fixed element type, so a template must
        /// supply the names with matching types.
        /// </summary>
        private const string PartScrollViewerTextBox = "PART_ScrollViewer_TextBox";

        private const string PartTextBoxInput = "PART_TextBox_Input";

        private const string PartPanel2 = "PART_Panel2";

        private const string PartCheckBoxExact = "PART_CheckBox_Exact";

        private const string PartButtonSearch = "PART_Button_Search";

        private const string PartButtonClear = "PART_Button_Clear";

        private const string PartDefaultText = "PART_DefaultText";

        /// <summary>
        /// Number of non-empty lines in Text as of the last Text change. It starts at 0, so
        /// collapsing restores DefaultText until text is entered.
        /// </summary>
        private int _lineCount;

        private Button _mButSearch;

        private Button _partButtonClear;

        private StackPanel _partPanel2;

        private TextBox _partTextBoxInput;

        private CheckBox _partCheckBoxExact;

        private Label _partDefaultText;

        private ScrollViewer _partScrollViewerTextBox;


        #region ctor

        /// <summary>
        /// Registers the events and properties once per type. The DefaultStyleKey override makes
        /// WPF look up a style keyed by MultTextBox to get the template.
        /// </summary>
        static MultTextBox()
        {
            SearchEvent = EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble,
                typeof (RoutedPropertyChangedEventArgs<object>), typeof (MultTextBox));

            ClearEvent = EventManager.RegisterRoutedEvent("Clear", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventArgs<object>), typeof(MultTextBox));

            AcceptsReturnProperty =
                DependencyProperty.Register("AcceptsReturn", typeof (bool), typeof (MultTextBox),
                    new PropertyMetadata(false, AcceptsReturnChangedCallback));
            TextProperty = DependencyProperty.Register("Text", typeof (string), typeof (MultTextBox),
                new PropertyMetadata(string.Empty, OnTextPropertyChangedCallBack));
            DefaultTextProperty = DependencyProperty.Register("DefaultText", typeof (string), typeof (MultTextBox),
                new PropertyMetadata(string.Empty));
            IsExactProperty =
               DependencyProperty.Register("IsExact", typeof(bool), typeof(MultTextBox),
                   new PropertyMetadata(false));

            DefaultStyleKeyProperty.OverrideMetadata(typeof (MultTextBox),
                new FrameworkPropertyMetadata(typeof (MultTextBox)));
        }

        #endregion

        #region 属性 + Event

        public event RoutedEventHandler Search
        {
            add { AddHandler(SearchEvent, value); }
            remove { RemoveHandler(SearchEvent, value); }
        }
        public event RoutedEventHandler Clear
        {
            add { AddHandler(ClearEvent, value); }
            remove { RemoveHandler(ClearEvent, value); }
        }

        public bool AcceptsReturn
        {
            get { return (bool) GetValue(AcceptsReturnProperty); }
            set { SetValue(AcceptsReturnProperty, value); }
        }

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }


        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty,value); }
        }

        public bool IsExact
        {
            get { return (bool)GetValue(IsExactProperty); }
            set { SetValue(IsExactProperty, value); }
        }
        #endregion

        #region 保护方法

        /// <summary>
        /// Unhooks the click handlers from the previous template's buttons before fetching the new
        /// parts. Any exception, such as a failed cast or a null part, is logged and the rest of
        /// the wiring is skipped.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                if (_mButSearch != null)
                {
                    _mButSearch.Click -= _mButSearch_Click;
                }

                if (_partButtonClear != null)
                {
                    _partButtonClear.Click -= _partButtonClear_Click;
                }

                if (_partDefaultText != null)
                {
                    _partDefaultText.MouseDown += _partDefaultText_MouseDown;
                }

                // Removing before adding at 169 means a repeated template application does not
                // stack window handlers.
                Window.GetWindow(this).MouseDown -= MainWindow_MouseDown;

                _partTextBoxInput = (TextBox) GetTemplateChild(PartTextBoxInput);
                _partScrollViewerTextBox = (ScrollViewer) GetTemplateChild(PartScrollViewerTextBox);
                _partPanel2 = (StackPanel) GetTemplateChild(PartPanel2);
                _partCheckBoxExact = (CheckBox) GetTemplateChild(PartCheckBoxExact);
                _partButtonClear = (Button) GetTemplateChild(PartButtonClear);
                _mButSearch = (Button) GetTemplateChild(PartButtonSearch);
                _partDefaultText = (Label)GetTemplateChild(PartDefaultText);

                // The label starts with DefaultText; the callbacks later replace it with the
                // line-count text.
                _partDefaultText.Content = DefaultText;

                _mButSearch.Click += _mButSearch_Click;
                _partButtonClear.Click += _partButtonClear_Click;
                _partDefaultText.MouseDown += _partDefaultText_MouseDown;

                Window.GetWindow(this).MouseDown += MainWindow_MouseDown;

                LostFocus += MultTextBox_LostFocus;
            }
            catch (Exception ex)
            {
                ExLog.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clicking the label expands the input.
        /// </summary>
        private void _partDefaultText_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            AcceptsReturn = true;
        }

        /// <summary>
        /// If focus leaves while the pointer is still over the control, for example when moving to
        /// its own checkbox or buttons, the input stays open.
        /// </summary>
        private void MultTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!IsMouseOver)
            {
                AcceptsReturn = false;
            }
        }

        /// <summary>
        /// A click anywhere in the host window outside this control collapses the input.
        /// </summary>
        private void MainWindow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!IsMouseOver)
            {
                AcceptsReturn = false;
            }
        }

        /// <summary>
        /// Clears the inner TextBox rather than the Text property, then puts focus back in it.
        /// </summary>
        private void _partButtonClear_Click(object sender, RoutedEventArgs e)
        {
            _partTextBoxInput.Text = "";
            _partTextBoxInput.Focus();
        }

        /// <summary>
        /// The input collapses before Search is raised, so handlers see the control closed and can
        /// read the entries through GetLines.
        /// </summary>
        private void _mButSearch_Click(object sender, RoutedEventArgs e)
        {
            AcceptsReturn = false;
             this.RaiseEvent(new RoutedEventArgs(SearchEvent, this));
        }

        #endregion

        #region 事件


        public static void AcceptsReturnChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // d is always a MultTextBox, because this callback is registered only for this type's
            // property.
            var mutlTextBox = d as MultTextBox;

            if (mutlTextBox.AcceptsReturn)
            {
                mutlTextBox._partScrollViewerTextBox.Visibility = Visibility.Visible;
                mutlTextBox._partPanel2.Visibility = Visibility.Visible;
                // Focus is taken at once only when the TextBox is loaded, and any pending Loaded
                // handler is removed. Otherwise focus is deferred to its Loaded event.
                if (mutlTextBox._partTextBoxInput.IsLoaded)
                {
                    mutlTextBox._partTextBoxInput.Loaded -= _partTextBoxInput_Loaded;
                    mutlTextBox._partTextBoxInput.Focus();
                }
                else
                {
                    mutlTextBox._partTextBoxInput.Loaded += _partTextBoxInput_Loaded;
                }
                // Puts the caret after the existing text.
                mutlTextBox._partTextBoxInput.SelectionStart = mutlTextBox._partTextBoxInput.Text.Length;
                mutlTextBox._partDefaultText.Content = "已输入" + mutlTextBox._lineCount + "行";
            }
            else
            {
                mutlTextBox._partScrollViewerTextBox.Visibility = Visibility.Collapsed;
                mutlTextBox._partPanel2.Visibility = Visibility.Collapsed;
                // Moves focus to the checkbox so the collapsed TextBox does not keep keyboard
                // focus.
                mutlTextBox._partCheckBoxExact.Focus();
                // When lines were entered, the label keeps showing the count instead of
                // DefaultText.
                if (mutlTextBox._lineCount == 0)
                {
                    mutlTextBox._partDefaultText.Content = mutlTextBox.DefaultText;
                }
            }
        }

        /// <summary>
        /// Static, so the same delegate instance can be added and removed from the static callback.
        /// </summary>
        private static void _partTextBoxInput_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Focus();
        }

        /// <summary>
        /// 进行统计行数
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void OnTextPropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mutlTextBox = d as MultTextBox;

            // Splitting on both '\r' and '\n' counts CRLF, LF and CR line endings alike, as
            // GetLines does. Example: "a\r\nb" and "a\nb" both give 2. Whitespace-only lines are
            // counted, because entries are not trimmed.
            int lineCount = mutlTextBox.Text
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
            // Stored so AcceptsReturnChangedCallback can rebuild the label without splitting the
            // text again.
            mutlTextBox._lineCount = lineCount;

            // Updated even while collapsed, so the label shows the count as soon as text exists.
            mutlTextBox._partDefaultText.Content = "已输入" + lineCount + "行";
        }

        /// <summary>
        /// 获取去重后的行
        /// </summary>
        /// <returns></returns>
        public List<string> GetLines()
        {
            // Dictionary used only as a set of seen keys; the output order comes from list.
            var hashSet = new Dictionary<string, string>();
            List<string> list = new List<string>();
            string[] temp = Text.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);

            if (temp.Length > 0)
            {
                foreach (var item in temp)
                {
                    // Trimming makes " a" and "a" duplicates. Whitespace-only entries become empty
                    // and are skipped, so this result can be shorter than _lineCount.
                    var key = item.Trim();
                    if (!string.IsNullOrEmpty(key))
                    {
                        if (!hashSet.ContainsKey(key))
                            list.Add(key);
                        hashSet[key] = key;
                        // Stops once 1000 distinct keys are collected, so later lines are ignored.
                        // Example: "a\r\n a\nb\n \n" splits into "a", " a", "b", " " and returns
                        // ["a","b"], while the count gives 4.
                        if (hashSet.Count >= 1000)
                            break;
                    }
                }
            }
            return list;
        }

        #endregion
    }
}
