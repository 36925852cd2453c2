/*
 * A WPF control that shows one month as six Monday-to-Sunday rows and lets the user pick a whole
 * week, reporting the pick through SelectedStartDate and SelectedEndDate. OnApplyTemplate wires
 * the template's buttons and lists, then builds the day-name header and the grid for the month
 * holding SelectedStartDate. The year and month buttons move the private viewTime, rebuild the
 * grid and refresh the button states. Choosing a row in the day list clamps the week to the
 * optional StartDate/EndDate bounds, stores it and raises SelectedDateChanged. ReLoadView redraws
 * from SelectedStartDate after that value is changed from code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.Controls.Date
{
    /// <summary>
    /// Needs a control template with buttons, two ListViews and a Label under the part names below;
    /// the lists are filled with plain collections rather than bound data.
    /// </summary>
    public class WeekCalendar : Control
    {
        /// <summary>
        /// Raised only from the week-selection handler, after SelectedStartDate and SelectedEndDate
        /// both hold their new values, so a handler can read both. It is a plain CLR event, not a
        /// routed one.
        /// </summary>
        public event RoutedEventHandler SelectedDateChanged;
        /// <summary>
        /// No change callback is registered, so setting this from code does not redraw the grid;
        /// call ReLoadView afterwards.
        /// </summary>
        public static readonly DependencyProperty SelectedStartDateProperty;
        public static readonly DependencyProperty SelectedEndDateProperty;

        public WeekCalendar()
        {
        }

        static WeekCalendar()
        {
            // Both defaults are computed once, when the type is first initialized, from the clock
            // at that moment. They span the Monday-to-Sunday week of that moment and keep its time
            // of day.
            SelectedStartDateProperty = DependencyProperty.Register("SelectedStartDate", typeof(DateTime), typeof(WeekCalendar), new PropertyMetadata(DefaultStartDate(DateTime.Now)));
            SelectedEndDateProperty = DependencyProperty.Register("SelectedEndDate", typeof(DateTime), typeof(WeekCalendar), new PropertyMetadata(DefaultEndDate(DateTime.Now)));
            // StartDate and EndDate are optional bounds; null leaves that side unlimited.
            StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime?), typeof(WeekCalendar), new PropertyMetadata(null));
            EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime?), typeof(WeekCalendar), new PropertyMetadata(null));
            // Makes the control look up its default style keyed by its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WeekCalendar), new FrameworkPropertyMetadata(typeof(WeekCalendar)));
        }

        /// <summary>
        /// Part names the template is expected to provide; OnApplyTemplate looks the parts up by
        /// the same strings.
        /// </summary>
        const string PART_Next_Month_Button = "PART_Next_Month_Button";
        const string PART_Next_Year_Button = "PART_Next_Year_Button";
        const string PART_Pre_Month_Button = "PART_Pre_Month_Button";
        const string PART_Pre_Year_Button = "PART_Pre_Year_Button";
        const string PART_Day_ListView = "PART_Day_ListView";
        const string PART_Week_ListView = "PART_Week_ListView";
        const string PART_Title_Label = "PART_Title_Label";

        private Button NextMonthButton;
        private Button NextYearButton;
        private Button PreMonthButton;
        private Button PreYearButton;
        private ListView WeekList;
        private ListView DateList;
        private Label TitleLable;

        /// <summary>
        /// The month currently on screen, kept apart from the selection. Only its year and month
        /// affect the grid, because GetDateList reduces it to the first and last day of its month.
        /// </summary>
        private DateTime viewTime;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Detaches handlers from the parts of any earlier template before replacing them.
            // Without this, a re-applied template would keep the old buttons and list calling into
            // this control.
            if (this.PreYearButton != null)
            {
                this.PreYearButton.Click -= new RoutedEventHandler(this.PreYear);
            }
            if (this.PreMonthButton != null)
            {
                this.PreMonthButton.Click -= new RoutedEventHandler(this.PreMonth);
            }
            if (this.NextMonthButton != null)
            {
                this.NextMonthButton.Click -= new RoutedEventHandler(this.NextMonth);
            }
            if (this.NextYearButton != null)
            {
                this.NextYearButton.Click -= new RoutedEventHandler(this.NextYear);
            }
            if (WeekList != null)
            {
                this.WeekList.ItemsSource = null;
            }
            if (DateList != null)
            {
                DateList.ItemsSource = null;
                DateList.SelectionChanged -= new SelectionChangedEventHandler(DateList_SelectionChanged);
            }
            // The parts are used below without null checks. A template missing any part, or giving
            // one of another type, makes the `as` cast yield null and the next dereference throw.
            this.PreMonthButton = (base.GetTemplateChild("PART_Pre_Month_Button") as Button);
            this.PreYearButton = (base.GetTemplateChild("PART_Pre_Year_Button") as Button);
            this.NextYearButton = (base.GetTemplateChild("PART_Next_Year_Button") as Button);
            this.NextMonthButton = (base.GetTemplateChild("PART_Next_Month_Button") as Button);
            this.WeekList = (base.GetTemplateChild("PART_Week_ListView") as ListView);
            this.DateList = (base.GetTemplateChild("PART_Day_ListView") as ListView);
            this.TitleLable = (base.GetTemplateChild("PART_Title_Label") as Label);
            this.PreYearButton.Click += new RoutedEventHandler(this.PreYear);
            this.NextMonthButton.Click += new RoutedEventHandler(this.NextMonth);
            this.PreMonthButton.Click += new RoutedEventHandler(this.PreMonth);
            this.NextYearButton.Click += new RoutedEventHandler(this.NextYear);

            // The grid must be in ItemsSource before IsnextSelectWeek runs, because that method
            // walks ItemsSource to find the week to mark.
            WeekList.ItemsSource = GetWeekList();
            DateList.ItemsSource = GetDateList(SelectedStartDate);
            // The handler is attached only after the new items are in place. Filling the list
            // therefore runs no selection logic.
            DateList.SelectionChanged += new SelectionChangedEventHandler(DateList_SelectionChanged);
            // In a custom format the "/" becomes the current culture's date separator.
            this.TitleLable.Content = SelectedStartDate.ToString("yyyy/MM");

            // The view starts on the month of the selected week. That week is then marked as
            // selected, and the navigation buttons are enabled or disabled against the bounds.
            viewTime = SelectedStartDate;
            IsnextSelectWeek(viewTime);
            SetButtonState();
        }

        public DateTime SelectedStartDate
        {
            get
            {
                return (DateTime)GetValue(SelectedStartDateProperty);
            }
            set
            {
                SetValue(SelectedStartDateProperty, value);
            }
        }

        public DateTime SelectedEndDate
        {
            get
            {
                return (DateTime)GetValue(SelectedEndDateProperty);
            }
            set
            {
                SetValue(SelectedEndDateProperty, value);
            }
        }
        public DateTime? StartDate
        {
            get
            {
                return (DateTime?)GetValue(StartDateProperty);
            }
            set
            {
                SetValue(StartDateProperty, value);
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return (DateTime?)GetValue(EndDateProperty);
            }
            set
            {
                SetValue(EndDateProperty, value);
            }
        }

        //获取上周末时间
        private DateTime GetPreviousWeekEnd(DateTime dateTime)
        {
            // DayOfWeek counts Sunday as 0. Sunday is remapped to 7 so that subtracting the day
            // number always lands on the Sunday before the given date. Example: a Wednesday (3)
            // goes back 3 days, and a Sunday goes back 7 days to the previous Sunday.
            int dayOfWeek = (int)dateTime.DayOfWeek;
            if (dayOfWeek == 0)
            {
                dayOfWeek = 7;
            }
            return dateTime.AddDays(-dayOfWeek);
        }

        //获取月初时间
        private DateTime GetFirstDayOfMonth(DateTime dateTime)
        {
            // Subtracting Day-1 days keeps the time of day. Example: the 17th minus 16 days gives
            // the 1st.
            return dateTime.AddDays(1 - dateTime.Day);
        }

        //获取月末时间
        private DateTime GetEndDayOfMonth(DateTime dateTime)
        {
            // Steps back to the 1st before adding a month so month lengths cannot clamp the
            // result. Example: the 31st of January becomes 1 January, then 1 February, then minus
            // one day gives 31 January.
            var endTime = dateTime.AddDays(1 - dateTime.Day);

            endTime = endTime.AddMonths(1);
            endTime = endTime.AddDays(-1);

            return endTime;
        }

        //获取周时间默认显示开始时间
        private static DateTime DefaultStartDate(DateTime now)
        {
            // Uses the Monday=1 to Sunday=7 numbering to step back to the Monday of the same week.
            // Example: a Wednesday gives 3, so it goes back 2 days; a Sunday gives 7 and goes back
            // 6 days.
            return now.AddDays(-(Convert_DayOfWeek(now.DayOfWeek) - 1));
        }


        //获取周时间默认显示结束时间
        private static DateTime DefaultEndDate(DateTime now)
        {
            // Moves forward to the Sunday of the same week. Example: Wednesday (3) adds 4 days;
            // Sunday (7) adds 0 days.
            return now.AddDays(7 - Convert_DayOfWeek(now.DayOfWeek));
        }

        //将DayOfWeek中每周的第一天转换为周一
        private static int Convert_DayOfWeek(DayOfWeek dayOfWeek)
        {
            int rValue = 0;
            // Maps DayOfWeek onto a Monday-first scale from 1 to 7. Any value outside the enum
            // falls to default and returns 0.
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    rValue = 1;
                    break;
                case DayOfWeek.Tuesday:
                    rValue = 2;
                    break;
                case DayOfWeek.Wednesday:
                    rValue = 3;
                    break;
                case DayOfWeek.Thursday:
                    rValue = 4;
                    break;
                case DayOfWeek.Friday:
                    rValue = 5;
                    break;
                case DayOfWeek.Saturday:
                    rValue = 6;
                    break;
                case DayOfWeek.Sunday:
                    rValue = 7;
                    break;
                default:
                    break;
            }
            return rValue;
        }

        private void SetButtonState()
        {
            // Each side is updated only when its bound is set; with a null bound the buttons keep
            // whatever state they had. Example: StartDate in May and viewTime in August of the
            // same year makes previous-year false (same year) and previous-month true (8 > 5). In
            // May of that year, both are false.
            if (StartDate != null)
            {
                PreYearButton.IsEnabled = viewTime.Year > StartDate.Value.Year;
                PreMonthButton.IsEnabled = PreYearButton.IsEnabled || viewTime.Month > StartDate.Value.Month;
            }
            if (EndDate != null)
            {
                // Mirrors the start side: next-year needs a later end year, and next-month is also
                // allowed when the shown month is before the end month.
                NextYearButton.IsEnabled = viewTime.Year < EndDate.Value.Year;
                NextMonthButton.IsEnabled = NextYearButton.IsEnabled || viewTime.Month < EndDate.Value.Month;
            }
        }

        /// <summary>
        /// 获取周上方时间控件
        /// </summary>
        /// <returns></returns>
        private IEnumerable GetWeekList()
        {
            // Returns the seven day-name header cells. MWeek pairs the displayed character with
            // its DayOfWeek.
            List<MWeek> rValue = new List<MWeek>();

            // The switch is on a constant, so only the Monday case runs. The header is therefore
            // always Monday first and Sunday last, matching the Monday-to-Sunday rows built by
            // GetDateList.
            switch (DayOfWeek.Monday)
            {
                case DayOfWeek.Sunday:
                    rValue.Add(new MWeek() { Text = "日", Value = DayOfWeek.Sunday });
                    rValue.Add(new MWeek() { Text = "一", Value = DayOfWeek.Monday });
                    rValue.Add(new MWeek() { Text = "二", Value = DayOfWeek.Tuesday });
                    rValue.Add(new MWeek() { Text = "三", Value = DayOfWeek.Wednesday });
                    rValue.Add(new MWeek() { Text = "四", Value = DayOfWeek.Thursday });
                    rValue.Add(new MWeek() { Text = "五", Value = DayOfWeek.Friday });
                    rValue.Add(new MWeek() { Text = "六", Value = DayOfWeek.Saturday });
                    break;
                case DayOfWeek.Monday:
                    rValue.Add(new MWeek() { Text = "一", Value = DayOfWeek.Monday });
                    rValue.Add(new MWeek() { Text = "二", Value = DayOfWeek.Tuesday });
                    rValue.Add(new MWeek() { Text = "三", Value = DayOfWeek.Wednesday });
                    rValue.Add(new MWeek() { Text = "四", Value = DayOfWeek.Thursday });
                    rValue.Add(new MWeek() { Text = "五", Value = DayOfWeek.Friday });
                    rValue.Add(new MWeek() { Text = "六", Value = DayOfWeek.Saturday });
                    rValue.Add(new MWeek() { Text = "日", Value = DayOfWeek.Sunday });
                    break;
                case DayOfWeek.Tuesday:
                    rValue.Add(new MWeek() { Text = "二", Value = DayOfWeek.Tuesday });
                    rValue.Add(new MWeek() { Text = "三", Value = DayOfWeek.Wednesday });
                    rValue.Add(new MWeek() { Text = "四", Value = DayOfWeek.Thursday });
                    rValue.Add(new MWeek() { Text = "五", Value = DayOfWeek.Friday });
                    rValue.Add(new MWeek() { Text = "六", Value = DayOfWeek.Saturday });
                    rValue.Add(new MWeek() { Text = "日", Value = DayOfWeek.Sunday });
                    rValue.Add(new MWeek() { Text = "一", Value = DayOfWeek.Monday });
                    break;
                case DayOfWeek.Wednesday:
                    rValue.Add(new MWeek() { Text = "三", Value = DayOfWeek.Wednesday });
                    rValue.Add(new MWeek() { Text = "四", Value = DayOfWeek.Thursday });
                    rValue.Add(new MWeek() { Text = "五", Value = DayOfWeek.Friday });
                    rValue.Add(new MWeek() { Text = "六", Value = DayOfWeek.Saturday });
                    rValue.Add(new MWeek() { Text = "日", Value = DayOfWeek.Sunday });
                    rValue.Add(new MWeek() { Text = "一", Value = DayOfWeek.Monday });
                    rValue.Add(new MWeek() { Text = "二", Value = DayOfWeek.Tuesday });
                    break;
                case DayOfWeek.Thursday:
                    rValue.Add(new MWeek() { Text = "四", Value = DayOfWeek.Thursday });
                    rValue.Add(new MWeek() { Text = "五", Value = DayOfWeek.Friday });
                    rValue.Add(new MWeek() { Text = "六", Value = DayOfWeek.Saturday });
                    rValue.Add(new MWeek() { Text = "日", Value = DayOfWeek.Sunday });
                    rValue.Add(new MWeek() { Text = "一", Value = DayOfWeek.Monday });
                    rValue.Add(new MWeek() { Text = "二", Value = DayOfWeek.Tuesday });
                    rValue.Add(new MWeek() { Text = "三", Value = DayOfWeek.Wednesday });
                    break;
                case DayOfWeek.Friday:
                    rValue.Add(new MWeek() { Text = "五", Value = DayOfWeek.Friday });
                    rValue.Add(new MWeek() { Text = "六", Value = DayOfWeek.Saturday });
                    rValue.Add(new MWeek() { Text = "日", Value = DayOfWeek.Sunday });
                    rValue.Add(new MWeek() { Text = "一", Value = DayOfWeek.Monday });
                    rValue.Add(new MWeek() { Text = "二", Value = DayOfWeek.Tuesday });
                    rValue.Add(new MWeek() { Text = "三", Value = DayOfWeek.Wednesday });
                    rValue.Add(new MWeek() { Text = "四", Value = DayOfWeek.Thursday });
                    break;
                case DayOfWeek.Saturday:
                    rValue.Add(new MWeek() { Text = "六", Value = DayOfWeek.Saturday });
                    rValue.Add(new MWeek() { Text = "日", Value = DayOfWeek.Sunday });
                    rValue.Add(new MWeek() { Text = "一", Value = DayOfWeek.Monday });
                    rValue.Add(new MWeek() { Text = "二", Value = DayOfWeek.Tuesday });
                    rValue.Add(new MWeek() { Text = "三", Value = DayOfWeek.Wednesday });
                    rValue.Add(new MWeek() { Text = "四", Value = DayOfWeek.Thursday });
                    rValue.Add(new MWeek() { Text = "五", Value = DayOfWeek.Friday });
                    break;
            }
            return rValue;
        }

        /// <summary>
        /// 获取周下方时间列表
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        private IEnumerable GetDateList(DateTime dateTime)
        {

            List<MWeekCollection> rValue;

            List<MDate> Date = new List<MDate>();

            // The start and end of the month come from the same dateTime and share its time of
            // day. This is why the loop below can compare them with != and still reach endTime
            // exactly.
            DateTime startTime = GetFirstDayOfMonth(dateTime);
            DateTime endTime = GetEndDayOfMonth(dateTime);
            // Pads the front with days of the previous month back to a Monday, inserting each at
            // index 0 so the list stays in order. Example: a month starting on Wednesday gets
            // Tuesday and then Monday in front of the 1st.
            if (startTime.DayOfWeek != DayOfWeek.Monday)
            {
                DateTime beginDateTime = startTime.AddDays(-1);
                MDate beginDate = new MDate { Text = beginDateTime.Day.ToString(), Value = beginDateTime, OtherMonth = true };
                Date.Insert(0, beginDate);
                while (beginDateTime.DayOfWeek != DayOfWeek.Monday)
                {
                    beginDateTime = beginDateTime.AddDays(-1);
                    beginDate = new MDate { Text = beginDateTime.Day.ToString(), Value = beginDateTime, OtherMonth = true };
                    Date.Insert(0, beginDate);
                }
            }
            Date.Add(new MDate { Text = startTime.Day.ToString(), Value = startTime });
            DateTime time = startTime;
            // Adds the 2nd through the last day of the month. Only these days are checked against
            // today's date for IsToday.
            while (time != endTime)
            {
                time = time.AddDays(1);
                if (time.Date == DateTime.Now.Date)
                {
                    Date.Add(new MDate { Text = time.Day.ToString(), Value = time, OtherMonth = false, IsToday = true });
                }
                else
                {
                    Date.Add(new MDate { Text = time.Day.ToString(), Value = time, OtherMonth = false });
                }
            }
            // Pads the back with days of the next month up to a Sunday. After this the count is a
            // whole number of weeks: 28, 35 or 42.
            DayOfWeek endDay = DayOfWeek.Sunday;
            DateTime endDateTime = time;
            if (time.DayOfWeek != endDay)
            {
                endDateTime = endDateTime.AddDays(1);
                Date.Add(new MDate { Text = endDateTime.Day.ToString(), Value = endDateTime, OtherMonth = true });
                while (endDateTime.DayOfWeek != endDay)
                {
                    endDateTime = endDateTime.AddDays(1);
                    Date.Add(new MDate { Text = endDateTime.Day.ToString(), Value = endDateTime, OtherMonth = true });
                }
            }

            // Adds whole weeks of next-month days until there are exactly 42 cells, six rows of
            // seven. Example: a 28-day month starting on Monday has 28 cells, so two more weeks
            // are added; a 31-day month starting on Sunday reaches 42 after padding, so nothing is
            // added.
            while (Date.Count < 42)
            {
                for (int i = 0; i < 7; i++)
                {
                    endDateTime = endDateTime.AddDays(1);
                    Date.Add(new MDate { Text = endDateTime.Day.ToString(), Value = endDateTime, OtherMonth = true });
                }
            }

            rValue = new List<MWeekCollection>();

            // Splits the 42 cells into six rows. Each row's cells are the same MDate objects as in
            // the flat list.
            for (int i = 0; i < 6; i++)
            {
                MWeekCollection weekCollection = new MWeekCollection();
                weekCollection.IsSelected = false;
                weekCollection.Collection = new List<MDate>();

                for (int j = 0; j < 7; j++)
                {
                    var date = Date[i * 7 + j];
                    // A day is disabled when it falls outside either bound. The comparison is by
                    // calendar date, so the time of day in the bounds is ignored.
                    if (StartDate != null)
                    {
                        if (date.Value.Date < StartDate.Value.Date)
                        {
                            date.Disable = true;
                        }
                    }
                    if (EndDate != null)
                    {
                        if (date.Value.Date > EndDate.Value.Date)
                        {
                            date.Disable = true;
                        }
                    }
                    weekCollection.Collection.Add(date);
                }
                // A whole row is disabled only when it lies completely outside the range. This
                // happens when its Sunday (index 6) is before StartDate, or its Monday (index 0)
                // is after EndDate. A row that straddles a bound stays enabled and is clamped when
                // it is picked.
                if (StartDate != null)
                {
                    if (weekCollection.Collection[6].Value.Date < StartDate.Value.Date)
                    {
                        weekCollection.Disable = true;
                    }
                }
                if (EndDate != null)
                {
                    if (weekCollection.Collection[0].Value.Date > EndDate.Value.Date)
                    {
                        weekCollection.Disable = true;
                    }
                }
                rValue.Add(weekCollection);
            }
            return rValue;
        }

        private void NextYear(object sender, RoutedEventArgs e)
        {
            // All four navigation handlers repeat the same steps: move viewTime, retitle, rebuild
            // the grid, then recheck the buttons. The rebuilt rows are new objects with IsSelected
            // false.
            viewTime = viewTime.AddYears(1);
            this.TitleLable.Content = viewTime.ToString("yyyy/MM");
            DateList.ItemsSource = GetDateList(viewTime);
            SetButtonState();
        }

        private void NextMonth(object sender, RoutedEventArgs e)
        {
            // AddMonths clamps the day to the target month's length. This does not affect the
            // grid, which uses only the year and month.
            viewTime = viewTime.AddMonths(1);
            this.TitleLable.Content = viewTime.ToString("yyyy/MM");
            DateList.ItemsSource = GetDateList(viewTime);
            SetButtonState();
        }

        private void PreYear(object sender, RoutedEventArgs e)
        {
            viewTime = viewTime.AddYears(-1);
            this.TitleLable.Content = viewTime.ToString("yyyy/MM");
            DateList.ItemsSource = GetDateList(viewTime);
            SetButtonState();

        }

        private void PreMonth(object sender, RoutedEventArgs e)
        {
            viewTime = viewTime.AddMonths(-1);
            this.TitleLable.Content = viewTime.ToString("yyyy/MM");
            DateList.ItemsSource = GetDateList(viewTime);
            SetButtonState();
        }

        /// <summary>
        /// 重绘视图
        /// </summary>
        public void ReLoadView()
        {
            // Discards any month the user navigated to and returns to the month of the current
            // selection.
            viewTime = SelectedStartDate;
            // Before a template is applied the parts are still null, so each step is skipped
            // instead of throwing.
            if (this.TitleLable != null)
            {
                this.TitleLable.Content = viewTime.ToString("yyyy/MM");
            }

            if (this.WeekList != null)
            {
                this.WeekList.ItemsSource = GetWeekList();
            }
            if (this.DateList != null)
            {
                this.DateList.ItemsSource = GetDateList(viewTime);
                // Rebuilding the grid creates fresh rows, so the week holding SelectedStartDate
                // has to be marked again.
                IsnextSelectWeek(viewTime);
            }
        }

        /// <summary>
        /// 判断该周是否选中
        /// </summary>
        /// <param name="dateTime"></param>
        private void IsnextSelectWeek(DateTime dateTime)
        {
            // Every item is cast to MWeekCollection, so ItemsSource must hold the list built by
            // GetDateList. The rows are disjoint seven-day spans, so at most one row contains the
            // date. That row becomes SelectWeek and is flagged IsSelected.
            if (this.DateList != null)
            {
                var items = this.DateList.ItemsSource;
                foreach (MWeekCollection week in items)
                {
                    bool isBreak = false;
                    foreach (MDate date in week.Collection)
                    {
                        // Compares only calendar dates, so a time of day carried in
                        // SelectedStartDate does not prevent the match.
                        if (date.Value.Date == dateTime.Date)
                        {
                            SelectWeek = week;
                            week.IsSelected = true;
                            isBreak = true;
                            break;
                        }
                        if (isBreak)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 当前周
        /// </summary>
        MWeekCollection SelectWeek;


        /// <summary>
        /// listview选中时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing ItemsSource or clearing the selection can leave nothing selected; that case
            // is ignored.
            if (DateList.SelectedItem == null)
            {
                return;
            }
            // Index 0 is the Monday and index 6 the Sunday of the chosen row, because every row is
            // built Monday to Sunday.
            DateTime startTime = (DateList.SelectedItem as MWeekCollection).Collection[0].Value;
            DateTime endTime = (DateList.SelectedItem as MWeekCollection).Collection[6].Value;

            if (StartDate != null)
            {
                // Clamps the start to StartDate when the week begins earlier. Example: StartDate
                // is a Wednesday and the user picks its week, so SelectedStartDate becomes that
                // Wednesday (with StartDate's time of day) instead of the Monday.
                if (startTime.Date < StartDate.Value.Date)
                {
                    SelectedStartDate = StartDate.Value;
                }
                else
                {
                    SelectedStartDate = startTime;
                }
            }
            else
            {
                SelectedStartDate = startTime;
            }

            if (EndDate != null)
            {
                // The end is clamped to EndDate when the week's Sunday is later. Otherwise it is
                // the Sunday of SelectedStartDate's week, which keeps the time of day
                // SelectedStartDate carries. Example: a start clamped to a Wednesday still ends on
                // that week's Sunday.
                if (endTime.Date > EndDate.Value.Date)
                {
                    SelectedEndDate = EndDate.Value;
                }
                else
                {
                    SelectedEndDate = DefaultEndDate(SelectedStartDate);
                }
            }
            else
            {
                SelectedEndDate = DefaultEndDate(SelectedStartDate);
            }

            // Raised only after both selected values are stored.
            if (SelectedDateChanged != null)
            {
                SelectedDateChanged(this, new RoutedEventArgs());
            }
        }



        /// <summary>
        /// Declared without initializers; both are assigned in the static constructor before any
        /// instance exists.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty, EndDateProperty;
    }
}
