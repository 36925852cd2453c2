/*
 * A WPF control that keeps its SelectedDate, StartDate and EndDate dependency properties in step
 * with a calendar part from its template, and opens that calendar through a toggle button part.
 * Values go out to the calendar from property-changed callbacks, from OnApplyTemplate and again
 * each time the button is checked. A date picked in the calendar comes back into SelectedDate,
 * unchecks the button and raises SelectedDateChanged. Until the template is applied the calendar
 * field is null, so property changes are only stored and copied over later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pro.ExControls.Controls.Date
{
    public class DatePicker : Control
    {
        public event SelectionChangedEventHandler SelectedDateChanged;

        public static readonly DependencyProperty SelectedDateProperty;
        public static readonly DependencyProperty StartDateProperty;
        public static readonly DependencyProperty EndDateProperty;

        static DatePicker()
        {
            // The default is computed once, when the type is first initialized. Every instance
            // therefore starts one day before that moment, time of day included, and the default
            // does not move with the clock.
            SelectedDateProperty = DependencyProperty.Register("SelectedDate", typeof(DateTime), typeof(DatePicker)
                , new PropertyMetadata(DateTime.Now.AddDays(-1), OnSelectedDatePropertyChangedCallback));
            StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime?), typeof(DatePicker), new PropertyMetadata());
            EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime?), typeof(DatePicker), new PropertyMetadata(null, OnEndDatePropertyChangedCallback));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DatePicker), new FrameworkPropertyMetadata(typeof(DatePicker)));
        }

        public DateTime SelectedDate
        {
            get { return (DateTime)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        public DateTime? StartDate
        {
            get { return (DateTime?)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }
        public DateTime? EndDate
        {
            get { return (DateTime?)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        static void OnSelectedDatePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DatePicker picker = d as DatePicker;
            // The field is null until OnApplyTemplate runs. WPF only calls this when the value
            // actually changes, so the same date written back from the calendar does not loop.
            if (picker.calendar != null)
            {
                picker.calendar.SelectedDate = picker.SelectedDate;
            }
        }

        public static void OnEndDatePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DatePicker picker = d as DatePicker;
            if (picker.calendar != null)
            {
                picker.calendar.EndDate = picker.EndDate;
            }
        }
        public static void OnStartDatePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DatePicker picker = d as DatePicker;
            if (picker.calendar != null)
            {
                picker.calendar.StartDate = picker.StartDate;
            }
        }


        const string PartCalendar = "PART_Calendar";
        const string PartButtonCalendar = "PART_Button_Calendar";
        Calendar calendar;
        ToggleButton calendarButton;

        /// <summary>
        /// The template must supply PART_Calendar as the calendar type and PART_Button_Calendar as
        /// a ToggleButton, or the explicit casts throw. The bounds are copied before the selection,
        /// the same order used when the button is checked.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            calendar = (Calendar)this.GetTemplateChild(PartCalendar);
            calendar.SelectedDateChanged += new RoutedEventHandler(Calendar_SelectedDateChanged);
            calendar.EndDate = EndDate;
            calendar.StartDate = StartDate;

            calendar.SelectedDate = SelectedDate;

            calendarButton = (ToggleButton)this.GetTemplateChild(PartButtonCalendar);
            calendarButton.Checked += new RoutedEventHandler(CalendarButton_Checked);


        }

        void CalendarButton_Checked(object sender, RoutedEventArgs e)
        {
            // All three values are copied again and the calendar view is reloaded each time the
            // button becomes checked. The calendar then shows any bounds or selection that changed
            // while it was unchecked.
            if (calendar != null)
            {
                calendar.EndDate = EndDate;
                calendar.StartDate = StartDate;
                calendar.SelectedDate = SelectedDate;
                calendar.ReLoadView();
            }
        }


        void Calendar_SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            SelectedDate = calendar.SelectedDate;

            // Resetting the toggle means the next click raises Checked again, which re-syncs the
            // calendar.
            calendarButton.IsChecked = false;

            if (SelectedDateChanged != null)
            {
                // The added and removed lists are always empty, so handlers must read SelectedDate
                // rather than the event args.
                SelectedDateChanged(this, new SelectionChangedEventArgs(e.RoutedEvent, new System.Collections.Generic.List<MDate>(), new System.Collections.Generic.List<MDate>()));
            }
        }
    }
}
