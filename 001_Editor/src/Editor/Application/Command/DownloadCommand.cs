/*
 * Each entry point checks the client login status for the account id taken from the key, and stops
 * quietly unless the result is Success or auth0Success. It then hands a delegate to
 * InvokeHelper.InvokeOnCheck with the current Application at Normal dispatcher priority, and that
 * delegate shows a modal dialog centered over the given owner window. The first overload opens a
 * selection dialog for the key, while the other two open the work dialog with a selection the
 * caller already has.
 */
using System;

using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;
using Pro.Common;
using Editor.BLL;
using Editor.Application.Online.Download;

using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.PlatformShenma;
using Factory = Editor.BLL.Factory;

namespace Editor.Application.Command
{
    /// <summary>
    /// 下载操作
    /// </summary>
    public class DownloadCommand
    {
        /// <summary>
        /// 下载 项目
        /// </summary>
        internal static void CmdDownloadProject(DBKey aKey, Window aOwner)
        {
            try
            {
                // The key string is converted to a long to identify the account, and true is
                // passed as the check's second argument.
                CheckLoginResult status = Factory.AccountManager.CheckClientLoginStatus(MyConvert.ToLong(aKey.Key), true);
                // Any other login result returns without showing a dialog or telling the caller.
                if (status.ResultType != LoginResultType.Success && status.ResultType != LoginResultType.auth0Success)
                    return;

                InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, new Action(delegate
                {
                    // ShowDialog blocks until the dialog closes, and setting Owner makes
                    // CenterOwner center it over aOwner.
                    new DownloadSelect(aKey)
                    {
                        Owner = aOwner,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    }.ShowDialog();
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                // Exceptions thrown within this try are logged and not rethrown, so the caller
                // gets no failure signal.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 下载 项目
        /// </summary>
        internal static void CmdDownloadProject(DBKey aKey, DownloadSelectInfo aSelectInfo, Window aOwner)
        {
            try
            {
                CheckLoginResult status = Factory.AccountManager.CheckClientLoginStatus(MyConvert.ToLong(aKey.Key), true);
                if (status.ResultType != LoginResultType.Success && status.ResultType != LoginResultType.auth0Success)
                    return;

                InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, new Action(delegate
                {
                    // The selection is already known here, so the work dialog is opened directly
                    // and the selection dialog is skipped.
                    new DownloadWork(aKey, aSelectInfo)
                    {
                        Owner = aOwner,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    }.ShowDialog();
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 下载 素材
        /// </summary>
        internal static void CmdDownloadMeta(DBKey aKey, DownloadSelectInfo aSelectInfo, Window aOwner)
        {
            try
            {
                CheckLoginResult status = Factory.AccountManager.CheckClientLoginStatus(MyConvert.ToLong(aKey.Key), true);
                if (status.ResultType != LoginResultType.Success && status.ResultType != LoginResultType.auth0Success)
                    return;

                InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, new Action(delegate
                {
                    // This follows the same path as the project overload that takes a selection,
                    // opening the same DownloadWork dialog with the key and selection.
                    new DownloadWork(aKey, aSelectInfo)
                    {
                        Owner = aOwner,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    }.ShowDialog();
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
