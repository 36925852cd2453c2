/*
 * Coordinates the editor main window by wrapping each of its panels (tree, navigation bar, title,
 * center grid, quick actions, back-task bar) in a helper and forwarding calls from the rest of the
 * application to those helpers. Selecting an account goes through ToLoadAccountData, which queues
 * a task on a LIFO timer. The timer calls ToExcuteAccountTask, which clears the panels and hands
 * the account to ToAccountLoading. That method upgrades the account database, initialises data and
 * cache, and starts an asynchronous tree load. When the tree finishes, ToTaskLoadEdit shows the
 * center grid and starts the background report and info fetches. The helpers are built once in the
 * constructor and shared by every later call, so the forwarding methods rely on construction
 * having succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Editor.Domain.Common;
using Editor.Application.CustomControls.CustomTreeView;
using Editor.BLL.EditorDB;
using Editor.BLL;
using Editor.Domain.CommEnum;
using Editor.Application.Manager;
using log4net;
using Editor.Application.Operate;
using Editor.BLL.Factory;
using Editor.Application.Operate.ActionPanel;
using Editor.Domain.SQL.Model;
using Editor.Domain.Common.TaskQueue;
using System.Windows.Threading;
using Editor.Domain.Common.Filter;
using Factory = Editor.BLL.Factory;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// One instance serves one EditorWindow: it owns the panel helpers and handles the window's
    /// visibility event and two of its button clicks.
    /// </summary>
    public class EditorWindowHelper
    {
        #region  * 声明

        private EditorWindow mEditorWindow;
        private AccountTitleHelper mAccountTitleHelper;
        private BackTaskBar.BackTaskBarHelper mBackTaskBarHelper;
        private CenterGridHelper mCenterGridHelper;
        private NavigateTreeHelper mNavigateTreeHelper;
        private NavigateBarHelper mNavigateBarHelper;
        private QuickActionHelper mQuickActionHelper;
        /// <summary>
        /// Runs ToExcuteAccountTask for queued account loads; it is created after the panel helpers
        /// in AddListener, so its callback finds them already built.
        /// </summary>
        private LIFOTaskTimer mLifoTaskTimer;

        /// <summary>
        /// 账户加载任务队列,只允许执行最后一个任务
        /// </summary>
        /// <param name="aUser"></param>
        /// <param name="aSelectIndex"></param>
        public void ToLoadAccountData(Privonex.MainSDK.Models.ResGetAccList aUser, List<long> aSelectIndex)
        {
            try
            {
                // A null user is still queued rather than ignored, because ToExcuteAccountTask
                // clears the panels before it looks at the task parameter, so selecting no account
                // empties the window.
                if (aUser != null)
                {
                    // ToExcuteAccountTask reads the parameter back as an object array with the
                    // user at position 0 and the selected indexes at position 1; the two arguments
                    // are passed here in that order.
                    LIFOTaskState state = new LIFOTaskState(aUser, aSelectIndex);
                    mLifoTaskTimer.AddTask(state);
                }
                else
                {
                    LIFOTaskState state = new LIFOTaskState(null);
                    mLifoTaskTimer.AddTask(state);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 账户加载
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aIndexs"></param>
        private void ToAccountLoading(Privonex.MainSDK.Models.ResGetAccList a, List<long> aIndexs)
        {
            try
            {
                //用户被选中,则加载
                if (a != null)
                {
                    // The account database is upgraded before anything reads it; if the upgrade
                    // reports failure, a dialog is shown through the main window and the process
                    // exits with code 1.
                    if (!UpdateDB.UpdateDBHelper.ToUpdateDB(a))
                    {
                        InvokeHelper.Invoke(MainManager.Main, () =>
                        {
                            Pro.ExControls.Windows.MessageDialog.Show("");
                            Environment.Exit(1);
                        });
                    }

                    // Builds the account-database key from the account id as text, so AccID 1001
                    // gives Key "1001"; the same key drives data init, cache preload, tree load
                    // and the command lookup below.
                    DBKey key = new DBKey();
                    key.DBType = EDBType.AccountDB;
                    key.Key = a.AccID.ToString();
                    BAccount.InitAccountData(key, a.AccID, a.AccName);

                    Factory.CacheManager.PreloadCache(key);//账户详细数据预加载
                    CopyCutPasteHelper.Clear();//粘贴板清除
                    mAccountTitleHelper.ToSetTile(a.AccName);//账户名设置
                    // The tree loads asynchronously and calls ToTaskLoadEdit with the key when it
                    // is done, so the center grid is filled only after the tree.
                    mNavigateTreeHelper.ToLoadAnsy(key, aIndexs, ToTaskLoadEdit);//树载入,载入编辑信息

                    //******防止主窗体不可见造成后台任务在主窗体关闭后无法关闭相关 Pro.Control,引起的释放问题
                    Boolean IsVisible = false;
                    // Visibility is read on the window's thread and copied into the local flag.
                    // While the window is hidden no command is returned here;
                    // mEditorWindow_IsVisibleChanged returns the current key's command once the
                    // window is shown again.
                    InvokeHelper.Invoke(mEditorWindow, () =>
                    {
                        if (mEditorWindow.IsVisible)
                        {
                            IsVisible = true;
                        }
                    });
                    if (IsVisible)
                    {
                        //这里先调用一次返回,防止出现定时器还没启动时点击其他账户,造成前面账户操作上的执行不了.
                        TaskCommand command = CommandManager.GetCommand(key);
                        // A key with no registered command has nothing to return.
                        if (command != null)
                        {
                            MainManager.ReturenBackTask(command);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 账户树加载完成后,首先显示编辑数据
        /// </summary>
        /// <param name="aKey"></param>
        private void ToTaskLoadEdit(DBKey aKey)
        {
            try
            {
                // The grid is shown first, then the report download and info fetch are started; an
                // exception in any one of them is logged and skips the steps after it.
                mCenterGridHelper.ToDisplayCenter(aKey);

                //后台任务部分
                AccountReportManager.ToBackgroundDownload(aKey);
                AccountInfoManager.ToGetInfo(aKey);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("用户报表后台下载通知集失败!", e);
            }
        }

        /// <summary>
        /// Callback of mLifoTaskTimer for each queued account load.
        /// </summary>
        private void ToExcuteAccountTask(LIFOTaskState state)
        {
            try
            {
                // A null or cancelled state returns before ToClearControl, so a superseded task
                // leaves the panels of the shown account untouched.
                if (state == null)
                {
                    return;
                }
                if (state.TaskCancel)
                {
                    return;
                }

                ToClearControl();

                //只显示最新的用户界面
                if (state.TaskParam != null)
                {
                    // Either element comes out null if it has another type, since as yields null;
                    // a null user makes ToAccountLoading do nothing, leaving the panels just
                    // cleared.
                    Privonex.MainSDK.Models.ResGetAccList user = ((object[])state.TaskParam)[0] as Privonex.MainSDK.Models.ResGetAccList;
                    List<long> indexs = ((object[])state.TaskParam)[1] as List<long>;
                    ToAccountLoading(user, indexs);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion

        #region  * 初始化-构造方法

        /// <summary>
        /// Setup failures are logged and not thrown, so the helper can exist with some panel
        /// helpers still null.
        /// </summary>
        public EditorWindowHelper(EditorWindow aControl)
        {
            try
            {
                mEditorWindow = aControl;
                AddListener();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void AddListener()
        {
            try
            {
                // Each panel helper is bound to its named control on the window; all of them must
                // exist before mLifoTaskTimer can run a task.
                mNavigateTreeHelper = new NavigateTreeHelper(mEditorWindow.MyNavigationTree);
                mNavigateBarHelper = new NavigateBarHelper(mEditorWindow.MyNavigateBar);
                mAccountTitleHelper = new AccountTitleHelper(mEditorWindow.MyAccountTitle);
                mCenterGridHelper = new CenterGridHelper(mEditorWindow.MyCenterGrid);
                mQuickActionHelper = new QuickActionHelper(mEditorWindow.MyQuickAction);
                mBackTaskBarHelper = new BackTaskBar.BackTaskBarHelper(mEditorWindow.MyBackTaskBar);
                mLifoTaskTimer = new LIFOTaskTimer(ToExcuteAccountTask);

                // Visibility changes and the two buttons are the only window events this helper
                // handles.
                mEditorWindow.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(mEditorWindow_IsVisibleChanged);
                mEditorWindow.Ad_Lowerleft_Button_Close.Click += Ad_Lowerleft_Button_Close_Click;
                mEditorWindow.Button_EditorSetting.Click += Button_EditorSetting_Click;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 当用户界面隐藏时再显示时,并且当前有用户操作时,调用返回用户操作的方法
        /// </summary>
        void mEditorWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // Fires on both show and hide; it acts only when an account is current and the
                // window has just become visible.
                if (MainManager.CurrentDBKey != null)
                {
                    if (mEditorWindow.IsVisible)
                    {
                        //这里先调用一次返回,防止出现定时器还没启动时点击其他账户,造成前面账户操作上的执行不了.
                        TaskCommand command = CommandManager.GetCommand(MainManager.CurrentDBKey);
                        if (command != null)
                        {
                            MainManager.ReturenBackTask(command);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("窗体显示或隐藏事件异常!", ex);
            }
        }

        private void Ad_Lowerleft_Button_Close_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree ad is hidden only when the user answers Yes and the payment window then
                // returns true; No or a false result leaves it as it is.
                if (Pro.ExControls.Windows.MessageDialog.Show("试用账号不分配客服！\r\n\r\n如果要使用客服，请开通正式账号。", "联系销售？", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                { 
                    //处理客服
                    if(AccountManager.ShowPaymentWindow("AdClosePop"))
                    {
                        // Passing true collapses TreeAD; the call is made through InvokeHelper on
                        // the window.
                        InvokeHelper.Invoke(mEditorWindow, () => ToRemoveTree(true));
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("显示客服对话框异常", ex);
            }
        }

        /// <summary>
        /// 编辑器设置: the settings shown as saved, kept when confirmed.
        /// </summary>
        private void Button_EditorSetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The config is loaded before display, so the control opens showing the saved
                // values.
                EditorSetting lSetting = new EditorSetting();
                lSetting.LoadConfig();
                Pro.ExControls.Windows.PopupWindow lWindow = new Pro.ExControls.Windows.PopupWindow
                {
                    Title = "编辑器设置", SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize,
                    Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                System.Windows.Controls.Button lOk = new System.Windows.Controls.Button { Content = "确定", MinWidth = 80, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right };
                // Setting DialogResult closes the modal window and makes ShowDialog return true;
                // closing it any other way returns a value other than true, so SaveConfig is
                // skipped and the edits are not saved.
                lOk.Click += (s, a) => lWindow.DialogResult = true;
                System.Windows.Controls.DockPanel lPanel = new System.Windows.Controls.DockPanel();
                // OK is docked at the bottom and added first, so the settings control, as the last
                // child, fills the remaining space under DockPanel's default last-child fill.
                System.Windows.Controls.DockPanel.SetDock(lOk, System.Windows.Controls.Dock.Bottom);
                lPanel.Children.Add(lOk);
                lPanel.Children.Add(lSetting);
                lWindow.Content = lPanel;
                if (lWindow.ShowDialog() == true)
                {
                    lSetting.SaveConfig();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("编辑器设置异常", ex);
            }
        }

        #endregion

        #region  * 公共方法

        /// <summary>
        /// 外部访问,赋值数据类型改变,并刷新
        /// </summary>
        public void SetNeedReload(EDataType aType)
        {
            // Only the given data type is marked for reload; SetNeedReloadAll marks every type.
            mCenterGridHelper.SetNeedReload(aType);
        }

        /// <summary>
        /// 外部访问,赋值数据类型改变,并刷新
        /// </summary>
        public void SetNeedReloadAll()
        {
            mCenterGridHelper.SetNeedReloadAll();
        }

        /// <summary>
        /// 清理界面相关控件
        /// </summary>
        public void ToClearControl()
        {
            try
            {
                // Title, tree, bar and grid are cleared in that order inside one try, so an
                // exception in one leaves the later panels uncleared.
                mAccountTitleHelper.ToClear();
                mNavigateTreeHelper.ToClearTree();
                mNavigateBarHelper.ToClear();
                mCenterGridHelper.ToClearCenter();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        /// <param name="aKey"></param>
        public void ToDisplayCenter(DBKey aKey)
        {
            mCenterGridHelper.ToDisplayCenter(aKey);
        }

        /// <summary>
        /// 显示关键词数据
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aWhere"></param>
        public void ToDisplayKeywordCenter(DBKey aKey, List<SqlWhere> aWhere)
        {
            mCenterGridHelper.ToDisplayKeywordCenter(aKey, aWhere);
        }

        /// <summary>
        /// 账户切换，同时加载编辑数据
        /// </summary>
        /// <param name="aKey"></param>
        internal void ToAccountLoadEditData(DBKey aKey)
        {
            mCenterGridHelper.ToAccountLoadEditData(aKey);
        }

        /// <summary>
        /// 账户切换加载编辑数据报表数据
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aEditKeyWord"></param>
        internal void ToAccountLoadReportData(DBKey aKey, bool aEditKeyWord = false)
        {
            mCenterGridHelper.ToAccountLoadReportData(aKey, aEditKeyWord);
        }

        /// <summary>
        /// 改变账户状态
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aStatus"></param>
        internal void ToAccountStatusChanged(DBKey aKey, EOnlineStatus aStatus)
        {
            mCenterGridHelper.ToAccountSetStatus(aKey, aStatus);
        }

        /// <summary>
        /// 更新树-更新树下端的信息
        /// </summary>
        internal void ToTreeRefresh()
        {
            mNavigateTreeHelper.ToUpdateDisplay();
        }

        /// <summary>
        /// 挂起/停止显示
        /// </summary>
        /// <param name="aIsSleep"></param>
        internal void ToHangStopDisplay(Boolean aIsSleep)
        {
            mCenterGridHelper.ToHangUp(aIsSleep);
        }

        /// <summary>
        /// 移出树形控件
        /// </summary>
        /// <param name="aIsRemove"></param>
        internal void ToRemoveTree(Boolean aIsRemove = false)
        {
            // The default false shows TreeAD; true collapses it, as the ad close handler does
            // after a successful payment.
            if (aIsRemove)
            {
                mEditorWindow.TreeAD.Visibility = Visibility.Collapsed;
            }
            else
            {
                mEditorWindow.TreeAD.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂起显示
        /// </summary>
        /// <param name="aIsSleep"></param>
        internal void ToHangDisplay(Boolean aIsSleep = false)
        {
            mCenterGridHelper.ToHangDisplay(aIsSleep);
        }

        #region  * 导航栏数据操作

        /// <summary>
        /// 获取单元节点
        /// </summary>
        /// <param name="planIndex"></param>
        public List<TreeViewNode> GetGroupNodes(long planIndex)
        {
            // The tree queries below return whatever the navigate tree helper returns, without
            // copying or filtering.
            return mNavigateTreeHelper.GetGroupNodes(planIndex);
        }

        /// <summary>
        /// 获取计划节点
        /// </summary>
        public List<TreeViewNode> GetPlanNodes()
        {
            return mNavigateTreeHelper.GetPlanNodes();
        }

        /// <summary>
        /// 获取树中选择单元Index
        /// </summary>
        public List<long> GetTreeSelectGroupIndex()
        {
            return mNavigateTreeHelper.GetSelectGroupIndex();
        }

        /// <summary>
        /// 获取树中选择计划Index
        /// </summary>
        public List<long> GetTreeSelectPlanIndex()
        {
            return mNavigateTreeHelper.GetSelectPlanIndex();
        }

        /// <summary>
        /// 获取过滤数据（单元和计划）
        /// </summary>
        public void GetFilterIndex(out List<long> oPlanList, out List<long> oGroupList)
        {
            // Both out lists are filled by the tree helper.
            mNavigateTreeHelper.GetFilterIndex(out oPlanList, out oGroupList);
        }

        /// <summary>
        /// 获取树节点
        /// </summary>
        /// <param name="aIndex"></param>
        internal TreeViewNode GetTreeNode(long aIndex)
        {
            return mNavigateTreeHelper.GetTreeNodeByIndex(aIndex);
        }

        /// <summary>
        /// 将对象载入树中
        /// </summary>
        /// <param name="aIndex"></param>
        internal void ToBringIntoTree(long aIndex)
        {
            mNavigateTreeHelper.ToBringIntotem(aIndex);
        }

        /// <summary>
        /// 导航栏: the account, plan and group above the tree node aIndex.
        /// </summary>
        internal void ToSetNavigateBar(long aIndex)
        {
            // Walks from the node up through Parent to the root, keeping for each type the last
            // match seen, which is the one nearest the root if a type repeats. A missing level is
            // passed as an empty name and UUID 0: for a plan node lGroup stays null and gives ""
            // and 0, and an index with no node gives empty values for all three.
            TreeViewIndexData lAccount = null, lPlan = null, lGroup = null;
            for (TreeViewNode lNode = mNavigateTreeHelper.GetTreeNodeByIndex(aIndex); lNode != null; lNode = lNode.Parent)
            {
                if (lNode.Data.ItemType == EDataType.Account) lAccount = lNode.Data;
                else if (lNode.Data.ItemType == EDataType.Plan) lPlan = lNode.Data;
                else if (lNode.Data.ItemType == EDataType.Group) lGroup = lNode.Data;
            }
            mNavigateBarHelper.ToSetNavigateBar(lAccount?.Name ?? "", lAccount?.UUID ?? 0, lPlan?.Name ?? "", lPlan?.UUID ?? 0, lGroup?.Name ?? "", lGroup?.UUID ?? 0);
        }

        /// <summary>
        /// 选中树节点
        /// </summary>
        /// <param name="aIndex"></param>
        internal void ToSelectTree(long aIndex)
        {
            mNavigateTreeHelper.ToSelectTreeItem(aIndex);
        }

        /// <summary>
        /// 选中树节点
        /// </summary>
        /// <param name="aIndexs"></param>
        internal void ToSelectTree(List<long> aIndexs)
        {
            // List overload: selects several tree items at once.
            mNavigateTreeHelper.ToSelectTreeItem(aIndexs);
        }

        /// <summary>
        /// 树中某个节点更新名称
        /// </summary>
        /// <param name="a"></param>
        internal void ToUpdateName(TreeUpdateNameModel a)
        {
            mNavigateTreeHelper.ToUpdateName(a.Index, a.Name);
        }

        /// <summary>
        /// 树中某个节点更新暂停状态
        /// </summary>
        /// <param name="a"></param>
        internal void ToUpdatePause(TreeUpdatePauseModel a)
        {
            mNavigateTreeHelper.ToUpdatePause(a.Index, a.Pause);
        }

        /// <summary>
        /// 树中添加节点
        /// </summary>
        /// <param name="a"></param>
        internal void ToAddNode(TreeFactoryAddModel a)
        {
            // The pause state is cast to int for the tree helper.
            mNavigateTreeHelper.ToAddNode(a.ParentIndex, a.ItemType, a.UUID, a.Name, (int)a.Pause, a.ID);
        }

        /// <summary>
        /// 树中删除节点
        /// </summary>
        /// <param name="aIndex"></param>
        internal void ToRemoveNode(long aIndex)
        {
            mNavigateTreeHelper.ToRemoveNode(aIndex);
        }

        /// <summary>
        /// 标准表，远程账户备忘数据改变通知
        /// </summary>
        internal void ToStandardRemarkChanged(DBKey aKey, EDataType aType, List<long> aUuids)
        {
            // Remark and default-bid change notices for remote accounts pass the key, type and
            // UUID list to the grid unchanged.
            mCenterGridHelper.ToStandardRemarkChanged(aKey, aType, aUuids);
        }

        /// <summary>
        /// 标准表，远程账户默认出价数据改变通知
        /// </summary>
        internal void ToStandardDefaultBidChanged(DBKey aKey, EDataType aType, List<long> aUuids)
        {
            mCenterGridHelper.ToStandardDefaultBidChanged(aKey, aType, aUuids);
        }

        #endregion

        #region  * 各个界面的过滤条件设置

        /// <summary>
        /// The filter setters forward the data type to the center grid helper; header searches also
        /// pass an index flag that identifies the header.
        /// </summary>
        public void SetHeaderSearchDesc(EDataType aDataType, string aIndexFlag, string aDesc)
        {
            mCenterGridHelper.SetHeaderSearchDesc(aDataType, aIndexFlag, aDesc);
        }
        public void SetHeaderSearchVisibility(EDataType aDataType, string aIndexFlag, Visibility aVisibility)
        {
            mCenterGridHelper.SetHeaderSearchVisibility(aDataType, aIndexFlag, aVisibility);
        }

        public void SetTemplateSearchDesc(EDataType aDataType, MTemplateSearch aTemplateSearch)
        {
            mCenterGridHelper.SetTemplateSearchDesc(aDataType, aTemplateSearch);
        }
        public void SetTemplateSearchVisibility(EDataType aDataType, Visibility aVisibility)
        {
            mCenterGridHelper.SetTemplateSearchVisibility(aDataType, aVisibility);
        }

        public void SetTextSearchDesc(EDataType aDataType, MTextSearch aTextSearch)
        {
            mCenterGridHelper.SetTextSearchDesc(aDataType, aTextSearch);
        }
        public void SetTextSearchVisibility(EDataType aDataType, Visibility aVisibility)
        {
            mCenterGridHelper.SetTextSearchVisibility(aDataType, aVisibility);
        }
        #endregion

        #region  * 返回操作栏

        /// <summary>
        /// 增加返回操作队列
        /// </summary>
        /// <param name="aComm"></param>
        public void AddBackTask(TaskCommand aComm)
        {
            // The three back-task methods forward unchanged to the back-task bar helper built in
            // AddListener.
            mBackTaskBarHelper.AddBackTask(aComm);
        }

        /// <summary>
        /// 删除返回操作队列
        /// </summary>
        /// <param name="aComm"></param>
        public void RemoveBackTask(TaskCommand aComm)
        {
            mBackTaskBarHelper.RemoveBackTask(aComm);
        }

        /// <summary>
        /// 返回操作
        /// </summary>
        /// <param name="aComm"></param>
        public void ReturenBackTask(TaskCommand aComm)
        {
            mBackTaskBarHelper.ReturenBackTask(aComm);
        }

        #endregion

        #endregion
    }
}
