/*
 * Shows a caller-owned list of column entries in a grid and lets the user reorder them with two
 * buttons or by dragging, and toggle each entry's visibility. Every change goes straight into the
 * shared collection, and the grid is bound to it, so rows move as soon as items are removed and
 * reinserted. After each completed move, ReSetIndex renumbers the items. A drag starts in
 * MouseMove, reorders the list live in DragOver, and ends in Drop. Save and Cancel only set
 * DialogResult; nothing is copied back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.CodeDom.Compiler;
using Pro.ExControls.Windows;
using System.Collections.ObjectModel;
using Pro.ExControls.Controls;
using Editor.Domain.Common;
using System.ComponentModel;

namespace Editor.Application.AppSystem
{
	/// <summary>
	/// SystemColumnOption.xaml 的交互逻辑
	/// </summary>
	public partial class SystemColumnOption : PopupWindow
	{
        /// <summary>
        /// The caller's own collection, not a copy; every reorder and visibility toggle lands in it
        /// directly.
        /// </summary>
        private ObservableCollection<ColumnItem> mItemCollection;

        /// <summary>
        /// The dialog edits the caller's items in place; the caller reads them back when
        /// ShowDialog returns true.
        /// </summary>
        public SystemColumnOption(ref ObservableCollection<ColumnItem> aItems)
        {
            InitializeComponent();
            mItemCollection = aItems;
            // Binding to the same collection means each Remove/Insert pair below moves the row on
            // screen at once.
            DataGrid_Columns.ItemsSource = mItemCollection;
        }

        private void Label_Warning_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Clicking the warning label clears its text.
            Label_Warning.Content = "";
        }
        private void up_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected item one position later, e.g. from index 2 of 5 to index 3; the
            // last item stays put. A null selection skips the move but still reselects and
            // renumbers.
            var item = this.DataGrid_Columns.SelectedItem as ColumnItem;
            if (item != null)
            {
                int index = DataGrid_Columns.Items.IndexOf(item);
                if (index < mItemCollection.Count - 1)
                {
                    mItemCollection.Remove(item);
                    mItemCollection.Insert(index + 1, item);
                }
            }
            // Removing the item takes it out of the grid's selection, so it is selected again to
            // keep the highlight on the moved row.
            DataGrid_Columns.SelectedItem = item;
            ReSetIndex();
        }

        private void down_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected item one position earlier, e.g. from index 3 to index 2; the item
            // at index 0 stays put.
            var item = this.DataGrid_Columns.SelectedItem as ColumnItem;
            if (item != null)
            {
                int index = DataGrid_Columns.Items.IndexOf(item);
                if (index > 0)
                {
                    mItemCollection.Remove(item);
                    mItemCollection.Insert(index - 1, item);
                }
            }
            DataGrid_Columns.SelectedItem = item;
            ReSetIndex();
        }

        /// <summary>
        /// DragOver has already placed the item, so Drop only clears the drag flag and renumbers. A
        /// drop outside the grid's hit area leaves both undone.
        /// </summary>
        private void DataGrid_Columns_Drop(object sender, DragEventArgs e)
        {
            try
            {
                Point p = e.GetPosition(DataGrid_Columns);
                if(VisualTreeHelper.HitTest(this.DataGrid_Columns, p)==null)
                {
                    return;
                }
                ((ColumnItem)e.Data.GetData(typeof(ColumnItem))).Draging = false;
                ReSetIndex();
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error("columnsOption Item mouse Release error :",ex);
            }
        }

        /// <summary>
        /// Reorders live while the pointer moves over another row. The dragged item takes the
        /// hovered row's slot, and the hovered row shifts toward the dragged item's old position.
        /// </summary>
        private void DataGrid_Columns_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                Point p = e.GetPosition(DataGrid_Columns);
                var result = VisualTreeHelper.HitTest(this.DataGrid_Columns, p);
                if (result == null)
                {
                    return;
                }
                ColumnItem dropItem = e.Data.GetData(typeof(ColumnItem)) as ColumnItem;
                if (dropItem == null)
                {
                    return;
                }
                DataGridRow row = Helpers.VisualTreeHelperExtensions.FindVisualParent<DataGridRow>(result.VisualHit);
                if (row == null)
                {
                    return;
                }
                ColumnItem curItem = (ColumnItem)row.DataContext;
                if (curItem == dropItem)
                {
                    return;
                }
                // Example: hovering index 1 while dragging index 3 removes the dragged item and
                // inserts it at 1, so the hovered row drops to 2. Hovering index 3 from index 1:
                // after the removal the hovered row is at 2, so inserting at 2+1 puts the dragged
                // item right after it. IndexOf is read again after Remove for this reason.
                if (DataGrid_Columns.Items.IndexOf(curItem) < DataGrid_Columns.Items.IndexOf(dropItem))
                {
                    mItemCollection.Remove(dropItem);
                    mItemCollection.Insert(DataGrid_Columns.Items.IndexOf(curItem), dropItem);
                }
                else
                {
                    mItemCollection.Remove(dropItem);
                    mItemCollection.Insert(DataGrid_Columns.Items.IndexOf(curItem) + 1, dropItem);
                }
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error("columnsOption drop over error :",ex);
            }
        }


        private void DataGrid_Columns_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts only with the left button held, over a cell that is not being
                // edited, on the row that is already selected.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    Point p = e.GetPosition(DataGrid_Columns);
                   var result= VisualTreeHelper.HitTest(this.DataGrid_Columns, p);
                   if (result==null)
                   {
                       return;
                   }
                   DataGridCell cell = Helpers.VisualTreeHelperExtensions.FindVisualParent<DataGridCell>(result.VisualHit);
                   if (cell == null || cell.IsEditing)
                   {
                       return;
                   }
                   DataGridRow row = Helpers.VisualTreeHelperExtensions.FindVisualParent<DataGridRow>(result.VisualHit);
                   if (row == null|| row.DataContext!=DataGrid_Columns.SelectedItem)
                   {
                       return;
                   }
                   ColumnItem dragingItem = row.DataContext as ColumnItem;
                   dragingItem.Draging = true;
                   DataObject data = new DataObject(dragingItem);
                   // DoDragDrop runs until the drop finishes or is cancelled, while DragOver and
                   // Drop fire on the grid.
                   DragDrop.DoDragDrop(DataGrid_Columns, data, DragDropEffects.Move);
                }
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error("columnsOption mouse move error :",ex);
            }
        }

        private void CheckBox_SetDefault_Checked(object sender, RoutedEventArgs e)
        {
            // A checked box locks the grid, so the order and visibility cannot be edited while
            // defaults are chosen.
            if(CheckBox_SetDefault.IsChecked.Value)
            {
                DataGrid_Columns.IsEnabled = false;
            }
            else
            {
                DataGrid_Columns.IsEnabled = true;
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog; ShowDialog returns this value to the caller.
            this.DialogResult = false;
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        /// <summary>
        /// Numbers items from 1 in their current order, e.g. three items get 1, 2, 3.
        /// </summary>
        private void ReSetIndex()
        {
            int index = 0;
            foreach(var item in mItemCollection)
            {
                item.Index = index + 1;
                index++;
            }
        }

        private void BoxLabel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The label's Tag holds its row's item; each click flips that item's IsShow flag.
            BoxLabel box = sender as BoxLabel;
            if (box != null)
            {
                ColumnItem item = box.Tag as ColumnItem;
                item.IsShow = !item.IsShow;
            }
        }
    }
}
