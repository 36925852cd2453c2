/*
 * Provides a templated month calendar control that shows a 6×7 grid of days plus a header row of
 * weekday labels. OnApplyTemplate looks up the named template parts, wires the navigation buttons
 * and day list, and fills both lists. The day grid is rebuilt by GetDayList for whichever month
 * tmpView holds; the year and month buttons move tmpView without touching SelectedDate. Picking a
 * day in the list clamps it to StartDate/EndDate, writes SelectedDate and raises
 * SelectedDateChanged. StartDate and EndDate also mark out-of-range cells as disabled and switch
 * the navigation buttons on or off through UpButton.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.ExControls.Controls.Date
{
    public class Calendar : Control
    {
        /// <summary>
        /// Names of the template parts looked up in OnApplyTemplate; a control template must name
        /// its elements with exactly these strings.
        /// </summary>
        const string PART_NEXT_MONTH_BUTTON = "PART_Next_Month_Button";
        const string PART_NEXT_YEAR_BUTTON = "PART_Next_Year_Button";
        const string PART_PRE_MONTH_BUTTON = "PART_Pre_Month_Button";
        const string PART_PRE_YEAR_BUTTON = "PART_Pre_Year_Button";
        const string PART_DAY_LISTBOX = "PART_Day_ListView";
        const string PART_WEEK_LISTBOX = "PART_Week_ListView";
		const string PART_TITLE_LABEL = "PART_Title_Label";
        Button btnNext, btnNextYear, btnPre, btnPreYear;
        ListView weekListView,dayListView;
        Label title;
        /// <summary>
        /// The month currently displayed, kept apart from SelectedDate so the user can browse other
        /// months without changing the selection; only the day-of-month is ignored when building
        /// the grid.
        /// </summary>
        DateTime tmpView;
        /// <summary>
        /// The grid item last flagged IsSelected, so its flag can be cleared when another day is
        /// picked.
        /// </summary>
        MDate selectedDay;

        public static readonly DependencyProperty SelectedDateProperty;
        public static readonly DependencyProperty StartDateProperty;
        public static readonly DependencyProperty EndDateProperty;
        public static readonly DependencyProperty FirstInWeekProperty;

        public event RoutedEventHandler SelectedDateChanged;

        static Calendar()
        {
            // The default SelectedDate is computed once, when the type's static constructor runs,
            // as the day before that moment, and the value keeps its time of day.
            SelectedDateProperty = DependencyProperty.Register("SelectedDate",
                typeof(DateTime), typeof(Calendar),
                new PropertyMetadata(DateTime.Now.AddDays(-1), SelectedDateChangedCallBack));
            StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime?), 
                typeof(Calendar), new PropertyMetadata(null));
            EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime?),
                typeof(Calendar), new PropertyMetadata(null));
            // FirstInWeek decides both the order of the weekday header and where each grid row
            // starts and ends.
            FirstInWeekProperty = DependencyProperty.Register("FirstInWeek", typeof(DayOfWeek), 
                typeof(Calendar), new PropertyMetadata(DayOfWeek.Monday, FirstInWeekChangedCallBack));
			// Tells WPF to look up the default style keyed by this type, which is where the
			// template with the named parts comes from.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Calendar), new FrameworkPropertyMetadata(typeof(Calendar)));
        }

        public override void OnApplyTemplate()
        {
            // When a template is applied again, the handlers on the parts found last time are
            // detached before the new parts are fetched.
            base.OnApplyTemplate();
            //先取消事件  
            if (btnNext != null)
            {
                btnNext.Click -= new RoutedEventHandler(BtnNext_Click);
            }

            if (btnPre != null)
            {
                btnPre.Click -= new RoutedEventHandler(BtnPre_Click);
            }

            if (btnNextYear != null)
            {
                btnNextYear.Click -= new RoutedEventHandler(BtnNextYear_Click);
            }

            if (btnPreYear != null)
            {
                btnPreYear.Click -= new RoutedEventHandler(BtnPreYear_Click);
            }

            if (weekListView != null)
            {
                weekListView.ItemsSource = null;
            }

            if (dayListView != null)
            {
                dayListView.ItemsSource = null;
                dayListView.SelectionChanged -= new SelectionChangedEventHandler(DayListView_SelectionChanged);
                dayListView.MouseLeftButtonDown += DayListView_MouseLeftButtonDown;
            }

            // All seven parts are required: each result is cast to its expected type and then used
            // without a null check below.
            btnPre = (Button)GetTemplateChild(PART_PRE_MONTH_BUTTON);
            btnNext = (Button)GetTemplateChild(PART_NEXT_MONTH_BUTTON);
            btnPreYear = (Button)GetTemplateChild(PART_PRE_YEAR_BUTTON);
            btnNextYear = (Button)GetTemplateChild(PART_NEXT_YEAR_BUTTON);
            weekListView = (ListView)GetTemplateChild(PART_WEEK_LISTBOX);
            dayListView = (ListView)GetTemplateChild(PART_DAY_LISTBOX);
            title = (Label)GetTemplateChild(PART_TITLE_LABEL);
            //添加事件  
            btnPre.Click += new RoutedEventHandler(BtnPre_Click);
            btnNext.Click += new RoutedEventHandler(BtnNext_Click);
            btnPreYear.Click += new RoutedEventHandler(BtnPreYear_Click);
            btnNextYear.Click += new RoutedEventHandler(BtnNextYear_Click);
            // Header first, then the day grid for the month of SelectedDate; InitSelectedDate must
            // run after the grid's ItemsSource is set because it walks that list.
            weekListView.ItemsSource = GetWeekList(this.FirstInWeek);
            dayListView.ItemsSource = GetDayList(this.SelectedDate);
            InitSelectedDate(this.SelectedDate);
            // The selection handler is attached only after the grid is filled and the initial item
            // flagged.
            dayListView.SelectionChanged += new SelectionChangedEventHandler(DayListView_SelectionChanged);
            title.Content = SelectedDate.ToString("yyyy年MM月");
            // Starts browsing at the month of SelectedDate and sets the navigation buttons for
            // that month.
            tmpView = SelectedDate;
            UpButton();
        }

        private void DayListView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine(e.OriginalSource);
        }

        #region 属性  

        /// <summary>  
        /// 选中的时间  
        /// </summary>
        public DateTime SelectedDate
        {
            get { return (DateTime)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        /// <summary>  
        /// 开始时间  
        /// </summary>  
        public DateTime? StartDate
        {
            get { return (DateTime?)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        /// <summary>  
        /// 结束时间  
        /// </summary>  
        public DateTime? EndDate
        {
            get { return (DateTime?)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        /// <summary>  
        /// 以周几为第一天  
        /// </summary>  
        public DayOfWeek FirstInWeek
        {
            get { return (DayOfWeek)GetValue(FirstInWeekProperty); }
            set { SetValue(FirstInWeekProperty, value); }
        }

        #endregion
        /// <summary>  
        /// 重新加载视图  
        /// </summary>  
        public void ReLoadView()
        {
            tmpView = SelectedDate;
            if (title != null)
            {
                title.Content = tmpView.ToString("yyyy年MM月");
            }
            if (weekListView != null)
            {
                weekListView.ItemsSource = GetWeekList(this.FirstInWeek);
            }

            if (dayListView != null)
            {
                dayListView.ItemsSource = GetDayList(tmpView);
                InitSelectedDate(tmpView);
            }

            // btnPre is checked because UpButton uses all four buttons, which are only set once
            // OnApplyTemplate has run.
            if (btnPre != null)
            {
                UpButton();
            }
        }

        /// <summary>
        /// Every write to SelectedDate, from code or from the day list, also moves the browsed
        /// month to the new date.
        /// </summary>
        private static void SelectedDateChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Calendar).tmpView = (d as Calendar).SelectedDate;
        }

        /// <summary>
        /// Rebuilds the header and the day grid for the new first weekday; the grid is built for
        /// SelectedDate's month rather than the currently browsed month.
        /// </summary>
        private static void FirstInWeekChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Calendar calendar = d as Calendar;
            if (calendar.weekListView != null)
            {
                calendar.weekListView.ItemsSource = calendar.GetWeekList((DayOfWeek)e.NewValue);
            }
            if (calendar.dayListView != null)
            {
                calendar.dayListView.ItemsSource = calendar.GetDayList(calendar.SelectedDate);
            }

        }

        /// <summary>
        /// Turns a clicked grid item into SelectedDate, clamped to the StartDate..EndDate range.
        /// For example, with StartDate March 10, clicking March 5 sets SelectedDate to StartDate
        /// itself (including its time of day), and the end check then keeps that value. Each
        /// assignment to SelectedDate also triggers SelectedDateChangedCallBack, so tmpView follows
        /// the result.
        /// </summary>
        private void DayListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early when the selection is cleared, which happens when ItemsSource is
            // replaced during month navigation.
            if (dayListView.SelectedItem == null) return;
            if (selectedDay != null) selectedDay.IsSelected = false;
            DateTime resDate = (dayListView.SelectedItem as MDate).Value;
            if (StartDate.HasValue)
            {
                if (resDate.Date < StartDate.Value.Date)
                {
                    // resDate is replaced with the clamped value too, so the EndDate check below
                    // compares the clamped date rather than the clicked one.
                    SelectedDate = resDate = StartDate.Value;
                }
                else
                {
                    SelectedDate = resDate;
                }
            }
            else
            {
                SelectedDate = resDate;
            }
            if (EndDate.HasValue)
            {
                if (resDate.Date > EndDate.Value.Date)
                {
                    SelectedDate = EndDate.Value;
                }
                else
                {
                    SelectedDate = resDate;
                }
            }
            else
            {
                SelectedDate = resDate;
            }
            // Raised after SelectedDate has its final value, with this control as the sender.
            if (SelectedDateChanged != null)
                SelectedDateChanged(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Finds the first grid item whose date equals start's date, ignoring the time of day, and
        /// marks it selected; if that date is not in the grid, nothing is marked and selectedDay
        /// keeps its old value. Requires dayListView.ItemsSource to be the List&lt;MDate&gt; built
        /// by GetDayList, since the cast would otherwise yield null.
        /// </summary>
        private void InitSelectedDate(DateTime start)
        {
            foreach (var item in dayListView.ItemsSource as List<MDate>)
            {
                if (item.Value.Date == start.Date)
                {
                    selectedDay = item;
                    item.IsSelected = true;
                    break;
                }

            }
        }
        /// <summary>
        /// Builds the seven weekday header entries in display order, starting at firstInWeek and
        /// wrapping around; each case lists the same seven days rotated.
        /// </summary>
        private IEnumerable<MWeek> GetWeekList(DayOfWeek firstInWeek)
        {
            List<MWeek> list = new List<MWeek>();
            switch (firstInWeek)
            {
                case DayOfWeek.Tuesday:
                    {
                        list.Add(new MWeek { Text = "二", Value = DayOfWeek.Tuesday });
                        list.Add(new MWeek { Text = "三", Value = DayOfWeek.Wednesday });
                        list.Add(new MWeek { Text = "四", Value = DayOfWeek.Thursday });
                        list.Add(new MWeek { Text = "五", Value = DayOfWeek.Friday });
                        list.Add(new MWeek { Text = "六", Value = DayOfWeek.Saturday });
                        list.Add(new MWeek { Text = "日", Value = DayOfWeek.Sunday });
                        list.Add(new MWeek { Text = "一", Value = DayOfWeek.Monday });
                        break;
                    }
                case DayOfWeek.Wednesday:
                    {
                        list.Add(new MWeek { Text = "三", Value = DayOfWeek.Wednesday });
                        list.Add(new MWeek { Text = "四", Value = DayOfWeek.Thursday });
                        list.Add(new MWeek { Text = "五", Value = DayOfWeek.Friday });
                        list.Add(new MWeek { Text = "六", Value = DayOfWeek.Saturday });
                        list.Add(new MWeek { Text = "日", Value = DayOfWeek.Sunday });
                        list.Add(new MWeek { Text = "一", Value = DayOfWeek.Monday });
                        list.Add(new MWeek { Text = "二", Value = DayOfWeek.Tuesday });
                        break;
                    }
                case DayOfWeek.Thursday:
                    {
                        list.Add(new MWeek { Text = "四", Value = DayOfWeek.Thursday });
                        list.Add(new MWeek { Text = "五", Value = DayOfWeek.Friday });
                        list.Add(new MWeek { Text = "六", Value = DayOfWeek.Saturday });
                        list.Add(new MWeek { Text = "日", Value = DayOfWeek.Sunday });
                        list.Add(new MWeek { Text = "一", Value = DayOfWeek.Monday });
                        list.Add(new MWeek { Text = "二", Value = DayOfWeek.Tuesday });
                        list.Add(new MWeek { Text = "三", Value = DayOfWeek.Wednesday });
                        break;
                    }
                case DayOfWeek.Friday:
                    {
                        list.Add(new MWeek { Text = "五", Value = DayOfWeek.Friday });
                        list.Add(new MWeek { Text = "六", Value = DayOfWeek.Saturday });
                        list.Add(new MWeek { Text = "日", Value = DayOfWeek.Sunday });
                        list.Add(new MWeek { Text = "一", Value = DayOfWeek.Monday });
                        list.Add(new MWeek { Text = "二", Value = DayOfWeek.Tuesday });
                        list.Add(new MWeek { Text = "三", Value = DayOfWeek.Wednesday });
                        list.Add(new MWeek { Text = "四", Value = DayOfWeek.Thursday });
                        break;
                    }
                case DayOfWeek.Saturday:
                    {
                        list.Add(new MWeek { Text = "六", Value = DayOfWeek.Saturday });
                        list.Add(new MWeek { Text = "日", Value = DayOfWeek.Sunday });
                        list.Add(new MWeek { Text = "一", Value = DayOfWeek.Monday });
                        list.Add(new MWeek { Text = "二", Value = DayOfWeek.Tuesday });
                        list.Add(new MWeek { Text = "三", Value = DayOfWeek.Wednesday });
                        list.Add(new MWeek { Text = "四", Value = DayOfWeek.Thursday });
                        list.Add(new MWeek { Text = "五", Value = DayOfWeek.Friday });
                        break;
                    }
                case DayOfWeek.Sunday:
                    {
                        list.Add(new MWeek { Text = "日", Value = DayOfWeek.Sunday });
                        list.Add(new MWeek { Text = "一", Value = DayOfWeek.Monday });
                        list.Add(new MWeek { Text = "二", Value = DayOfWeek.Tuesday });
                        list.Add(new MWeek { Text = "三", Value = DayOfWeek.Wednesday });
                        list.Add(new MWeek { Text = "四", Value = DayOfWeek.Thursday });
                        list.Add(new MWeek { Text = "五", Value = DayOfWeek.Friday });
                        list.Add(new MWeek { Text = "六", Value = DayOfWeek.Saturday });
                        break;
                    }
                case DayOfWeek.Monday:
                    {
                        list.Add(new MWeek { Text = "一", Value = DayOfWeek.Monday });
                        list.Add(new MWeek { Text = "二", Value = DayOfWeek.Tuesday });
                        list.Add(new MWeek { Text = "三", Value = DayOfWeek.Wednesday });
                        list.Add(new MWeek { Text = "四", Value = DayOfWeek.Thursday });
                        list.Add(new MWeek { Text = "五", Value = DayOfWeek.Friday });
                        list.Add(new MWeek { Text = "六", Value = DayOfWeek.Saturday });
                        list.Add(new MWeek { Text = "日", Value = DayOfWeek.Sunday });
                        break;
                    }
            }
            return list;
        }
        /// <summary>
        /// Builds exactly 42 cells (six rows of seven) for the month containing time. For March
        /// 2024 with FirstInWeek Monday: March 1 is a Friday, so February 26–29 are put in front,
        /// then March 1–31; March 31 is a Sunday, the last weekday, so no trailing days are added;
        /// that makes 35, and one more week (April 1–7) brings it to 42.
        /// </summary>
        private IEnumerable<MDate> GetDayList(DateTime time)
        {
            List<MDate> list = new List<MDate>();
            DateTime head = GetHead(time);
            DateTime end = GetEnd(time);
            // Leading days from the previous month are inserted at index 0 while walking
            // backwards, so they end up in ascending order; the loop stops once a day that falls
            // on FirstInWeek has been inserted.
            if (head.DayOfWeek != this.FirstInWeek)
            {
                DateTime temp = head.AddDays(-1);
                MDate res = new MDate
                {
                    Text = temp.Day.ToString(),
                    Value = temp,
                    OtherMonth = true
                };
                list.Insert(0, res);
                while (temp.DayOfWeek != this.FirstInWeek)
                {
                    temp = temp.AddDays(-1);
                    res = new MDate
                    {
                        Text = temp.Day.ToString(),
                        Value = temp,
                        OtherMonth = true
                    };
                    list.Insert(0, res);
                }
            }
            // The first of the month is added before the loop because the loop adds the day after
            // temp2 each time. head and end carry the same time of day as time, so the inequality
            // test reaches end exactly.
            list.Add(new MDate { Text = head.Day.ToString(), Value = head });
            DateTime temp2 = head;
            while (temp2 != end)
            {
                temp2 = temp2.AddDays(1);
                if (temp2.Date == DateTime.Now.Date)
                {
                    list.Add(new MDate { Text = temp2.Day.ToString(), Value = temp2, OtherMonth = false, IsToday = true });
                }
                else
                {
                    list.Add(new MDate { Text = temp2.Day.ToString(), Value = temp2, OtherMonth = false });
                }
            }
            // Trailing days from the next month fill the last row up to the weekday just before
            // FirstInWeek.
            DayOfWeek last = GetLastDayOfWeek();
            DateTime temp3 = end;
            if (end.DayOfWeek == last)
            {
            }
            else
            {
                temp3 = temp3.AddDays(1);
                list.Add(new MDate { Text = temp3.Day.ToString(), Value = temp3, OtherMonth = true });
                while (temp3.DayOfWeek != last)
                {
                    temp3 = temp3.AddDays(1);
                    list.Add(new MDate { Text = temp3.Day.ToString(), Value = temp3, OtherMonth = true });
                }
            }
            // Leading days plus month days plus trailing days always form whole weeks, so padding
            // one full week at a time lands on exactly 42 (four to six weeks before padding).
            while (list.Count < 42)
            {
                for (int i = 0; i < 7; i++)
                {
                    temp3 = temp3.AddDays(1);
                    list.Add(new MDate { Text = temp3.Day.ToString(), Value = temp3, OtherMonth = true });
                }
            }
            // Marks every cell whose date lies before StartDate or after EndDate as disabled,
            // comparing dates only.
            for (int i = 0; i < 6; i++)
            {
                for (int r = 0; r < 7; r++)
                {
                    MDate item = list[i * 7 + r];
                    if (StartDate.HasValue)
                    {
                        if (item.Value.Date < StartDate.Value.Date)
                        {
                            item.Disable = true;
                        }
                    }
                    if (EndDate.HasValue)
                    {
                        if (item.Value.Date > EndDate.Value.Date)
                        {
                            item.Disable = true;
                        }
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// The four navigation handlers move tmpView by a year or a month, update the title,
        /// rebuild only the day grid and re-evaluate the buttons; SelectedDate is left unchanged.
        /// </summary>
        private void BtnPreYear_Click(object sender, RoutedEventArgs e)
        {
            tmpView = tmpView.AddYears(-1);
            title.Content = tmpView.ToString("yyyy年MM月");
            dayListView.ItemsSource = GetDayList(tmpView);
            UpButton();
        }

        private void BtnNextYear_Click(object sender, RoutedEventArgs e)
        {
            tmpView = tmpView.AddYears(1);
            title.Content = tmpView.ToString("yyyy年MM月");
            dayListView.ItemsSource = GetDayList(tmpView);
            UpButton();
        }

        private void BtnPre_Click(object sender, RoutedEventArgs e)
        {
            tmpView = tmpView.AddMonths(-1);
            title.Content = tmpView.ToString("yyyy年MM月");
            dayListView.ItemsSource = GetDayList(tmpView);
            UpButton();
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            tmpView = tmpView.AddMonths(1);
            title.Content = tmpView.ToString("yyyy年MM月");
            dayListView.ItemsSource = GetDayList(tmpView);
            UpButton();
        }

        /// <summary>
        /// Returns the first of time's month with the same time of day, e.g. March 17 becomes
        /// AddDays(-16), which is March 1.
        /// </summary>
        private DateTime GetHead(DateTime time)
        {
            return time.AddDays(1 - time.Day);
        }

        /// <summary>
        /// First of the month, plus one month, minus one day: for February 2024 that is March 1
        /// minus a day, February 29.
        /// </summary>
        private DateTime GetEnd(DateTime time)
        {
            DateTime head = time.AddDays(1 - time.Day);
            head = head.AddMonths(1);
            return head.AddDays(-1);
        }

        /// <summary>
        /// Returns the weekday just before FirstInWeek, which is the last column of each grid row.
        /// </summary>
        private DayOfWeek GetLastDayOfWeek()
        {
            DayOfWeek lastDay = DayOfWeek.Sunday;
            switch (FirstInWeek)
            {
                case DayOfWeek.Monday:
                    { lastDay = DayOfWeek.Sunday; break; }
                case DayOfWeek.Tuesday:
                    { lastDay = DayOfWeek.Monday; break; }

                case DayOfWeek.Wednesday:
                    { lastDay = DayOfWeek.Tuesday; break; }

                case DayOfWeek.Thursday:
                    { lastDay = DayOfWeek.Wednesday; break; }

                case DayOfWeek.Friday:
                    { lastDay = DayOfWeek.Thursday; break; }

                case DayOfWeek.Saturday:
                    { lastDay = DayOfWeek.Friday; break; }

                case DayOfWeek.Sunday:
                    { lastDay = DayOfWeek.Saturday; break; }
            }
            return lastDay;
        }

        /// <summary>
        /// Enables backward navigation only while the browsed month is after StartDate's month, and
        /// forward navigation only while it is before EndDate's month. Example: StartDate in May
        /// 2023 and tmpView in July 2023 gives previous-year disabled (2023 is not greater than
        /// 2023) and previous-month enabled (7 &gt; 5). When a bound is null, the matching buttons
        /// keep whatever state they already have.
        /// </summary>
        private void UpButton()
        {
            if (StartDate.HasValue)
            {

                btnPreYear.IsEnabled = tmpView.Year > StartDate.Value.Year;
                // The month is compared on its own only when the years are equal, which the ||
                // with the year result ensures when tmpView is not earlier than StartDate's year.
                btnPre.IsEnabled = btnPreYear.IsEnabled || tmpView.Month > StartDate.Value.Month;
            }

            if (EndDate.HasValue)
            {
                btnNextYear.IsEnabled = tmpView.Year < EndDate.Value.Year;
                btnNext.IsEnabled = btnNextYear.IsEnabled || tmpView.Month < EndDate.Value.Month;
            }
        }
    }
}
