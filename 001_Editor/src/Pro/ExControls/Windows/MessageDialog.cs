/*
 * Shows a modal MessageWindow with the given text, caption and buttons, and returns the answer the
 * user chose. Every Show overload follows the same steps: build a new window, set its text, title
 * and button set, choose an owner and startup position, block in ShowDialog, then read that
 * window's Result. The owner is the passed window when it is non-null and loaded, otherwise the
 * application's main window when it is loaded, otherwise none, and then the dialog centers on the
 * screen. Because ShowDialog blocks, the returned value is read only after the window has closed.
 */
using Microsoft.Win32;
using System;
using System.Windows;

namespace Pro.ExControls.Windows
{
    /// <summary>
    /// 封装的MessageWindow的静态窗口调用
    /// </summary>
    public class MessageDialog
    {
        /// <summary>
        /// Holds only the most recent dialog; each Show call replaces it, while each call reads
        /// the Result of its own window.
        /// </summary>
        static MessageWindow messageWindow;

        #region Show 简单Show方式有默认值
        /// <summary>
        /// Uses the default caption and a single OK button, and expects Application.Current to be
        /// non-null, since its MainWindow is read without a check.
        /// </summary>
        public static MessageBoxResult Show(String messageBoxText)
        {
            // The static field and the local both point at the new window, and the rest of the
            // method works only through the local.
            MessageWindow messageWindow = MessageDialog.messageWindow = new MessageWindow();
            messageWindow.Desc = messageBoxText;
            messageWindow.Title = "提示";
            messageWindow.ButtonType = MessageBoxButton.OK;

            // A main window that exists but is not loaded yet is not used as owner, so a call made
            // during startup centers the dialog on the screen.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
            {
                messageWindow.Owner = Application.Current.MainWindow;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            // With no argument, C# picks PopupWindow's parameterless ShowDialog over the overload
            // whose only parameter is optional, so the owner's background flag is cleared
            // afterwards only if this call set it.
            messageWindow.ShowDialog();

            // If the window was closed without clicking any of its buttons, Result still holds its
            // default, MessageBoxResult.None.
            return messageWindow.Result;

        }

        /// <summary>
        /// CurrentApp为Owner
        /// </summary>
        public static MessageBoxResult Show(String messageBoxText, String caption)
        {
            MessageWindow messageWindow = MessageDialog.messageWindow = new MessageWindow();
            messageWindow.Desc = messageBoxText;
            messageWindow.Title = caption;
            messageWindow.ButtonType = MessageBoxButton.OK;
            if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
            {
                messageWindow.Owner = Application.Current.MainWindow;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            messageWindow.ShowDialog();

            return messageWindow.Result;
        }

        /// <summary>
        /// 按钮类型
        /// </summary>
        public static MessageBoxResult Show(String messageBoxText, String caption, MessageBoxButton button)
        {
            MessageWindow messageWindow = MessageDialog.messageWindow = new MessageWindow();
            messageWindow.Desc = messageBoxText;
            messageWindow.Title = caption;
            // The button set limits the answers: with YesNo, for example, only the Yes and No
            // buttons are shown, so the result is Yes, No or None.
            messageWindow.ButtonType = button;
            if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
            {
                messageWindow.Owner = Application.Current.MainWindow;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            messageWindow.ShowDialog();

            return messageWindow.Result;
        }

        /// <summary>
        /// The owner overloads try the given window first and fall back to the main window, so
        /// passing null or an unloaded window behaves like the overloads without an owner.
        /// </summary>
        public static MessageBoxResult Show(Window owner, String messageBoxText)
        {
            MessageWindow messageWindow = MessageDialog.messageWindow = new MessageWindow();
            messageWindow.Desc = messageBoxText;
            messageWindow.Title = "提示";
            messageWindow.ButtonType = MessageBoxButton.OK;

            // Both checks matter: owner is null when the caller has none, and IsLoaded is false
            // before the window has appeared.
            if (owner != null && owner.IsLoaded)
            {
                messageWindow.Owner = owner;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
            {
                messageWindow.Owner = Application.Current.MainWindow;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                // No loaded window was found, so the dialog has no owner and opens centered on the
                // screen.
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            messageWindow.ShowDialog();

            return messageWindow.Result;
        }

        public static MessageBoxResult Show(Window owner, String messageBoxText, String caption)
        {
            MessageWindow messageWindow = MessageDialog.messageWindow = new MessageWindow();
            messageWindow.Desc = messageBoxText;
            messageWindow.Title = caption;
            messageWindow.ButtonType = MessageBoxButton.OK;

            if (owner != null && owner.IsLoaded)
            {
                messageWindow.Owner = owner;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
            {
                messageWindow.Owner = Application.Current.MainWindow;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            messageWindow.ShowDialog();

            return messageWindow.Result;
        }

        /// <summary>
        /// 按钮类型
        /// </summary>
        public static MessageBoxResult Show(Window owner, String messageBoxText, String caption, MessageBoxButton button)
        {
            // The most general form; every other overload does the same work with some of these
            // values fixed, such as the default caption or the OK button set.
            MessageWindow messageWindow = MessageDialog.messageWindow = new MessageWindow();
            messageWindow.Desc = messageBoxText;
            messageWindow.Title = caption;
            messageWindow.ButtonType = button;

            if (owner != null && owner.IsLoaded)
            {
                messageWindow.Owner = owner;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
            {
                messageWindow.Owner = Application.Current.MainWindow;
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                messageWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            messageWindow.ShowDialog();

            return messageWindow.Result;
        }
        #endregion

    }
}
