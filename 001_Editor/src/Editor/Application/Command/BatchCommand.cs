/*
 * Records a tracking click, then opens a modal batch-import window for a given key and data type.
 * The three entry points differ only in the EDataType passed to both tracking and the window:
 * ShowWordBatch uses Group, ShowPosterBatch uses Idea and ShowVideoBatch uses Keyword. The
 * window-building step runs through InvokeHelper.InvokeOnCheck with the current Application at
 * Normal priority. Errors are logged, not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Editor.Application.ImportExport.Batch;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.Common;

namespace Editor.Application.Command
{
    public class BatchCommand
    {
        /// <summary>
        /// Logs a first-depth click for the batch-import module with the fixed value 167 and a
        /// label of "ExternalBatch:" plus the type's GetAttachBinderData result.
        /// </summary>
        public static void TrackingAdd(EDataType eDataType)
        {
            Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.w977BatchImport,
                167L,
                "ExternalBatch:" + eDataType.GetAttachBinderData(), Privonex.Tracking.EDepth.First, "");
        }
        internal static void ShowWordBatch(DBKey aKey)
        {
            try
            {
                // Tracking runs before the window step, so if tracking throws, the outer catch
                // logs it and no window is shown.
                TrackingAdd(EDataType.Group);
                try
                {
                    InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
                    {
                        var batchWindow = new BatchWindow(aKey, EDataType.Group);
                        // With the main window as Owner, CenterOwner places the dialog over that
                        // window rather than the screen.
                        batchWindow.Owner = System.Windows.Application.Current.MainWindow;
                        batchWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        // ShowDialog blocks inside the delegate until the user closes the window.
                        batchWindow.ShowDialog();
                    }, DispatcherPriority.Normal);
                }
                catch (Exception ex)
                {
                    // Catches failures from building or showing the window, so they never reach
                    // the caller.
                    LogHelper.Log.Print.Error(ex);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal static void ShowPosterBatch(DBKey aKey)
        {
            try
            {
                // Same flow as ShowWordBatch, but with Idea data.
                TrackingAdd(EDataType.Idea);
                try
                {
                    InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
                    {
                        var batchWindow = new BatchWindow(aKey, EDataType.Idea);
                        batchWindow.Owner = System.Windows.Application.Current.MainWindow;
                        batchWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        batchWindow.ShowDialog();
                    }, DispatcherPriority.Normal);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal static void ShowVideoBatch(DBKey aKey)
        {
            try
            {
                // Same flow as ShowWordBatch, but with Keyword data.
                TrackingAdd(EDataType.Keyword);
                try
                {
                    InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
                    {
                        var batchWindow = new BatchWindow(aKey, EDataType.Keyword);
                        batchWindow.Owner = System.Windows.Application.Current.MainWindow;
                        batchWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        batchWindow.ShowDialog();
                    }, DispatcherPriority.Normal);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
