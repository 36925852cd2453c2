/*
 * Builds a WPF panel whose four buttons start upload, import, export and download for the project
 * held in MainManager.CurrentDBKey. QuickAction only builds its XAML content. QuickActionHelper is
 * given that control and subscribes its own handlers to the control's buttons. Every handler first
 * requires CheckManager.GeneralCheck to pass and the current key to be non-null, and import and
 * export also require a permission check. Any exception is logged rather than passed on to WPF.
 */
using Editor.Application.Command;
using Editor.Application.ImportExport.Export;
using Editor.Application.Manager;
using Editor.Domain.Common.Export;
using log4net;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// QuickAction.xaml 的交互逻辑
    /// </summary>
    public partial class QuickAction : UserControl
    {
        public QuickAction()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Create only one helper per control: a second helper on the same control would add a second
    /// handler to each button, so every click would run its action twice.
    /// </summary>
    public class QuickActionHelper
    {
        public QuickAction mControl;
        /// <summary>
        /// The buttons are wired during construction, so they respond as soon as the helper exists.
        /// </summary>
        public QuickActionHelper(QuickAction aControl)
        {
            try
            {
                this.mControl = aControl;
                this.InitEvent();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void InitEvent()
        {
            try
            {
                // A failure here is logged, which can leave later buttons unwired.
                mControl.button_Download.Click += this.button_Download_Click;
                mControl.button_Export.Click += this.button_Export_Click;
                mControl.button_Import.Click += this.button_Import_Click;
                mControl.button_Upload.Click += this.button_Upload_Click;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private void button_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the general check fails, the click ends silently because this handler shows
                // no message.
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                if (MainManager.CurrentDBKey == null)
                {
                    return;
                }
                // Unlike import and export, upload does not ask for an extra permission check in
                // this handler.
                UploadCommand.UploadKeyword(MainManager.CurrentDBKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void button_Import_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                if (MainManager.CurrentDBKey == null)
                {
                    return;
                }
                // The import permission is checked only after the key is known to be non-null.
                if (!CheckManager.Permission_Import(null, true))
                {
                    return;
                }
                ImportCommand.ShowImport(MainManager.CurrentDBKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void button_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                if (MainManager.CurrentDBKey == null)
                {
                    return;
                }
                if (!CheckManager.Permission_Export(null, true))
                {
                    return;
                }
                AccountExportWindow exportWindow = new AccountExportWindow(MainManager.CurrentDBKey);
                exportWindow.Owner = System.Windows.Application.Current.MainWindow;
                exportWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // ShowDialog blocks until the window closes. Owner and CenterOwner keep the window
                // centred over the main window.
                exportWindow.ShowDialog();
                // When ReturnResult is false, ReturnData is never read and no export runs.
                if (!exportWindow.ReturnResult)
                {
                    return;
                }
                ExportSelectModel para = exportWindow.ReturnData;
                // The export uses the key read at this moment, which is the same static value
                // checked above.
                ExportCommand.ExportAccount(MainManager.CurrentDBKey, para);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void button_Download_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                if (MainManager.CurrentDBKey == null)
                {
                    return;
                }
                // Download is the only action that is passed the main window along with the key.
                DownloadCommand.CmdDownloadProject(MainManager.CurrentDBKey, System.Windows.Application.Current.MainWindow);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
