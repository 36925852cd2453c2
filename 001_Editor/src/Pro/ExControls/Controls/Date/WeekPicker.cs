/*
 * A control for picking one Monday-to-Sunday week. A templated toggle button shows the chosen
 * range as text, and checking it loads the picker's values into a WeekCalendar part. Change
 * callbacks on the four dependency properties forward values to the calendar and refresh the
 * button text, but only after OnApplyTemplate has found those parts. When the calendar reports a
 * selection, the range is copied back, the button is unchecked and SelectedDateChanged is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;

namespace Pro.ExControls.Controls.Date
{
    public class WeekPicker : Control
    {
         
        /// <summary>
        /// Raised after both selected dates are copied from the calendar. Its args carry two empty
        /// lists, so the range has to be read from SelectedStartDate and SelectedEndDate.
        /// </summary>
        public event SelectionChangedEventHandler SelectedDateChanged;

        #region DependencyProperty
        public static readonly DependencyProperty SelectedStartDateProperty;
        public static readonly DependencyProperty SelectedEndDateProperty;
        public static readonly DependencyProperty StartDateProperty;
        public static readonly DependencyProperty EndDateProperty;


        static WeekPicker()
        {
            // The defaults are computed once, at type initialisation, from DateTime.Now including
            // its time of day. The start is the Monday and the end the Sunday of that week.
            SelectedStartDateProperty =
                DependencyProperty.Register("SelectedStartDate", typeof(DateTime), typeof(WeekPicker),
                new PropertyMetadata(LastDayOfWeek(DateTime.Now), new PropertyChangedCallback(SelectedStartDateChanged)));

            SelectedEndDateProperty =
                DependencyProperty.Register("SelectedEndDate", typeof(DateTime), typeof(WeekPicker),
                new PropertyMetadata(FirstDayOfWeek(DateTime.Now), new PropertyChangedCallback(EndDateChanged)));


            // These nullable bounds default to null and are only forwarded to the calendar;
            // nothing here checks the selection against them.
            StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime?), typeof(WeekPicker), new PropertyMetadata(null, new PropertyChangedCallback(StartDateCanged)));

            EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime?), typeof(WeekPicker), new PropertyMetadata(null, new PropertyChangedCallback(EndDateCanged)));
            // Points default style lookup at the WeekPicker type, so the theme style for this type
            // supplies a template holding the two named parts.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(WeekPicker), new FrameworkPropertyMetadata(typeof(WeekPicker)));

        }

        public DateTime SelectedStartDate
        {
            get { return (DateTime)GetValue(SelectedStartDateProperty); }
            set { SetValue(SelectedStartDateProperty, value); }
        }

        public DateTime SelectedEndDate
        {
            get { return (DateTime)GetValue(SelectedEndDateProperty); }
            set { SetValue(SelectedEndDateProperty, value); }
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

        /// <summary>
        /// The button text is rebuilt from both dates, not only the changed one, so it stays right
        /// when start and end are set one after the other.
        /// </summary>
        private static void SelectedStartDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WeekPicker weekPicker = d as WeekPicker;
            if (weekPicker.m_button_Calendar != null)
            {
                weekPicker.m_button_Calendar.Content = weekPicker.SelectedStartDate.ToString("yyyy MMMdd") + "--" + weekPicker.SelectedEndDate.ToString("yyyy MMMdd");
            }
            if (weekPicker.m_Calendar != null) { weekPicker.m_Calendar.SelectedStartDate = weekPicker.SelectedStartDate; }
        }
        private static void EndDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WeekPicker weekPicker = d as WeekPicker;
            if (weekPicker.m_button_Calendar != null)
            {
                weekPicker.m_button_Calendar.Content = weekPicker.SelectedStartDate.ToString("yyyy MMMdd") + "--" + weekPicker.SelectedEndDate.ToString("yyyy MMMdd");
            }
            if (weekPicker.m_Calendar != null) { weekPicker.m_Calendar.SelectedEndDate = weekPicker.SelectedEndDate; }
        }
        private static void StartDateCanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WeekPicker weekPicker = d as WeekPicker;
            if (weekPicker.m_Calendar != null) { weekPicker.m_Calendar.StartDate = weekPicker.StartDate; }
        }
        private static void EndDateCanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WeekPicker weekPicker = d as WeekPicker;
            if (weekPicker.m_Calendar != null) { weekPicker.m_Calendar.EndDate = weekPicker.EndDate; }
        }


        #endregion

        #region ctor
        public WeekPicker() {}
        #endregion

        #region 属性
        private WeekCalendar m_Calendar;
        private ToggleButton m_button_Calendar;

        /// <summary>
        /// Names looked up in OnApplyTemplate; a template must use them for the picker to reach its
        /// calendar and button.
        /// </summary>
        private const string PART_Calendar = "PART_Calendar";
        private const string PART_Button_Calendar = "PART_Button_Calendar";
        #endregion

        #region 方法
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_Calendar = (WeekCalendar)this.GetTemplateChild(PART_Calendar);
            m_Calendar.SelectedDateChanged += new RoutedEventHandler(m_Calendar_SelectedDateChanged);
            m_button_Calendar = (ToggleButton)this.GetTemplateChild(PART_Button_Calendar);
            if (m_button_Calendar != null)
            {
                m_button_Calendar.Content = SelectedStartDate.ToString("yyyy MMMdd") + "--" + SelectedEndDate.ToString("yyyy MMMdd");
                // Every check copies all four values into the calendar before ReLoadView, so it
                // redraws from the picker's current range and bounds.
                m_button_Calendar.Checked += (s, e) =>
                {
                    if (m_Calendar != null)
                    {
                        m_Calendar.StartDate = StartDate;
                        m_Calendar.EndDate = EndDate;
                        m_Calendar.SelectedStartDate = SelectedStartDate;
                        m_Calendar.SelectedEndDate = SelectedEndDate;
                        m_Calendar.ReLoadView();
                    }
                };
                   
            }
            // The bounds are copied here because their change callbacks may have run before
            // m_Calendar existed, and could not forward them then.
            if (m_Calendar != null)
            {
                m_Calendar.StartDate = StartDate;
                m_Calendar.EndDate = EndDate;
            }
        }

        /// <summary>
        /// Setting the two properties runs their callbacks, which rewrite the button text and write
        /// the same dates back into the calendar. Unchecking the button lets the next check reload
        /// the calendar.
        /// </summary>
        void m_Calendar_SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            SelectedStartDate = m_Calendar.SelectedStartDate;
            SelectedEndDate = m_Calendar.SelectedEndDate;
            m_button_Calendar.Content = SelectedStartDate.ToString("yyyy MMMdd") + "--" + SelectedEndDate.ToString("yyyy MMMdd");
            m_button_Calendar.IsChecked = false;

            if (this.SelectedDateChanged != null)
            {
                this.SelectedDateChanged(this, new SelectionChangedEventArgs(e.RoutedEvent, new List<MDate>(), new List<MDate>()));
            }
        }
         
        /// <summary>
        /// Returns the Monday of the week holding day, keeping its time of day. For a Wednesday,
        /// week gives 3 and 1 - 3 = -2 days are added; for a Sunday, week gives 7 and -6 days are
        /// added.
        /// </summary>
        private static DateTime LastDayOfWeek(DateTime day)
        {
            return day.AddDays(0.0d - (int)(week(day.DayOfWeek) - 1));
        }

        /// <summary>
        /// Returns the Sunday ending day's week: a Wednesday adds 7 - 3 = 4 days, and a Sunday adds
        /// 0.
        /// </summary>
        private static DateTime FirstDayOfWeek(DateTime day)
        {
            return day.AddDays(7.0d - (int)week(day.DayOfWeek));
        }

        /// <summary>
        /// Numbers Monday as 1 through Sunday as 7, unlike DayOfWeek where Sunday is 0, so Sunday
        /// closes the week in the two helpers above.
        /// </summary>
        private static int week(DayOfWeek week)
        {
            var result = 0;
            switch (week)
            {
                case DayOfWeek.Sunday:
                    result = 7;
                    break;
                case DayOfWeek.Monday:
                    result = 1;
                    break;
                case DayOfWeek.Tuesday:
                    result = 2;
                    break;
                case DayOfWeek.Wednesday:
                    result = 3;
                    break;
                case DayOfWeek.Thursday:
                    result = 4;
                    break;
                case DayOfWeek.Friday:
                    result = 5;
                    break;
                case DayOfWeek.Saturday:
                    result = 6;
                    break;
            }
            return result;
        }
         #endregion

    }
}
