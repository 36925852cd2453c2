/*
 * Shows a row of account, plan and group buttons and turns clicks on them into tree selections.
 * Callers push names and ids through ToSetNavigateBar or ToClear, which write them into one static
 * model shared by every helper instance and then redraw the buttons. When the tree select model is
 * not Single, the bar is collapsed and no click handlers are attached, although later updates
 * still change the hidden buttons.
 */
using Editor.Application.Manager;
using Editor.Domain.Common;
using System;
using System.Windows;
using System.Windows.Threading;
using Editor.Domain.Config;

namespace Editor.Application.MainWindow
{
    public class NavigateBarHelper
    {
        private NavigateBar MyUI;
        /// <summary>
        /// Static, so every NavigateBarHelper reads and writes the same names and ids, and the last
        /// caller's values win.
        /// </summary>
        static NavigateBarModel MyModel = new NavigateBarModel();

        public NavigateBarHelper(NavigateBar aControl)
        {
            try
            {
                // With a null control, MyUI stays unset and no handlers are attached.
                if (null != aControl)
                {
                    MyUI = aControl;
                    SubControlInit();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void SubControlInit()
        {
            try
            {
                // Returning here skips handler wiring, so in other modes the buttons never react
                // to clicks.
                if (EditorConfig.TreeSelectModel != TreeSelectModel.Single)
                {
                    //非名称模式，上方不需要导航栏
                    MyUI.Visibility = Visibility.Collapsed;
                    return;
                }

                MyUI.Button_Account.Click += new RoutedEventHandler(Button_Account_Click);
                MyUI.Button_Plan.Click += new RoutedEventHandler(Button_Plan_Click);
                MyUI.Button_Group.Click += new RoutedEventHandler(Button_Group_Click);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Group_Click(object sender, RoutedEventArgs e)
        {
            // Sends whatever GroupUUID was last stored, which is 0 after ToClear.
            MainManager.ToSelectTreeItem(MyModel.GroupUUID);
        }

        private void Button_Plan_Click(object sender, RoutedEventArgs e)
        {
            MainManager.ToSelectTreeItem(MyModel.PlanUUID);
        }

        private void Button_Account_Click(object sender, RoutedEventArgs e)
        {
            // The account button always sends -1 instead of the stored AccountUUID.
            MainManager.ToSelectTreeItem(-1);
        }

        /// <summary>
        /// With every default left in place, this behaves like ToClear. For example, ("A", 5, "P",
        /// 7) shows the account and plan buttons and the plan separator, and hides the group
        /// button.
        /// </summary>
        public void ToSetNavigateBar(string aAccountName = "",long aAccountUUID = 0, string aPlanName = "",long aPlanUUID = 0, string aGroupName = "", long aGroupUUID = 0)
        {
            try
            {
                MyModel.AccountName = aAccountName;
                MyModel.AccountUUID = aAccountUUID;

                MyModel.PlanName = aPlanName;
                MyModel.PlanUUID = aPlanUUID;

                MyModel.GroupName = aGroupName;
                MyModel.GroupUUID = aGroupUUID;

                UpdateHandler();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void ToClear()
        {
            try
            {
                MyModel.AccountName = "";
                MyModel.AccountUUID = 0;

                MyModel.PlanName = "";
                MyModel.PlanUUID = 0;

                MyModel.GroupName = "";
                MyModel.GroupUUID = 0;

                UpdateHandler();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void UpdateHandler()
        {
            try
            {
                // The UI changes run through InvokeHelper with the control and Normal dispatcher
                // priority. Each segment is shown or hidden only by its own id, so a group can
                // appear while the plan is hidden.
                InvokeHelper.Invoke(MyUI, () => {

                    //账户导航
                    if (MyModel.AccountUUID == 0)
                    {
                        // An id of 0 clears the text as well as collapsing the button, so no stale
                        // name remains.
                        MyUI.Button_Account.Content = "";
                        MyUI.Button_Account.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        MyUI.Button_Account.Content = MyModel.AccountName;
                        MyUI.Button_Account.Visibility = Visibility.Visible;
                    }

                    //计划导航
                    if (MyModel.PlanUUID == 0)
                    {
                        MyUI.Button_Plan.Content = "";
                        MyUI.Button_Plan.Visibility = Visibility.Collapsed;
                        // The separator is tied to the plan button so that no divider is left
                        // standing without a segment after it.
                        MyUI.Label_Plan_Spliter.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        MyUI.Button_Plan.Content = MyModel.PlanName;
                        MyUI.Button_Plan.Visibility = Visibility.Visible;
                        MyUI.Label_Plan_Spliter.Visibility = Visibility.Visible;
                    }

                    //单元导航
                    if (MyModel.GroupUUID == 0)
                    {
                        MyUI.Button_Group.Content = "";
                        MyUI.Button_Group.Visibility = Visibility.Collapsed;
                        MyUI.Label_Group_Spliter.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        MyUI.Button_Group.Content = MyModel.GroupName;
                        MyUI.Button_Group.Visibility = Visibility.Visible;
                        MyUI.Label_Group_Spliter.Visibility = Visibility.Visible;
                    }

                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
