/*
 * Displays a list of error strings in ListView_Error, driven by the ErrorSource dependency
 * property: each time a new list is assigned, the change callback rebinds the list view, or clears
 * it when the list is null or empty.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.UserControls
{
    /// <summary>
    /// ErrorControl.xaml 的交互逻辑
    /// </summary>
    public partial class ErrorControl : UserControl
    {
        public ErrorControl()
        {
            InitializeComponent();
        } 

        public static readonly DependencyProperty ErrorSourceProperty = DependencyProperty.Register("ErrorSource", typeof(List<string>), typeof(ErrorControl),
          new PropertyMetadata(null, ErrorSourceChangedCallback));

        public List<string> ErrorSource
        {
            get { return (List<string>)GetValue(ErrorSourceProperty); }
            set { SetValue(ErrorSourceProperty, value); }
        }

        /// <summary>
        /// Runs when a different list object is assigned; adding items to the list already set
        /// raises no callback, so the view is not refreshed.
        /// </summary>
        public static void ErrorSourceChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d.GetType() == typeof(ErrorControl))
            {
                var control = (d as ErrorControl);
                if (control.ErrorSource == null || control.ErrorSource.Count == 0)
                    control.ListView_Error.ItemsSource = null;
                else
                    control.ListView_Error.ItemsSource = control.ErrorSource;
            }
        }
    }
}
