/*
 * A Window base that adds a closed flag and modal show methods, which mark the owner window as
 * background while the dialog is open. ShowDialog takes the explicit Owner or, when there is none,
 * the application's main window, sets ExWindow's IsBackground flag on it, shows the dialog and
 * clears the flag in a finally block. Errors while showing are logged and returned as false
 * instead of being thrown.
 */
using Pro.Common.ExAttachedProperty;
using System;
using System.Windows;
using System.Windows.Input;

namespace Pro.ExControls.Windows
{
    public class PopupWindow : Window
    {
        public bool IsClosed { get; private set; }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Set after the base call, so it becomes true once the window has closed; ShowDialog
            // reads it to avoid showing a closed window again.
            IsClosed = true;
        }

        void Close_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = this.ResizeMode != ResizeMode.NoResize;
        }

        void Close_Execute(object sender, ExecutedRoutedEventArgs args)
        {
            SystemCommands.CloseWindow(this);
        }

        void Maximize_Execute(object sender, ExecutedRoutedEventArgs args)
        {
            SystemCommands.MaximizeWindow(this);
        }

        void Minimize_Execute(object sender, ExecutedRoutedEventArgs args)
        {
            SystemCommands.MinimizeWindow(this);
        }

        void Restore_Execute(object sender, ExecutedRoutedEventArgs args)
        {
            SystemCommands.RestoreWindow(this);
        }

        void Maximize_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Maximizing is allowed only for the two resizable modes; CanMinimize and NoResize
            // both refuse it.
            args.CanExecute = this.ResizeMode == ResizeMode.CanResize
                              || this.ResizeMode == ResizeMode.CanResizeWithGrip;
        }

        public new Nullable<bool> ShowDialog()
        {
            Window window = null;
            bool IsGray = false;
            try
            {
                if (this.Owner == null)
                {
                    window = Application.Current.MainWindow;
                }
                else
                {
                    window = this.Owner;
                }
                if (window != null)
                {
                    // Only a flag set by this call is cleared later: if an outer dialog already
                    // marked the window, an inner dialog leaves it marked when it closes, and the
                    // outer dialog clears it.
                    if (!ExWindow.GetIsBackground(window))
                    {
                        ExWindow.SetIsBackground(window, true);
                        IsGray = true;
                    }
                }
                // A window that has already closed returns its last DialogResult instead of being
                // shown again.
                if (this.IsClosed)
                {
                    return this.DialogResult;
                }
                else
                {
                    return base.ShowDialog();
                }
            }
            catch (Exception e)
            {
                // Any exception from showing is logged and turned into false, and the finally
                // block still clears the flag.
                LogUtils.Logger.Print.Error("ShowDialog Error.", e);
                return false;
            }
            finally
            {
                if (window != null)
                {
                    if (IsGray)
                    {
                        ExWindow.SetIsBackground(window, false);
                        IsGray = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the dialog with no owner lookup, no background flag and no error handling.
        /// </summary>
        public new Nullable<bool> ShowDialog2()
        {

            return base.ShowDialog();
        }

        /// <summary>
        /// With IsGray true, the flag is set and cleared whatever its earlier state, unlike the
        /// parameterless ShowDialog; with false, the method only calls the base ShowDialog.
        /// </summary>
        public new Nullable<bool> ShowDialog(bool IsGray = true)
        {
            if (IsGray)
            {
                Window window = null;
                try
                {
                    if (this.Owner == null)
                    {
                        window = Application.Current.MainWindow;
                    }
                    else
                    {
                        window = this.Owner;
                    }
                    if (window != null)
                    {
                        ExWindow.SetIsBackground(window, true);
                    }
                    return base.ShowDialog();
                }
                catch (Exception e)
                {
                    LogUtils.Logger.Print.Error("ShowDialog2 Error.", e);
                    return false;
                }
                finally
                {
                    if (window != null)
                    {
                        // Runs whether the base ShowDialog returned or threw, so a window marked
                        // here is unmarked at the end.
                        ExWindow.SetIsBackground(window, false);
                    }
                }
            }
            return base.ShowDialog();
        }
    }
}
