/*
 * Provides a date range picker whose two selected dates are turned into an ordered pair of filter
 * items. The constructor preselects one day back from now as start and now as end, and
 * GetFilterDate reads the pickers on each call, so callers always get the current selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// DateFilter.xaml 的交互逻辑
    /// </summary>
    public partial class DateFilter : UserControl
    {
        public DateFilter()
        {
            InitializeComponent();
            // Defaults give a range from one day back to now.
            DatePicker_StartDate.SelectedDate = DateTime.Now.AddDays(-1);
            DatePicker_EndDate.SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// Returns start and end in ascending order, swapping them if the user picked them
        /// reversed. Returns null when no start date or no end date is set.
        /// </summary>
        public List<FilterItem> GetFilterDate()
        {
            // Null, not an empty list, signals a missing bound, so callers must check for null.
            List<FilterItem> filter = null;
            if (DatePicker_StartDate.SelectedDate == null || DatePicker_EndDate.SelectedDate == null)
            {
                //缺少开始日期或结束日期
                return filter;
            }

            filter = new List<FilterItem>();

            // Both start and end dates are set here.
            if (DateTime.Compare(DatePicker_StartDate.SelectedDate.Value, DatePicker_EndDate.SelectedDate.Value) > 0)
            {
                filter.Add(
                    new FilterItem()
                    {
                        Value = DatePicker_EndDate.SelectedDate,
                        Text = DatePicker_EndDate.SelectedDate.Value.ToString("yyyy-MM-dd 00:00:00")
                    });
                filter.Add(
                    new FilterItem()
                    {
                        Value = DatePicker_StartDate.SelectedDate,
                        Text = DatePicker_StartDate.SelectedDate.Value.ToString("yyyy-MM-dd 00:00:00"),
                    });
            }
            else
            {
                filter.Add(
                    new FilterItem()
                    {
                        Value = DatePicker_StartDate.SelectedDate,
                        Text = DatePicker_StartDate.SelectedDate.Value.ToString("yyyy-MM-dd 00:00:00")
                    });
                filter.Add(
                    new FilterItem()
                    {
                        Value = DatePicker_EndDate.SelectedDate,
                        Text = DatePicker_EndDate.SelectedDate.Value.ToString("yyyy-MM-dd 00:00:00"),
                    });
            }


            return filter;
        }
    }
}
