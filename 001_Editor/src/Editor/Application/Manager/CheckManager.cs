/*
 * Decides whether an editor action may proceed by checking the loaded account, the selection, and
 * the fields of the user's permission object; every method returns a bool the caller acts on. Most
 * permission methods follow one path: use the supplied ResPermissions or fetch one from
 * AccountManager.GetPermission, cast its Details to PermissionShenmaEdit, and test one flag or
 * limit. On failure they go to ShowPaymentWindow when aShowDlg is true, or return false quietly.
 * ShowPaymentWindow calls CheckPayment to choose between the AccountManager.ShowPaymentWindow
 * delegate and a WebsitePayWindow dialog. PayCheck, ExpiredCheck and Left7DaysCheck compare the
 * permission dates and may open a modal window through InvokeHelper.Invoke. Exceptions are logged
 * and turned into a false result, except in AdvEditResultCheck, which has no handler.
 */
using System;
using System.Windows;
using Pro.ExControls.Windows;
using Editor.BLL.Factory;
using Editor.Application.NoticeWindow;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;
using Privonex.MainSDK.Models.DetailPermission;
using System.Collections.Generic;
using Editor.Domain.Common;
using System.Windows.Threading;
using System.Runtime.CompilerServices;

namespace Editor.Application.Manager
{
    /// <summary>
    /// A static class with no fields, so nothing is cached between calls. Each check reads
    /// permissions again unless the caller passes a ResPermissions it already holds, which lets one
    /// fetched object serve several checks in a row. Every method carries
    /// MethodImplOptions.NoInlining, which stops the JIT from folding its body into its callers.
    /// </summary>
    public class CheckManager
    {
        /// <summary>
        /// 常规检查
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GeneralCheck()
        {
            // Wraps AccountEmptyCheck, which is its only check. A false result means the caller
            // should stop. By then the AccountEmpty dialog has been shown, unless the false came
            // from an exception.
            try
            {
                if (!AccountEmptyCheck())
                    return false;
            }
            catch (Exception ex)
            {
                // AccountEmptyCheck has its own handler, so this catch only sees failures outside
                // it; in both cases the caller gets false.
                LogHelper.Log.Print.Error("账户检查", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 账户信息检查
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AccountEmptyCheck()
        {
            // A null MainManager.CurrentDBKey is read as "no account loaded". The user is told
            // through a modal AccountEmpty dialog, and the check fails.
            try
            {
                if (MainManager.CurrentDBKey == null)
                {
                    AccountEmpty Dlg = new AccountEmpty();
                    // The dialog is owned by the main window so that CenterOwner centres it over
                    // that window. ShowDialog blocks until the user closes the dialog, so the
                    // false below is returned only after it is dismissed.
                    Dlg.Owner = System.Windows.Application.Current.MainWindow;
                    Dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    Dlg.ShowDialog();
                    // The dialog's result is never read, so this branch returns false however the
                    // user closes it.
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("账户未空检测", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 选中检查
        /// </summary>
        /// <param name="aSelectUuids"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SelectCheck(List<long> aSelectUuids)
        {
            // Unlike AccountEmptyCheck, a missing database key here fails silently with no dialog.
            // A caller that wants the user told has to run AccountEmptyCheck itself.
            try
            {
                if (MainManager.CurrentDBKey == null)
                    return false;
                // A null list and an empty list are treated the same. Any non-empty list passes,
                // and the ids in it are not looked at.
                if (aSelectUuids == null || aSelectUuids.Count == 0)
                {
                    // The message box is parented to the main window and shown before false is
                    // returned, so the caller only needs to abort.
                    MessageDialog.Show(System.Windows.Application.Current.MainWindow, "请选择需要操作的数据!");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("选中检查", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 高级批量编辑结果检查
        /// </summary>
        /// <param name="_Result"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AdvEditResultCheck(AdvEditResult _Result)
        {
            // This method has no try/catch, so an exception from InvokeHelper or MessageDialog
            // reaches the caller. A null result returns false without showing any message.
            if (_Result == null)
            {
                return false;
            }
            // Only SuccessCount is read. Zero means the whole edit failed. Any positive count, for
            // example 3, shows a success message naming 3 items and returns true.
            if (_Result.SuccessCount == 0)
            {
                string message = "高级编辑失败！";
                // The message text is built before the dispatcher call and captured by the lambda.
                // The bool returned here does not depend on how the dialog is closed.
                InvokeHelper.Invoke(null, () =>
                {
                    MessageDialog.Show(message, "失败", System.Windows.MessageBoxButton.OK);
                }, DispatcherPriority.Normal);
                return false;
            }
            else // 有成功项
            {
                string message = string.Format("高级编辑成功！{0}项高级创意已成功编辑！", _Result.SuccessCount);
                InvokeHelper.Invoke(null, () =>
                {
                    MessageDialog.Show(message, "成功", System.Windows.MessageBoxButton.OK);
                }, DispatcherPriority.Normal);
                return true;
            }
        }

        #region 权限检查

        /// <summary>
        /// 检查用户是否购买高级版功能
        /// </summary>
        /// <param name="aPermissions"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckPayment(ResPermissions aPermissions = null)
        {
            try
            {
                // Result starts false. Missing permissions, a Details object of another type, or a
                // false PAY flag therefore all report "not purchased".
                bool Result = false;
                if (aPermissions == null)
                {
                    // Every permission method uses this fallback. Passing null triggers a fresh
                    // AccountManager.GetPermission call, and the null check below allows for that
                    // call returning null.
                    aPermissions = AccountManager.GetPermission();
                }
                if (aPermissions != null)
                {
                    // The 'as' cast yields null instead of throwing when Details is some other
                    // type, and that null is treated as having no permission.
                    var Detail = aPermissions.Details as PermissionShenmaEdit;
                    if (Detail != null && Detail.PAY)
                    {
                        // 是高级版用户
                        Result = true;
                    }
                }
                return Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("检查用户是否购买高级版功能", ex);
                return false;
            }
        }
        /// <summary>
        /// 用户是否为付费用户（不考虑付费用户有没有到期，到期也是算滴！）
        /// </summary>
        /// <param name="aPermissions"></param>
        /// <param name="aShowDlg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PayCheck(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // A paying user has UT equal to Forever or Package and a CDate on or after BDate.
                // EDate is not read anywhere in this method.
                bool _PayResult = false;
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                _PayResult = false;
                if (aPermissions != null)
                {
                    if (aPermissions.UT == EUserType.Forever || aPermissions.UT == EUserType.Package)
                    {
                        // Comparing .Date drops the time of day. A CDate on the same day as BDate
                        // passes even if its time is earlier; a CDate one day before BDate fails.
                        if ((aPermissions.CDate.Date >= aPermissions.BDate.Date))
                        {
                            _PayResult = true;
                        }
                    }
                }
                // When the check fails and aShowDlg is true, a WebsitePayWindow is opened, and its
                // ReturnResult overwrites _PayResult.
                if (!_PayResult)
                {
                    if (aShowDlg)
                    {
                        // 提示升级弹窗
                        InvokeHelper.Invoke(null, () =>
                        {
                            try
                            {
                                // The lambda writes to the captured _PayResult. The returned value
                                // includes that write only if InvokeHelper.Invoke runs the
                                // delegate before it returns.
                                WebsitePayWindow webwindow = new WebsitePayWindow();
                                webwindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                webwindow.ShowDialog();
                                _PayResult = webwindow.ReturnResult;
                            }
                            catch (Exception ex)
                            {
                                // If the window cannot be shown, the failure is logged and
                                // _PayResult stays false.
                                LogHelper.Log.Print.Error("账户过期", ex);
                            }
                        }, DispatcherPriority.Normal); ;
                    }
                }
                return _PayResult;
            }
            catch (Exception ex)
            {
                // An exception anywhere outside the dialog lambda reports the user as not paying.
                LogHelper.Log.Print.Error("支付检查", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否为过期用户
        /// </summary>
        /// <param name="aPermissions"></param>
        /// <param name="aShowDlg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExpiredCheck(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // Free users are never treated as expired. For other users, expired means CDate is
                // strictly after EDate, compared by date only.
                bool _IsExpired = false;
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                _IsExpired = false;
                if (aPermissions != null && aPermissions.UT != EUserType.Free)
                {
                    // Worked case: with EDate on day 10, a CDate of day 11 is expired, but a CDate
                    // of day 10 is not. The last paid day still counts as valid.
                    if (aPermissions.CDate.Date > aPermissions.EDate.Date)
                    {
                        _IsExpired = true;
                    }
                }
                // The window opens only when the user is expired and aShowDlg is true. With
                // aShowDlg false, the result of the plain date comparison is returned unchanged.
                if (_IsExpired)
                {
                    if (aShowDlg)
                    {
                        InvokeHelper.Invoke(null, () =>
                        {
                            try
                            {
                                // 账户过期
                                ExpiredWindow webwindow = new ExpiredWindow();
                                webwindow.Owner = System.Windows.Application.Current.MainWindow;
                                webwindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                webwindow.ShowDialog();
                                // The dialog's result (true only on renewal) decides the expired flag. If the user
                                // renews inside the window, the caller can see that the user is no
                                // longer expired.
                                _IsExpired = !webwindow.ReturnResult;
                            }
                            catch (Exception ex)
                            {
                                // If the window fails to open, the error is logged and _IsExpired
                                // stays true.
                                LogHelper.Log.Print.Error("账户过期", ex);
                            }
                        }, DispatcherPriority.Normal); ;
                    }
                }
                // True means expired. The exception path below returns false, which callers will
                // read as "not expired".
                return _IsExpired;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("账户是否过期检查", ex);
                return false;
            }
        }

        /// <summary>
        /// 只剩7天
        /// </summary>
        /// <param name="aPermissions"></param>
        /// <param name="aShowDlg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Left7DaysCheck(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The reminder appears only for non-Free users whose CDate falls inside
                // BDate..EDate, both ends included. The method returns true whenever no exception
                // occurs, so the return value says the check ran, not whether days are running
                // low.
                int _LeftDay = 0;
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                bool _IsShow = false;
                _LeftDay = 0;
                if (aPermissions != null && aPermissions.UT != EUserType.Free)
                {
                    if (aPermissions.CDate.Date >= aPermissions.BDate.Date)
                    {
                        if (aPermissions.CDate.Date <= aPermissions.EDate.Date)
                        {
                            // The +1 counts the current day as a remaining day. A CDate equal to
                            // EDate gives 0 + 1 = 1. An EDate six days after CDate gives 6 + 1 =
                            // 7, the largest count that still shows the window.
                            _LeftDay = ((aPermissions.EDate.Date - aPermissions.CDate.Date).Days + 1);
                            // An EDate seven days after CDate yields 8 and shows nothing, so the
                            // reminder covers the last seven days including EDate itself.
                            if (_LeftDay <= 7)
                            {
                                _IsShow = true;
                            }
                        }
                    }
                }
                if (_IsShow)
                {
                    // _LeftDay is captured by the lambda and passed into the Left7DaysWindow
                    // constructor.
                    InvokeHelper.Invoke(null, () =>
                    {
                        try
                        {
                            // 账户即将过期
                            Left7DaysWindow webwindow = new Left7DaysWindow(_LeftDay);
                            webwindow.Owner = System.Windows.Application.Current.MainWindow;
                            webwindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            webwindow.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error("账户即将过期", ex);
                        }
                    }, DispatcherPriority.Normal); ;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("账户即将过期检查", ex);
                return false;
            }
        }


        /// <summary>
        /// 单文件导入大小检查
        /// </summary>
        /// <param name="aFileSize"></param>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_ImportSize(double aFileSize, ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // Two limit checks follow. An IFZ of -1 lets any size through. Otherwise the limit
                // is inclusive: with IFZ 10, a size of 10 passes and 10.5 fails. The comparison is
                // made as double, so fractional sizes work.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                if (Detail != null && Detail.IFZ == -1)
                    return true;
                // A missing Details object fails here whatever the size, because the -1 shortcut
                // above needs Details to be present.
                if (Detail == null || aFileSize > Detail.IFZ)
                {
                    if (aShowDlg)
                    {
                        // With the dialog enabled, the outcome is whatever ShowPaymentWindow
                        // returns, so an upgrade made in that window lets the import go ahead.
                        return ShowPaymentWindow("单次导入文件大小");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("检查单文件导入大小", ex);
                return false;
            }
        }

        /// <summary>
        /// 是否允许导入搜狗、神马、百度、千弘
        /// </summary>
        /// <param name="aPlatformType"></param>
        /// <param name="aPermissions"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_ImportType(EPlatformType aPlatformType, ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // Result starts false, and only one of the four mapped platforms can set it true
                // from its own flag.
                bool Result = false;
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                if (Detail != null)
                {
                    switch (aPlatformType)
                    {
                        case EPlatformType.QH360:
                            Result = Detail.ITQH;
                            break;
                        case EPlatformType.Baidu:
                            Result = Detail.ITBD;
                            break;
                        case EPlatformType.Shenma:
                            Result = Detail.ITSM;
                            break;
                        case EPlatformType.Sogou:
                            Result = Detail.ITSG;
                            break;
                        // Any platform not listed leaves Result false, so it always leads to the
                        // upgrade prompt or a false return.
                        default:
                            break;
                    }
                }
                // 没有权限
                if (!Result)
                {
                    // A false flag and a missing Details object reach this point the same way and
                    // get the same prompt.
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许导入搜狗、神马、百度、千弘");
                    }
                    return false;
                }
                // On this path Result is already true, so this is the success return.
                return Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许导入神马", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许后台任务
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_BackgroundTask(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // Same pattern as the other flag checks: the BT flag decides, and a missing
                // Details object counts as not allowed.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // When aShowDlg is false, the method is a silent query that returns the flag
                // without any user interaction.
                if (Detail == null || !Detail.BT)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许后台任务");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许本地账户", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许复制数量
        /// </summary>
        /// <param name="aUuidList"></param>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_CopyCount(ref List<long> aUuidList, ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // A null or empty list passes before permissions are fetched at all, so an empty
                // copy never triggers a prompt.
                if (aUuidList == null || aUuidList.Count == 0)
                {
                    return true;
                }
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // A CC of -1 lets any number of ids through.
                if (Detail != null && Detail.CC == -1)
                    return true;
                // The limit is inclusive: with CC 50, copying 50 ids passes and copying 51 fails.
                if (Detail == null || Detail.CC < aUuidList.Count)
                {
                    if (aShowDlg)
                    {
                        // ShowPaymentWindow's result decides the outcome. True lets the caller
                        // copy the full list, and the list is left untouched.
                        var b = ShowPaymentWindow("单次复制数量");
                        if (!b)
                        {
                            // When the user does not upgrade, the caller's list is replaced
                            // through the ref parameter with its first CC ids. For example, 80 ids
                            // with CC 50 become ids at positions 0 through 49, and the method
                            // still returns false.
                            aUuidList = aUuidList.GetRange(0, Detail.CC);
                        }
                        return b;
                    }
                    // Without a dialog, the list is cut to CC items in the same way, so a caller
                    // can copy up to the allowed count even though it gets false.
                    aUuidList = aUuidList.GetRange(0, Detail.CC);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("检查复制数量", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许删除、新增
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_DeleteAdd(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The DA flag controls delete and add. Callers that must not prompt pass aShowDlg
                // false and get a plain bool back.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // A false DA and missing permissions are treated alike, and both lead to the same
                // upgrade prompt.
                if (Detail == null || !Detail.DA)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许删除/新增");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许删除/新增", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许模板批量
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_TemplateBatch(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The TB flag controls this check; the fetch, cast and prompt steps match the
                // other flag checks.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // With aShowDlg true, the result comes from ShowPaymentWindow, so an upgrade made
                // there is reflected immediately.
                if (Detail == null || !Detail.TB)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许模板批量");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许模板批量", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许本地账户
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_LocalAccount(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The LA flag controls this check; a missing Details object counts as LA being
                // false.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // Without a dialog, failure is simply false and nothing is shown to the user.
                if (Detail == null || !Detail.LA)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许本地账户");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许本地账户", ex);
                return false;
            }
        }

        /// <summary>
        /// 是否允许导入
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_Import(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The IMP flag is a general on/off switch for import. Permission_ImportType and
                // Permission_ImportSize check platform and size separately.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // Missing permissions or a false IMP flag go to the prompt, labelled with this
                // check's description.
                if (Detail == null || !Detail.IMP)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许导入");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许导入", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许导出
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_Export(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The EXP flag alone decides export permission.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // As in the import check, the upgrade window decides the result when aShowDlg is
                // true.
                if (Detail == null || !Detail.EXP)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许导出");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许导出", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许批量编辑
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_BatchEdit(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The BE flag controls batch editing.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // Failure goes through ShowPaymentWindow, whose result becomes this method's
                // result.
                if (Detail == null || !Detail.BE)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许批量编辑");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许批量编辑", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许高级编辑
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_AdvancedEdit(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The AE flag controls advanced editing; an explicit comparison with false behaves
                // the same as !AE here.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // A missing Details object and a false AE flag both lead to the prompt.
                if (Detail == null || Detail.AE == false)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许高级编辑");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许高级编辑", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许高级创意
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_AdvancedCreative(ResPermissions aPermissions = null)
        {
            try
            {
                // This check never prompts and takes no aShowDlg parameter. It reports the AC flag
                // directly, and false when permissions or Details are missing.
                bool Result = false;
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                if (Detail != null && Detail.AC)
                {
                    Result = true;
                }
                else
                {
                    Result = false;
                }
                return Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许高级编辑", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否允许重复词
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_RepeatKeyword(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The RK flag decides whether repeated keywords are allowed.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // With aShowDlg false, the caller gets the flag's value and no window opens.
                if (Detail == null || !Detail.RK)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许重复词");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许重复词", ex);
                return false;
            }
        }

        /// <summary>
        /// 模板搜索
        /// </summary>
        /// <param name="aPermissions"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_TemplateSearch(ResPermissions aPermissions = null, bool aShowDlg = true)
        {
            try
            {
                // The TS flag controls template search; the pattern matches the other flag checks.
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                // A missing Details object fails this check just as a false TS flag does.
                if (Detail == null || !Detail.TS)
                {
                    if (aShowDlg)
                    {
                        return ShowPaymentWindow("是否允许模板搜索");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否允许模板搜索", ex);
                return false;
            }
        }

        /// <summary>
        /// 检查是否为高级版管理树显示广告
        /// </summary>
        /// <param name="aPermissions"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowTreeADCheck(ResPermissions aPermissions = null)
        {
            try
            {
                // A query with no prompt: it returns the ADT flag as is, and false whenever
                // permissions or Details are missing.
                bool Result = false;
                if (aPermissions == null)
                {
                    aPermissions = AccountManager.GetPermission();
                }
                PermissionShenmaEdit Detail = null;
                if (aPermissions != null)
                {
                    Detail = aPermissions.Details as PermissionShenmaEdit;
                }
                if (Detail != null && Detail.ADT)
                {
                    Result = true;
                }
                else
                {
                    Result = false;
                }
                return Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("是否显示升级到高级版广告", ex);
                return false;
            }
        }

        #endregion

        #region 支付提示弹窗

        /// <summary>
        /// 支付提示弹窗(浏览器)
        /// </summary>
        /// <param name="aSourceDesc"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowPaymentWindow(string aSourceDesc = "", bool aWithPayCheck = true)
        {
            // Result stays false unless the AccountManager.ShowPaymentWindow delegate is set and
            // returns true. If the delegate is null, this method does nothing and fails.
            bool Result = false;
            try
            {
                // With aWithPayCheck true, CheckPayment chooses the route. Users whose PAY flag is
                // set go to the delegate; everyone else sees the WebsitePayWindow.
                if (aWithPayCheck)
                {
                    // CheckPayment is called without arguments, so it fetches permissions again
                    // rather than reusing the object the calling permission check was given.
                    if (CheckManager.CheckPayment())
                    {
                        // 购买版本
                        if (AccountManager.ShowPaymentWindow != null)
                        {
                            Result = AccountManager.ShowPaymentWindow(aSourceDesc);
                        }
                    }
                    else
                    {
                        // This window is shown on the dispatcher through InvokeHelper.Invoke,
                        // owned by and centred on the main window.
                        InvokeHelper.Invoke(null, () =>
                        {
                            try
                            {
                                WebsitePayWindow webwindow = new WebsitePayWindow();
                                webwindow.Owner = System.Windows.Application.Current.MainWindow;
                                webwindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                webwindow.ShowDialog();
                            }
                            catch (Exception ex)
                            {
                                LogHelper.Log.Print.Error("升级弹窗", ex);
                            }
                        }, DispatcherPriority.Normal); ;
                        // The WebsitePayWindow's ReturnResult is not read, so this branch returns
                        // false no matter how the window is closed.
                        Result = false;
                    }
                }
                else
                {
                    // With aWithPayCheck false, the PAY test is skipped and the delegate is called
                    // directly with aSourceDesc.
                    if (AccountManager.ShowPaymentWindow != null)
                    {
                        Result = AccountManager.ShowPaymentWindow(aSourceDesc);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and Result keeps its current value, which is still false
                // unless the delegate had already returned true.
                LogHelper.Log.Print.Error("升级弹窗(浏览器)", ex);
            }
            return Result;
        }

        #endregion
    }
}
