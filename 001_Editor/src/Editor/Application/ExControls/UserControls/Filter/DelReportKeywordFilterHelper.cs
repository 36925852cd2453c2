/*
 * Fills a control's ListView with one item per EDelRepeatKeywordType value and reports which value
 * the user clicks. The constructor builds the items and binds them as the list's ItemsSource.
 * Releasing the left mouse button on an item raises DelFilter with the selected value, then
 * CloseFilter. ShowRpt switches the marker-named items on or off; they start disabled. Each step
 * logs exceptions instead of throwing them.
 */
using Editor.Domain.CommEnum;
using Pro.Common;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Editor.Application.ExControls.UserControls.Filter
{
    public class DelReportKeywordFilterHelper
    {
        #region . Private Member .

        private DelRepeatKeywordFilter mControl;
        /// <summary>
        /// Each helper instance keeps its own list of items for its control.
        /// </summary>
        private ObservableCollection<ListViewItem> mListViewItems = new ObservableCollection<ListViewItem>();

        #endregion . Private Member .

        #region . Public Events .

        /// <summary>
        /// Both callbacks are public fields, so callers assign them after construction; an unset
        /// field is skipped.
        /// </summary>
        public System.Action CloseFilter;
        public System.Action<EDelRepeatKeywordType> DelFilter;

        #endregion . Public Events .

        #region . Public Method .

        /// <summary>
        /// 下拉框操作类构造
        /// </summary>
        public DelReportKeywordFilterHelper(DelRepeatKeywordFilter aControl)
        {
            mControl = aControl;
            InitDelFilter();
        }

        public void ShowRpt(bool aShow)
        {
            try
            {
                foreach (ListViewItem item in mListViewItems)
                {
                    // Tag holds the enum value, so ToString gives the member name, and only
                    // members whose names contain the marker text are affected.
                    if (item.Tag.ToString().Contains("需要输出关键词"))
                    {
                        item.IsEnabled = aShow;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion . Public Method .

        #region . Private Member .

        private void InitDelFilter()
        {
            InitListViewItems();
            // The collection holds ListViewItem objects themselves, so SelectedItem is the item
            // and not a wrapped data value.
            mControl.ListView_DelFilter.ItemsSource = mListViewItems;
        }

        private void MenuItemDelFilter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListViewItem selectedItem = null;
                // Unknown is passed to DelFilter when nothing is selected or the Tag is not an
                // EDelRepeatKeywordType, so a listener still gets a call.
                EDelRepeatKeywordType selectType = EDelRepeatKeywordType.Unknown;
                if (mControl.ListView_DelFilter.SelectedItem != null)
                {
                    // The handler reads the list's current selection rather than the sender.
                    var item = mControl.ListView_DelFilter.SelectedItem;
                    if (item is ListViewItem)
                    {
                        selectedItem = item as ListViewItem;
                    }
                }
                if (selectedItem != null)
                {
                    if (selectedItem.Tag != null && selectedItem.Tag is EDelRepeatKeywordType)
                    {
                        selectType = (EDelRepeatKeywordType)selectedItem.Tag;
                    }
                }
                // DelFilter runs before CloseFilter, so the listener sees the choice before the
                // filter is closed.
                if (DelFilter != null)
                {
                    DelFilter(selectType);
                }
                if (CloseFilter != null)
                {
                    CloseFilter();
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 初始化显示下拉框列项
        /// </summary>
        private void InitListViewItems()
        {
            try
            {
                // Clearing first keeps a rebuild from adding a second set of items.
                if (mListViewItems.Count > 0)
                {
                    mListViewItems.Clear();
                }
                foreach (EDelRepeatKeywordType s in System.Enum.GetValues(typeof(EDelRepeatKeywordType)))
                {
                    ListViewItem item = new ListViewItem();
                    // The shown text comes from GetAttachBinderData, while Tag keeps the enum
                    // value that the click handler and ShowRpt read.
                    item.Content = s.GetAttachBinderData();
                    item.Tag = s;
                    // Marker-named items stay disabled until ShowRpt(true) enables them.
                    if (item.Tag.ToString().Contains("需要输出关键词"))
                    {
                        item.IsEnabled = false;
                    }
                    else
                    {
                        item.IsEnabled = true;
                    }
                    // Every item gets the same handler.
                    item.MouseLeftButtonUp += new MouseButtonEventHandler(MenuItemDelFilter_MouseLeftButtonUp);
                    mListViewItems.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion . Private Member .
    }
}
