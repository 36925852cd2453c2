/*
 * Implements a WPF month picker whose template supplies a year label, previous and next year
 * buttons, and twelve month radio buttons; OnApplyTemplate looks these up by name and wires them
 * to handlers. The private field current holds the date whose year is being browsed: the year
 * buttons move it by one year, while OnApplyTemplate and ReLoadView reset it from
 * SelectedStartDate. After each of those changes, TestDateState recomputes which year buttons and
 * months are enabled from the optional StartDate and EndDate limits. Clicking a month builds a
 * first-to-last-day range in the browsed year and clamps it to those limits. It then writes the
 * range to SelectedStartDate and SelectedEndDate and raises SelectedDateChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pro.ExControls.Controls.Date
{
    public class MonthCalendar : Control
    {
        /// <summary>
        /// Raised after a month click has written SelectedStartDate and SelectedEndDate; the
        /// handler receives this control and the radio button's own click arguments, so their
        /// source is the clicked radio.
        /// </summary>
        public event RoutedEventHandler SelectedDateChanged;

        /// <summary>
        /// The default is built once, when the static fields are initialized, so it stays on the
        /// first day of the month in which the type was first used, not the month of each new
        /// instance.
        /// </summary>
        public static readonly DependencyProperty SelectedStartDateProperty =
            DependencyProperty.Register("SelectedStartDate",
            typeof(DateTime), typeof(MonthCalendar), new PropertyMetadata(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)));

        /// <summary>
        /// The default is the last day of that same month, taken from DaysInMonth; for February
        /// 2024 that is the 29th.
        /// </summary>
        public static readonly DependencyProperty SelectedEndDateProperty =
           DependencyProperty.Register("SelectedEndDate",
           typeof(DateTime), typeof(MonthCalendar), new PropertyMetadata(new DateTime(DateTime.Now.Year, DateTime.Now.Month,DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month))));

        /// <summary>
        /// Optional lower limit, and null means none; no change callback is registered, so a new
        /// value affects the enabled months only on the next TestDateState run.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime?), typeof(MonthCalendar), new PropertyMetadata(null));

        /// <summary>
        /// Optional upper limit with the same rules; a clamped SelectedEndDate receives this value
        /// as is, including any time of day.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
          DependencyProperty.Register("EndDate", typeof(DateTime?), typeof(MonthCalendar), new PropertyMetadata(null));

        /// <summary>
        /// Names the template elements must carry; RadioButton_Click also compares the clicked
        /// radio's Name against the month constants to learn which month it stands for.
        /// </summary>
        private const string PART_Year_Label = "PART_Year_Label";
        private const string PART_Pre_Button = "PART_Pre_Button";
        private const string PART_Next_Button = "PART_Next_Button";
        private const string PART_January_Radio = "PART_January_Radio";
        private const string PART_February_Radio = "PART_February_Radio";
        private const string PART_March_Radio = "PART_March_Radio";
        private const string PART_April_Radio = "PART_April_Radio";
        private const string PART_May_Radio = "PART_May_Radio";
        private const string PART_June_Radio = "PART_June_Radio";
        private const string PART_Jule_Radio = "PART_Jule_Radio";
        private const string PART_August_Radio = "PART_August_Radio";
        private const string PART_September_Radio = "PART_September_Radio";
        private const string PART_October_Radio = "PART_October_Radio";
        private const string PART_November_Radio = "PART_November_Radio";
        private const string PART_December_Radio = "PART_December_Radio";

        /// <summary>
        /// Template parts, null until OnApplyTemplate runs and replaced whenever a new template is
        /// applied.
        /// </summary>
        private Label Year_Label;
        private Button Pre_Button;
        private Button Next_Button;
        private RadioButton January_Radio;
        private RadioButton February_Radio;
        private RadioButton March_Radio;
        private RadioButton April_Radio;
        private RadioButton May_Radio;
        private RadioButton June_Radio;
        private RadioButton Jule_Radio;
        private RadioButton August_Radio;
        private RadioButton September_Radio;
        private RadioButton October_Radio;
        private RadioButton November_Radio;
        private RadioButton December_Radio;


        /// <summary>
        /// Read to pick the initial browsed year and checked month; written by RadioButton_Click,
        /// possibly clamped to StartDate.
        /// </summary>
        public DateTime SelectedStartDate
        {
            get { return (DateTime)GetValue(SelectedStartDateProperty); }
            set { SetValue(SelectedStartDateProperty, value); }
        }

        /// <summary>
        /// Written by RadioButton_Click as the last day of the clicked month, or EndDate if that is
        /// earlier.
        /// </summary>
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
        /// Points the default style key at this type, so the control's look and its PART_ elements
        /// come from a style keyed to MonthCalendar.
        /// </summary>
        static MonthCalendar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendar), new FrameworkPropertyMetadata(typeof(MonthCalendar)));
        }

        /// <summary>
        /// Rebinds the control to a newly applied template: it detaches handlers from the previous
        /// parts, fetches the new ones, shows the year and month of SelectedStartDate, then
        /// computes the enabled states.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template can be applied more than once; detaching first keeps old parts from still
            // calling the handlers. Year_Label has no handler, so it needs no such step.
            if (Pre_Button != null)
            {
                Pre_Button.Click -= Pre_Button_Click;
            }
            if (Next_Button != null)
            {
                Next_Button.Click -= Next_Button_Click;
            }
            if (January_Radio != null)
            {
                January_Radio.Click -= RadioButton_Click;
            }
            if (February_Radio != null)
            {
                February_Radio.Click -= RadioButton_Click;
            }
            if (March_Radio != null)
            {
                March_Radio.Click -= RadioButton_Click;
            }
            if (April_Radio != null)
            {
                April_Radio.Click -= RadioButton_Click;
            }
            if (May_Radio != null)
            {
                May_Radio.Click -= RadioButton_Click;
            }
            if (June_Radio != null)
            {
                June_Radio.Click -= RadioButton_Click;
            }
            if (Jule_Radio != null)
            {
                Jule_Radio.Click -= RadioButton_Click;
            }
            if (August_Radio != null)
            {
                August_Radio.Click -= RadioButton_Click;
            }
            if (September_Radio != null)
            {
                September_Radio.Click -= RadioButton_Click;
            }
            if (October_Radio != null)
            {
                October_Radio.Click -= RadioButton_Click;
            }
            if (November_Radio != null)
            {
                November_Radio.Click -= RadioButton_Click;
            }
            if (December_Radio != null)
            {
                December_Radio.Click -= RadioButton_Click;
            }


            // The direct casts yield null for a missing part but throw InvalidCastException if a
            // part has another type.
            Year_Label = (Label)GetTemplateChild(PART_Year_Label);
            Pre_Button = (Button)GetTemplateChild(PART_Pre_Button);
            Next_Button = (Button)GetTemplateChild(PART_Next_Button);
            January_Radio = (RadioButton)GetTemplateChild(PART_January_Radio);
            February_Radio = (RadioButton)GetTemplateChild(PART_February_Radio);
            March_Radio = (RadioButton)GetTemplateChild(PART_March_Radio);
            April_Radio = (RadioButton)GetTemplateChild(PART_April_Radio);
            May_Radio = (RadioButton)GetTemplateChild(PART_May_Radio);
            June_Radio = (RadioButton)GetTemplateChild(PART_June_Radio);
            Jule_Radio = (RadioButton)GetTemplateChild(PART_Jule_Radio);
            August_Radio = (RadioButton)GetTemplateChild(PART_August_Radio);
            September_Radio = (RadioButton)GetTemplateChild(PART_September_Radio);
            October_Radio = (RadioButton)GetTemplateChild(PART_October_Radio);
            November_Radio = (RadioButton)GetTemplateChild(PART_November_Radio);
            December_Radio = (RadioButton)GetTemplateChild(PART_December_Radio);

            // From here on, every part is used without a null check, so the template must define
            // all fifteen of them.
            Year_Label.Content = SelectedStartDate.Year.ToString();
           
            Pre_Button.Click += Pre_Button_Click;
            Next_Button.Click += Next_Button_Click;

            // Only the radio for SelectedStartDate's month is set to checked; the other radios
            // keep the state the template gives them.
            if (SelectedStartDate.Month == 1)
            {
                January_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 2)
            {
                February_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 3)
            {
                March_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 4)
            {
                April_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 5)
            {
                May_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 6)
            {
                June_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 7)
            {
                Jule_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 8)
            {
                August_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 9)
            {
                September_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 10)
            {
                October_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 11)
            {
                November_Radio.IsChecked = true;
            }
            if (SelectedStartDate.Month == 12)
            {
                December_Radio.IsChecked = true;
            }

            January_Radio.Click += RadioButton_Click;
            February_Radio.Click += RadioButton_Click;
            March_Radio.Click += RadioButton_Click;
            April_Radio.Click += RadioButton_Click;
            May_Radio.Click += RadioButton_Click;
            June_Radio.Click += RadioButton_Click;
            Jule_Radio.Click += RadioButton_Click;
            August_Radio.Click += RadioButton_Click;
            September_Radio.Click += RadioButton_Click;
            October_Radio.Click += RadioButton_Click;
            November_Radio.Click += RadioButton_Click;
            December_Radio.Click += RadioButton_Click;

            // current must be set before TestDateState, which compares its year against StartDate
            // and EndDate.
            current = SelectedStartDate;

            TestDateState();
        }

        /// <summary>
        /// Turns a month click into a whole-month range in the browsed year. The range is clamped
        /// to StartDate and EndDate, stored in the selected-date properties, and announced through
        /// SelectedDateChanged.
        /// </summary>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            RadioButton selectedRadio = sender as RadioButton;

            // Maps the clicked radio to its month number, 1 to 12, by matching its Name against
            // the part constants.
            int addMonths = 0;
            if (selectedRadio.Name == PART_January_Radio)
            {
                addMonths = 1;
            }
            if (selectedRadio.Name == PART_February_Radio)
            {
                addMonths = 2;
            }
            if (selectedRadio.Name == PART_March_Radio)
            {
                addMonths = 3;
            }
            if (selectedRadio.Name == PART_April_Radio)
            {
                addMonths = 4;
            }
            if (selectedRadio.Name == PART_May_Radio)
            {
                addMonths = 5;
            }
            if (selectedRadio.Name == PART_June_Radio)
            {
                addMonths = 6;
            }
            if (selectedRadio.Name == PART_Jule_Radio)
            {
                addMonths = 7;
            }
            if (selectedRadio.Name == PART_August_Radio)
            {
                addMonths = 8;
            }
            if (selectedRadio.Name == PART_September_Radio)
            {
                addMonths = 9;
            }
            if (selectedRadio.Name == PART_October_Radio)
            {
                addMonths = 10;
            }
            if (selectedRadio.Name == PART_November_Radio)
            {
                addMonths = 11;
            }
            if (selectedRadio.Name == PART_December_Radio)
            {
                addMonths = 12;
            }

            // Adding the month difference keeps current's year and only changes the month;
            // AddMonths clamps the day. Example: current 2023-05-31 and February clicked gives
            // AddMonths(2 - 5 = -3), which is 2023-02-28, so start is 2023-02-01 and end is
            // 2023-02-28.
            DateTime tmp = current.AddMonths(addMonths - current.Month);
            DateTime start = new DateTime(tmp.Year, tmp.Month, 1);
            DateTime end = new DateTime(tmp.Year, tmp.Month, DateTime.DaysInMonth(tmp.Year, tmp.Month));

            // Only the date parts are compared. Example: with StartDate 2023-03-15, clicking March
            // 2023 gives start 03-01, which is earlier, so SelectedStartDate becomes 2023-03-15
            // itself.
            if (StartDate.HasValue)
            {
                if (start.Date < StartDate.Value.Date)
                {
                    SelectedStartDate = StartDate.Value;
                }
                else
                {
                    SelectedStartDate = start;
                }
            }
            else
            {
                SelectedStartDate = start;
            }

            // Mirrors the start clamp. Example: with EndDate 2023-09-20, clicking September 2023
            // gives end 09-30, which is later, so SelectedEndDate becomes EndDate.
            if (EndDate.HasValue)
            {
                if (end.Date > EndDate.Value.Date)
                {
                    SelectedEndDate = EndDate.Value;
                }
                else
                {
                    SelectedEndDate = end;
                }
            }
            else
            {
                SelectedEndDate = end;
            }

            // Raised only after both properties are written, so handlers see the new range.
            if (SelectedDateChanged != null)
            {
                SelectedDateChanged(this, e);
            }
        }

        /// <summary>
        /// Resyncs the browsed year to SelectedStartDate after outside code changes the dates or
        /// limits. Only the year label and the enabled states are refreshed; the checked radio is
        /// left as it is.
        /// </summary>
        public void ReLoadView()
        {
            current = SelectedStartDate;
            if (Year_Label != null)
            {
                Year_Label.Content = current.Year.ToString();
            }
            // January_Radio serves as the sign that a template has been applied and all parts are
            // present; before that, TestDateState would dereference null parts.
            if (January_Radio != null)
            {
                TestDateState();
            }
        }

        /// <summary>
        /// Only the year of current matters afterwards, so the day and month that AddYears keeps
        /// have no effect; the checked radio and the selected dates are not changed.
        /// </summary>
        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            current = current.AddYears(1);
            Year_Label.Content = current.Year.ToString();
            TestDateState();
        }

        /// <summary>
        /// The mirror of Next_Button_Click, browsing one year back.
        /// </summary>
        private void Pre_Button_Click(object sender, RoutedEventArgs e)
        {
            current = current.AddYears(-1);
            Year_Label.Content = current.Year.ToString();
            TestDateState();
        }

        /// <summary>
        /// The browsed position. OnApplyTemplate and ReLoadView set it, the year buttons shift it,
        /// and RadioButton_Click reads its year.
        /// </summary>
        private DateTime current;

        /// <summary>
        /// Sets the year buttons and month radios for the browsed year in two passes. The StartDate
        /// pass runs first, and the EndDate pass then builds on the states it leaves, so swapping
        /// the passes would change the result. With a null limit, its pass is skipped, and the
        /// matching year button and the months keep their previous states.
        /// </summary>
        private void TestDateState()
        {
            if (StartDate.HasValue)
            {
                // Going back is allowed only while the browsed year is after StartDate's year.
                Pre_Button.IsEnabled = current.Year > StartDate.Value.Year;
                // Pre_Button is disabled when the browsed year is at or before StartDate's year.
                // In that case each month is enabled only if the browsed year is StartDate's year
                // and the month is not earlier than StartDate's month.
                if (!Pre_Button.IsEnabled)
                {
                    // Example: with StartDate 2023-04-10, browsing 2023 disables January to March
                    // and enables April to December; browsing 2022 disables all twelve.
                    January_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 1 ? true : false;
                    February_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 2 ? true : false;
                    March_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 3 ? true : false;
                    April_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 4 ? true : false;
                    May_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 5 ? true : false;
                    June_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 6 ? true : false;
                    Jule_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 7 ? true : false;
                    August_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 8 ? true : false;
                    September_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 9 ? true : false;
                    October_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 10 ? true : false;
                    November_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 11 ? true : false;
                    December_Radio.IsEnabled = current.Year == StartDate.Value.Year && StartDate.Value.Month <= 12 ? true : false;
                }
                else
                {
                    // In a year after StartDate's year, months before StartDate's month are forced
                    // on, and the rest keep whatever the previous call left. Example: StartDate in
                    // April turns January to March on when stepping from its year into the next.
                    January_Radio.IsEnabled = StartDate.Value.Month <= 1 ? January_Radio.IsEnabled : true;
                    February_Radio.IsEnabled = StartDate.Value.Month <= 2 ? February_Radio.IsEnabled : true;
                    March_Radio.IsEnabled = StartDate.Value.Month <= 3 ? March_Radio.IsEnabled : true;
                    April_Radio.IsEnabled = StartDate.Value.Month <= 4 ? April_Radio.IsEnabled : true;
                    May_Radio.IsEnabled = StartDate.Value.Month <= 5 ? May_Radio.IsEnabled : true;
                    June_Radio.IsEnabled = StartDate.Value.Month <= 6 ? June_Radio.IsEnabled : true;
                    Jule_Radio.IsEnabled = StartDate.Value.Month <= 7 ? Jule_Radio.IsEnabled : true;
                    August_Radio.IsEnabled = StartDate.Value.Month <= 8 ? August_Radio.IsEnabled : true;
                    September_Radio.IsEnabled = StartDate.Value.Month <= 9 ? September_Radio.IsEnabled : true;
                    October_Radio.IsEnabled = StartDate.Value.Month <= 10 ? October_Radio.IsEnabled : true;
                    November_Radio.IsEnabled = StartDate.Value.Month <= 11 ? November_Radio.IsEnabled : true;
                    December_Radio.IsEnabled = StartDate.Value.Month <= 12 ? December_Radio.IsEnabled : true;
                }
            }

            // Example: with StartDate 2023-04-10 and EndDate 2023-09-20 and browsing 2023, the
            // first pass leaves April to December on, and this pass keeps only those up to
            // September, so April to September remain enabled and both year buttons are disabled.
            if (EndDate.HasValue)
            {
                // Going forward is allowed only while the browsed year is before EndDate's year;
                // in later years every month ends up disabled.
                Next_Button.IsEnabled = current.Year < EndDate.Value.Year;
                if (!Next_Button.IsEnabled)
                {
                    // && binds tighter than ?:, so this reads (enabled && in EndDate's year && month
                    // within EndDate) ? true : false. ANDing with the state from the StartDate pass
                    // means a year holding both limits disables months outside either one.
                    January_Radio.IsEnabled = January_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 1 ? true : false;
                    February_Radio.IsEnabled = February_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 2 ? true : false;
                    March_Radio.IsEnabled = March_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 3 ? true : false;
                    April_Radio.IsEnabled = April_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 4 ? true : false;
                    May_Radio.IsEnabled = May_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 5 ? true : false;
                    June_Radio.IsEnabled = June_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 6 ? true : false;
                    Jule_Radio.IsEnabled = Jule_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 7 ? true : false;
                    August_Radio.IsEnabled = August_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 8 ? true : false;
                    September_Radio.IsEnabled = September_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 9 ? true : false;
                    October_Radio.IsEnabled = October_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 10 ? true : false;
                    November_Radio.IsEnabled = November_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 11 ? true : false;
                    December_Radio.IsEnabled = December_Radio.IsEnabled && current.Year == EndDate.Value.Year && EndDate.Value.Month >= 12 ? true : false;
                }
                else
                {
                    // In earlier years after StartDate's year, only months after EndDate's month
                    // are forced on. Months up to and including it keep their current state, and at
                    // or before StartDate's year every month keeps the StartDate pass state.
                    January_Radio.IsEnabled = EndDate.Value.Month >= 1 ? January_Radio.IsEnabled : true;
                    // Example: StartDate 2022-06-01, EndDate 2024-03-31, browsing 2023. The first
                    // pass forces January to May on and keeps June to December, and here January
                    // to March keep their state while April to December are forced on, so all
                    // twelve end up enabled.
                    February_Radio.IsEnabled = EndDate.Value.Month >= 2 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? February_Radio.IsEnabled : true;
                    March_Radio.IsEnabled = EndDate.Value.Month >= 3 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? March_Radio.IsEnabled : true;
                    April_Radio.IsEnabled = EndDate.Value.Month >= 4 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? April_Radio.IsEnabled : true;
                    May_Radio.IsEnabled = EndDate.Value.Month >= 5 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? May_Radio.IsEnabled : true;
                    June_Radio.IsEnabled = EndDate.Value.Month >= 6 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? June_Radio.IsEnabled : true;
                    Jule_Radio.IsEnabled = EndDate.Value.Month >= 7 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? Jule_Radio.IsEnabled : true;
                    August_Radio.IsEnabled = EndDate.Value.Month >= 8 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? August_Radio.IsEnabled : true;
                    September_Radio.IsEnabled = EndDate.Value.Month >= 9 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? September_Radio.IsEnabled : true;
                    October_Radio.IsEnabled = EndDate.Value.Month >= 10 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? October_Radio.IsEnabled : true;
                    November_Radio.IsEnabled = EndDate.Value.Month >= 11 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? November_Radio.IsEnabled : true;
                    December_Radio.IsEnabled = EndDate.Value.Month >= 12 || (StartDate.HasValue && current.Year <= StartDate.Value.Year) ? December_Radio.IsEnabled : true;
                }
            }           
        }
    }
}
