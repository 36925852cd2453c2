/*
 * A templated items control whose template supplies a toggle button part; Click events from plain
 * Button elements inside it bubble up to one handler, which copies the clicked button's content
 * text into SelectedText and unchecks the toggle. A flag links the two: if SelectedText is
 * assigned while the toggle is checked, the next button click closes the toggle but keeps that
 * value. Checking or unchecking the toggle clears the flag. The click handler is attached only in
 * OnApplyTemplate, so no click is handled before the template has been applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

namespace Pro.ExControls.Controls
{
    public class ButtonBox : ItemsControl
    {
        private const string toggleButtonPartName = "PART_ToggleButton";
        private ToggleButton toggleButton;
        /// <summary>
        /// True only between an assignment to SelectedText made while the toggle is checked and the
        /// next check or uncheck of the toggle; while it is true, a button click leaves
        /// SelectedText alone.
        /// </summary>
        private bool _IsSelectedChanged;

        static ButtonBox()
        {
            SelectedTextProperty =
                DependencyProperty.Register("SelectedText",
                typeof(string),
                typeof(ButtonBox),
                new PropertyMetadata(string.Empty));

            TextProperty =
                DependencyProperty.Register("Text",
                typeof(string),
                typeof(ButtonBox),
                new PropertyMetadata(string.Empty));

            LeftImageProperty =
                DependencyProperty.Register("LeftImage",
                typeof(BitmapImage),
                typeof(ButtonBox),
                new PropertyMetadata(null));

            // Makes the default style lookup use ButtonBox as its key, so the theme style for this
            // type applies instead of the ItemsControl one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonBox), new FrameworkPropertyMetadata(typeof(ButtonBox)));
        }

        public static readonly System.Windows.DependencyProperty SelectedTextProperty;

        public static readonly System.Windows.DependencyProperty TextProperty;

        public static readonly System.Windows.DependencyProperty LeftImageProperty;

        public string SelectedText
        {
            get
            {
                return (string)GetValue(SelectedTextProperty);
            }
            set
            {
                this.SetValue(SelectedTextProperty, value);
                // toggleButton is null until OnApplyTemplate runs, and IsChecked may be unset;
                // both cases count as closed.
                if (toggleButton != null && toggleButton.IsChecked == true)
                {
                    _IsSelectedChanged = true;
                }
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public BitmapImage LeftImage
        {
            get
            {
                return (BitmapImage)GetValue(LeftImageProperty);
            }
            set
            {
                this.SetValue(LeftImageProperty, value);
            }
        }

        /// <summary>
        /// Kept in a field so that RemoveHandler gets the same delegate instance that was
        /// registered before; a new delegate would not match it.
        /// </summary>
        private RoutedEventHandler _RoutedEventHandler;

        public override void OnApplyTemplate()
        {
            if (this._RoutedEventHandler != null)
            {
                this.RemoveHandler(Button.ClickEvent, _RoutedEventHandler);
            }
            base.OnApplyTemplate();
            this.toggleButton = this.GetTemplateChild(toggleButtonPartName) as ToggleButton;
            // Hooked on each template application, onto the toggle taken from the current
            // template.
            this.toggleButton.Checked += new RoutedEventHandler(toggleButton_Checked);
            this.toggleButton.Unchecked += new RoutedEventHandler(toggleButton_Unchecked);

            // The delegate is created once and reused, so after each template application the
            // control holds exactly one Click registration.
            if (this._RoutedEventHandler == null)
            {
                this._RoutedEventHandler = new RoutedEventHandler(ButtonBaseClick);
            }
            this.AddHandler(Button.ClickEvent, _RoutedEventHandler);
        }

        private void toggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            _IsSelectedChanged = false;
        }

        private void toggleButton_Checked(object sender, RoutedEventArgs e)
        {
            _IsSelectedChanged = false;
        }

        /// <summary>
        /// Receives every bubbled ButtonBase Click under the control, including the toggle's own.
        /// The exact-type test admits only Button instances, so the ToggleButton and any subclass
        /// of Button are ignored. Example: with the toggle checked and the flag false, clicking an
        /// item button whose content is 5 sets SelectedText to "5". It then unchecks the toggle,
        /// and the Unchecked handler clears the flag.
        /// </summary>
        public void ButtonBaseClick(object sender, RoutedEventArgs args)
        {
            if (args.OriginalSource.GetType() == typeof(Button))
            {
                if (!_IsSelectedChanged)
                {
                    this.SelectedText = ((Button)args.OriginalSource).Content.ToString();
                }
                // Runs even when SelectedText was kept, so every handled button click closes the
                // toggle.
                toggleButton.IsChecked = false;
            }
        }
    }
}
