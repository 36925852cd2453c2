/*
 * Lets the user pick a plan and then a group inside it, for the database named by MDBKey. The
 * constructor stores the key and an optional plan UUID to preselect, attaches the handlers, then
 * fills the plan list. Each plan selection reloads the group list with that plan's groups, and
 * this includes the preselection done at start-up. Save copies the chosen UUIDs into the public
 * return fields. It closes only when the group UUID is nonzero. Both list builders return an empty
 * collection unless the key matches MainManager.CurrentDBKey.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomTreeView;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Pro.ExControls.Windows;


namespace Editor.Application.Selector
{
    /// <summary>
    /// GroupSelector.xaml 的交互逻辑
    /// </summary>
    public partial class GroupSelector : PopupWindow
    {
        private DBKey MDBKey;
        private Int64 MPlanUuid;

        /// <summary>
        /// Starts at 0, and Save treats 0 as "no valid group chosen".
        /// </summary>
        public Int64 ReturnGroupuuid;
        /// <summary>
        /// Stays 0 when no plan item is selected at Save time.
        /// </summary>
        public Int64 ReturnPlanuuid = 0;
        public Boolean ReturnResult = false;

        public GroupSelector(DBKey aKey, Int64 aPlanUuid = 0)
        {
            MDBKey = aKey;
            MPlanUuid = aPlanUuid;
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Attached before InitDropboxGroup runs, so selecting the preselected plan there
            // already loads its groups.
            ComboBox_Plan.SelectionChanged += ComboBox_Plan_SelectionChanged;
            Button_Save.Click += Button_Save_Click;
            Button_Cancel.Click += Button_Cancel_Click;
            InitDropboxGroup();
        }

        private void Button_Cancel_Click(Object a, RoutedEventArgs b)
        {
            this.ReturnResult = false;
            this.Close();
        }

        private void Button_Save_Click(Object a, RoutedEventArgs b)
        {
            try
            {
                CommonControlItem vPlanItem = ComboBox_Plan.SelectedItem as CommonControlItem;
                if (vPlanItem != null)
                {
                    // The cast unboxes Value as an Int64. If Value holds any other type, the catch
                    // below only logs the error and the window stays open.
                    ReturnPlanuuid = (Int64)vPlanItem.Value;
                }
                CommonControlItem vItem = ComboBox_Group.SelectedItem as CommonControlItem;
                if (vItem != null)
                {
                    ReturnGroupuuid = (Int64)vItem.Value;
                }

                // A zero group UUID keeps the window open with a prompt. This happens when no
                // group was picked or when the picked item's value is 0.
                if (ReturnGroupuuid != 0)
                {
                    this.ReturnResult = true;
                    this.Close();
                }
                else
                {
                    MessageDialog.Show("提示", "请指定一个有效的分组!", MessageBoxButton.OK);
                }
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }

        private void ComboBox_Plan_SelectionChanged(object a, SelectionChangedEventArgs b)
        {
            try
            {
                CommonControlItem vItem = ComboBox_Plan.SelectedItem as CommonControlItem;
                if (vItem != null)
                {
                    Int64 vSelectPlanuuid = (Int64)vItem.Value;
                    // The group list is rebuilt from the store on every plan change, so any group
                    // chosen under the previous plan is discarded with the old items.
                    ObservableCollection<CommonControlItem> NDropboxGroup = GroupCombobox_ItemsSource(MDBKey, vSelectPlanuuid);
                    this.ComboBox_Group.ItemsSource = NDropboxGroup;

                }
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }

        private void InitDropboxGroup()
        {
            try
            {
                this.ComboBox_Group.SelectedValuePath = "Value";
                this.ComboBox_Group.DisplayMemberPath = "Text";
                this.ComboBox_Group.SelectedIndex = 0;
                this.ComboBox_Group.IsEditable = false;
                this.ComboBox_Plan.SelectedValuePath = "Value";
                this.ComboBox_Plan.DisplayMemberPath = "Text";
                this.ComboBox_Plan.SelectedIndex = 0;
                this.ComboBox_Plan.IsEditable = false;
                ObservableCollection<CommonControlItem> NDropboxPlan = PlanCombobox_ItemsSource(MDBKey);
                this.ComboBox_Plan.ItemsSource = NDropboxPlan;
                // With a plan UUID of 0, or one that matches no item, no plan is selected and
                // groups load only once the user picks a plan. If several items match, the last
                // one stays selected.
                if (MPlanUuid != 0 && this.ComboBox_Plan.Items != null)
                {
                    foreach (CommonControlItem xItem in this.ComboBox_Plan.Items)
                    {
                        if ((Int64)xItem.Value == MPlanUuid)
                        {
                            this.ComboBox_Plan.SelectedItem = xItem;
                        }
                    }
                }
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }

        internal static ObservableCollection<CommonControlItem> GroupCombobox_ItemsSource(DBKey aKey, Int64 aPlanUuid)
        {
            ObservableCollection<CommonControlItem> NCollection = new ObservableCollection<CommonControlItem>();
            try
            {
                // Lists groups only for the database that MainManager currently holds, comparing
                // the keys by their string form. A null key or any other key yields an empty list
                // instead of an error.
                if (aKey != null && aKey.ToString() == MainManager.CurrentDBKey.ToString())
                {
                    List<TreeViewNode> NGroupnodes = MainManager.GetTreeGroupNodes(aPlanUuid);
                    foreach (TreeViewNode xNode in NGroupnodes)
                    {
                        CommonControlItem NItem = new CommonControlItem();
                        NItem.Text = xNode.Data.Name;
                        NItem.Id = xNode.Data.ID;
                        // The node's UUID becomes the item's Value, which Save unboxes into
                        // ReturnGroupuuid. Text is what the combo box shows, because
                        // DisplayMemberPath is set to "Text".
                        NItem.Value = xNode.Data.UUID;
                        NCollection.Add(NItem);
                    }
                }

            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
            // After an exception, the collection is returned holding whatever items were added
            // before it.
            return NCollection;
        }

        internal static ObservableCollection<CommonControlItem> PlanCombobox_ItemsSource(DBKey aKey)
        {
            ObservableCollection<CommonControlItem> NCollection = new ObservableCollection<CommonControlItem>();
            try
            {
                // Uses the same current-database check as the group list. A mismatched or null key
                // gives an empty plan list, and then no group can be chosen.
                if (aKey != null && aKey.ToString() == MainManager.CurrentDBKey.ToString())
                {
                    List<TreeViewNode> NGroupnodes = MainManager.GetTreePlanNodes();
                    foreach (TreeViewNode xNode in NGroupnodes)
                    {
                        CommonControlItem NItem = new CommonControlItem();
                        NItem.Text = xNode.Data.Name;
                        NItem.Id = xNode.Data.ID;
                        NItem.Value = xNode.Data.UUID;
                        NCollection.Add(NItem);
                    }
                }

            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
            return NCollection;
        }
    }
}
