/*
 * A drop-down date-range picker: a toggle button opens two calendars, and the range is committed
 * either by the submit button or by one of the quick-range buttons, which clamp a computed range
 * to StartDate and EndDate. Both paths end in btn_submit_Click_1, which reads the two calendars,
 * writes the earlier date to SelectedStartDate and the later to SelectedEndDate, closes the
 * drop-down, refreshes the text parts and raises SelectedDateChanged. OnApplyTemplate must run
 * first, since every handler reads the part fields it fills. Picking a day in a calendar only
 * marks the type UserSelf and updates the text; the properties change on commit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pro.ExControls.Controls.Date
{
    [TemplatePart(Name = "PART_Calendar_Start", Type = typeof(CalendarFrame))]
    [TemplatePart(Name = "PART_Calendar_End", Type = typeof(CalendarFrame))]
    [TemplatePart(Name = "PART_Main_Button", Type = typeof(CalendarFrame))]
    [TemplatePart(Name = "PART_Submit_Button", Type = typeof(CalendarFrame))]
    public class CalendarFrame : Control
    {
        #region 模板key常量

        /// <summary>
        /// Part names the template must supply; OnApplyTemplate looks most of them up by repeating
        /// the same string literal, so renaming a part here means changing that literal as well.
        /// </summary>
        private const string PART_NONE_BUTTON = "PART_None_Button";
        private const string PART_TODAY_BUTTON = "PART_Today_Button";
        private const string PART_YESTODAY_BUTTON = "PART_Yestoday_Button";
        private const string PART_LASTTHREEDAY_BUTTON = "PART_LastThreeDay_Button";
        private const string PART_LASTSEVENDAY_BUTTON = "PART_LastSevenDay_Button";
        private const string PART_LASTTHIRTYDAY_BUTTON = "PART_LastThirtyDay_Button";
        private const string PART_UPWEEK_BUTTON = "PART_UpWeek_Button";
        private const string PART_UPMONTH_BUTTON = "PART_UpMonth_Button";
        private const string PART_CALENDAR_START = "PART_Calendar_Start";
        private const string PART_CALENDAR_END = "PART_Calendar_End";
        private const string PART_MAIN_BUTTON = "PART_Main_Button";
        private const string PART_SUBMIT_BUTTON = "PART_Submit_Button";
        private const string PART_CANCEL_BUTTON = "PART_Cancel_Button";
        private const string PART_DATE_FRAME = "PART_Date_Frame";
        private const string PART_TEXTBLOCK_TEXT = "PART_TextBlock_Text";
        #endregion

        #region 变量

        /// <summary>
        /// 按下自定义时间选择器OK按钮 或取消自定义日期选择（）
        /// </summary>
        public event RoutedEventHandler SelectedDateChanged;
        /// <summary>
        /// Filled by OnApplyTemplate and null before it; the handlers and ShowDate read the
        /// calendars' SelectedDate rather than the dependency properties.
        /// </summary>
        private Calendar calendarStart;
        private Calendar calendarEnd;
        /// <summary>
        /// Its IsChecked state opens and closes the drop-down: Checked resyncs the calendars, and
        /// setting it false closes the drop-down.
        /// </summary>
        private ToggleButton mainButton;
        private Button submitButton;
        /// <summary>
        /// Both textTime and textBlock are read from the same part name; ShowDateWord writes
        /// through textTime, ShowDate and SelectedDatePropertyChanged through textBlock.
        /// </summary>
        private System.Windows.Controls.TextBlock textTime;
        /// <summary>
        /// All quick-range buttons share btn_PickerButton_Click and are told apart only by the
        /// EReportDate in their Tag.
        /// </summary>
        private Button noneButton;
        private Button todayButton;
        private Button yestodayButton;
        private Button threeDaysButton;
        private Button sevenDaysButton;
        private Button thirtyDaysButton;
        private Button preWeekButton;
        private Button preMonthButton;
        private TextBlock textBlock;


        /// <summary>
        /// The default is evaluated once, when the type's static fields are initialized, so it is
        /// the day before that moment with its time of day kept; each change refreshes textBlock
        /// through SelectedDatePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedStartDateProperty =
            DependencyProperty.Register("SelectedStartDate", typeof(DateTime), typeof(CalendarFrame),
            new PropertyMetadata(System.DateTime.Now.AddDays(-1), SelectedDatePropertyChanged));

        public static readonly DependencyProperty SelectedEndDateProperty =
            DependencyProperty.Register("SelectedEndDate", typeof(DateTime), typeof(CalendarFrame),
            new PropertyMetadata(System.DateTime.Now.AddDays(-1), SelectedDatePropertyChanged));

        /// <summary>
        /// None makes ShowDate and ShowDateWord show the dashed placeholder; the calendars and
        /// submit set UserSelf, and the quick buttons set the value from their Tag.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTypeProperty =
            DependencyProperty.Register("SelectedDateType", typeof(EReportDate), typeof(CalendarFrame),
            new PropertyMetadata(EReportDate.None));

        /// <summary>
        /// Optional earliest allowed date; it is handed to both calendars and clamps quick ranges,
        /// and null means no lower bound.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime?), typeof(CalendarFrame), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Optional latest allowed date, used the same way as StartDate; null means no upper bound.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime?), typeof(CalendarFrame), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Label text for the chosen quick range, set by btn_PickerButton_Click and by the
        /// ShowDateWord overload that takes two dates.
        /// </summary>
        public static readonly DependencyProperty DateWordProperty =
            DependencyProperty.Register("DateWord", typeof(string), typeof(CalendarFrame), new PropertyMetadata((object)null));

        // 快捷日期选择按钮是否可视
        public static readonly DependencyProperty QuickVisibleProperty =
            DependencyProperty.Register("QuickVisible", typeof(Visibility), typeof(CalendarFrame), new PropertyMetadata(Visibility.Visible));
        #endregion

        static CalendarFrame()
        {
            // Points the default style key at this type, so the theme style for CalendarFrame
            // supplies the template with the named parts.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CalendarFrame), new FrameworkPropertyMetadata(typeof(CalendarFrame)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Handlers are removed from the previously fetched parts before new ones are looked
            // up, so reapplying a template leaves no handlers on old parts.
            if (noneButton != null)
            {
                noneButton.Click -= btn_PickerButton_Click;
            }
            if (yestodayButton != null)
            {
                yestodayButton.Click -= btn_PickerButton_Click;
            }
            if (todayButton != null)
            {
                todayButton.Click -= btn_PickerButton_Click;
            }
            if (threeDaysButton != null)
            {
                threeDaysButton.Click -= btn_PickerButton_Click;
            }
            if (preWeekButton != null)
            {
                preWeekButton.Click -= btn_PickerButton_Click;
            }
            if (preMonthButton != null)
            {
                preMonthButton.Click -= btn_PickerButton_Click;
            }
            if (thirtyDaysButton != null)
            {
                thirtyDaysButton.Click -= btn_PickerButton_Click;
            }
            if (sevenDaysButton != null)
            {
                sevenDaysButton.Click -= btn_PickerButton_Click;
            }
            if (calendarStart != null)
            {
                calendarStart.SelectedDateChanged -= Calendar_SelectedDateChanged;
            }
            if (calendarEnd != null)
            {
                calendarEnd.SelectedDateChanged -= Calendar_SelectedDateChanged_1;
            }
            if (submitButton != null)
            {
                submitButton.Click -= btn_submit_Click;
            }
            // The as casts give null for a missing part or one of another type, and the lines
            // below need every one of these parts present.
            noneButton = this.GetTemplateChild("PART_None_Button") as Button;
            todayButton = this.GetTemplateChild("PART_Today_Button") as Button;
            yestodayButton = this.GetTemplateChild("PART_Yestoday_Button") as Button;
            threeDaysButton = this.GetTemplateChild("PART_LastThreeDay_Button") as Button;
            sevenDaysButton = this.GetTemplateChild("PART_LastSevenDay_Button") as Button;
            thirtyDaysButton = this.GetTemplateChild("PART_LastThirtyDay_Button") as Button;
            preWeekButton = this.GetTemplateChild("PART_UpWeek_Button") as Button;
            preMonthButton = this.GetTemplateChild("PART_UpMonth_Button") as Button;
            calendarStart = this.GetTemplateChild("PART_Calendar_Start") as Calendar;
            calendarEnd = this.GetTemplateChild("PART_Calendar_End") as Calendar;
            mainButton = this.GetTemplateChild("PART_Main_Button") as ToggleButton;
            submitButton = this.GetTemplateChild("PART_Submit_Button") as Button;
            textTime = this.GetTemplateChild("PART_TextBlock_Text") as System.Windows.Controls.TextBlock;
            textBlock = this.GetTemplateChild(PART_TEXTBLOCK_TEXT) as TextBlock;
            
            // Bounds go to the calendars first, then handlers are attached, then the selected
            // dates are set; if setting SelectedDate raises the calendars' SelectedDateChanged,
            // the handlers then set SelectedDateType to UserSelf.
            calendarStart.StartDate = StartDate;
            calendarStart.EndDate = EndDate;
            calendarEnd.EndDate = EndDate;
            calendarEnd.StartDate = StartDate;
            noneButton.Click += btn_PickerButton_Click;
            todayButton.Click += btn_PickerButton_Click;
            yestodayButton.Click += btn_PickerButton_Click;
            threeDaysButton.Click += btn_PickerButton_Click;
            sevenDaysButton.Click += btn_PickerButton_Click;
            thirtyDaysButton.Click += btn_PickerButton_Click;
            preWeekButton.Click += btn_PickerButton_Click;
            preMonthButton.Click += btn_PickerButton_Click;
            calendarStart.SelectedDateChanged += Calendar_SelectedDateChanged;
            calendarEnd.SelectedDateChanged += Calendar_SelectedDateChanged_1;
            submitButton.Click += btn_submit_Click;
            // Each time the drop-down opens, btn_Main_Checked pushes the bounds and the current
            // properties back into the calendars.
            mainButton.Checked += btn_Main_Checked;
            calendarStart.SelectedDate = SelectedStartDate;
            calendarEnd.SelectedDate = SelectedEndDate;
            mainButton.IsChecked = false;
            ShowDate();
            // Writes the calendars' dates in start, end order, regardless of SelectedDateType and
            // without swapping them.
            textTime.Text = calendarStart.SelectedDate.ToString("yyyy-MM-dd") + " 至 " + calendarEnd.SelectedDate.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 重置Calendar:主要是解决当下拉选择框保持打开时，日期跳转选择框无法显示当前选择日期时间
        /// 此时选择起始日期将导致当前日期报错
        /// </summary>
        private void btn_Main_Checked(object sender, RoutedEventArgs e)
        {
            // Only the calendars are checked, since they are all this handler touches.
            if (calendarStart != null && calendarEnd != null)
            {
                calendarStart.StartDate = StartDate;
                calendarStart.EndDate = EndDate;
                calendarEnd.EndDate = EndDate;
                calendarEnd.StartDate = StartDate;
                calendarStart.SelectedDate = SelectedStartDate;
                calendarEnd.SelectedDate = SelectedEndDate;
                // ReLoadView runs after the dates are assigned so each calendar's view moves to
                // the selected date, as the summary above describes.
                calendarStart.ReLoadView();
                calendarEnd.ReLoadView();
            }
        }

        /// <summary>
        /// A manual pick in the start calendar marks the range UserSelf and refreshes textTime;
        /// SelectedStartDate keeps its old value until a commit.
        /// </summary>
        private void Calendar_SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            SelectedDateType = EReportDate.UserSelf;
            ShowDateWord();
        }

        /// <summary>
        /// Same as the start calendar's handler; no property changes until a commit.
        /// </summary>
        private void Calendar_SelectedDateChanged_1(object sender, RoutedEventArgs e)
        {
            SelectedDateType = EReportDate.UserSelf;
            ShowDateWord();
        }

        private void submitButton_Checked(object sender, RoutedEventArgs e)
        {
            mainButton.IsChecked = false;
        }

        /// <summary>
        /// Marks the range UserSelf before the shared commit, so ShowDate shows dates instead of
        /// the placeholder even when the type was None.
        /// </summary>
        private void btn_submit_Click(object sender, RoutedEventArgs e)
        {
            SelectedDateType = EReportDate.UserSelf;
            btn_submit_Click_1(sender, e);
        }

        /// <summary>
        /// This is the shared commit path used by both the submit button and the quick-range
        /// buttons. It copies the calendar dates into the properties, the earlier as the start,
        /// closes the drop-down, refreshes the text and then raises SelectedDateChanged.
        /// </summary>
        private void btn_submit_Click_1(object sender, RoutedEventArgs e)
        {
            // Each line compares the calendars' own values, not the properties just written, so
            // the two assignments can run in either order. For example, start on the 10th and end
            // on the 5th gives SelectedEndDate the 10th and SelectedStartDate the 5th. Each
            // assignment also fires SelectedDatePropertyChanged.
            SelectedEndDate = calendarEnd.SelectedDate < calendarStart.SelectedDate ? calendarStart.SelectedDate : calendarEnd.SelectedDate;
            SelectedStartDate = calendarEnd.SelectedDate < calendarStart.SelectedDate ? calendarEnd.SelectedDate : calendarStart.SelectedDate;
            // Closes the drop-down before the text refresh and the event.
            mainButton.IsChecked = false;
            ShowDate();
            ShowDateWord();
            // The event is raised with the caller's sender and args, so after a quick-range click
            // the handler receives that button's click.
            if (SelectedDateChanged != null)
            {
                SelectedDateChanged(sender, e);
            }
        }

        /// <summary>
        /// Formats the calendars' dates into textBlock and DateTimeString, with the earlier date
        /// first, or the placeholder when the type is None.
        /// </summary>
        private void ShowDate()
        {
            if (textBlock != null)
            {
                if (SelectedDateType == EReportDate.None)
                {
                    textBlock.Text = DateTimeString = "--/--/-- 至 --/--/--";
                }
                else
                {
                    DateTime startTime = calendarStart.SelectedDate;
                    DateTime endTime = calendarEnd.SelectedDate;

                    // Compare is positive when the start is later than the end. For example, a
                    // start on the 9th and an end on the 3rd shows the 3rd first.
                    if (DateTime.Compare(startTime, endTime) > 0)
                    {
                        textBlock.Text = DateTimeString = endTime.ToString("yyyy-MM-dd") + " 至 " + startTime.ToString("yyyy-MM-dd");

                    }
                    else
                    {
                        textBlock.Text = DateTimeString = startTime.ToString("yyyy-MM-dd") + " 至 " + endTime.ToString("yyyy-MM-dd");
                    }
                }
            }
        }

        /// <summary>
        /// Like ShowDate but writes textTime, and returns without touching DateTimeString when that
        /// part is missing.
        /// </summary>
        private void ShowDateWord()
        {
            if (textTime == null)
            {
                return;
            }
            if (SelectedDateType == EReportDate.None)
            {
                textTime.Text = DateTimeString = "--/--/-- 至 --/--/--";
                return;
            }
            DateTime first = calendarStart.SelectedDate;
            DateTime last = calendarEnd.SelectedDate;
            // The calendars keep the order the dates were picked in, so the earlier is shown
            // first, as btn_submit_Click_1 hands it on as SelectedStartDate.
            if (first > last)
            {
                DateTime swap = first;
                first = last;
                last = swap;
            }
            textTime.Text = DateTimeString = first.ToString("yyyy-MM-dd") + " 至 " + last.ToString("yyyy-MM-dd");
        }

        private void btn_PickerButton_Click(object sender, RoutedEventArgs e)
        {
                // Only a button whose Tag is a boxed EReportDate is handled; a null Tag or a Tag
                // of any other type does nothing.
                Button rbtn = e.OriginalSource as Button;
                if (rbtn != null && rbtn.Tag != null && rbtn.Tag.GetType() == typeof(EReportDate))
                {
                    SelectedDateType = (EReportDate)rbtn.Tag;
                    DateTime startDate;
                    DateTime endDate;
                    // Today is the fallback for any type the switch does not list, such as
                    // UserSelf.
                    startDate = DateTime.Now.Date;
                    endDate = DateTime.Now.Date;

                    switch (SelectedDateType)
                    {
                        case EReportDate.None:
                            // None keeps the current time of day instead of midnight; the text
                            // still shows the placeholder because the type is None.
                            startDate = System.DateTime.Now;
                            endDate = System.DateTime.Now;
                            DateWord = "日期";
                            break;
                        case EReportDate.Today:
                            startDate = System.DateTime.Now.Date;
                            endDate = System.DateTime.Now.Date;
                            DateWord = "当天";
                            break;
                        case EReportDate.Yestoday:
                            startDate = System.DateTime.Now.AddDays(-1).Date;
                            endDate = System.DateTime.Now.AddDays(-1).Date;
                            DateWord = "昨天";
                            break;
                        case EReportDate.ThreeDays:
                            // The "last N days" ranges end yesterday and start N days back, so
                            // this one covers three whole days, from 3 days ago through 1 day ago.
                            startDate = System.DateTime.Now.AddDays(-3).Date;
                            endDate = System.DateTime.Now.AddDays(-1).Date;
                            DateWord = "近3天";
                            break;
                        case EReportDate.SevenDays:
                            startDate = System.DateTime.Now.AddDays(-7).Date;
                            endDate = System.DateTime.Now.AddDays(-1).Date;
                            DateWord = "近7天";
                            break;
                        case EReportDate.ThirtyDays:
                            startDate = System.DateTime.Now.AddDays(-30).Date;
                            endDate = System.DateTime.Now.AddDays(-1).Date;
                            DateWord = "近30天";
                            break;
                        case EReportDate.PreWeek:
                            // DefaultStartTime gives the most recent Sunday before today, and six
                            // days earlier is the Monday, so the range is the full
                            // Monday-to-Sunday week before the current one.
                            startDate = DefaultStartTime().AddDays(-6).Date;
                            endDate = DefaultStartTime().Date;
                            DateWord = "上周";
                            break;
                        case EReportDate.PreMonth:
                            // On the 15th, AddDays(-14) gives the 1st of this month, and
                            // AddMonths(-1) gives the 1st of the previous month. The end,
                            // AddDays(-15), is the last day of the previous month.
                            startDate = (System.DateTime.Now.AddDays(-System.DateTime.Now.Day + 1)).AddMonths(-1).Date;
                            endDate = (System.DateTime.Now.AddDays(-System.DateTime.Now.Day)).Date;
                            DateWord = "上月";
                            break;
                    }
                    // Only the date parts are compared; when clamped, the start takes
                    // StartDate.Value with its time of day.
                    if(StartDate.HasValue)
                    {
                        if (startDate.Date < StartDate.Value.Date)
                            SelectedStartDate = StartDate.Value;
                        else
                            SelectedStartDate = startDate;
                    }
                    else
                        SelectedStartDate = startDate;
                    // Clamps the end to EndDate in the same way, comparing dates only.
                    if(EndDate.HasValue)
                    {   
                        if (endDate.Date > EndDate.Value.Date)
                            SelectedEndDate = EndDate.Value;
                        else
                            SelectedEndDate = endDate;
                    }
                    else
                        SelectedEndDate = endDate;
                    
                    // The calendars get the clamped dates because btn_submit_Click_1 reads the
                    // calendars, not the properties. If these assignments raise the calendars'
                    // SelectedDateChanged, the handlers set the type to UserSelf.
                    calendarStart.SelectedDate = SelectedStartDate;
                    calendarEnd.SelectedDate = SelectedEndDate;
                    btn_submit_Click_1(sender, e);
                }
        }

        /// <summary>
        /// 返回上周日
        /// </summary>
        private DateTime DefaultStartTime()
        {
            //DayofWeek0==Sunday
            int i = (int)DateTime.Now.DayOfWeek;
            // DayOfWeek counts Sunday as 0; mapping it to 7 makes a Sunday return the Sunday a
            // week earlier, not today. On a Wednesday, i is 3, giving three days back. The time of
            // day is kept, so callers take .Date.
            if (i == 0) i = 7;
            return DateTime.Now.AddDays(-i);
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public System.DateTime SelectedStartDate
        {
            // Plain wrapper over the dependency property, so bindings and SetValue reach the same
            // value.
            get { return (DateTime)GetValue(SelectedStartDateProperty); }
            set { SetValue(SelectedStartDateProperty, value); }
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        public System.DateTime SelectedEndDate
        {
            get { return (DateTime)GetValue(SelectedEndDateProperty); }
            set { SetValue(SelectedEndDateProperty, value); }
        }

        /// <summary>
        /// 时间选择类型
        /// </summary>
        public EReportDate SelectedDateType
        {
            get { return (EReportDate)GetValue(SelectedDateTypeProperty); }
            set { SetValue(SelectedDateTypeProperty, value); }
        }

        /// <summary>
        /// 可供选择的开始时间
        /// </summary>
        public DateTime? StartDate
        {
            // Null means no lower bound; OnApplyTemplate, btn_Main_Checked and the picker clamp
            // read it.
            get { return (DateTime?)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }
        /// <summary>
        /// 可供选择的结束时间
        /// </summary>
        public DateTime? EndDate
        {
            get { return (DateTime?)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        /// <summary>
        /// 日期选择开始和结束文字
        /// </summary>
        private static void SelectedDatePropertyChanged(DependencyObject dpobj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only on this type's two date properties, so dpobj is a
            // CalendarFrame. It runs on each set, so during a commit it runs once with the new end
            // and old start, then again with both new. It does not update DateTimeString.
            CalendarFrame dp = dpobj as CalendarFrame;
            if (dp.textBlock != null)
            {
                DateTime startTime = dp.SelectedStartDate;
                DateTime endTime = dp.SelectedEndDate;
                if (DateTime.Compare(startTime, endTime) > 0)
                {
                    dp.textBlock.Text = endTime.ToString("yyyy-MM-dd") + " 至 " + startTime.ToString("yyyy-MM-dd");
                }
                else
                {
                    dp.textBlock.Text = startTime.ToString("yyyy-MM-dd") + " 至 " + endTime.ToString("yyyy-MM-dd");
                }
            }
        }
        /// <summary>
        /// 页面标签内容
        /// </summary>
        public string DateWord
        {
            get { return (string)GetValue(DateWordProperty); }
            set { SetValue(DateWordProperty, value) ; }
        }

        /// <summary>
        /// 快捷日期可见性
        /// </summary>
        public Visibility QuickVisible
        {
            get { return (Visibility)GetValue(QuickVisibleProperty); }
            set { SetValue(QuickVisibleProperty, value); }
        }


        /// <summary>
        /// Holds the last text written by ShowDate or ShowDateWord; it is a plain CLR property, so
        /// bindings get no change notification from it.
        /// </summary>
        private string dateTimeString;
        public string DateTimeString
        {
            get
            {
                return dateTimeString;
            }
            private set
            {
                dateTimeString = value;
            }
        }

        /// <summary>
        /// Maps a range to a label by testing cases in order, and the first match wins. On the 8th
        /// of a month, a range from the 1st to the 7th matches both "近7天" and "本月", and "近7天" is
        /// tested first. Any range matching none is "自定义".
        /// </summary>
        private void ShowDateWord(DateTime start, DateTime end)
        {
            if (start.Date == DateTime.Now.Date && end.Date == DateTime.Now.Date)
            {
                DateWord = "当天";
            }
            else if (start.Date == DateTime.Now.AddDays(-1).Date && end.Date == DateTime.Now.AddDays(-1).Date)
            {
                DateWord = "昨天";
            }
            else if (start.Date == DefaultStartTime().AddDays(1).Date && end.Date == DateTime.Now.AddDays(-1).Date)
            {
                DateWord = "本周";
            }
            else if (start.Date == DefaultStartTime().AddDays(-6).Date && end.Date == DefaultStartTime().Date)
            {
                DateWord = "上周";
            }
            else if (start.Date == System.DateTime.Now.AddDays(-7).Date && end.Date == System.DateTime.Now.AddDays(-1).Date)
            {
                DateWord = "近7天";
            }
            else if (start.Date == (System.DateTime.Now.AddDays(-System.DateTime.Now.Day + 1)).Date && end.Date == (System.DateTime.Now.AddDays(-1).Date))
            {
                DateWord = "本月";
            }
            else if (start.Date == (System.DateTime.Now.AddDays(-System.DateTime.Now.Day + 1)).AddMonths(-1).Date && end.Date == (System.DateTime.Now.AddDays(-System.DateTime.Now.Day)).Date)
            {
                DateWord = "上月";
            }
            else if (start.Date == System.DateTime.Now.AddDays(-30).Date && end.Date == System.DateTime.Now.AddDays(-1).Date)
            {
                DateWord = "近30天";
            }
            else
            {
                DateWord = "自定义";
            }
        }
    }
}
