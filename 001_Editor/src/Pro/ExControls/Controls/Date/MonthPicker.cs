using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pro.ExControls.Controls.Date
{
    /// <summary>
    /// A templated control that shows a selected month range on a toggle button and keeps that
    /// range in step with a MonthCalendar template part. The two Selected dates flow both ways
    /// between this control and the calendar, while StartDate and EndDate only flow outward to the
    /// calendar.
    /// </summary>
    public class MonthPicker : Control
    {
        /// <summary>
        /// Nullable value, null by default, that is handed to the calendar's StartDate when the
        /// template is applied, when this property changes and each time the toggle is checked.
        /// </summary>
        public DateTime? StartDate
        {
            get { return (DateTime?)GetValue(StartDateProperty); }
            set
            {
                SetValue(StartDateProperty, value);
            }
        }

        public DateTime? EndDate
        {
            get { return (DateTime?)GetValue(EndDateProperty); }
            set
            {
                SetValue(EndDateProperty, value);
            }
        }
        /// <summary>
        /// Raised after the calendar reports a new selection. The added and removed lists in its
        /// arguments are always empty, so handlers have to read SelectedStartDate and
        /// SelectedEndDate.
        /// </summary>
        public event SelectionChangedEventHandler SelectedDateChanged;
        /// <summary>
        /// These part names are looked up in OnApplyTemplate. A template without a part leaves its
        /// field null, and every path that uses that field is then skipped.
        /// </summary>
        const string PART_Monthcalendar = "PART_Monthcalendar";
        const string PART_Content_ToggleButton = "PART_Content_ToggleButton";
        MonthCalendar monthcalendar;
        ToggleButton yearMonthDisplay;
        /// <summary>
        /// The default sits in a static field, so DateTime.Now is read once, when the type is first
        /// used. The default is the first day of that month.
        /// </summary>
        public static readonly DependencyProperty SelectedStartDateProperty =
           DependencyProperty.Register("SelectedStartDate", typeof(DateTime), typeof(MonthPicker), new PropertyMetadata(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), OnStartDateChanged));

        /// <summary>
        /// Its default is the last day of the same month, found with DaysInMonth. For February that
        /// gives 28 or 29, depending on the year.
        /// </summary>
        public static readonly DependencyProperty SelectedEndDateProperty =
          DependencyProperty.Register("SelectedEndDate", typeof(DateTime), typeof(MonthPicker), new PropertyMetadata(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)), OnEndDateChanged));

        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime?), typeof(MonthPicker), new PropertyMetadata(null, OnStartChanged));

        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime?), typeof(MonthPicker), new PropertyMetadata(null, OnEndChanged));

        public DateTime SelectedStartDate
        {
            get { return (DateTime)GetValue(SelectedStartDateProperty); }
            set
            {
                SetValue(SelectedStartDateProperty, value);
            }
        }
        public DateTime SelectedEndDate
        {
            get { return (DateTime)GetValue(SelectedEndDateProperty); }
            set
            {
                SetValue(SelectedEndDateProperty, value);
            }
        }
        /// <summary>
        /// Rebuilds the "yyyy-MM+yyyy-MM" label from both selected dates and pushes the new start
        /// into the calendar. Both steps wait until the template parts exist.
        /// </summary>
        static void OnStartDateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            MonthPicker monthPicker = sender as MonthPicker;
            if (monthPicker.yearMonthDisplay != null)
            {
                monthPicker.yearMonthDisplay.Content = monthPicker.SelectedStartDate.ToString("yyyy-MM") + "+" +
                    monthPicker.SelectedEndDate.ToString("yyyy-MM");
            }
            if (monthPicker.monthcalendar != null)
            {
                monthPicker.monthcalendar.SelectedStartDate = monthPicker.SelectedStartDate;
            }
        }
        /// <summary>
        /// Does for the end date what OnStartDateChanged does for the start date, and the label
        /// always shows both dates.
        /// </summary>
        static void OnEndDateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            MonthPicker monthPicker = sender as MonthPicker;

            if (monthPicker.yearMonthDisplay != null)
            {
                monthPicker.yearMonthDisplay.Content = monthPicker.SelectedStartDate.ToString("yyyy-MM") + "+" +
                    monthPicker.SelectedEndDate.ToString("yyyy-MM");
            }

            if (monthPicker.monthcalendar != null)
            {
                monthPicker.monthcalendar.SelectedEndDate = monthPicker.SelectedEndDate;
            }

        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Detaches the handler from the previous template's calendar, so a calendar from an
            // earlier template no longer calls back into this control.
            if (monthcalendar != null)
                monthcalendar.SelectedDateChanged -= new RoutedEventHandler(SelectedDateChangedHandler);
            if (yearMonthDisplay != null)
                yearMonthDisplay.Checked -= new RoutedEventHandler(yearMonthDisplay_Click);
            monthcalendar = GetTemplateChild(PART_Monthcalendar) as MonthCalendar;
            yearMonthDisplay = GetTemplateChild(PART_Content_ToggleButton) as ToggleButton;

            if (monthcalendar != null)
            {
                monthcalendar.SelectedDateChanged += new RoutedEventHandler(SelectedDateChangedHandler);
                // The bounds go to the calendar before its selection is read back below.
                monthcalendar.StartDate = StartDate;
                monthcalendar.EndDate = EndDate;
            }
            if (yearMonthDisplay != null)
            {
                if (monthcalendar != null)
                {
                    // The calendar's selection replaces this control's values. Each setter fires
                    // its change callback, which refreshes the label and writes the value back
                    // into the calendar.
                    SelectedEndDate = monthcalendar.SelectedEndDate;
                    SelectedStartDate = monthcalendar.SelectedStartDate;
                }
                // Covers the case where there is no calendar, when the label shows the defaults or
                // the values already set.
                yearMonthDisplay.Content = SelectedStartDate.ToString("yyyy-MM") + "+" + SelectedEndDate.ToString("yyyy-MM");
                yearMonthDisplay.Checked += new RoutedEventHandler(yearMonthDisplay_Checked);
            }

        }

        /// <summary>
        /// Opening the toggle loads the calendar with the current bounds and selection, so changes
        /// made while it was closed show up. ReLoadView runs only after all four values are set.
        /// </summary>
        void yearMonthDisplay_Checked(object sender, RoutedEventArgs e)
        {
            if (monthcalendar != null)
            {
                monthcalendar.StartDate = StartDate;
                monthcalendar.EndDate = EndDate;
                monthcalendar.SelectedStartDate = SelectedStartDate;
                monthcalendar.SelectedEndDate = SelectedEndDate;
                monthcalendar.ReLoadView();
            }
        }

        void yearMonthDisplay_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Runs only while subscribed to a non-null calendar. It copies that calendar's selection
        /// back, refreshes the label, unchecks the toggle and then raises SelectedDateChanged.
        /// </summary>
        void SelectedDateChangedHandler(object sender, RoutedEventArgs e)
        {
            SelectedEndDate = monthcalendar.SelectedEndDate;
            SelectedStartDate = monthcalendar.SelectedStartDate;

            if (yearMonthDisplay != null)
            {
                yearMonthDisplay.Content = SelectedStartDate.ToString("yyyy-MM") + "+" + SelectedEndDate.ToString("yyyy-MM");
                // Unchecking closes the toggle after a pick, and opening it again runs
                // yearMonthDisplay_Checked.
                yearMonthDisplay.IsChecked = false;
            }
            if (SelectedDateChanged != null)
            {
                SelectedDateChanged(this, new SelectionChangedEventArgs(e.RoutedEvent, new System.Collections.Generic.List<MDate>(), new System.Collections.Generic.List<MDate>()));
            }
        }
        /// <summary>
        /// Forwards StartDate to the calendar once the template is applied. Before that,
        /// OnApplyTemplate copies the value across.
        /// </summary>
        static void OnStartChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            MonthPicker monthPicker = sender as MonthPicker;
            if (monthPicker.monthcalendar != null)
            {
                monthPicker.monthcalendar.StartDate = monthPicker.StartDate;
            }
        }
        /// <summary>
        /// Does the same for EndDate.
        /// </summary>
        static void OnEndChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            MonthPicker monthPicker = sender as MonthPicker;
            if (monthPicker.monthcalendar != null)
            {
                monthPicker.monthcalendar.EndDate = monthPicker.EndDate;
            }
        }

        /// <summary>
        /// Makes WPF look up the default style keyed by this type. That style's template has to
        /// supply both named parts.
        /// </summary>
        static MonthPicker()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthPicker),
                  new FrameworkPropertyMetadata(typeof(MonthPicker)));


        }

    }

}
