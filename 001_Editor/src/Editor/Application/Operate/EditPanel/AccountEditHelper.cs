/*
 * Drives an AccountEdit panel for one account at a time. ToLoadData turns a DBKey into an account,
 * merges the account-list entry with the locally stored MAccount, and fills the panel's boxes and
 * buttons through InvokeHelper. The button handlers open modal dialogs for budget, excluded IPs,
 * regions and domains, and send a value to EditCommand.Account_Edit only when it differs from the
 * loaded record. ID and _Account are the shared state: each handler returns early until ToLoadData
 * has set both, and ToClear resets them and blanks the panel.
 */
using Editor.Application.Command;
using Editor.Application.Converter;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Application.Selector;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Privonex.MainSDK.Models;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Editor.Application.Operate.EditPanel
{
    public class AccountEditHelper
    {
        // 构造函数
        public AccountEditHelper(AccountEdit aControl)
        {
            // Used only as the monitor for lock(myLock) in ToLoadData, ToSetStatus and the field
            // reset in ToClear.
            myLock = MyTools.NewGuid();

            mControl = aControl;
            // Handlers are attached here and nowhere else, so calling InitControlHandle a second
            // time would make each click run its handler twice.
            InitControlHandle();

        }

        // 初始化控件事件 
        private void InitControlHandle()
        {
            try
            {
                mControl.Button_Budget.Click += Button_Budget按钮调用值方法;
                mControl.Button_ExcludeIps.Click += Button_ExcludeIps按钮调用值方法;
                mControl.Button_Regions.Click += Button_Regions按钮调用值方法;
                mControl.button_Refresh.Click += button_Refresh按钮调用值方法;
                mControl.button_Restore.Click += button_Restore按钮调用值方法;
                mControl.Button_Domain.Click += Button_Domain按钮调用域名选择器;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// Shows the account's domains as one list: the Domain and OpenDomain JSON arrays are
        /// merged, a null result from either is skipped, and Distinct drops repeats. For example,
        /// ["a.com","b.com"] plus ["b.com"] gives ["a.com","b.com"]. The dialog's outcome is not
        /// read, so nothing is edited from here.
        /// </summary>
        private void Button_Domain按钮调用域名选择器(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ID == null || _Account == null)
                {
                    return;
                }
                List<string> Domains = JsonHelper.Deserialize<List<string>>(_Account.Domain);
                List<string> tmp_list = JsonHelper.Deserialize<List<string>>(_Account.OpenDomain);
                List<string> allDomains = new List<string>();
                if (Domains != null)
                {
                    allDomains.AddRange(Domains);
                }
                if (tmp_list != null)
                {
                    allDomains.AddRange(tmp_list);
                }
                allDomains = allDomains.Distinct().ToList();
                AccountCheckDomain objACD = new AccountCheckDomain(allDomains);
                // The dialog is owned by the main window and centred on it; ShowDialog blocks
                // until it closes.
                objACD.Owner = System.Windows.Application.Current.MainWindow; objACD.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                objACD.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        private void button_Restore按钮调用值方法(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ID == null || _Account == null)
                {
                    return;
                }
                // The restore command is issued only after the user confirms with Yes.
                if (MessageDialog.Show("要将按钮重置并重新上传吗？", "重置按钮", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.Restore(ID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        private void button_Refresh按钮调用值方法(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ID == null || _Account == null)
                {
                    return;
                }
                // Refresh passes the numeric account id, which ToLoadData copied from the list
                // entry's AccID, not the DBKey.
                AccountInfoManager.ToGetInfo(_Account.ID, true);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// A cancelled dialog has ReturnResult false and changes nothing. A null or empty list is
        /// stored as "" rather than "[]", and any other list is stored as JSON. The check is a
        /// plain string comparison, so a stored null against a cleared list ("") still sends an
        /// edit, and the same IPs written in a different order count as a change.
        /// </summary>
        private void Button_ExcludeIps按钮调用值方法(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ID == null || _Account == null) { return; }
                ExcludeIpsEdit aciplimitedit = new ExcludeIpsEdit(ID, _Account.ExcludeIps);
                aciplimitedit.Owner = System.Windows.Application.Current.MainWindow; aciplimitedit.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                aciplimitedit.ShowDialog();
                bool result = aciplimitedit.ReturnResult;
                if (result == false)
                {
                    return;
                }
                ExcludeIpsModel returnData = aciplimitedit.ReturnData;
                string _ReplaceExcludeIpsMemoryStr = "";
                if (returnData.ReplaceExcludeIps != null && returnData.ReplaceExcludeIps.Count > 0)
                {
                    _ReplaceExcludeIpsMemoryStr = Editor.Domain.Common.JsonHelper.SerializeObject(returnData.ReplaceExcludeIps);
                }
                if (_Account.ExcludeIps != _ReplaceExcludeIpsMemoryStr)
                {
                    EditCommand.Account_Edit(ID, nameof(JW_Account.ExcludeIps), _ReplaceExcludeIpsMemoryStr);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The regions dialog returns the new value as a string, and it is written only when it
        /// differs textually from the stored Regions.
        /// </summary>
        private void Button_Regions按钮调用值方法(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ID == null || _Account == null) { return; }
                AccountRegionsEdit win = new AccountRegionsEdit(_Account.Regions);
                win.Owner = System.Windows.Application.Current.MainWindow; win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
                bool result = win.ReturnResult;
                if (result == false)
                {
                    return;
                }
                string Regions = win.ReturnData;
                if (_Account.Regions != Regions)
                {
                    EditCommand.Account_Edit(ID, nameof(JW_Account.Regions), Regions);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The budget dialog gets the key, the budget type and the current budget. The returned
        /// double is written only when it is not equal to the stored Budget. In ToLoadData a budget
        /// of 0 is shown with a fixed label instead of a number.
        /// </summary>
        private void Button_Budget按钮调用值方法(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ID == null || _Account == null) { return; }
                AccountBudget win = new AccountBudget(ID, _Account.BudgetType, _Account.Budget);
                win.Owner = System.Windows.Application.Current.MainWindow; win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
                bool result = win.ReturnResult;
                if (result == false)
                {
                    return;
                }
                double Budget = win.ReturnData;
                if (_Account.Budget != Budget)
                {
                    EditCommand.Account_Edit(ID, nameof(JW_Account.Budget), Budget);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        // 加载数据
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // The lock keeps ToLoadData, ToSetStatus and ToClear from interleaving their
                // updates to ID and _Account.
                lock (myLock)
                {
                    if (aKey == null) { return; }
                    // ID is set and _Account is nulled before the lookup. If the account is not in
                    // AccountManager, the handlers see a null _Account and do nothing, and the
                    // panel keeps whatever it showed before.
                    ID = aKey; _Account = null;
                    long id = MyConvert.ToLong(ID.Key);
                    Privonex.MainSDK.Models.ResGetAccList _user = AccountManager.GetAccountByID(id);
                    // The remaining steps run only when the account exists in the account list.
                    if (_user != null)
                    {
                        _Account = BAccount.GetByAccountID(aKey, id);
                        // If no local record exists, a blank MAccount is used instead. Its Balance
                        // of -1 is the marker that the balance display below tests for.
                        if (_Account == null)
                        {
                            _Account = new MAccount();
                            _Account.Balance = -1;
                        }
                        // ID and Name always come from the list entry and override any values held
                        // in the stored record.
                        _Account.ID = _user.AccID;
                        _Account.Name = _user.AccName;
                        AccountEdit objAccountEdit = mControl as AccountEdit;

                        InvokeHelper.Invoke(objAccountEdit, () =>
                            {
                                // The cloud image is shown only when IsCloud is 1. Hidden keeps
                                // its layout space instead of collapsing it.
                                if (_user.ShenmaData.IsCloud == 1)
                                {
                                    objAccountEdit.acloudImage.Visibility = Visibility.Visible;
                                }
                                else { objAccountEdit.acloudImage.Visibility = Visibility.Hidden; }
                                objAccountEdit.TextBox_ID.Text = _Account.ID.ToString();
                                objAccountEdit.TextBox_Name.Text = _Account.Name;
                                //Status
                                if (_Account.OnlineStatus == EOnlineStatus._空 || _Account.OnlineStatus == EOnlineStatus.__获取失败) { objAccountEdit.TextBox_Status.Text = ""; }
                                else
                                {
                                    // The empty and fetch-failed statuses leave the text blank.
                                    // Any other status is drawn in a teal brush with the text from
                                    // GetAttachBinderData. The foreground is set only in this
                                    // branch.
                                    BrushConverter bc = new BrushConverter();
                                    objAccountEdit.TextBox_Status.Foreground = (Brush)bc.ConvertFromString("#2EB6BF");
                                    objAccountEdit.TextBox_Status.Text = _Account.OnlineStatus.GetAttachBinderData();
                                }
                                //Balance
                                if (_Account.Balance == -1)
                                {
                                    // A -1 balance gets a fixed text. Otherwise the "#.#" format
                                    // keeps at most one decimal and no forced zeros, so 12.34
                                    // gives "12.3", 0.5 gives ".5" and 0 gives "".
                                    objAccountEdit.TextBox_Balance.Text = "未上传2";
                                }
                                else { objAccountEdit.TextBox_Balance.Text = _Account.Balance.ToString("#.#"); }
                                if (_Account.Balance == -1)
                                {
                                    objAccountEdit.TextBox_Balance.Text = "未上传3";
                                }
                                else { objAccountEdit.TextBox_Balance.Text = _Account.Balance.ToString("#.#"); }
                                //TextBox_QuotaRemain
                                var QuotaRemain = Editor.Application.Manager.QuotaManager.GetQuota(_Account.ID);
                                // GetQuota returns -1 when there is no quota data, and that case
                                // gets a text instead of the number.
                                if (QuotaRemain == -1)
                                {
                                    objAccountEdit.TextBox_QuotaRemain.Text = "无数据";
                                }
                                else
                                {
                                    objAccountEdit.TextBox_QuotaRemain.Text = QuotaRemain.ToString();
                                }
                                //Button_Budget
                                if (_Account.Budget == 0)
                                {
                                    // Budget 0 gets the same label that ClearControlHandle puts
                                    // back.
                                    objAccountEdit.Button_Budget.Content = "不限传递";
                                }
                                else
                                {
                                    // A nonzero budget uses the same "#.#" format as the balance,
                                    // so 150.24 shows "150.2".
                                    objAccountEdit.Button_Budget.Content = _Account.Budget.ToString("#.#");
                                }
                                //ExcludeIps
                                List<string> list = JsonHelper.Deserialize<List<string>>(_Account.ExcludeIps);
                                if (list == null || list.Count == 0)
                                {
                                    objAccountEdit.Button_ExcludeIps.Content = "暂无";
                                }
                                else
                                {
                                    // Shows the number of excluded IPs against a fixed 100, so 7
                                    // entries give "7/100".
                                    string content = string.Format("{0}/{1}", list.Count, 100);
                                    objAccountEdit.Button_ExcludeIps.Content = content;
                                }
                                //Regions
                                if (_Account.Regions == "全国")
                                {
                                    // Only the exact nationwide string shows that label. A null or
                                    // empty value shows the "none" label, and any other string
                                    // shows the targeted label.
                                    objAccountEdit.Button_Regions.Content = "全国";
                                }
                                else if (string.IsNullOrEmpty(_Account.Regions))
                                {
                                    objAccountEdit.Button_Regions.Content = "暂无";
                                }
                                else
                                {
                                    objAccountEdit.Button_Regions.Content = "定向";
                                }
                                //Domain
                                List<string> _Domains = JsonHelper.Deserialize<List<string>>(_Account.Domain);
                                List<string> _tmp_list = JsonHelper.Deserialize<List<string>>(_Account.OpenDomain);
                                List<string> _allDomains = new List<string>();
                                if (_Domains != null)
                                {
                                    _allDomains.AddRange(_Domains);
                                }
                                if (_tmp_list != null)
                                {
                                    _allDomains.AddRange(_tmp_list);
                                }
                                _allDomains = _allDomains.Distinct().ToList();
                                // The domain merge matches Button_Domain按钮调用域名选择器, so the count
                                // shown here equals the length of the list that dialog receives.
                                objAccountEdit.Button_Domain.Content = _allDomains.Count;
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        // 列表中进行状态变更
        public void ToSetStatus(DBKey aKey, EOnlineStatus aStatus)
        {
            try
            {
                lock (myLock)
                {
                    if (aKey == null) { return; }
                    // The key is only checked against the account list. ID and _Account are not
                    // changed and aKey is not compared with the loaded ID, so the status box
                    // changes for whatever key is passed.
                    Int64 id = MyConvert.ToLong(aKey.Key);
                    Privonex.MainSDK.Models.ResGetAccList _user = AccountManager.GetAccountByID(id);
                    if (_user != null)
                    {
                        AccountEdit objAccountEdit = mControl as AccountEdit;
                        InvokeHelper.Invoke(objAccountEdit, () =>
                        {
                            //Status
                            if (aStatus == EOnlineStatus._空 || aStatus == EOnlineStatus.__获取失败) { objAccountEdit.TextBox_Status.Text = ""; }
                            else
                            {
                                BrushConverter bc = new BrushConverter();
                                objAccountEdit.TextBox_Status.Foreground = (Brush)bc.ConvertFromString("#2EB6BF");
                                objAccountEdit.TextBox_Status.Text = aStatus.GetAttachBinderData();
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        // 清理内存数据
        public void ToClear()
        {
            // Only the field reset is under the lock. The controls are blanked afterwards through
            // ClearControlData.
            lock (myLock)
            {
                ID = null; _Account = null;
            }
            ClearControlData();
        }

        /// <summary>
        /// Enables or disables the whole panel as one unit, through the same InvokeHelper path as
        /// the other UI updates.
        /// </summary>
        public void EnableControl(bool value)
        {
            try
            {
                InvokeHelper.Invoke(mControl, () =>
                {
                    mControl.IsEnabled = value;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        // 清理控件数据
        public void ClearControlData()
        {
            try
            {
                InvokeHelper.Invoke(mControl, () =>
                {
                    ClearControlHandle();
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Puts back the values the panel shows when no account is loaded, matching the "empty"
        /// branches of ToLoadData: budget label as for 0, "none" labels for excluded IPs and
        /// regions, and a domain count of "0".
        /// </summary>
        private void ClearControlHandle()
        {
            #region
            //清理控件数据            
            #endregion
            AccountEdit objControl = mControl as AccountEdit;
            // Reached only through ClearControlData, which runs it through InvokeHelper.
            objControl.acloudImage.Visibility = Visibility.Hidden;
            objControl.TextBox_ID.Text = ""; objControl.TextBox_Name.Text = ""; objControl.TextBox_Status.Text = ""; objControl.TextBox_Balance.Text = "";
            objControl.TextBox_QuotaRemain.Text = "";
            objControl.Button_Budget.Content = "不限传递";
            objControl.Button_ExcludeIps.Content = "暂无";
            objControl.Button_Regions.Content = "暂无";
            objControl.Button_Domain.Content = "0";
        }

        #region 内部变量
        private AccountEdit mControl;
        /// <summary>
        /// Key of the account currently shown. It is null before the first ToLoadData and after
        /// ToClear.
        /// </summary>
        private DBKey ID;
        /// <summary>
        /// Stored record merged with the list entry's ID and Name. It is null while nothing is
        /// loaded or the key was not found.
        /// </summary>
        private MAccount _Account;
        private object myLock;
        #endregion
    }
}
