/*
 * Modal picker that lists the plans of one database key in a combo box and returns the chosen
 * plan's UUID. The constructor stores the key, wires the two buttons and fills the list through
 * GetPlanList. GetPlanList reads plans from the main window's tree, but only when the key matches
 * the current database. Otherwise it returns an empty list. After the window closes, callers read
 * ReturnResult and ReturnPlanuuid.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Domain.Config;
using Editor.Domain.CommEnum;
using Editor.Application.MainWindow;
using System.Collections.ObjectModel;
using Pro.ExControls.Windows;

namespace Editor.Application.Selector {
    /// <summary>
    /// PlanSelector.xaml 的交互逻辑
    /// </summary>
    public partial class PlanSelector : PopupWindow {

        /// <summary>
        /// Read by the caller after the window closes. They are true and nonzero only after Save
        /// succeeds with a plan selected.
        /// </summary>
        public bool ReturnResult = false;
        public long ReturnPlanuuid = 0;
        DBKey dbKey_;

        #region 构造

        public PlanSelector(DBKey aKey) {
            dbKey_ = aKey;
            InitializeComponent();

            // The window is centred over the application's main window.
            Owner = System.Windows.Application.Current.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // 按钮事件
            Button_Save.Click += Button_Save_Click;
            Button_Cancel.Click += Button_Cancel_Click;

            LoadPlanList();
        }

        /// <summary>
        /// 取消
        /// </summary>
        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            Close();
        }

        /// <summary>
        /// 确定
        /// </summary>
        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try {
                CommonControlItem ccIetm = ComboBox_Plan.SelectedItem as CommonControlItem;
                if(ccIetm != null) {
                    // Value holds the plan UUID stored by GetPlanList, and the cast to long
                    // requires that stored value to be a boxed long.
                    ReturnPlanuuid = (long)ccIetm.Value;
                }
                // With nothing selected, ReturnPlanuuid keeps its earlier value, 0 at first, so a
                // prompt is shown and the window stays open.
                if(ReturnPlanuuid != 0) {
                    ReturnResult = true;
                    Close();
                } else {
                    MessageDialog.Show("提示", "请选择计划", MessageBoxButton.OK);
                    return;
                }
            } catch(Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 加载计划

        /// <summary>
        /// 加载计划选择列表
        /// </summary>
        void LoadPlanList() {
            try {
                // The items are CommonControlItem, so Text is displayed and Value (the UUID) is
                // the selected value.
                ComboBox_Plan.SelectedValuePath = "Value";
                ComboBox_Plan.DisplayMemberPath = "Text";
                ComboBox_Plan.SelectedIndex = 0;
                ComboBox_Plan.IsEditable = false;
                ObservableCollection<CommonControlItem> apiPlans = GetPlanList(dbKey_);
                ComboBox_Plan.ItemsSource = apiPlans;
            } catch(Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取计划列表
        /// </summary>
        internal static ObservableCollection<CommonControlItem> GetPlanList(DBKey aKey) {
            ObservableCollection<CommonControlItem> ret = new ObservableCollection<CommonControlItem>();

            //检测激活列表数据
            try {
                // The keys are compared by their string form. A null key or a different database
                // yields an empty list, because only the active tree's plans are available.
                if(aKey != null && aKey.ToString() == MainManager.CurrentDBKey.ToString()) {
                    IList<Editor.Application.CustomControls.CustomTreeView.TreeViewNode> treeDataArray = MainManager.GetTreePlanNodes();
                    // The plans keep the tree's node order, and each one supplies Name, ID and
                    // UUID.
                    foreach(Editor.Application.CustomControls.CustomTreeView.TreeViewNode item in treeDataArray) {
                        CommonControlItem c1 = new CommonControlItem();
                        c1.Text = item.Data.Name;
                        c1.Id = item.Data.ID;
                        c1.Value = item.Data.UUID;
                        ret.Add(c1);
                    }
                }
            } catch(Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
            return ret;
        }

        #endregion
	}
}
