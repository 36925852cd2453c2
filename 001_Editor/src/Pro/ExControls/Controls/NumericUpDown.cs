/*
 * Keeps a decimal Value inside Minimum and Maximum and mirrors it in a text box. The up and down
 * repeat buttons add or subtract Change, and typed text is read back on Enter or when the box
 * loses focus. Every new value passes CoerceValue, and a change to either bound runs it again.
 * OnValueChanged then rewrites the box and tells the automation peer, if one exists.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Pro.ExControls.Controls
{
    /// <summary>
    /// A decimal spinner: a text box with up and down buttons that step Value by Change, kept
    /// within Minimum and Maximum. Its automation peer is NumericUpDownAutomationPeer.
    /// </summary>
    public class NumericUpDown : UserControl
    {
        /// <summary>
        /// Two-way by default so bindings receive user edits; the default 0 lies within the default
        /// range of 0 to 100.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(decimal), typeof(NumericUpDown),
            new PropertyMetadata(0m, OnRangeChanged));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(decimal), typeof(NumericUpDown),
            new PropertyMetadata(100m, OnRangeChanged));
        public static readonly DependencyProperty ChangeProperty = DependencyProperty.Register("Change", typeof(decimal), typeof(NumericUpDown),
            new PropertyMetadata(0.1m));

        /// <summary>
        /// Starts at "0" because the default Value never raises OnValueChanged, which otherwise
        /// writes the box.
        /// </summary>
        private readonly TextBox _textBox = new TextBox { Text = "0", VerticalContentAlignment = VerticalAlignment.Center };

        public NumericUpDown()
        {
            RepeatButton tUp = new RepeatButton { Content = "▲", FontSize = 7 };
            RepeatButton tDown = new RepeatButton { Content = "▼", FontSize = 7 };
            // A held button repeats the step. Past a bound the value clamps, e.g. 99.95 plus 0.1
            // is coerced to 100.
            tUp.Click += (s, e) => Value += Change;
            tDown.Click += (s, e) => Value -= Change;
            _textBox.LostFocus += (s, e) => ReadText();
            _textBox.KeyDown += (s, e) => { if (e.Key == Key.Enter) ReadText(); };

            Grid tGrid = new Grid();
            tGrid.ColumnDefinitions.Add(new ColumnDefinition());
            tGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            tGrid.RowDefinitions.Add(new RowDefinition());
            tGrid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRowSpan(_textBox, 2);
            Grid.SetColumn(tUp, 1);
            Grid.SetColumn(tDown, 1);
            Grid.SetRow(tDown, 1);
            tGrid.Children.Add(_textBox);
            tGrid.Children.Add(tUp);
            tGrid.Children.Add(tDown);
            Content = tGrid;
        }

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal Minimum
        {
            get { return (decimal)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public decimal Maximum
        {
            get { return (decimal)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary> The step of one click on the up or down button. </summary>
        public decimal Change
        {
            get { return (decimal)GetValue(ChangeProperty); }
            set { SetValue(ChangeProperty, value); }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new NumericUpDownAutomationPeer(this);
        }

        /// <summary> Typed text that is no number puts the current value back in the box. </summary>
        private void ReadText()
        {
            decimal tValue;
            if (decimal.TryParse(_textBox.Text, out tValue))
            {
                Value = tValue;
            }
            // Rewritten even after a good parse, because a set that leaves Value unchanged raises
            // no OnValueChanged. Typing "05" while Value is 5, or 150 while Value already sits at
            // a Maximum of 100, still ends with the box showing 5 or 100.
            _textBox.Text = Value.ToString();
        }

        private static object CoerceValue(DependencyObject d, object aValue)
        {
            NumericUpDown tControl = (NumericUpDown)d;
            decimal tValue = (decimal)aValue;
            // Minimum is tested first, so if Minimum exceeds Maximum every value comes out as
            // Minimum.
            if (tValue < tControl.Minimum) return tControl.Minimum;
            if (tValue > tControl.Maximum) return tControl.Maximum;
            return tValue;
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // WPF passes the stored base value to CoerceValue again. With Value set to 80,
            // lowering Maximum to 50 gives 50, and raising it back to 100 gives 80 again.
            d.CoerceValue(ValueProperty);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown tControl = (NumericUpDown)d;
            // e.NewValue is the coerced value. FromElement yields a peer only if automation has
            // already created one; otherwise the notify step below is skipped.
            tControl._textBox.Text = e.NewValue.ToString();
            (UIElementAutomationPeer.FromElement(tControl) as NumericUpDownAutomationPeer)?.NotifyValueChange((decimal)e.OldValue, (decimal)e.NewValue);
        }
    }
}
