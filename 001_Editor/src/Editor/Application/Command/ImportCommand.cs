/*
 * Opens the modal import dialog for one database key, parents it to the main window, and logs any
 * failure instead of rethrowing it.
 */
using System;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.ImportExport.Import;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Privonex.Tracking;
using Pro.Common;
using System.Windows;
using System.Windows.Threading;

namespace Editor.Application.Command
{
    public class ImportCommand
    {
        /// <summary>
        /// 导入数据弹画面
        /// </summary>
        /// <param name="aKey">数据库名称</param>
        internal static void ShowImport(DBKey aKey)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
                {
                    ImportWindow tImport = new ImportWindow(aKey);
                    // Setting Owner lets CenterOwner place the dialog over the main window.
                    // ShowDialog then blocks this delegate until the dialog closes.
                    tImport.Owner = System.Windows.Application.Current.MainWindow;
                    tImport.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    tImport.ShowDialog();
                });
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers get no signal that the dialog failed
                // to open.
                LogHelper.Log.Print.Error(ex);
            }
        }


    }
}
